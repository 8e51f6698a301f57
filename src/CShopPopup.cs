/*
 * Fills and runs the shop. Create writes count and price labels for every store row with ShopType
 * 0. Buy_Gold sends gem-for-gold trades through the exchange popup, and Buy_Gem hands cash
 * purchases to the IAP object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CShopPopup : CMold
{
	public CPopup mpPopup;
	public Animator mpAnimator;
	public Text mpShop_Text;
	public Text mpGacha_Text;
	public Text mpPree_Text;
	public Text mpAdsClean_Text;


	public Text[] mpCount;
	public Text[] mpPrice;

	/// <summary>
	/// Only receives the int.TryParse output; the result is used just to pick the integer or float
	/// branch.
	/// </summary>
	int Result;

	public GameObject mpReStoreBtn;
	public Text mpTitle;

	public void Create()
	{
		foreach (KeyValuePair<int, Dictionary<string, object>> temp in CTable_LoadMgr.GetInst().mpStoreDic)
		{
			if ((int)temp.Value["ShopType"] == 0)
			{
				// Store IDs start at 3001, so row 3001 fills slot 0 and row 3004 fills slot 3;
				// each label array needs a slot for every ShopType 0 row.
				mpCount[temp.Key - 3001].text = ((int)temp.Value["Count"]).ToString("#,##0");

				if ((int)temp.Value["PayType"] == 0)
				{
					// PayType 0 shows dollars: an int price of 3 prints "$ 3" and a float of 2.99
					// prints "$ 2.99". Other pay types show a grouped integer.
					if (int.TryParse(temp.Value["Price"].ToString(), out Result))
					{		 
						mpPrice[temp.Key - 3001].text = "$ " + ((int)temp.Value["Price"]).ToString("0.##");
					}
					else
					{
						mpPrice[temp.Key - 3001].text = "$ " + ((float)temp.Value["Price"]).ToString("0.##");
					}
				}
				else
				{
					mpPrice[temp.Key - 3001].text = ((int)temp.Value["Price"]).ToString("#,##0");
				}
			}
		}
	}
	

	public override void Close()
	{
		mpPopup.Popup_Close();
		base.Close();
	}

	public void SetLanguage()
	{
		mpTitle.text = (string)CTable_LoadMgr.GetInst().mpStringDic[4003][CPlayerDataMgr.GetInst().mPlayerSaveData.LanguageType];
	}

	public void Buy_Gold(int tID)
	{
		if(CPlayerDataMgr.GetInst().mPlayerSaveData.mGem >= (int)CTable_LoadMgr.GetInst().mpStoreDic[tID]["Price"])
		{
			// Type 0 sets the exchange popup to trade mode; type 1 is the not-enough-gems message.
			mpPopup.mpExchangePopup.SetType(0);

			mpPopup.mpExchangePopup.BuyGold(tID);
			mpPopup.mpExchangePopup.Open();
		}
		else
		{
			mpPopup.mpExchangePopup.SetType(1);//보석 모자름 .
			mpPopup.mpExchangePopup.Open();
		}
	}

	public void Buy_Gem(int tID)
	{
		mpPopup.mpMainUI.mpIAP.BuyCash(tID);
	}

	public void Ani_Open()
	{
		mpAnimator.SetTrigger("show");
	}

	public void Ani_Close()
	{
		CEffectMgr.GetInst().Play(2);
		mpAnimator.SetTrigger("hide");
	}

	public override void Open()
	{
		mpReStoreBtn.SetActive(false);
		base.Open();

		Ani_Open();
	}

	public void OnClickbtn_ReStore()
	{
		mpPopup.mpMainUI.mpMainScene.mpIAP.RestorePurchase();
	}  
}
