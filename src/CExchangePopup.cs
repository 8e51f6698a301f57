using System;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;

// Token: 0x02000020 RID: 32
public class CExchangePopup : CMold
{
	// Token: 0x060000C1 RID: 193 RVA: 0x000065E3 File Offset: 0x000047E3
	public void SetType(int _Type)
	{
		this.mType = _Type;
	}

	// Token: 0x060000C2 RID: 194 RVA: 0x000065EC File Offset: 0x000047EC
	public void OnClickbtn_Ok2()
	{
		base.Close();
	}

	// Token: 0x060000C3 RID: 195 RVA: 0x000065F4 File Offset: 0x000047F4
	public override void Open()
	{
		switch (this.mType)
		{
		case 0:
			this.mpCancelBtn.SetActive(true);
			this.mpOkBtn.SetActive(true);
			this.mpOk2Btn.SetActive(false);
			this.mpText.text = CTable_LoadMgr.GetInst().mpStringDic[4031][CPlayerDataMgr.GetInst().mPlayerSaveData.LanguageType].ToString();
			break;
		case 1:
			this.mpCancelBtn.SetActive(false);
			this.mpOkBtn.SetActive(false);
			this.mpOk2Btn.SetActive(true);
			this.mpText.text = CTable_LoadMgr.GetInst().mpStringDic[4038][CPlayerDataMgr.GetInst().mPlayerSaveData.LanguageType].ToString();
			break;
		}
		base.Open();
	}

	// Token: 0x060000C4 RID: 196 RVA: 0x000066A9 File Offset: 0x000048A9
	public void Cancel()
	{
		base.Close();
	}

	// Token: 0x060000C5 RID: 197 RVA: 0x000066B1 File Offset: 0x000048B1
	public void OnClickbtn_Cancel()
	{
		this.Cancel();
	}

	// Token: 0x060000C6 RID: 198 RVA: 0x000066B9 File Offset: 0x000048B9
	public void BuyGold(int tID)
	{
		this.mID = tID;
	}

	// Token: 0x060000C7 RID: 199 RVA: 0x000066C2 File Offset: 0x000048C2
	public void OnClickbtn_Ok()
	{
		this.Buy();
	}

	// Token: 0x060000C8 RID: 200 RVA: 0x000066CC File Offset: 0x000048CC
	public void Buy()
	{
		if (CPlayerDataMgr.GetInst().mPlayerSaveData.mGem >= (int)CTable_LoadMgr.GetInst().mpStoreDic[this.mID]["Price"])
		{
			CPlayerDataMgr.GetInst().mPlayerSaveData.mGold += (int)CTable_LoadMgr.GetInst().mpStoreDic[this.mID]["Count"];
			CPlayerDataMgr.GetInst().mPlayerSaveData.mGem -= (int)CTable_LoadMgr.GetInst().mpStoreDic[this.mID]["Price"];
			FirebaseAnalytics.LogEvent("Store", new Parameter[]
			{
				new Parameter("UID", CPlayerDataMgr.GetInst().mUserID),
				new Parameter("Stage", (long)CPlayerDataMgr.GetInst().mPlayerSaveData.mCurrentStage),
				new Parameter("Product", (long)this.mID),
				new Parameter("Price", (long)((int)CTable_LoadMgr.GetInst().mpStoreDic[this.mID]["Price"])),
				new Parameter("Get", (long)((int)CTable_LoadMgr.GetInst().mpStoreDic[this.mID]["Count"])),
				new Parameter("Day", DateTime.Now.ToString("yyyy-MM-dd")),
				new Parameter("Time", DateTime.Now.ToString("HH:mm:ss"))
			});
			this.mpPopup.mpMainUI.mpTopUI.SetCash();
			this.mpPopup.mpMainUI.mpTopUI.SetCoin();
			CPlayerDataMgr.GetInst().Player_Save();
			CloudSave.Instance.SaveToCloud(JsonUtility.ToJson(CPlayerDataMgr.GetInst().mPlayerSaveData));
			base.Close();
		}
	}

	// Token: 0x040000C0 RID: 192
	public CPopup mpPopup;

	// Token: 0x040000C1 RID: 193
	public Text mpText;

	// Token: 0x040000C2 RID: 194
	public Text mpCancelText;

	// Token: 0x040000C3 RID: 195
	public Text mpOkText;

	// Token: 0x040000C4 RID: 196
	public GameObject mpCancelBtn;

	// Token: 0x040000C5 RID: 197
	public GameObject mpOkBtn;

	// Token: 0x040000C6 RID: 198
	public GameObject mpOk2Btn;

	// Token: 0x040000C7 RID: 199
	private int mID;

	// Token: 0x040000C8 RID: 200
	private int mType;
}
