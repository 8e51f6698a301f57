/*
 * Offers the gem box or the gold box. Open fills the title and both box prices from the tables,
 * then plays the show animation. Cancel plays the hide animation. Each choice goes to the bottom
 * bar's box handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class GachaSelectPopup : CMold
{
	public CPopup mpPopup;
    public Text mpTitle;
    public Text mpGemValue;
    public Text mpGoldValue;
	public Animator mpAnimator;
	public override void Open()
    {
		CEffectMgr.GetInst().Play(2);
		mpTitle.text =  CTable_LoadMgr.GetInst().mpStringDic[4039][CPlayerDataMgr.GetInst().mPlayerSaveData.LanguageType].ToString();
		mpGemValue.text = CTable_LoadMgr.GetInst().mpBoxDic[2001]["Price"].ToString();
		mpGoldValue.text = CTable_LoadMgr.GetInst().mpBoxDic[2002]["Price"].ToString();

		base.Open();
		mpAnimator.SetTrigger("show");
	}

	public override void Close()
	{
		mpPopup.Popup_Close();
		base.Close();
	}

	public void Cancel()
	{
		CEffectMgr.GetInst().Play(2);
		mpAnimator.SetTrigger("hide");
	}

	public void OnClickbtn_GaCha(int tType)
    {
		// Type 0 is the gem box and 1 the gold box; other values are ignored.
		switch(tType)
        {
			case 0:
				mpPopup.mpMainUI.mpBottom.OnClickbtn_GemBox();
				break;
			case 1:
				mpPopup.mpMainUI.mpBottom.OnClickbtn_GoldBox();
				break;
		}
    }
}
