/*
 * Store listener for Unity IAP. InitIAP registers every store-table row with PayType 0 as a
 * consumable whose product ID is the row key as text. Unity IAP then calls OnInitialized, which
 * stores the controller and extensions that BuyCash and RestorePurchase use; before that, both
 * would meet null references. ProcessPurchase maps the product back to its row, adds the row's
 * Count to the gems, refreshes the cash display, saves and shows the get popup. Failures are only
 * logged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class unityIAP : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// The last unityIAP to wake becomes instance.
	/// </summary>
	public static unityIAP instance;
	public CMainUI mpMainUI;

	IStoreController mpController;
	IExtensionProvider mpExtensions;

	void Awake()
	{
		instance = this;
	}

	#region Public Function
	public void InitIAP()
	{
		ConfigurationBuilder tBuilder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		foreach (KeyValuePair<int, Dictionary<string, object>> temp in CTable_LoadMgr.GetInst().mpStoreDic)
		{
			if ((int)temp.Value["PayType"] == 0)
			{
				tBuilder.AddProduct(temp.Key.ToString(), ProductType.Consumable);
			}
		}
		UnityPurchasing.Initialize(this, tBuilder);
	}

	public void BuyCash(int tID)
	{
		CEffectMgr.GetInst().Play(CEnums.eSound.BTN_CLICK);
		// Row 101 is bought as product "101", the same ID InitIAP registered.
		mpController.InitiatePurchase(tID.ToString());
	}

	public void RestorePurchase()
	{
		// Restores through the Google Play store extension; only the result is logged.
		mpExtensions.GetExtension<IGooglePlayStoreExtensions>().RestoreTransactions((tResult) =>
		{
			Debug.Log("RestorePurchase : " + tResult);
		});
	}

	public void OnInitialized(IStoreController tController, IExtensionProvider tExtensions)
	{
		mpController = tController;
		mpExtensions = tExtensions;
	}

	public void OnInitializeFailed(InitializationFailureReason tError)
	{
		Debug.Log("InitIAP failed : " + tError);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs tArgs)
	{
		// Parses the product ID back to the store-table key that InitIAP turned into text.
		int tID = int.Parse(tArgs.purchasedProduct.definition.id);
		CPlayerDataMgr.GetInst().mPlayerSaveData.mGem += (int)CTable_LoadMgr.GetInst().mpStoreDic[tID]["Count"];
		mpMainUI.mpTopUI.SetCash();
		CPlayerDataMgr.GetInst().Player_Save();
		mpMainUI.mpPopup.mpGetPopup.Open();
		// Complete tells Unity IAP the gems were granted, so the purchase is not delivered again.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product tProduct, PurchaseFailureReason tReason)
	{
		Debug.Log("BuyCash failed : " + tProduct.definition.id + " " + tReason);
	}
	#endregion Public Function
}
