/*
 * Starts the main scene. Awake activates Google Play Games with saved games and ID tokens and
 * signs in, handing off to Firebase login. Start then builds the game. Create initializes the
 * data, table and prefab managers first. It instantiates the in-game object, effect audio, box and
 * main UI only where no reference was already assigned, then wires them together, applies the
 * saved mute setting and starts in-app purchases. Later steps read objects built by earlier ones,
 * so the order matters.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class CMainScene : MonoBehaviour
{
	public CInGame mpInGame;
	public CMainUI mpMainUI;
	public CAudioBundle mpBGMBundle; //BGM UI 정보
	public CAudioBundle mpEffectBundle; //Effect UI 정보
	public CCooltime mpCooltime;
	public CGBox box;
	public GameObject mpSky;
	public CCamera mpCamera;
	public CUnityAds mpUnityAds;
	public CFirebase_Login mpFirebase_Login;
	public CloudSave mpCloudSave;
	public unityIAP mpIAP;
	public PaperPlaneTools.RateBoxPrefabScript mpRateBoxPrefab;
	void Awake()
	{
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
	// enables saving game progress.
	.EnableSavedGames()
	// requests an ID token be generated.  This OAuth token can be used to
	// identify the player to other services such as Firebase.
	.RequestIdToken()
	.Build();

		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.DebugLogEnabled = false;
		// Activate the Google Play Games platform
		PlayGamesPlatform.Activate();

		PlayGamesLogin();
	}
    // Start is called before the first frame update
    void Start()
    {
		Create();
    }

	public void PlayGamesLogin()
    {
		// An already authenticated user skips the sign-in prompt. Otherwise Firebase login runs
		// only from the success callback, and a failed sign-in does nothing more.
		if (Social.localUser.authenticated)
		{
			mpFirebase_Login.GoogleLogin();
		}
		else
        {
			Social.localUser.Authenticate((bool success) => {
				if (success)
				{
					mpFirebase_Login.GoogleLogin();
				}
				});
		}
		

	}

	public void Create()
	{
		CPlayerDataMgr.GetInst().Create();
		CTable_LoadMgr.GetInst().Create();
		// The managers come first because every later step uses CPfMgr prefabs or the saved player
		// data.
		CPfMgr.GetInst().Create();

		if (mpInGame == null)
		{
			mpInGame = Instantiate(CPfMgr.GetInst().mpInGame);
			mpInGame.mpCamera = mpCamera;
			mpInGame.mpSky = mpSky;
			// Level and bonus-map data are loaded only when the in-game object is created here.
			mpInGame.DataLoad();

			mpInGame.BonusMapDataLoad();
		}

		if (mpEffectBundle == null)
		{
			CEffectMgr.GetInst().Create();
			mpEffectBundle = Instantiate(CPfMgr.GetInst().mpEffectBundle);
			CEffectMgr.GetInst().SetAudioBundle(mpEffectBundle);
			CEffectMgr.GetInst().Build();
		}

		if (box == null)
		{
			box = Instantiate(CPfMgr.GetInst().mpGBox);
			box.mpMainScene = this;
			box.Create();
		}

		if (mpMainUI == null)
		{
			mpMainUI = Instantiate(CPfMgr.GetInst().PFMainUI);
			mpMainUI.mpMainScene = this;
			// Needs mpInGame.mpCamera, which is set above when the in-game object is created here.
			mpMainUI.SetCamera(mpInGame.mpCamera.GetComponent<Camera>());
			mpMainUI.mpInGame = mpInGame;
			mpMainUI.Create();
		}
		// Runs on every Create, even when the UI was already assigned.
		mpMainUI.Popup_Create();

		mpInGame.mpMainUI = mpMainUI;
		// The UI link must be in place before mpInGame.Create runs.
		mpInGame.Create();

		if (CPlayerDataMgr.GetInst().mPlayerSaveData.mIsAudio_Mute == true)
		{
			CEffectMgr.GetInst().DoSoundOff();
		}
		else
		{
			CEffectMgr.GetInst().DoSoundOn();
		}

		mpIAP = unityIAP.instance;
		mpMainUI.mpBottom.Create();
		mpMainUI.mpIAP = mpIAP;

		mpCloudSave = CloudSave.Instance;
		CloudSave.Instance.mpMainScene = this;
		// The IAP object needs its UI link before InitIAP.
		mpIAP.mpMainUI = mpMainUI;
		mpIAP.InitIAP();
		
	}

}
