/*
 * Checks what a start shows: a new player's main screen with stage 1 and zero counters, and a save
 * written by Player_Save and read back by Launch. It also checks the stage level taken from the
 * level table with 30 active circles, and the Korean texts picked from the string table when the
 * system language is Korean.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void NewPlayerSeesTheMainScreenAndTheNextStartReadsTheSaveBack()
	{
		GameScene.StartNew();
		string screen = GameScene.Do("screen");
		Assert.Contains("mpCurrentStage: 1\n", screen);
		Assert.Contains("mpNextStage: 2\n", screen);
		Assert.Contains("mpBestScore: 0\n", screen);
		Assert.Contains("mpTabText0: Normal\n", screen);
		Assert.Contains("Score 0 | Best 0 | Stage 1 | Gold 0 | Gems 0 | Shields 0", screen);
		Assert.Contains("Splash gone", screen);
		Assert.False(string.IsNullOrEmpty(CPlayerDataMgr.GetInst().mUserID));

		GameScene.Save.mGold = 1234;
		CPlayerDataMgr.GetInst().Player_Save();
		GameScene.Launch();
		Assert.Contains("Gold 1234 |", GameScene.Do("screen"));
	}

	[Fact]
	public void AStartLaysOutTheSavedStageFromItsLevelTable()
	{
		GameScene.StartNew();
		// Each pair is a saved stage and its expected level: stage 100 gives level 0, 101 gives 1,
		// and 501 gives 100.
		foreach ((int stage, int level) in new[] { (100, 0), (101, 1), (501, 100) })
		{
			GameScene.Save.mCurrentStage = GameScene.Save.mMaxStage = stage;
			CPlayerDataMgr.GetInst().Player_Save();
			CInGame inGame = GameScene.Launch();
			Assert.Equal(level, inGame.mLevel);
			// Every laid-out stage is expected to activate exactly 30 circles, whatever its level.
			Assert.Equal(30, inGame.mpCircleList.Count(c => c.mIsActive));
			Assert.Contains("mpCurrentStage: " + stage + "\n", GameScene.Do("screen"));
		}
	}

	[Fact]
	public void KoreanSystemLanguageShowsTheKoreanTexts()
	{
		GameScene.NewDataFolder();
		GameScene.Launch(SystemLanguage.Korean);
		Assert.Equal("KOR", GameScene.Save.LanguageType);
		// The KOR column of string 4025 is the text expected on the first tab.
		Assert.Contains("mpTabText0: " + CTable_LoadMgr.GetInst().mpStringDic[4025]["KOR"] + "\n", GameScene.Do("screen"));
	}
}
