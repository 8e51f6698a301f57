/*
 * Drives the shop, settings, cloud save and exit popups through scripted clicks. Each outcome is
 * checked by reading back the screen text, the analytics and purchase log lines, and popup object
 * states. Gems are bought through a stubbed UnityPurchasing that pays only after PayNextPurchase.
 * Gold is bought with gems through a confirm popup. Settings changes and cloud saves are checked
 * again after Launch to show they were written to the save.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopSettingsTests
{
	/// <summary>
	/// These are the effect audio sources that the sound toggle mutes; index 2 is expected to play
	/// when Escape opens the exit popup.
	/// </summary>
	static AudioSource[] Effects { get { return GameScene.MainUI.mpMainScene.mpEffectBundle.mArray; } }

	[Fact]
	public void ShopSellsGemsForMoneyAndGoldForGems()
	{
		GameScene.StartNew();
		// The first row shows 500 for a price of 10, matching product 3001, which is exchanged
		// later for 10 gems and gives 500 gold.
		string shop = GameScene.Do("click CShopPopup.Open", "screen");
		Assert.Contains("mpCount0: 500\n", shop);
		Assert.Contains("mpPrice0: 10\n", shop);
		Assert.Contains("mpPrice3: $ 0.99\n", shop);
		Assert.Contains("mpPrice5: $ 10\n", shop);

		// Without this call the purchase stays unpaid, as the next test shows.
		UnityPurchasing.PayNextPurchase();
		// Product 3004 takes a new player from 0 gems to 100.
		string bought = GameScene.Do("click CShopPopup.Buy_Gem 3004", "screen");
		Assert.Contains("mpCash: 100\n", bought);
		Assert.Contains("mpText: Purchase complete!", bought);

		// The purchase result popup is closed first so the exchange confirm text can be read.
		string asked = GameScene.Do("click CGetPopup.OnClickbtn_Cancel", "click CShopPopup.Buy_Gold 3001", "screen");
		Assert.Contains("mpText: Exchange gems for gold?", asked);
		string exchanged = GameScene.Do("click CExchangePopup.OnClickbtn_Ok", "screen");
		Assert.Contains("Analytics Store: UID=", exchanged);
		Assert.Contains("Product=3001 Price=10 Get=500", exchanged);
		// The numbers come out as 0 gold plus 500 giving 500, and 100 gems minus the price of 10
		// leaving 90.
		Assert.Contains("mpCoin: 500\n", exchanged);
		Assert.Contains("mpCash: 90\n", exchanged);
		// The confirm popup is expected to close once the exchange is done.
		Assert.DoesNotContain("mpText:", exchanged);
		string cloud = null;
		// The callback must have run by the next line, since cloud is read straight after; the
		// exchange is expected to have pushed the new totals to the cloud as well.
		CloudSave.Instance.LoadFromCloud(tData => cloud = tData);
		Assert.Contains("\"mGold\":500,\"mGem\":90", cloud);

		GameScene.Launch();
		Assert.Equal(500L, GameScene.Save.mGold);
		Assert.Equal(90, GameScene.Save.mGem);
	}

	[Fact]
	public void ShopGivesNothingUnpaidOrForTooFewGems()
	{
		GameScene.StartNew();
		// Buys 3004 without PayNextPurchase, runs a restore, then tries a gold exchange while
		// holding 0 gems.
		string output = GameScene.Do("click CShopPopup.Open", "click CShopPopup.Buy_Gem 3004", "click CShopPopup.OnClickbtn_ReStore", "click CShopPopup.Buy_Gold 3001", "screen");
		Assert.Contains("IAP: purchase 3004 not paid", output);
		Assert.DoesNotContain("Purchase complete!", output);
		Assert.Contains("mpText: Not enough gems.", output);
		// With too few gems the confirm popup hides its OK button, leaving OK2, which only closes
		// the popup.
		Assert.False(GameScene.MainUI.mpPopup.mpExchangePopup.mpOkBtn.activeSelf);
		Assert.Contains("Gold 0 | Gems 0", output);
		Assert.DoesNotContain("mpText:", GameScene.Do("click CExchangePopup.OnClickbtn_Ok2", "screen"));
	}

	[Fact]
	public void SettingsSwitchLanguageSoundAndVibrationAndKeepThem()
	{
		GameScene.StartNew();
		CSettingPopup settings = GameScene.MainUI.mpPopup.mpSettingPopup;
		Assert.Contains("mpTitle_Text: Settings", GameScene.Do("click CTopUI.OnClickbtn_Setting", "screen"));
		string korean = GameScene.Do("click CSettingPopup.OnClickbtn_Language", "click CSettingPopup.OnClickbtn_ChangeLanguage 1", "screen");
		Assert.Contains("mpTitle_Text: 설정", korean);
		Assert.Contains("mpSelectText: 선택", korean);
		Assert.True(settings.mpLanguageTab.activeSelf);
		GameScene.Do("click CSettingPopup.Close2");
		Assert.False(settings.mpLanguageTab.activeSelf);
		Assert.True(settings.mpMenu.activeSelf);

		GameScene.Do("click CSettingPopup.OnClickbtn_Sound", "click CSettingPopup.OnClickbtn_Vibration");
		Assert.All(Effects, tSource => Assert.True(tSource.mute));
		// With vibration off, a hit must not log a vibration call.
		Assert.DoesNotContain("Vibrate", GameScene.Do("hit enable", "wait 0.5"));
		string mail = GameScene.Do("click CSettingPopup.OnClickbtn_Question");
		Assert.Contains("OpenURL: mailto:", mail);
		// The mail body is URL-encoded, so spaces appear as %20 and the colon as %3A.
		Assert.Contains("Device%20Model%20%3A%20" + SystemInfo.deviceModel, mail);
		Assert.Contains("Device%20OS%20%3A%20", mail);
		GameScene.Do("click CSettingPopup.OnClickbtn_Creator");
		Assert.True(settings.mpCreatorTab.activeSelf);
		Assert.False(settings.mpMenu.activeSelf);
		// The first Close2 leaves the creator tab and the second returns to the menu, yet the
		// popup is still on screen until Close.
		Assert.Contains("mpTitle_Text", GameScene.Do("click CSettingPopup.Close2", "click CSettingPopup.Close2", "screen"));
		Assert.False(settings.mpCreatorTab.activeSelf);
		Assert.DoesNotContain("mpTitle_Text", GameScene.Do("click CSettingPopup.Close", "screen"));

		GameScene.Launch();
		Assert.Contains("mpSelectText: 선택", GameScene.Do("screen"));
		Assert.All(Effects, tSource => Assert.True(tSource.mute));
		Assert.False(GameScene.Save.mIsVibration);
		GameScene.Do("click CSettingPopup.OnClickbtn_Sound", "click CSettingPopup.OnClickbtn_Vibration");
		Assert.All(Effects, tSource => Assert.False(tSource.mute));
		Assert.Contains("Vibrate", GameScene.Do("hit enable"));
	}

	[Fact]
	public void CloudSaveShowsTheDayAndLoadBringsTheSaveBack()
	{
		GameScene.StartNew();
		UnityPurchasing.PayNextPurchase();
		GameScene.Do("click CShopPopup.Buy_Gem 3004", "click CGetPopup.OnClickbtn_Cancel");
		// The cloud popup shows the save date in yyyy-MM-dd form.
		string day = "mpDay: " + DateTime.Now.ToString("yyyy-MM-dd");
		Assert.Contains(day, GameScene.Do("click CTopUI.OnClickbtn_Setting", "click CSettingPopup.OnClickbtn_Cloud", "click CSettingPopup.OnClickbtn_Cloud_Save", "screen"));

		GameScene.Launch();
		Assert.Contains(day, GameScene.Do("click CTopUI.OnClickbtn_Setting", "click CSettingPopup.OnClickbtn_Cloud", "screen"));
		UnityPurchasing.PayNextPurchase();
		Assert.Contains("mpCash: 200\n", GameScene.Do("click CShopPopup.Buy_Gem 3004", "screen"));
		CInGame before = GameScene.InGame;
		// Loading rebuilds the game scene, which is why a new CInGame is expected after the
		// one-second wait. Gems return to the saved 100, dropping the second purchase.
		string loaded = GameScene.Do("click CSettingPopup.OnClickbtn_Cloud_Load", "wait 1", "screen");
		Assert.NotSame(before, GameScene.InGame);
		Assert.Contains("mpCash: 100\n", loaded);
		Assert.DoesNotContain("mpCash: 200", loaded);
		Assert.Equal(100, GameScene.Save.mGem);
	}

	[Fact]
	public void EscapeOpensTheExitPopupThatClosesOrQuits()
	{
		GameScene.StartNew();
		string open = GameScene.Do("key Escape", "screen");
		Assert.True(Effects[2].isPlaying);
		Assert.Contains("mpText: Do you want to quit the game?", open);
		Assert.DoesNotContain("mpText:", GameScene.Do("key Escape", "screen"));
		Assert.DoesNotContain("mpText:", GameScene.Do("key Escape", "click CExitPopup.OnClickbtn_Cancel", "screen"));
		GameScene.Do("key Escape", "click CExitPopup.OnClickbtn_Exit");
		// Exit asks the host to quit rather than ending the test process.
		Assert.True(Host.QuitRequested);
	}
}
