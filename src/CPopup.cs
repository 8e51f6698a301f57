/*
 * Root of the popups. Popup_Open maps index 1 to settings, 2 to gacha and 3 to notice, and any
 * other index does nothing. Popup_Close hides only the background objects, not the popups
 * themselves.
 */
using UnityEngine;

public class CPopup : MonoBehaviour
{
	public CMainUI mpMainUI;
	public GameObject[] mpBackGround;

	public CSettingPopup mpSettingPopup;
	public CGachaPopup mpGachaPopup;
	public CNoticePopup mpNoticePopup;
	public CShopPopup mpShopPopup;
	public CExchangePopup mpExchangePopup;
	public CGetPopup mpGetPopup;
	public GachaSelectPopup mpGachaSelectPopup;

	#region Public Function
	public void Popup_Open(int tIndex)
	{
		switch (tIndex)
		{
			case 1:
				mpSettingPopup.Open();
				break;
			case 2:
				mpGachaPopup.Open();
				break;
			case 3:
				mpNoticePopup.Open();
				break;
		}
	}

	public void Popup_Close()
	{
		for (int i = 0; i < mpBackGround.Length; i++)
		{
			mpBackGround[i].SetActive(false);
		}
	}
	#endregion Public Function
}
