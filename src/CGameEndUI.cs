/*
 * Runs the panel shown when a round ends. Init hides every sub-element and stops the countdown,
 * and the ...On methods show the panel with one button. Start_Continue_Event shows the continue
 * button and starts a countdown that calls OnClickbtn_Skip after mContinueTime seconds, exactly as
 * a skip would. Continue revives the ball in the same round; Skip settles the round and leaves
 * only Retry; Retry and Next reset the in-game objects for a new round. mpContinueCo is the state
 * shared by the countdown and the buttons.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CGameEndUI : MonoBehaviour
{
	public CMainUI mpMainUI;
	public GameObject mpBonusClear;
	public GameObject mpDec;
	public Button mpBonusNextbtn;
	public Button mpNextbtn;
	public Button mpContinue;
	public Button mpReTrybtn;
	public Button mpGoldAdBtn;
	public Text mpBonusGem;
	public Text mpGold;

	public float mContinueTime = 5f;
	/// <summary>
	/// Handle of the running countdown, null when none runs.
	/// </summary>
	Coroutine mpContinueCo;

	#region Public Function
	public void Init()
	{
		StopContinue();
		mpBonusClear.SetActive(false);
		mpDec.SetActive(false);
		mpBonusNextbtn.gameObject.SetActive(false);
		mpNextbtn.gameObject.SetActive(false);
		mpContinue.gameObject.SetActive(false);
		mpReTrybtn.gameObject.SetActive(false);
		mpGoldAdBtn.gameObject.SetActive(false);
	}

	public void Open()
	{
		gameObject.SetActive(true);
	}

	public void Start_Continue_Event()
	{
		mpContinue.gameObject.SetActive(true);
		mpContinueCo = StartCoroutine(Continue_Count());
	}

	public void OnClickbtn_Continue()
	{
		CEffectMgr.GetInst().Play(CEnums.eSound.BTN_CLICK);
		// The countdown is stopped before the ball is revived; otherwise it would still skip the
		// round mContinueTime seconds later.
		StopContinue();
		mpMainUI.mpInGame.mIsContinue = true;
		gameObject.SetActive(false);
		mpMainUI.mpInGame.mpBall.Init();
	}

	public void OnClickbtn_Skip()
	{
		StopContinue();
		mpContinue.gameObject.SetActive(false);
		CInGame tInGame = mpMainUI.mpInGame;
		CPlayerSaveData tSave = CPlayerDataMgr.GetInst().mPlayerSaveData;

		tInGame.Score_calculate(true);
		// Coins come from the round's gold score, with any fractional part dropped by the int
		// cast.
		CPlayerDataMgr.GetInst().SetCoin((int)tInGame.mGold_Score);
		mpMainUI.mpTopUI.SetCoin();
		tInGame.SetBestScore();

		// The help counter belongs to one stage: a new stage restarts it at 0 before the
		// increment, so a third skip on stage 5 leaves mStage 5 and mCount 3.
		if (tSave.mpHelp.mStage != tSave.mCurrentStage)
		{
			tSave.mpHelp.mStage = tSave.mCurrentStage;
			tSave.mpHelp.mCount = 0;
		}
		tSave.mpHelp.mCount++;
		tSave.mpClearInfo.mIsClearData = false;

		CPlayerDataMgr.GetInst().Player_Save();
		ReTryBtnOn();
	}

	public void OnClickbtn_ReTry()
	{
		CEffectMgr.GetInst().Play(CEnums.eSound.BTN_CLICK);
		// Init runs before the panel hides, so every button is off the next time the panel opens.
		Init();
		gameObject.SetActive(false);
		mpMainUI.mpInGame.mIsGameStart = false;
		mpMainUI.mpTopUI.mpPFCombo.Close();
		mpMainUI.mpBottom.gameObject.SetActive(true);
		mpMainUI.mpBottom.Box_Init();
		mpMainUI.mpMiddleUI.mpClose.gameObject.SetActive(true);
		mpMainUI.mpInGame.ComBo_Init();
		mpMainUI.mpInGame.Score_Init();
		mpMainUI.mpInGame.Item_Init();
		mpMainUI.mpInGame.Init();
	}

	public void ReTryBtnOn()
	{
		Open();
		mpReTrybtn.gameObject.SetActive(true);
	}

	public void NextbtnOn()
	{
		Open();
		mpNextbtn.gameObject.SetActive(true);
	}

	public void OnClickbtn_Next()
	{
		CEffectMgr.GetInst().Play(CEnums.eSound.BTN_CLICK);
		Init();
		gameObject.SetActive(false);
		mpMainUI.mpTopUI.Clear_Off();
		mpMainUI.mpTopUI.TopItemGroup_On();
		mpMainUI.mpInGame.Init();
	}

	public void SetGoldText(int tGold)
	{
		// Thousands are grouped: 12345 shows as 12,345 with a comma separator, and 0 as 0.
		mpGold.text = tGold.ToString("#,##0");
	}

	public void TestMode()
	{
		ReTryBtnOn();
	}

	public void BonusEnd()
	{
		Open();
		// The bonus gold is both credited to the player and shown on mpBonusGem.
		CPlayerDataMgr.GetInst().SetCoin(mpMainUI.mpInGame.mBonusGold);
		mpMainUI.mpTopUI.SetCoin();
		mpBonusGem.text = mpMainUI.mpInGame.mBonusGold.ToString();
		mpBonusClear.SetActive(true);
		mpBonusNextbtn.gameObject.SetActive(true);
	}

	public void Gacha_Chk()
	{
		mpMainUI.mpBottom.Box_Init();
	}
	#endregion Public Function

	IEnumerator Continue_Count()
	{
		yield return new WaitForSeconds(mContinueTime);
		// The handle is cleared before Skip, so StopContinue inside Skip does not stop this
		// coroutine while it is still running.
		mpContinueCo = null;
		OnClickbtn_Skip();
	}

	void StopContinue()
	{
		if (mpContinueCo != null)
		{
			StopCoroutine(mpContinueCo);
			mpContinueCo = null;
		}
	}
}
