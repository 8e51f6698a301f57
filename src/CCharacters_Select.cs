/*
 * Runs a character shop screen. Create builds one panel per hero table entry and places it in the
 * tab scroller picked by the hero's Type. TabOpen and OnClickbtn_Tab switch which scroller is
 * shown and make it mpSnapScrolling, with mCurrentTab holding its index. OnClickbtn_Char_Buy then
 * buys the hero centred in that scroller. Per-tab notice flags are written to player data and
 * saved. Create has to run before the tabs are opened, because opening and changing tabs works on
 * the panels it built.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;


public class CCharacters_Select : MonoBehaviour
{
	public CMiddleUI mpMiddleUI;
	public CSnapScrolling mpSnapScrolling;
	public Text mpChar_Name;
	public Text mpChar_Value;
	public Button mpChar_BuyBtn;

	public GameObject mpValue;
	public Image mpValueIcon;
	public GameObject mpSelect;

	public int mCurrentTab = 0;
	public CSnapScrolling[] mpTab;
	public Toggle[] mpToggle;
	public ScrollRect mpScrollRect;
	public GameObject mpSelectObj;
	public Sprite[] mpSelectBackArray;
	public Image mpSelectBack;
	public GameObject[] mpNotice;
	public Text mpLevel;
	public Text[] mpTabText;
	public Text mpSelectText;

	public void OnClickbtn_Char_Buy()
	{
		// The hero is the scroller's panel at selectedPanID. Buying goes ahead only if the player
		// doesn't own that hero and its ModelingID exists in the modeling table.
		if (CPlayerDataMgr.GetInst().FindHero(mpSnapScrolling.instPans[mpSnapScrolling.selectedPanID].mID) == false && CTable_LoadMgr.GetInst().mpModelingDic.ContainsKey((int)CTable_LoadMgr.GetInst().mpHeroDic[mpSnapScrolling.instPans[mpSnapScrolling.selectedPanID].mID]["ModelingID"]))
		{
			CEffectMgr.GetInst().Play(2); //버튼 클릭사운드
			bool mIsBuy = false;

			// PayType 1 spends gems and 2 spends gold. Any other value, 3 included, leaves mIsBuy
			// false, so nothing is bought.
			switch ((int)CTable_LoadMgr.GetInst().mpHeroDic[mpSnapScrolling.instPans[mpSnapScrolling.selectedPanID].mID]["PayType"])
			{
			case 1:
				// Example: with 500 gems and a price of 300, the balance drops to 200. With 200
				// gems the check fails and nothing is deducted.
				if (CPlayerDataMgr.GetInst().mPlayerSaveData.mGem >= (int)CTable_LoadMgr.GetInst().mpHeroDic[mpSnapScrolling.instPans[mpSnapScrolling.selectedPanID].mID]["Price"])
				{
					
					CPlayerDataMgr.GetInst().mPlayerSaveData.mGem = CPlayerDataMgr.GetInst().mPlayerSaveData.mGem - (int)CTable_LoadMgr.GetInst().mpHeroDic[mpSnapScrolling.instPans[mpSnapScrolling.selectedPanID].mID]["Price"];
					mIsBuy = true;
					mpMiddleUI.mpMainUI.mpTopUI.SetCash();
				}
				break;
			case 2:
				if (CPlayerDataMgr.GetInst().mPlayerSaveData.mGold >= (int)CTable_LoadMgr.GetInst().mpHeroDic[mpSnapScrolling.instPans[mpSnapScrolling.selectedPanID].mID]["Price"])
				{
					CPlayerDataMgr.GetInst().mPlayerSaveData.mGold = CPlayerDataMgr.GetInst().mPlayerSaveData.mGold - (int)CTable_LoadMgr.GetInst().mpHeroDic[mpSnapScrolling.instPans[mpSnapScrolling.selectedPanID].mID]["Price"];
					mIsBuy = true;
					mpMiddleUI.mpMainUI.mpTopUI.SetCoin();
				}
				break;
			case 3:
				break;
			}

			// The hero is added and its info refreshed, then one save keeps both the lowered
			// balance and the new ownership.
			if (mIsBuy)
			{
				CPlayerDataMgr.GetInst().AddHero(mpSnapScrolling.instPans[mpSnapScrolling.selectedPanID].mID);
				mpMiddleUI.mpCharSelect.mpSnapScrolling.SetChar_info((int)mpSnapScrolling.instPans[mpSnapScrolling.selectedPanID].mID);
                CPlayerDataMgr.GetInst().Player_Save();
			}
		}
	}

    public void SetLanguage()
    {
        // Tab labels use string IDs 4025 to 4028 and the select label uses 4029. The player's
        // LanguageType picks which language column is read.
        mpTabText[0].text = CTable_LoadMgr.GetInst().mpStringDic[4025][CPlayerDataMgr.GetInst().mPlayerSaveData.LanguageType].ToString();
        mpTabText[1].text = CTable_LoadMgr.GetInst().mpStringDic[4026][CPlayerDataMgr.GetInst().mPlayerSaveData.LanguageType].ToString();
        mpTabText[2].text = CTable_LoadMgr.GetInst().mpStringDic[4027][CPlayerDataMgr.GetInst().mPlayerSaveData.LanguageType].ToString();
        mpTabText[3].text = CTable_LoadMgr.GetInst().mpStringDic[4028][CPlayerDataMgr.GetInst().mPlayerSaveData.LanguageType].ToString();

        mpSelectText.text = CTable_LoadMgr.GetInst().mpStringDic[4029][CPlayerDataMgr.GetInst().mPlayerSaveData.LanguageType].ToString();
    }

	/// <summary>
	/// The same index picks both the notice object and its "1"/"0" entry in TabInfoArray. After
	/// saving, the bottom bar's character notice is refreshed.
	/// </summary>
	public void SetNotice(bool mIsOn, int tIndex)
	{
		if (mIsOn)
		{
			mpNotice[tIndex].SetActive(true);
			CPlayerDataMgr.GetInst().TabInfoArray[tIndex] = "1";
		}
		else
		{
			CPlayerDataMgr.GetInst().TabInfoArray[tIndex] = "0";
			mpNotice[tIndex].SetActive(false);
		}
		CPlayerDataMgr.GetInst().TabInfo_Save();
		mpMiddleUI.mpMainUI.mpBottom.Characters_Notice();
	}

	public void OnClickbtn_Tab(int tIndex)
	{
		// Clicking the tab that is already shown does nothing, not even clearing its notice.
		if (mCurrentTab != tIndex)
		{
			SetNotice(false, tIndex);
			mpChar_Name.text = string.Empty;
			mpChar_Value.text = string.Empty;
			mpScrollRect.content = mpTab[tIndex].GetComponent<RectTransform>();
			// mCurrentTab still points at the old tab here, so this closes the old tab before the
			// index is updated below.
			mpTab[mCurrentTab].Close();
			mpSelectBack.sprite = mpSelectBackArray[tIndex];
			mpTab[tIndex].Open();
			mpTab[tIndex].mTempSelectNum = -1;
			// Purchases now read the selection from the newly shown tab.
			mpSnapScrolling = mpTab[tIndex];
			mCurrentTab = tIndex;
		}
	}
	
	public void Create()
	{
		foreach (KeyValuePair<int, Dictionary<string, object>> entry in CTable_LoadMgr.GetInst().mpHeroDic)
		{
			// Each hero entry gets one panel. Its Type value must be a valid index into mpTab,
			// because it chooses the panel's parent.
			CCharacter_info newObj = Instantiate(CPfMgr.GetInst().mpPFShop_Character);
			newObj.mID = entry.Key;
			if (CTable_LoadMgr.GetInst().mpHeroDic.ContainsKey(newObj.mID) && CTable_LoadMgr.GetInst().mpImgAssetDic.ContainsKey((int)CTable_LoadMgr.GetInst().mpHeroDic[newObj.mID]["ImgAssetID"]))
			{
				newObj.GetComponent<Image>().sprite = Resources.Load("Character/" + CTable_LoadMgr.GetInst().mpImgAssetDic[(int)CTable_LoadMgr.GetInst().mpHeroDic[newObj.mID]["ImgAssetID"]]["FileName"], typeof(Sprite)) as Sprite;
			}
			newObj.transform.SetParent(mpTab[(int)entry.Value["Type"]].transform);
			newObj.transform.localRotation = Quaternion.identity;
			newObj.transform.localPosition = new Vector3(0,0,0);
			newObj.transform.localScale = new Vector3(1,1,1);
			// An owned hero's panel loses its material. An unowned Type 3 hero also loses it and
			// is tinted black. Other unowned heroes keep the prefab's material.
			if (CPlayerDataMgr.GetInst().FindHero(newObj.mID))
			{
				newObj.GetComponent<Image>().material = null;
			}
			else if ((int)entry.Value["Type"] == 3)
			{
				newObj.GetComponent<Image>().material = null;
				newObj.GetComponent<Image>().color = new Color(0, 0, 0, 255);
			}

            SetLanguage();
        }
		// Each tab builds its layout only after all panels are parented, then starts closed.
		for (int i = 0; i < mpTab.Length; ++i)
		{
			mpTab[i].Create();
			mpTab[i].Close();
		}
	}

	public void TabOpen()
	{
		// The saved selected character decides which tab opens; its ID goes to Change.
		int mtemptype = (int)CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["Type"];
		int mtempID = (int)CTable_LoadMgr.GetInst().mpHeroDic[CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum]["ID"];
		mpScrollRect.content = mpTab[mtemptype].GetComponent<RectTransform>();
		for (int i = 0; i < mpTab.Length; ++i)
		{
			if (i == mtemptype)
			{
				mpTab[i].Open();
				SetNotice(false, i);
				mpToggle[i].isOn = true;
			}
			else
			{
				mpToggle[i].isOn = false;
				mpTab[i].Close();
			}
		}
		mpTab[mtemptype].Change(mtempID);
		// Setting mCurrentTab here makes a later click on this same tab a no-op.
		mCurrentTab = mtemptype;
		mpTab[mtemptype].SetChar_info((int)CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum);
	}
}
