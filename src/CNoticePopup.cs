/*
 * Confirms a gacha box purchase. SetType stores the box (0 is table box 2001 paid in gems, 1 is
 * box 2002 paid in gold), enables OK only when the scene's box reports the price as affordable,
 * and writes the price text. OK checks the balance again before opening the box.
 */
using UnityEngine;
using UnityEngine.UI;

public class CNoticePopup : CMold
{
	public CPopup mpPopup;
	public Text mpText;
	public Text mpCancelText;
	public Text mpOkText;
	public Button mpOK;

	int mType;


	public void OnClickbtn_ok()
    {
		// For a type other than 0 or 1 nothing is bought, but the bottom box UI is still reset.
		switch (mType)
		{
			case 0:
				// The popup closes only when the purchase goes ahead; if the balance falls short
				// it stays open.
				if(CPlayerDataMgr.GetInst().mPlayerSaveData.mGem >=(int)CTable_LoadMgr.GetInst().mpBoxDic[2001]["Price"])
				{
					mpPopup.mpMainUI.mpMainScene.box.GemBox();
					Close();
				}
				break;
			case 1:
				if (CPlayerDataMgr.GetInst().mPlayerSaveData.mGold >= (int)CTable_LoadMgr.GetInst().mpBoxDic[2002]["Price"])
				{
					mpPopup.mpMainUI.mpMainScene.box.GoldBox();
					Close();
				}
				break;
			
		}

		mpPopup.mpMainUI.mpBottom.Box_Init();
	}

	public void OnClickbtn_Cancel()
	{
		CEffectMgr.GetInst().Play(2);

		if (mpPopup.mpGachaSelectPopup.gameObject.activeInHierarchy == false)
		{
			mpPopup.Popup_Close();
		}

		base.Close();
	}

	public void Create()
	{
		
	}

	public void SetType(int tType)
    {
		mType = tType;

		// 가챠하는데 보석 모자름
		if (mpPopup.mpMainUI.mpMainScene.box.PriceChk(tType) == true)
        {
			mpOK.interactable = true;
		}
        else
        {
			mpOK.interactable = false;
		}

		switch (tType)
		{
			case 0:
				// "#,###" groups thousands, so 1500 shows as 1,500, and a price of 0 prints as an
				// empty string.
				mpText.text = ((int)CTable_LoadMgr.GetInst().mpBoxDic[2001]["Price"]).ToString("#,###") + " " + CTable_LoadMgr.GetInst().mpStringDic[(int)CTable_LoadMgr.GetInst().mpBoxDic[2001]["NoticeStringID"]][CPlayerDataMgr.GetInst().mPlayerSaveData.LanguageType];
				break;
			case 1:
				mpText.text = ((int)CTable_LoadMgr.GetInst().mpBoxDic[2002]["Price"]).ToString("#,###") + " " + CTable_LoadMgr.GetInst().mpStringDic[(int)CTable_LoadMgr.GetInst().mpBoxDic[2002]["NoticeStringID"]][CPlayerDataMgr.GetInst().mPlayerSaveData.LanguageType];
				break;
			
		}
    }

	public override void Open()
	{
		base.Open();
	}

	public override void Close()
	{
		base.Close();
	}
}
