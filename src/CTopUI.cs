/*
 * Drives the in-game top bar: it shows coins, gems, shields, score, stage progress and the fever
 * level, and plays the stage-clear banner. The Set* methods each read the current value from
 * CPlayerDataMgr's save data or from mpMainUI.mpInGame and write it to a UI element, so they must
 * be called again whenever that value changes. Create must run before any fever effect method,
 * because those methods use the effect objects that Create builds. Clear_On is a coroutine that
 * loops its banner animation until Clear_Off kills it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class CTopUI : MonoBehaviour {

	public CMainUI mpMainUI;
	public Text mpPrevStage;
	public Text mpNextStage;
	public Text mpCurrentStage;
	public GameObject mpObj_Coin;
	public GameObject mpObj_Cash;
	public GameObject mpObj_Shield;
	public Text mpCoin;
	public Text mpCash;
	public Text mpShield;
	public Text mpScore;
	public Text mpBestScore;
	public Text mpBestCombo;
	public GameObject mpBooster;
	public Image mpBox;
	public Image mpBoosterImg;
	public GameObject mpStage;
	public Image mpStageBar;
	public Text mpTestGold;
	public Text mpStageCombo;
	public CPFCombo mpPFCombo;

	public Text mpFeverLv;
	public GameObject mpFeverLv_fx;
	public GameObject mpFeverLvUp_fx;
	public GameObject mpFeverBar;
	public Image mpFeverBar2;

	public GameObject mpObjClear;
	public Text mpClearLevel;
	public Text mpBonusStageGem;
	public GameObject mpNew_Record;
	public GameObject mpMenu;
	Sequence mySequence;

	/// <summary>
	/// Builds each fever effect from its prefab only if it does not exist yet. It hides the effect,
	/// then parents it at the local origin of the fever level text so it shows on top of that text.
	/// </summary>
	public void Create(){
		if (mpMainUI.mpTopUI.mpFeverLv_fx == null) {
			mpFeverLv_fx = Instantiate (CPfMgr.GetInst ().mpfeverLevel_Fx);
			FeverLv_fxOff ();
			mpFeverLv_fx.transform.SetParent (mpMainUI.mpTopUI.mpFeverLv.transform);
			mpFeverLv_fx.transform.localPosition = new Vector3 (0f, 0f, 0f);
		}
		if (mpFeverLvUp_fx == null) {
			mpFeverLvUp_fx = Instantiate (CPfMgr.GetInst ().mpfeverLevelUp_Fx);
			FeverLvUp_fxOff ();
			mpFeverLvUp_fx.transform.SetParent (mpFeverLv.transform);
			mpFeverLvUp_fx.transform.localPosition = new Vector3(0f, 0f, 0f);
		}

	}

	/// <summary>
	/// Must be started with StartCoroutine. It hides the game-end buttons, then resets the label's
	/// scale and tilt so the animation always starts from the same pose.
	/// </summary>
	public IEnumerator Clear_On(){
		mpMainUI.mpGameEndUI.mpBonusClear.SetActive (false);
		mpBonusStageGem.gameObject.SetActive (false);
		mpMainUI.mpGameEndUI.mpBonusNextbtn.gameObject.SetActive (false);
		mpMainUI.mpGameEndUI.mpDec.SetActive (false);
		mpMainUI.mpGameEndUI.mpContinue.gameObject.SetActive (false);
		mpMainUI.mpGameEndUI.mpReTrybtn.gameObject.SetActive (false);
		mpMainUI.mpGameEndUI.mpGoldAdBtn.gameObject.SetActive (false);
		mpClearLevel.transform.localScale = new Vector3 (1f, 1f, 1f);
		mpClearLevel.transform.localRotation = Quaternion.Euler (new Vector3 (0f, 0f, 10f));
		
		if( mpMainUI.mpInGame.mIsBonusStage )
		{
			mpClearLevel.text = "Bonus";
		}
		else
		{		
			// Shows one less than the saved current stage, so a saved stage of 5 shows "4".
			mpClearLevel.text = (CPlayerDataMgr.GetInst ().mPlayerSaveData.mCurrentStage -1).ToString ();
		}
		// Realtime waits still run while Time.timeScale is 0.
		yield return new WaitForSecondsRealtime (0.2f);
		mpObjClear.SetActive (true);
		mySequence = DOTween.Sequence ();

		// Each half lasts 1 s: a 0.5 s tilt to one side, joined with a 0.25 s grow to 1.2 and a
		// 0.25 s shrink back. The OnComplete restart makes the whole 2 s sequence loop.
		mySequence.Append (mpClearLevel.transform.DOLocalRotate (new Vector3 (0f, 0f, -10f), 0.5f));
		mySequence.Join (mpClearLevel.transform.DOScale (new Vector3 (1.2f, 1.2f, 1.2f), 0.25f));
		mySequence.Append (mpClearLevel.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.25f));
		mySequence.Append (mpClearLevel.transform.DOLocalRotate (new Vector3 (0f, 0f, 10f), 0.5f));
		mySequence.Join (mpClearLevel.transform.DOScale (new Vector3 (1.2f, 1.2f, 1.2f), 0.25f));
		mySequence.Append (mpClearLevel.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.25f));
		mySequence.OnComplete (() => {
			mySequence.Restart ();
		});
		yield return new WaitForSecondsRealtime (0.2f);
		// The regular next button is shown only when the bonus next button is not already showing.
		if (!mpMainUI.mpGameEndUI.mpBonusNextbtn.gameObject.activeInHierarchy) {
			mpMainUI.mpGameEndUI.NextbtnOn ();
		}
	}
	/// <summary>
	/// Stops the looping banner started by Clear_On and hides it.
	/// </summary>
	public void Clear_Off(){
		mySequence.Kill (false);
		mpObjClear.SetActive (false);
	}
	public void TopItemGroup_On(){

		mpObj_Coin.SetActive(true);
		mpObj_Cash.SetActive(true);
		mpObj_Shield.SetActive(true);
		mpPFCombo.gameObject.SetActive(true);
		mpStage.gameObject.SetActive(true);
		mpScore.gameObject.SetActive(true);
		mpMenu.SetActive (true);
		// The fever bar is shown and hidden together with the rest of the group.
		ComboBar_On ();
	}
	public void TopItemGroup_Off(){
		mpObj_Coin.SetActive(false);
		mpObj_Cash.SetActive(false);
		mpObj_Shield.SetActive(false);
		mpPFCombo.gameObject.SetActive(false);
		mpStage.gameObject.SetActive(false);
		mpScore.gameObject.SetActive(false);
		mpMenu.SetActive (false);
		ComboBar_Off ();
	}

	/// <summary>
	/// Each call makes a new effect that destroys itself after 1 s, so effects from quick repeated
	/// combos can overlap.
	/// </summary>
	public void Combo_FxOn(){
		GameObject obj = Instantiate (CPfMgr.GetInst ().mpCombo_Fx);
		obj.transform.SetParent (mpPFCombo.transform);
		obj.transform.localPosition = new Vector3 (0f, 0f, 0f);
		Destroy(obj, 1f);
	}

	public void Combo_FxOff(){

	}



	public void FeverLvUp_fxOn(){
		// The active check keeps a second call from scheduling another hide while the effect is
		// already showing.
		if (mpFeverLvUp_fx.activeInHierarchy == false) {
			mpFeverLvUp_fx.SetActive (true);
			// Invoke looks the method up by its name string, so renaming FeverLvUp_fxOff breaks
			// this call without a compile error.
			Invoke ("FeverLvUp_fxOff", 1f);
		}
	}
	public void FeverLvUp_fxOff(){
		mpFeverLvUp_fx.SetActive (false);
	}

	/// <summary>
	/// This method has no active check, so each call shows the effect again and schedules its own
	/// hide 0.5 s later.
	/// </summary>
	public void FeverLv_fxOn(){
		mpFeverLv_fx.SetActive (true);
		Invoke ("FeverLv_fxOff", 0.5f);
	}
	public void FeverLv_fxOff(){
		mpFeverLv_fx.SetActive (false);
	}
	public void SetFeverLv_text(){
		if ( mpMainUI.mpInGame.mFever_Level == 3 ) {//max 입니다.
			mpFeverLv.text = "MAX";
		} else {
			mpFeverLv.text = mpMainUI.mpInGame.mFever_Level.ToString ();
		}
	}
	public void BestCombo_On(){
		mpBestCombo.gameObject.SetActive (true);
	}
	public void BestCombo_Off(){
		mpBestCombo.gameObject.SetActive (false);
	}
	/// <summary>
	/// During a bonus stage, the score keeps its current visibility. The best score is hidden in
	/// either case.
	/// </summary>
	public void Score_On(){
		if (mpMainUI.mpInGame.mIsBonusStage) {
			
		} else {
			mpScore.gameObject.SetActive (true);
		}
		mpBestScore.gameObject.SetActive (false);
	}
	public void Score_Off(){
		mpScore.gameObject.SetActive (false);
		mpBestScore.gameObject.SetActive (true);
	}
	public void SetBest(){
		// Formats with group separators, so 1234567 becomes "1,234,567" under a culture that uses
		// commas.
		mpBestScore.text = CPlayerDataMgr.GetInst ().mPlayerSaveData.mBestScore.ToString("#,##0");
	}
	public void SetStageBar(){
		// The fill grows by one step per index. With mCurrentIndex 14, the fill is 15 / 29, about
		// 0.52.
		mpStageBar.fillAmount = (mpMainUI.mpInGame.mCurrentIndex +1) / 29f;
	}
	public void StageBarInit(){
		mpStageBar.fillAmount = 0f;
	}
	public void SetCoin(){
		mpCoin.text = CPlayerDataMgr.GetInst ().mPlayerSaveData.mGold.ToString("#,##0");
	}
	public void SetCash(){
		mpCash.text = CPlayerDataMgr.GetInst ().mPlayerSaveData.mGem.ToString("#,##0");
	}
	public void SetShield(){
		mpShield.text = CPlayerDataMgr.GetInst().mPlayerSaveData.mItemData.mShield.ToString("#,##0");
	}
	public void SetBooster(){
		if (mpMainUI.mpInGame.misItemActive.mBooster) {
			mpBooster.SetActive (true);
		} else {
			mpBooster.SetActive (false);
		}

	}
	public void OnClickbtn_Setting(){
		CEffectMgr.GetInst ().Play (2);
		mpMainUI.mpPopup.Popup_Open (1);
		mpMainUI.mpPopup.mpBackGround [0].SetActive (true);
	}
	public void ShowLeaderboardUI()
	{
		// If the local user hasn't authenticated, do so before displaying the leaderboard.
		if (!Social.localUser.authenticated) {
			// Authentication is asynchronous, so the leaderboard opens only from the callback, and
			// only if authentication succeeds.
			Social.localUser.Authenticate((bool success) => {
				
				if (success) {
					// Show the default leaderboard.
					Social.ShowLeaderboardUI();
				}
				
			});

		} else {
			// Default loading.
			GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI();
		}
	}
	/// <summary>
	/// In a bonus stage, the score, fever and combo displays are swapped for the bonus gem counter.
	/// The normal branch does not turn the combo display back on.
	/// </summary>
	public void BonusStageUI(){
		if (mpMainUI.mpInGame.mIsBonusStage) {
			mpBestScore.gameObject.SetActive (false);
			mpFeverBar.SetActive (false);
			mpScore.gameObject.SetActive (false);
			mpBonusStageGem.gameObject.SetActive (true);
			mpPFCombo.gameObject.SetActive (false);
		} else {
			mpFeverBar.SetActive (true);
			if (mpMainUI.mpInGame.mIsGameStart) {
				mpScore.gameObject.SetActive (true);
			} else {	
				mpScore.gameObject.SetActive (false);
			}
			mpBonusStageGem.gameObject.SetActive (false);
			mpMainUI.mpGameEndUI.mpBonusClear.SetActive (false);
		}
	}
	public void SetBonusStageGold(){
		mpBonusStageGem.text = mpMainUI.mpInGame.mBonusGold.ToString();
	}

	/// <summary>
	/// In a bonus stage, the current slot shows "B" and the next slot shows the saved stage.
	/// Otherwise a saved stage of 7 shows "7" and "8".
	/// </summary>
	public void SetStageInfo(){
		if (mpMainUI.mpInGame.mIsBonusStage) {
			mpNextStage.text = CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage.ToString();
			mpCurrentStage.text = "B";
		} else {
			if (CPlayerDataMgr.GetInst ().mPlayerSaveData.mCurrentStage == 1) {
				mpCurrentStage.text = "1";
				mpNextStage.text = (CPlayerDataMgr.GetInst ().mPlayerSaveData.mCurrentStage + 1).ToString ();
			} else {
				mpNextStage.text = (CPlayerDataMgr.GetInst ().mPlayerSaveData.mCurrentStage + 1).ToString ();
				mpCurrentStage.text = CPlayerDataMgr.GetInst ().mPlayerSaveData.mCurrentStage.ToString ();
			}
		}
	}
	public void OnClickbtn_PrevStage(){
		// Steps back only when the stage is above 0 and StageChk accepts the lower stage. Init
		// then reloads the game for that stage.
		if(CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage > 0 && mpMainUI.mpInGame.StageChk(CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage-1) ){

			CPlayerDataMgr.GetInst ().mPlayerSaveData.mCurrentStage--;
			mpMainUI.mpInGame.Init();

		}else{
			
		}
	}
	public void OnClickbtn_NextStage(){
		// The stage cannot go past mMaxStage. With current 5 and max 5, nothing changes.
		if(CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage+1 <= CPlayerDataMgr.GetInst().mPlayerSaveData.mMaxStage
			&& mpMainUI.mpInGame.StageChk(CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage+1)){

			CPlayerDataMgr.GetInst ().mPlayerSaveData.mCurrentStage++;
			mpMainUI.mpInGame.Init();

		}else{
			
		}
	}

	public void ComboBar_On(){
		mpFeverBar.SetActive (true);
	}
	public void ComboBar_Off(){
		mpFeverBar.SetActive (false);

	}
	public void SetComboBar(){
		// Float division gives the fill fraction. For example, 6 combos out of a fever count of 10
		// gives 0.6.
		mpFeverBar2.fillAmount = (float)CPlayerDataMgr.GetInst().mComboCount / (float)mpMainUI.mpInGame.mFever_count;
	}

}
