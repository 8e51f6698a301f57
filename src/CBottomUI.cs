/*
 * Runs the bottom menu bar. Box_Init lets each box button be pressed only while PriceChk allows it
 * (0 for gems, 1 for gold). Characters_Notice shows the character notice when any tab entry is
 * "1". Each box button plays the click sound and opens the notice popup (index 3) with its own
 * type.
 */
using UnityEngine;
using UnityEngine.UI;

public class CBottomUI : MonoBehaviour
{
	public CMainUI mpMainUI;
	public Button mpGemBox;
	public Button mpGoldBox;
	public GameObject mpCharNotice;
	public GameObject[] mpBtn;

	#region Public Function
	public void Create()
	{
		Box_Init();
		Characters_Notice();
	}

	public void Box_Init()
	{
		mpGemBox.interactable = mpMainUI.mpMainScene.box.PriceChk(0);
		mpGoldBox.interactable = mpMainUI.mpMainScene.box.PriceChk(1);
	}

	public void OnClickbtn_GemBox()
	{
		OpenNotice(0);
	}

	public void OnClickbtn_GoldBox()
	{
		OpenNotice(1);
	}

	public void Characters_Notice()
	{
		// IndexOf returns -1 when no entry equals "1", which hides the notice.
		mpCharNotice.SetActive(System.Array.IndexOf(CPlayerDataMgr.GetInst().TabInfoArray, "1") >= 0);
	}

	public void GameStart_Close_UI()
	{
		gameObject.SetActive(false);
	}

	public void Btn_Open(int tIndex)
	{
		mpBtn[tIndex].SetActive(true);
	}
	#endregion Public Function

	void OpenNotice(int tType)
	{
		CEffectMgr.GetInst().Play(CEnums.eSound.BTN_CLICK);
		mpMainUI.mpPopup.mpNoticePopup.SetType(tType);
		mpMainUI.mpPopup.Popup_Open(3);
	}
}
