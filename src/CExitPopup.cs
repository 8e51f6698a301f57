using UnityEngine;
using UnityEngine.UI;

// Token: 0x02000022 RID: 34
public class CExitPopup : CMold
{
	// Token: 0x060000D3 RID: 211 RVA: 0x00006B2A File Offset: 0x00004D2A
	public override void Open()
	{
		this.mpText.text = CTable_LoadMgr.GetInst().mpStringDic[4030][CPlayerDataMgr.GetInst().mPlayerSaveData.LanguageType].ToString();
		base.Open();
	}

	// Token: 0x060000D4 RID: 212 RVA: 0x00006B56 File Offset: 0x00004D56
	public void Cancel()
	{
		base.Close();
	}

	// Token: 0x060000D5 RID: 213 RVA: 0x00006B5E File Offset: 0x00004D5E
	public void OnClickbtn_Cancel()
	{
		this.Cancel();
	}

	// Token: 0x060000D6 RID: 214 RVA: 0x00006B66 File Offset: 0x00004D66
	public void OnClickbtn_Exit()
	{
		Application.Quit();
	}

	// Token: 0x040000CE RID: 206
	public CMainUI mpMainUI;

	// Token: 0x040000CF RID: 207
	public Text mpText;

	// Token: 0x040000D0 RID: 208
	public Text mpCancelText;

	// Token: 0x040000D1 RID: 209
	public Text mpOkText;
}
