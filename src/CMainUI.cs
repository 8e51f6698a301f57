/*
 * Root of the main canvas, holding references to every panel. Create wires the test panel to the
 * in-game object, creates the top UI and character select, and resets and hides the end panel.
 * Popup_Create instantiates the popup root from CPfMgr's prefabs, then each popup under it with a
 * back reference, and finally hides them all. It must run before anything reaches mpPopup, such as
 * CBottomUI opening a notice. StartShare captures the screen without the share button and hands
 * the image to NativeShare.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CMainUI : MonoBehaviour
{
	public CMainScene mpMainScene;
	public CInGame mpInGame;
	public unityIAP mpIAP;
	public CTopUI mpTopUI;
	public CBottomUI mpBottom;
	public CMiddleUI mpMiddleUI;
	public CGameEndUI mpGameEndUI;
	public CTest mpTest;
	public CPopup mpPopup;
	public CExitPopup mpExitPopup;
	public Text mpCoinText;
	public CGameTitle mpGameTitle;
	public GameObject obBonusStage;
	public CBonusStageTitle mpBonusStage;

	#region Public Function
	public void SetCamera(Camera tCamera)
	{
		// Requires a Canvas on this same object.
		GetComponent<Canvas>().worldCamera = tCamera;
	}

	public void Create()
	{
		mpTest.mpInGame = mpInGame;
		mpTopUI.Create();
		mpMiddleUI.mpCharSelect.Create();
		mpGameEndUI.Init();
		mpGameEndUI.gameObject.SetActive(false);
	}

	public void Popup_Create()
	{
		CPfMgr tPfMgr = CPfMgr.GetInst();
		mpPopup = Instantiate(tPfMgr.mpPFPopup, transform);
		mpPopup.mpMainUI = this;

		mpPopup.mpSettingPopup = Instantiate(tPfMgr.mpSettingPopup, mpPopup.transform);
		mpPopup.mpSettingPopup.mpPopup = mpPopup;
		// The settings popup applies its language, sound and vibration settings once, at creation.
		mpPopup.mpSettingPopup.SetLanguage();
		mpPopup.mpSettingPopup.SetSound();
		mpPopup.mpSettingPopup.SetVibration();

		mpPopup.mpGachaPopup = Instantiate(tPfMgr.mpGachaPopup, mpPopup.transform);
		mpPopup.mpGachaPopup.mpPopup = mpPopup;
		mpPopup.mpGachaPopup.Create();
		mpPopup.mpGachaPopup.SetLanguage();
		mpPopup.mpGachaPopup.Init();

		mpPopup.mpShopPopup = Instantiate(tPfMgr.mpPFShopPopup, mpPopup.transform);
		mpPopup.mpShopPopup.mpPopup = mpPopup;
		mpPopup.mpShopPopup.Create();
		mpPopup.mpShopPopup.SetLanguage();

		mpPopup.mpNoticePopup = Instantiate(tPfMgr.mpNoticePopup, mpPopup.transform);
		mpPopup.mpNoticePopup.mpPopup = mpPopup;
		mpPopup.mpNoticePopup.Create();

		mpPopup.mpExchangePopup = Instantiate(tPfMgr.mpExchangePopup, mpPopup.transform);
		mpPopup.mpExchangePopup.mpPopup = mpPopup;

		mpPopup.mpGetPopup = Instantiate(tPfMgr.mpGetPopup, mpPopup.transform);
		mpPopup.mpGetPopup.mpMainUI = this;

		mpPopup.mpGachaSelectPopup = Instantiate(tPfMgr.mpGachaSelectPopup, mpPopup.transform);
		mpPopup.mpGachaSelectPopup.mpPopup = mpPopup;

		// The exit popup sits under the popup root but is held by this class, not by CPopup.
		mpExitPopup = Instantiate(tPfMgr.mpExitPopup, mpPopup.transform);
		mpExitPopup.mpMainUI = this;

		// Every popup is typed as CMold here, so all of them are hidden the same way before the
		// first use.
		CMold[] tPopups = { mpPopup.mpSettingPopup, mpPopup.mpGachaPopup, mpPopup.mpShopPopup, mpPopup.mpNoticePopup, mpPopup.mpExchangePopup, mpPopup.mpGetPopup, mpPopup.mpGachaSelectPopup, mpExitPopup };
		for (int i = 0; i < tPopups.Length; i++)
		{
			tPopups[i].gameObject.SetActive(false);
		}
		// Popup_Close turns off the background objects, which the loop above does not touch.
		mpPopup.Popup_Close();
	}

	public void StartShare(GameObject tButton)
	{
		StartCoroutine(Share(tButton));
	}
	#endregion Public Function

	IEnumerator Share(GameObject tButton)
	{
		tButton.SetActive(false);
		// Waiting for the end of the frame lets the frame render with the button hidden before the
		// capture.
		yield return new WaitForEndOfFrame();
		Texture2D tScreen = ScreenCapture.CaptureScreenshotAsTexture();
		// The button comes back before sharing, so it is missing only from the captured image.
		tButton.SetActive(true);
		new NativeShare().AddFile(tScreen).Share();
		Destroy(tScreen);
	}
}
