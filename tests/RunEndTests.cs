/*
 * Ends runs by breaking rings and landing on deadly parts, then checks what the end screen offers
 * and settles. The tests cover one continue per run, gold and best score saved, Retry and Next
 * laying out 30 active rings again, the booster help after two failed runs, the stage buttons, and
 * the stage-10 event into the bonus stage. Each test starts from a new save.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunEndTests
{
	static CGameEndUI EndUI { get { return GameScene.MainUI.mpGameEndUI; } }

	/// <summary>
	/// Each break is followed by 0.1 s, so rings fall one after another.
	/// </summary>
	static void BreakRings(int count)
	{
		for (int i = 0; i < count; i++)
		{
			GameScene.Do("hit enable", "wait 0.1");
		}
	}

	[Fact]
	public void DeathOffersOneContinueThenTheSecondDeathEndsTheRun()
	{
		CInGame inGame = GameScene.StartNew();
		GameScene.Do("hit enable", "wait 0.3", "hit disable", "wait 0.2");
		// The first death hides the ball, spawns the die effect and opens the end screen with
		// Continue.
		Assert.False(inGame.mpBall.gameObject.activeSelf);
		Assert.Contains(Host.FindAll<Transform>(), t => t.name == "fx_die(Clone)");
		Assert.True(EndUI.gameObject.activeSelf);
		Assert.True(EndUI.mpContinue.gameObject.activeSelf);

		GameScene.Do("click CGameEndUI.OnClickbtn_Continue");
		Assert.True(inGame.mIsContinue);
		Assert.True(inGame.mpBall.gameObject.activeSelf);
		Assert.False(EndUI.gameObject.activeSelf);
		// Continuing puts the ball back at height 3 minus the current ring index.
		Assert.Equal(3 - inGame.mCurrentIndex, inGame.mpBall.transform.localPosition.y, 3);

		GameScene.Do("hit enable", "wait 0.3", "hit disable", "wait 0.2");
		Assert.True(EndUI.mpReTrybtn.gameObject.activeSelf);
		// The second death offers only Retry; by then 4 gold is banked.
		Assert.False(EndUI.mpContinue.gameObject.activeSelf);
		Assert.True(GameScene.MainUI.mpTest.Togg.activeSelf);
		Assert.Equal(4, GameScene.Save.mGold);
	}

	[Fact]
	public void TheRunsEndSettlesGoldAndBestThenRetryLaysTheStageOutAgain()
	{
		CInGame inGame = GameScene.StartNew();
		BreakRings(3);
		string printed = GameScene.Do("hit disable", "wait 6");
		// Three breaks score 6, which becomes both the gold and the best score; Player_Load shows
		// they were saved.
		Assert.Equal(6, GameScene.Save.mGold);
		Assert.Equal(6, GameScene.Save.mBestScore);
		Assert.Contains("report 6", printed);
		Assert.Contains("mpGold: 6\n", GameScene.Do("screen"));
		Assert.Contains("mpCoin: 6\n", GameScene.Do("screen"));
		Assert.True(EndUI.mpReTrybtn.gameObject.activeSelf);
		Assert.Equal(6, CPlayerDataMgr.GetInst().Player_Load().mGold);

		// Retry restores 30 active rings, resets score and combo, and shows the bottom UI again.
		GameScene.Do("click CGameEndUI.OnClickbtn_ReTry", "wait 0.1");
		Assert.Equal(30, inGame.mpCircleList.Count(c => c.mIsActive));
		Assert.Equal(0, inGame.mScore);
		Assert.Equal(0, inGame.mCombo);
		Assert.False(inGame.mIsGameStart);
		Assert.True(GameScene.MainUI.mpBottom.gameObject.activeSelf);
		Assert.False(EndUI.gameObject.activeSelf);

		GameScene.Do("hit enable", "wait 0.3", "hit disable", "wait 6");
		// A one-break run adds 2 gold, making 8, and the best stays 6 because 2 is lower.
		Assert.Equal(8, GameScene.Save.mGold);
		Assert.Equal(6, GameScene.Save.mBestScore);
		Assert.Contains("Leaderboard UI shown", GameScene.Do("click CTopUI.ShowLeaderboardUI"));
	}

	[Fact]
	public void TwoFailedRunsOnAStageBringTheBoosterItem()
	{
		CInGame inGame = GameScene.StartNew();
		for (int run = 0; run < 2; run++)
		{
			// No ring has the item for the first two runs; after two failed runs the count is 2
			// and exactly one ring carries it.
			Assert.DoesNotContain(inGame.mpCircleList, c => c.mEnable_Piece[0].gameObject.layer == (int)CInGame.COLLIDER_LAYER.Item);
			GameScene.Do("hit enable", "wait 0.3", "hit disable", "wait 6", "click CGameEndUI.OnClickbtn_ReTry");
		}
		Assert.Equal(2, GameScene.Save.mpHelp.mCount);
		Assert.Single(inGame.mpCircleList, c => c.mEnable_Piece[0].gameObject.layer == (int)CInGame.COLLIDER_LAYER.Item);
	}

	[Fact]
	public void ClearingTheLastRingMovesOnAndNextCarriesTheRun()
	{
		CInGame inGame = GameScene.StartNew();
		BreakRings(27);
		GameScene.Do("pass", "hit enable", "wait 0.3", "pass", "hit enable", "wait 0.3");
		long score = inGame.mScore;
		Assert.Equal(1, inGame.mCombo);

		// Landing after the last break clears stage 1: current and max stage become 2 and are
		// saved, and the clear banner and Next show.
		GameScene.Do("hit disable", "wait 0.6");
		Assert.Equal(2, GameScene.Save.mCurrentStage);
		Assert.Equal(2, CPlayerDataMgr.GetInst().Player_Load().mMaxStage);
		Assert.True(GameScene.MainUI.mpTopUI.mpObjClear.activeSelf);
		Assert.Equal("1", GameScene.MainUI.mpTopUI.mpClearLevel.text);
		Assert.NotEqual(Vector3.one, GameScene.MainUI.mpTopUI.mpClearLevel.transform.localScale);
		Assert.True(EndUI.mpNextbtn.gameObject.activeSelf);

		// Next lays out stage 2 and keeps the score and combo.
		GameScene.Do("click CGameEndUI.OnClickbtn_Next", "wait 0.1");
		Assert.Equal(30, inGame.mpCircleList.Count(c => c.mIsActive));
		Assert.Contains("mpCurrentStage: 2\n", GameScene.Do("screen"));
		Assert.Equal(score, inGame.mScore);
		Assert.Equal(1, inGame.mCombo);
		Assert.False(GameScene.MainUI.mpTopUI.mpObjClear.activeSelf);
	}

	[Fact]
	public void StageButtonsStayWithinTheStagesReached()
	{
		GameScene.StartNew();
		// With max stage 2, Prev cannot go below 1 and Next stops at 2.
		GameScene.Save.mMaxStage = 2;
		GameScene.Do("click CTopUI.OnClickbtn_PrevStage");
		Assert.Equal(1, GameScene.Save.mCurrentStage);
		GameScene.Do("click CTopUI.OnClickbtn_NextStage", "click CTopUI.OnClickbtn_NextStage");
		Assert.Equal(2, GameScene.Save.mCurrentStage);
		Assert.Contains("mpCurrentStage: 2\n", GameScene.Do("screen"));
		GameScene.Do("click CTopUI.OnClickbtn_PrevStage");
		Assert.Equal(1, GameScene.Save.mCurrentStage);
	}

	[Fact]
	public void TheEventStageLeadsToTheBonusStageAndBackToPlayWithANewRun()
	{
		GameScene.StartNew();
		// Stage 10 is saved as current and max, so clearing it and pressing Next enters the bonus
		// stage, shown as B.
		GameScene.Save.mCurrentStage = GameScene.Save.mMaxStage = 10;
		CPlayerDataMgr.GetInst().Player_Save();
		CInGame inGame = GameScene.Launch();
		BreakRings(29);
		GameScene.Do("hit disable", "wait 0.6", "click CGameEndUI.OnClickbtn_Next", "wait 0.1");
		Assert.True(inGame.mIsBonusStage);
		Assert.Contains("mpCurrentStage: B\n", GameScene.Do("screen"));
		Assert.True(GameScene.MainUI.mpBonusStage.gameObject.activeSelf);

		BreakRings(2);
		// Two breaks in the bonus stage show 20 gems.
		Assert.Contains("mpBonusStageGem: 20\n", GameScene.Do("screen"));
		GameScene.Do("hit disable", "wait 0.2");
		Assert.True(EndUI.mpContinue.gameObject.activeSelf);
		GameScene.Do("click CGameEndUI.OnClickbtn_Continue");
		BreakRings(1);
		long gold = GameScene.Save.mGold;
		int runGold = (int)inGame.mGold_Score;
		Assert.True(runGold > 0);
		GameScene.Do("hit disable", "wait 0.2");
		// A bonus death adds the run's gold score to the saved gold.
		Assert.Equal(gold + runGold, GameScene.Save.mGold);
		GameScene.Do("click CGameEndUI.OnClickbtn_ReTry", "wait 0.1");
		// Retry stays in the bonus stage.
		Assert.True(inGame.mIsBonusStage);
		BreakRings(29);
		gold = GameScene.Save.mGold;
		GameScene.Do("hit disable", "wait 0.6");
		Assert.True(EndUI.mpBonusClear.activeSelf);
		Assert.True(EndUI.mpBonusNextbtn.gameObject.activeSelf);
		Assert.False(EndUI.mpNextbtn.gameObject.activeSelf);
		// Clearing the bonus stage adds 290 gold, offers the bonus Next instead of Next, and saves
		// the next event stage as 20.
		Assert.Equal(gold + 290, GameScene.Save.mGold);
		Assert.Equal(20, CPlayerDataMgr.GetInst().Player_Load().mStageClearEventData.mNextEvent_Stage);

		GameScene.Do("click CGameEndUI.OnClickbtn_Next", "wait 0.1");
		// Bonus Next returns to stage 11 with score and gold score reset.
		Assert.False(inGame.mIsBonusStage);
		Assert.Contains("mpCurrentStage: 11\n", GameScene.Do("screen"));
		Assert.Equal(0, inGame.mScore);
		Assert.Equal(0, inGame.mGold_Score);
	}
}
