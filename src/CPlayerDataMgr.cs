using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Token: 0x02000008 RID: 8
public class CPlayerDataMgr
{
	private CPlayerDataMgr()
	{
		CPlayerDataMgr.mpInstance = null;
	}

	// Token: 0x06000033 RID: 51 RVA: 0x00002F1A File Offset: 0x0000111A
	public void Create()
	{
		if (this.Player_Load() == null)
		{
			this.mPlayerSaveData = new CPlayerSaveData();
			this.mPlayerSaveData.mCurrentStage = 1;
			this.mPlayerSaveData.mMaxStage = 1;
			this.mPlayerSaveData.mSelectCharNum = 1;
			this.mPlayerSaveData.mBestCombo = 0;
			this.mPlayerSaveData.mBestScore = 0L;
			this.mPlayerSaveData.mGem = 0;
			this.mPlayerSaveData.mGold = 0L;
			this.mPlayerSaveData.mItemData = new CPlayerSaveData.ItemData();
			this.mPlayerSaveData.mItemData.mBooster = 0;
			this.mPlayerSaveData.mItemData.mShield = 0;
			this.mPlayerSaveData.mIsAudio_Mute = false;
			SystemLanguage systemLanguage = Application.systemLanguage;
			if (systemLanguage != SystemLanguage.English)
			{
				if (systemLanguage != SystemLanguage.Korean)
				{
					this.mPlayerSaveData.LanguageType = "EN";
				}
				else
				{
					this.mPlayerSaveData.LanguageType = "KOR";
				}
			}
			else
			{
				this.mPlayerSaveData.LanguageType = "EN";
			}
			this.mPlayerSaveData.mHero = "1-0";
			this.mPlayerSaveData.mAdCoolTime = new CPlayerSaveData.AdCoolTime();
			this.mPlayerSaveData.mAdCoolTime.mAd_GemCool = 60;
			this.mPlayerSaveData.mStageClearEventData = new CPlayerSaveData.StageClearEventData();
			this.mPlayerSaveData.mStageClearEventData.mNextEvent_Stage = 10;
			this.mPlayerSaveData.mpClearInfo = new CPlayerSaveData.ClearInfo();
		}
		else
		{
			this.mPlayerSaveData = this.Player_Load();
			if (((object)this.mPlayerSaveData.mHero.Split(new char[]
			{
				','
			})[0]).Equals("1"))
			{
				this.HeroError();
			}
		}
		this.CreateHeroArray();
		this.Create_TabInfo();
	}

	// Token: 0x06000034 RID: 52 RVA: 0x000030F0 File Offset: 0x000012F0
	public void TabInfo_Save()
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		for (int i = 0; i < this.TabInfoArray.Length; i++)
		{
			stringBuilder.Append(this.TabInfoArray[i]);
			stringBuilder.Append("-");
		}
		string text = stringBuilder.ToString();
		text = text.Substring(0, text.Length - 1);
		PlayerPrefs.SetString("TabInfo", text);
		this.Create_TabInfo();
	}

	// Token: 0x06000035 RID: 53 RVA: 0x0000316E File Offset: 0x0000136E
	public void Create_TabInfo()
	{
		if (this.TabInfo_Load().Equals(string.Empty))
		{
			string value = "0-0-0-0";
			PlayerPrefs.SetString("TabInfo", value);
		}
		this.TabInfoArray = this.TabInfo_Load().Split(new char[]
		{
			'-'
		});
	}

	// Token: 0x06000036 RID: 54 RVA: 0x000031AE File Offset: 0x000013AE
	public string TabInfo_Load()
	{
		return PlayerPrefs.GetString("TabInfo");
	}

	// Token: 0x06000037 RID: 55 RVA: 0x000031BC File Offset: 0x000013BC
	public void HeroError()
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		for (int i = 0; i < this.mPlayerSaveData.mHero.Split(new char[]
		{
			','
		}).Length; i++)
		{
			stringBuilder.Append(this.mPlayerSaveData.mHero.Split(new char[]
			{
				','
			})[i]);
			stringBuilder.Append("-");
			stringBuilder.Append(0);
			stringBuilder.Append(",");
		}
		string text = stringBuilder.ToString();
		text = text.Substring(0, text.Length - 1);
		this.mPlayerSaveData.mHero = text;
	}

	// Token: 0x06000038 RID: 56 RVA: 0x00003268 File Offset: 0x00001468
	public void CreateHeroArray()
	{
		char[] separator = new char[]
		{
			','
		};
		string[] array = this.mPlayerSaveData.mHero.Split(separator);
		this.mpHeroDic = new Dictionary<int, CHero>();
		int i = 0;
		while (i < array.Length)
		{
			string[] array2 = array[i].Split(new char[]
			{
				'-'
			});
			CHero chero = new CHero();
			chero.mID = int.Parse(array2[0]);
			chero.mLevel = int.Parse(array2[1]);
			this.mpHeroDic[chero.mID] = chero;
			i++;
		}
	}

	// Token: 0x06000039 RID: 57 RVA: 0x00003300 File Offset: 0x00001500
	public bool AddHero(int tID)
	{
		if (!this.FindHero(tID))
		{
			CPlayerSaveData cplayerSaveData = this.mPlayerSaveData;
			string mHero = this.mPlayerSaveData.mHero;
			cplayerSaveData.mHero = string.Concat(new object[]
			{
				mHero,
				",",
				tID,
				"-0"
			});
			this.CreateHeroArray();
			return true;
		}
		if (this.mpHeroDic[tID].mLevel < 5)
		{
			this.Hero_LevelUp(tID);
		}
		return false;
	}

	// Token: 0x0600003A RID: 58 RVA: 0x00003388 File Offset: 0x00001588
	public void Hero_LevelUp(int tID)
	{
		this.mpHeroDic[tID].mLevel++;
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		foreach (KeyValuePair<int, CHero> keyValuePair in this.mpHeroDic)
		{
			stringBuilder.Append(keyValuePair.Key);
			stringBuilder.Append("-");
			stringBuilder.Append(keyValuePair.Value.mLevel);
			stringBuilder.Append(",");
		}
		string text = stringBuilder.ToString();
		text = text.Substring(0, text.Length - 1);
		this.mPlayerSaveData.mHero = text;
	}

	// Token: 0x0600003B RID: 59 RVA: 0x0000345C File Offset: 0x0000165C
	public bool FindHero(int tID)
	{
		return this.mpHeroDic.ContainsKey(tID);
	}

	// Token: 0x0600003C RID: 60 RVA: 0x00003477 File Offset: 0x00001677
	public static CPlayerDataMgr GetInst()
	{
		if (CPlayerDataMgr.mpInstance == null)
		{
			CPlayerDataMgr.mpInstance = new CPlayerDataMgr();
		}
		return CPlayerDataMgr.mpInstance;
	}

	// Token: 0x0600003D RID: 61 RVA: 0x0000348F File Offset: 0x0000168F
	public void Player_Save()
	{
		PlayerPrefs.SetString("save", AES.Encrypt(JsonUtility.ToJson(this.mPlayerSaveData), this.Key));
	}

	// Token: 0x0600003E RID: 62 RVA: 0x000034B4 File Offset: 0x000016B4
	public CPlayerSaveData Player_Load()
	{
		CPlayerSaveData result;
		try
		{
			result = JsonUtility.FromJson<CPlayerSaveData>(AES.Decrypt(PlayerPrefs.GetString("save"), this.Key));
		}
		catch
		{
			result = JsonUtility.FromJson<CPlayerSaveData>(PlayerPrefs.GetString("save"));
		}
		return result;
	}

	// Token: 0x0600003F RID: 63 RVA: 0x00003504 File Offset: 0x00001704
	public void SetCoin(int tCoin)
	{
		this.mPlayerSaveData.mGold += tCoin;
	}

	// Token: 0x06000040 RID: 64 RVA: 0x000035EA File Offset: 0x000017EA
	public long GetCoin()
	{
		return this.mPlayerSaveData.mGold;
	}

	// Token: 0x04000013 RID: 19
	private static CPlayerDataMgr mpInstance = null;

	// Token: 0x04000014 RID: 20
	public CPlayerSaveData mPlayerSaveData;

	// Token: 0x04000015 RID: 21
	public List<Dictionary<string, object>> LanguageData;

	// Token: 0x04000016 RID: 22
	public int mComboCount;

	// Token: 0x04000017 RID: 23
	public int mBgmNumber;

	// Token: 0x04000018 RID: 24
	public Dictionary<int, CHero> mpHeroDic;

	// Token: 0x04000019 RID: 25
	public string[] TabInfoArray;

	// Token: 0x0400001A RID: 26
	public string mUserID = string.Empty;

	// Token: 0x0400001B RID: 27
	public readonly string Key = "YOUR_SAVE_ENCRYPTION_KEY";
}
