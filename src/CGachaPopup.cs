/*
 * Runs a gacha reveal. SetItem loads the reward's icon and name from the tables. Open picks the
 * box sprite by Type and starts a timed chain: Ani_Open, then Fx_Open one second later, then
 * Item_Open 3 or 1.8 seconds after that, which shows the reward. Create must run first so both
 * effect objects exist. Close and SelectHero dismiss the popup and call Init to reset it for the
 * next draw.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class CGachaPopup : CMold
{
	public CPopup mpPopup;
	public Animator mpAnimator;
	public Text mpGacha_Text;

	public Image mpIcon;
	public Text mpText;

	public GameObject mpGacha_Fx2;
	public GameObject mpGacha_Fx1;

	public  GameObject mpBox;
	public Image mpBoxImg;
	public Button mpOkBtn;
	public Button mpSelectBtn;

	public GameObject Small_Light;
	public GameObject mpNew_Hero;

	public GameObject mpBtn_Shared;

	public int Type;

	public bool mIsHero = false;
	int mID;

	/// <summary>
	/// Only _Type 0 and 1 change the label; any other value keeps the old text but still marks the
	/// reward as a hero.
	/// </summary>
	public void New_Hero(int _Type)
	{
		mIsHero = true;

		switch (_Type)
		{
			case 0:
				mpNew_Hero.GetComponent<Text>().text = "New Hero!";
				break;

			case 1:
				mpNew_Hero.GetComponent<Text>().text = "Level Up!!!";
				break;
		}
	}
	public void new_Hero_Open()
	{
		mpNew_Hero.SetActive(true);
	}

	public void new_Hero_Close()
	{
		mpNew_Hero.SetActive(false);
	}

	/// <summary>
	/// Each effect is built from its prefab only once and parented at this popup's origin; later
	/// calls just hide the existing object.
	/// </summary>
	public void Create()
	{
		if (mpGacha_Fx2 == null)
		{
			mpGacha_Fx2 = Instantiate(CPfMgr.GetInst().mpGachaBox_02_fx);

			mpGacha_Fx2.transform.SetParent(transform);
			mpGacha_Fx2.transform.localPosition = new Vector3(0, 0, 0);
			mpGacha_Fx2.SetActive(false);
		}
		else
		{
			mpGacha_Fx2.SetActive(false);
		}

		if (mpGacha_Fx1 == null)
		{
			mpGacha_Fx1 = Instantiate(CPfMgr.GetInst().mpGachaBox_01_fx);

			mpGacha_Fx1.transform.SetParent(transform);
			mpGacha_Fx1.transform.localPosition = new Vector3(0, 0, 0);
			mpGacha_Fx1.SetActive(false);
		}
		else
		{
			mpGacha_Fx1.SetActive(false);
		}
	}

	public void Light_Open()
	{
		Small_Light.SetActive(true);
	}

	public void Light_Close()
	{
		Small_Light.SetActive(false);
	}
	
	public void SetLanguage()
	{

	}

	public void Init()
	{
		mpOkBtn.gameObject.SetActive(false);
		mpSelectBtn.gameObject.SetActive(false);
		mpBox.SetActive(true);
		mpIcon.gameObject.SetActive(false);
		mpBtn_Shared.gameObject.SetActive(false);

		mIsHero = false;
		new_Hero_Close();
		Light_Close();

		// Only the effect for the current Type is hidden; the other one is left as it is.
		if (Type == 0)
		{
			mpGacha_Fx1.SetActive(false);
		}
		else
		{
			mpGacha_Fx2.SetActive(false);
		}
	}

	public override void Close()
	{	
		if(mpPopup.mpMainUI.mpGameEndUI.gameObject.activeInHierarchy == true)
		{
			mpPopup.mpMainUI.mpGameEndUI.Gacha_Chk();
		}

		CEffectMgr.GetInst().Play(2);

		// If the selection popup is still active, the shared popup layer stays open and only
		// background 1 is hidden.
		if (mpPopup.mpGachaSelectPopup.gameObject.activeInHierarchy == false)
		{
			mpPopup.Popup_Close();
		}
		else
		{
			mpPopup.mpBackGround[1].SetActive(false);
		}

		Init();
		base.Close();
	}

	public void SelectHero()
	{
		// Swaps the ball's character only when the drawn hero differs from the one already
		// selected.
		if (CPlayerDataMgr.GetInst().mPlayerSaveData.mSelectCharNum != mID)
		{
			mpPopup.mpMainUI.mpInGame.mpBall.Char_Change(mID);
		}

		if (mpPopup.mpGachaSelectPopup.gameObject.activeInHierarchy == true)
		{
			mpPopup.mpGachaSelectPopup.gameObject.SetActive(false);
		}
		
		CEffectMgr.GetInst().Play(2);
		mpPopup.Popup_Close();
		Init();

		// If the game end screen is showing, picking the hero restarts the run through its retry
		// handler.
		if (mpPopup.mpMainUI.mpGameEndUI.gameObject.activeInHierarchy == true)
		{		  
			mpPopup.mpMainUI.mpGameEndUI.OnClickbtn_ReTry();
		}

		base.Close();
	}

	public void SetItem(bool tIsHero, int tID)
	{	
		mIsHero = tIsHero;
		mID = tID;

		if (tIsHero)
		{
			// The hero row supplies an image asset ID, whose row gives the file name under
			// Character, and a string ID, whose row gives the name in the saved language.
			mpIcon.sprite = Resources.Load<Sprite>("Character/" + CTable_LoadMgr.GetInst().mpImgAssetDic[(int)CTable_LoadMgr.GetInst().mpHeroDic[tID]["ImgAssetID"]]["FileName"]);
			mpText.text = CTable_LoadMgr.GetInst().mpStringDic[(int)CTable_LoadMgr.GetInst().mpHeroDic[tID]["StringID"]][CPlayerDataMgr.GetInst().mPlayerSaveData.LanguageType].ToString();
		}
		else
		{
			mpIcon.sprite = Resources.Load<Sprite>("UI/Icon/" + CTable_LoadMgr.GetInst().mpImgAssetDic[(int)CTable_LoadMgr.GetInst().mpItemDic[tID]["ImgAssetID"]]["FileName"]);
			// Items append the table Count, so a Count of 5 shows as "name x 5".
			mpText.text = CTable_LoadMgr.GetInst().mpStringDic[(int)CTable_LoadMgr.GetInst().mpItemDic[tID]["StringID"]][CPlayerDataMgr.GetInst().mPlayerSaveData.LanguageType] + " x " + CTable_LoadMgr.GetInst().mpItemDic[tID]["Count"];
		}
		
		// Sizes the Image to whichever sprite was just loaded.
		mpIcon.SetNativeSize();
		
	}

	public void Fx_Open()
	{
		if (Type == 0)
		{
			mpGacha_Fx1.SetActive(true);
			// Invoke finds Item_Open by name, so renaming that method breaks the reveal.
			Invoke("Item_Open", 3);
		}
		else
		{
			mpGacha_Fx2.SetActive(true);	
			Invoke("Item_Open", 1.8f);
		}

		
	}

	public void Item_Open()
	{
		// Refreshes the shield, cash and coin displays before the reward appears.
		mpPopup.mpMainUI.mpTopUI.SetShield();
		mpPopup.mpMainUI.mpTopUI.SetCash();
		mpPopup.mpMainUI.mpTopUI.SetCoin();

		mpBox.SetActive(false);
		mpBtn_Shared.gameObject.SetActive(true);
		mpIcon.gameObject.SetActive(true);
        mpOkBtn.gameObject.SetActive(true);
        

        Light_Open();

		// Only heroes get the new-hero label and the select button; items offer only OK and share.
		if (mIsHero)
		{
			new_Hero_Open();
			mpSelectBtn.gameObject.SetActive(true);	
		}
		
	}

	public void Ani_Open()
	{

		if (Type == 0)
		{
			mpGacha_Fx1.SetActive(false);
		}
		else
		{
			mpGacha_Fx2.SetActive(false);
		}
		Invoke("Fx_Open", 1.0f);
	}

	public void Ani_Close()
	{
		
	}

	public void OnClickbtn_Shared()
	{
		mpPopup.mpMainUI.StartShare(mpBtn_Shared);
	}

	public override void Open()
	{
		if(Type == 0)
		{
			// Type 0 uses icon_randombox_01, and any other Type uses icon_randombox.
			mpBoxImg.sprite = Resources.Load<Sprite>("UI/Icon/" + "icon_randombox_01");
		}
		else
		{
			mpBoxImg.sprite = Resources.Load<Sprite>("UI/Icon/" + "icon_randombox");
		}
		base.Open();

		Ani_Open();
	}
}
