/*
 * Character selection carousel. Create collects every CCharacter_info child, inactive ones
 * included. Update compares the selected panel's ID with the last ID shown and refreshes only when
 * they differ, through Change then SetChar_info. SetChar_info fills the name, price or level and
 * buttons from the hero and string tables. OnClickbtn_Select equips an owned hero on the ball and
 * saves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CSnapScrolling : MonoBehaviour
{
	public CCharacters_Select mpCharSelect;
	public CCharacter_info[] instPans;
	public int selectedPanID;
	/// <summary>
	/// Starts at -1, so the first Update always fills in the selected hero.
	/// </summary>
	public int mTempSelectNum = -1;

	#region Public Function
	public void Create()
	{
		instPans = GetComponentsInChildren<CCharacter_info>(true);
		selectedPanID = 0;
	}

	public void Open()
	{
		gameObject.SetActive(true);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	public void Change(int tID)
	{
		for (int i = 0; i < instPans.Length; i++)
		{
			// With no panel carrying tID, selectedPanID stays put while mTempSelectNum changes, so
			// the next Update switches back to that panel's hero.
			if (instPans[i].mID == tID)
			{
				selectedPanID = i;
			}
		}
		mTempSelectNum = tID;
		// Makes this carousel the one mpCharSelect refers to.
		mpCharSelect.mpSnapScrolling = this;
	}

	public void SetChar_info(int tID)
	{
		Dictionary<string, object> tHero = CTable_LoadMgr.GetInst().mpHeroDic[tID];
		bool tIsGet = CPlayerDataMgr.GetInst().FindHero(tID);

		// The hero's StringID picks a row of the string table, and the player's language picks the
		// column.
		mpCharSelect.mpChar_Name.text = CTable_LoadMgr.GetInst().mpStringDic[(int)tHero["StringID"]][CPlayerDataMgr.GetInst().mPlayerSaveData.LanguageType].ToString();
		// PayType 3 shows "-" in place of a price; other prices are grouped, for example 1500 as
		// 1,500.
		mpCharSelect.mpChar_Value.text = (int)tHero["PayType"] == 3 ? "-" : ((int)tHero["Price"]).ToString("#,##0");
		// The stored level counts from 0, so mLevel 0 shows as Lv.1; unowned heroes show no level.
		mpCharSelect.mpLevel.text = tIsGet ? "Lv." + (CPlayerDataMgr.GetInst().mpHeroDic[tID].mLevel + 1) : string.Empty;
		mpCharSelect.mpValue.SetActive(!tIsGet);
		mpCharSelect.mpChar_BuyBtn.gameObject.SetActive(!tIsGet);
		mpCharSelect.mpSelect.SetActive(tIsGet);
		if (tIsGet)
		{
			Change_info(tID);
		}
	}

	public void Change_info(int tID)
	{
		for (int i = 0; i < instPans.Length; i++)
		{
			if (instPans[i].mID == tID)
			{
				// An owned hero's panel loses its material and gets a white tint.
				instPans[i].GetComponent<Image>().material = null;
				instPans[i].GetComponent<Image>().color = Color.white;
			}
		}
	}

	public void OnClickbtn_Pan(int tID)
	{
		CEffectMgr.GetInst().Play(CEnums.eSound.BTN_CLICK);
		Change(tID);
		SetChar_info(tID);
	}

	public void OnClickbtn_Select()
	{
		// The hero equipped is the one at selectedPanID; unowned heroes are ignored without a
		// sound.
		int tID = instPans[selectedPanID].mID;
		if (CPlayerDataMgr.GetInst().FindHero(tID))
		{
			CEffectMgr.GetInst().Play(CEnums.eSound.BTN_CLICK);
			mpCharSelect.mpMiddleUI.mpMainUI.mpInGame.mpBall.Char_Change(tID);
			CPlayerDataMgr.GetInst().Player_Save();
		}
	}
	#endregion Public Function

	void Update()
	{
		// Needs Create to have run with at least one panel, or indexing instPans fails.
		if (mTempSelectNum != instPans[selectedPanID].mID)
		{
			Change(instPans[selectedPanID].mID);
			SetChar_info(instPans[selectedPanID].mID);
		}
	}
}
