/*
 * Drives the settings screen: a menu plus language, creator and cloud pages, tracked in
 * mCurrentPage. Close2 steps back from a page to the menu, or on the menu plays the hide
 * animation. Sound and vibration toggles flip the saved flags, swap their indicator pairs and save
 * at once. A language change refreshes the other popups' text. Cloud save and load move the whole
 * save data as JSON.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class CSettingPopup : CMold
{
	public CPopup mpPopup;
	public GameObject mpMenu;

	public Animator mpAnimator;
	public Text mpTitle_Text;
	public Text mpLanguage_Text;
	public Text mpQuestion_Text;
	public Text mpCreator_Text;
	public Text mpVibration_Text;
	public Text mpBattery_Text;
	public Text mpSound_Text;
	public Text mpContent;
	public Text mpDay;

	/// <summary>
	/// 0 is the menu, 1 language, 2 creator, 3 cloud; each page button sets it, and Close2 resets
	/// it to 0.
	/// </summary>
	int mCurrentPage = 0;

	public GameObject mpLanguageTab;
	public GameObject mpCreatorTab;
	public GameObject mpCloudTab;

	/// <summary>
	/// Index 0 shows while the feature is on and index 1 while it is off, so each array needs two
	/// entries.
	/// </summary>
	public GameObject[] mpSound;
	public GameObject[] mpVibration;

	/// <summary>
	/// Also restores the menu, so the next Open starts on it.
	/// </summary>
	public override void Close()
	{
		mpPopup.Popup_Close();
		mpMenu.SetActive(true);
		base.Close();
	}

	public void Close2()
	{
		CEffectMgr.GetInst().Play(2);

		switch (mCurrentPage)
		{
			case 0:
				// On the menu only the hide animation is triggered, and the page stays 0.
				Ani_Close();
				break;
			case 1:
				mCurrentPage = 0;
				mpLanguageTab.SetActive(false);
				break;
			case 2:
				mCurrentPage = 0;
				mpCreatorTab.SetActive(false);
				break;
			case 3:
				mCurrentPage = 0;
				mpCloudTab.SetActive(false);
				break;
		}

		mpMenu.SetActive(true);
	}

	public void OnClickbtn_ChangeLanguage(int _Index)
	{
		CEffectMgr.GetInst().Play(2);
		// 0 : English
		// 1 : Korean

		switch (_Index)
		{
			case 0:
				CPlayerDataMgr.GetInst().mPlayerSaveData.LanguageType = "EN";
				break;
			case 1:
				CPlayerDataMgr.GetInst().mPlayerSaveData.LanguageType = "KOR";
				break;
		}

		// Other popups also show localized text, so each one is refreshed before the save data is
		// written.
		mpPopup.mpGachaPopup.SetLanguage();
		mpPopup.mpShopPopup.SetLanguage();
		mpPopup.mpMainUI.mpMiddleUI.mpCharSelect.SetLanguage();
		SetLanguage();
		CPlayerDataMgr.GetInst().Player_Save();
	}

	public void SetLanguage()
	{
		mpTitle_Text.text = (string)CTable_LoadMgr.GetInst().mpStringDic[4013][CPlayerDataMgr.GetInst().mPlayerSaveData.LanguageType];
		mpLanguage_Text.text = (string)CTable_LoadMgr.GetInst().mpStringDic[4014][CPlayerDataMgr.GetInst().mPlayerSaveData.LanguageType];
		mpQuestion_Text.text = (string)CTable_LoadMgr.GetInst().mpStringDic[4015][CPlayerDataMgr.GetInst().mPlayerSaveData.LanguageType];
		mpCreator_Text.text = (string)CTable_LoadMgr.GetInst().mpStringDic[4016][CPlayerDataMgr.GetInst().mPlayerSaveData.LanguageType];
		mpVibration_Text.text = (string)CTable_LoadMgr.GetInst().mpStringDic[4017][CPlayerDataMgr.GetInst().mPlayerSaveData.LanguageType];
		mpBattery_Text.text = (string)CTable_LoadMgr.GetInst().mpStringDic[4018][CPlayerDataMgr.GetInst().mPlayerSaveData.LanguageType];
		mpSound_Text.text = (string)CTable_LoadMgr.GetInst().mpStringDic[4019][CPlayerDataMgr.GetInst().mPlayerSaveData.LanguageType];
		// String 4032 uses '-' as a line break, which is turned into a newline for display.
		mpContent.text = CTable_LoadMgr.GetInst().mpStringDic[4032][CPlayerDataMgr.GetInst().mPlayerSaveData.LanguageType].ToString().Replace("-", "\n");
	}

	public void OnClickbtn_Language()
	{		
		CEffectMgr.GetInst().Play(2);
		mCurrentPage = 1;
		mpLanguageTab.SetActive(true);
		mpMenu.SetActive(false);
	}

	public void OnClickbtn_Question()
	{
		string email = "support@studio.example";
		string subject = EscapeURL("Bug Reports / Questions");
		// The body carries the device model and OS into the report.
		string body = EscapeURL("Please fill out the contents. : ) \n\n\n\n********\n" + "Device Model : " + SystemInfo.deviceModel + "\n\nDevice OS : " + SystemInfo.operatingSystem + "\n\n********");
		Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}

	string EscapeURL(string url)
	{
		return WWW.EscapeURL(url).Replace("+", "%20");
	}

	public void OnClickbtn_Creator()
	{
		CEffectMgr.GetInst().Play(2);
		mCurrentPage = 2;
		mpCreatorTab.SetActive(true);
		mpMenu.SetActive(false);
	}

	public void OnClickbtn_Vibration()
	{
		CEffectMgr.GetInst().Play(2);

		if (CPlayerDataMgr.GetInst().mPlayerSaveData.mIsVibration)
		{
			CPlayerDataMgr.GetInst().mPlayerSaveData.mIsVibration = false;
			mpVibration[0].SetActive(false);
			mpVibration[1].SetActive(true);
		}
		else
		{
			CPlayerDataMgr.GetInst().mPlayerSaveData.mIsVibration = true;
			mpVibration[0].SetActive(true);
			mpVibration[1].SetActive(false);
		}
		CPlayerDataMgr.GetInst().Player_Save();
	}

	public void OnClickbtn_Cloud()
	{
		CEffectMgr.GetInst().Play(2);
		mCurrentPage = 3;
		// Shows the day string stored in the save data.
		mpDay.text = CPlayerDataMgr.GetInst().mPlayerSaveData.mSaveDay;
		mpCloudTab.SetActive(true);
		mpMenu.SetActive(false);
	}

	public void OnClickbtn_Cloud_Save()
	{
		CEffectMgr.GetInst().Play(2);
		// mpDay is read right after SaveToCloud returns, so it shows mSaveDay as it stands at that
		// moment.
		CloudSave.Instance.SaveToCloud(JsonUtility.ToJson(CPlayerDataMgr.GetInst().mPlayerSaveData));
		mpDay.text = CPlayerDataMgr.GetInst().mPlayerSaveData.mSaveDay;
	}

	public void OnClickbtn_Cloud_Load()
	{
		CEffectMgr.GetInst().Play(2);
		// The loaded JSON replaces the save data wholesale, is saved locally, and mainScene_zero
		// is reloaded so the scene starts from the restored data.
		CloudSave.Instance.LoadFromCloud(dataToLoad => {
			CPlayerDataMgr.GetInst().mPlayerSaveData = JsonUtility.FromJson<CPlayerSaveData>(dataToLoad);
			CPlayerDataMgr.GetInst().Player_Save();
			SceneManager.LoadScene("mainScene_zero");
		});
	}

	public void SetVibration()
	{
		

		// Only updates the indicators to match the saved flag; the flag itself is not changed.
		if (CPlayerDataMgr.GetInst().mPlayerSaveData.mIsVibration)
		{
			mpVibration[0].SetActive(true);
			mpVibration[1].SetActive(false);
		}
		else
		{
			mpVibration[0].SetActive(false);
			mpVibration[1].SetActive(true);
		}
	}

	public void SetSound()
	{
		if (CPlayerDataMgr.GetInst().mPlayerSaveData.mIsAudio_Mute)
		{
			mpSound[0].SetActive(false);
			mpSound[1].SetActive(true);
		}
		else
		{
			mpSound[0].SetActive(true);
			mpSound[1].SetActive(false);
		}
	}

	public void OnClickbtn_Sound()
	{
		// Unmuting calls DoSoundOn and muting calls DoSoundOff; Player_Save then writes the new
		// flag in both cases.
		if (CPlayerDataMgr.GetInst().mPlayerSaveData.mIsAudio_Mute)
		{
			CPlayerDataMgr.GetInst().mPlayerSaveData.mIsAudio_Mute = false;
			CEffectMgr.GetInst().DoSoundOn();
			mpSound[0].SetActive(true);
			mpSound[1].SetActive(false);

		}
		else
		{
			CPlayerDataMgr.GetInst().mPlayerSaveData.mIsAudio_Mute = true;
			CEffectMgr.GetInst().DoSoundOff();
			mpSound[0].SetActive(false);
			mpSound[1].SetActive(true);
		}

		CPlayerDataMgr.GetInst().Player_Save();
	}

	public void Ani_Open()
	{
		mpAnimator.SetTrigger("show");
	}

	public void Ani_Close()
	{
		mpAnimator.SetTrigger("hide");
	}

	public override void Open()
	{
		base.Open();

		Ani_Open();
	}
}
