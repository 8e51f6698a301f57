/*
 * Checks the player save through whole-game runs: a fresh data folder gives default values, and a
 * save written to PlayerPrefs under "save" is read back on the next Launch, whether it is
 * encrypted or plain JSON. Heroes are kept as a comma-separated id-level string. Each test resets
 * state with NewDataFolder or StartNew, changes the save through clicks or CPlayerDataMgr, then
 * calls Launch to prove the change survived a restart.
 */
using UnityEngine;
using Xunit;

public class SaveTests
{
	[Fact]
	public void ANewPlayerStartsOnStageOneWithTheFirstHeroInTheSystemsLanguage()
	{
		GameScene.NewDataFolder();
		GameScene.Launch(SystemLanguage.Korean);
		Assert.Equal(1, GameScene.Save.mCurrentStage);
		Assert.Equal("1-0", GameScene.Save.mHero);
		Assert.Equal("KOR", GameScene.Save.LanguageType);
		Assert.Equal(60, GameScene.Save.mAdCoolTime.mAd_GemCool);
		GameScene.NewDataFolder();
		GameScene.Launch(SystemLanguage.Japanese);
		// Japanese has no language code of its own here, so the test expects the EN fallback.
		Assert.Equal("EN", GameScene.Save.LanguageType);
	}

	[Fact]
	public void TheSaveIsEncryptedAndTheNextStartReadsItOrAPlainOne()
	{
		GameScene.StartNew();
		GameScene.Save.mGold = 1234;
		// Toggling sound is the action that writes the save; the mute check after Launch confirms
		// the toggle itself was kept too.
		GameScene.Do("click CSettingPopup.OnClickbtn_Sound");
		string saved = PlayerPrefs.GetString("save");
		Assert.DoesNotContain("mGold", saved);
		Assert.Contains("\"mGold\":1234", AES.Decrypt(saved, CPlayerDataMgr.GetInst().Key));
		GameScene.Launch();
		Assert.Contains("mpCoin: 1,234", GameScene.Do("screen"));
		Assert.True(GameScene.Save.mIsAudio_Mute);

		GameScene.Save.mGold = 99;
		PlayerPrefs.SetString("save", JsonUtility.ToJson(GameScene.Save));
		GameScene.Launch();
		Assert.Contains("mpCoin: 99", GameScene.Do("screen"));

		// An entry of bare ids with no levels; the next Launch is expected to rewrite each as
		// id-0, giving 1-0,5-0.
		GameScene.Save.mHero = "1,5";
		PlayerPrefs.SetString("save", JsonUtility.ToJson(GameScene.Save));
		GameScene.Launch();
		Assert.Equal("1-0,5-0", GameScene.Save.mHero);
		Assert.True(CPlayerDataMgr.GetInst().FindHero(5));
	}

	[Fact]
	public void AddHeroAddsANewHeroThenLevelsItUpToFive()
	{
		GameScene.StartNew();
		CPlayerDataMgr data = CPlayerDataMgr.GetInst();
		Assert.True(data.AddHero(3));
		// Hero 3 already exists, so each of these six adds returns false and raises its level by
		// one. The level stops at 5: 0 plus six adds would be 6, but the save holds 3-5.
		for (int i = 0; i < 6; i++)
		{
			Assert.False(data.AddHero(3));
		}
		Assert.Equal("1-0,3-5", GameScene.Save.mHero);
		data.Player_Save();
		GameScene.Launch();
		Assert.Equal(5, CPlayerDataMgr.GetInst().mpHeroDic[3].mLevel);
	}

	[Fact]
	public void ATabsNewHeroNoticeLastsUntilTheTabIsOpened()
	{
		GameScene.StartNew();
		GameScene.Do("click CCharacters_Select.SetNotice true 2");
		GameScene.Launch();
		// Only index 2, the tab the notice was set on, stays flagged across the restart.
		Assert.Equal(new[] { "0", "0", "1", "0" }, CPlayerDataMgr.GetInst().TabInfoArray);
		Assert.True(GameScene.MainUI.mpBottom.mpCharNotice.activeSelf);
		GameScene.Do("click CCharacters_Select.OnClickbtn_Tab 2");
		GameScene.Launch();
		Assert.Equal(new[] { "0", "0", "0", "0" }, CPlayerDataMgr.GetInst().TabInfoArray);
		Assert.False(GameScene.MainUI.mpBottom.mpCharNotice.activeSelf);
	}
}
