/*
 * Serializable player save record holding currency, scores, stage progress, settings, item counts,
 * last-clear details and an ad cooldown, with nested classes grouping related values. Fields with
 * initializers (vibration on, language EN, help stage 1) take those values whenever a new instance
 * is built.
 */
using UnityEngine;
using System;

[Serializable]
public class CPlayerSaveData
{
	public string mID;
	public int mSelectCharNum;
	public int mCurrentStage;
	public long mGold;
	public int mGem;
	public long mBestScore;
	public long mTotalScore;
	public int mBestCombo;
	public int mMaxStage;
	public bool mIsAudio_Mute;
	public int mVisit;
	public int mADCount;

	public string mSaveDay; //데이터 저장된 날짜!
	public bool mIsRate;
	public bool mIsAds;
	public bool mIsFirstGacha;

	[Serializable]
	public class StageClearEventData
	{
		public int mNextEvent_Stage;

	}
	public StageClearEventData mStageClearEventData;

	[Serializable]
	public class Help
    {
		public int mCount;
		public int mStage = 1;
    }
	[Serializable]
	public class ItemData
	{
		public int mBooster;
		public int mShield;
	}
	public ItemData mItemData;

	public string mHero;

	[Serializable]
	public class ClearInfo
    {
		public bool mIsClearData;

		public int ClearStage;
		public int Combo;
		public int ComboCount;
		public int Fever_Level;
		public long Score;
		public float Gold_Score;
		public long Prev_Score;

		public bool mIsShield;
	}
	public ClearInfo mpClearInfo;

	/// <summary>
	/// CCircle_Piece checks this before vibrating.
	/// </summary>
	public bool mIsVibration = true;

	[Serializable]
	public class AdCoolTime
    {
		public int mAd_GemCool;
	}
	public AdCoolTime mAdCoolTime;

	public string LanguageType = CTable_LoadMgr.E_Language.EN.ToString();

	/// <summary>
	/// Unlike the other nested records, this one is created by the field initializer.
	/// </summary>
	public Help mpHelp = new Help();
	public int mProductId;
}
