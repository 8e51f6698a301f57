/*
 * Shows a popup with string 4037 in the saved language; the cancel button closes it through the
 * base popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class CGetPopup : CMold
{
	public CMainUI mpMainUI;
    public Text mpText;
    public Text mpOkText;

	public override void Open()
	{
		mpText.text = CTable_LoadMgr.GetInst().mpStringDic[4037][CPlayerDataMgr.GetInst().mPlayerSaveData.LanguageType].ToString();
		base.Open();
	}

	public void Cancel()
	{
		base.Close();
	}

	public void OnClickbtn_Cancel()
	{		
		Cancel();
	}
}
