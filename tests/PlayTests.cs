/*
 * Plays the first stage through GameScene commands and checks the tower, ball, score, combo,
 * fever, shield and booster item. swipe turns the tower, "hit enable" breaks the ring the ball
 * lands on, and "hit disable" lands it on a part that bounces before the game starts and kills
 * after. Each test starts from a new save and reads the CInGame and UI fields after each step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
	/// <summary>
	/// The ring in play is the first active one in the list.
	/// </summary>
	static CCircle Current { get { return GameScene.InGame.mpCircleList.First(c => c.mIsActive); } }

	[Fact]
	public void SwipeTurnsTheTowerAndCoastsToAStop()
	{
		CInGame inGame = GameScene.StartNew();
		GameScene.Do("swipe 300");
		float released = inGame.currentAngle;
		// A 300 swipe turns the tower past −50 degrees, coasts more than 20 degrees further within
		// 2 s, and then stops.
		Assert.True(released < -50f);
		GameScene.Do("wait 2");
		float coasted = inGame.currentAngle;
		Assert.True(coasted < released - 20f);
		GameScene.Do("wait 1");
		Assert.Equal(coasted, inGame.currentAngle, 1);
		// The tower object's rotation follows currentAngle.
		Assert.Equal(Quaternion.Euler(0, coasted, 0).eulerAngles.y, inGame.mpCircleListObj.transform.localEulerAngles.y, 1);

		// A small swipe back turns the tower a little and does not coast.
		GameScene.Do("swipe -4");
		float small = inGame.currentAngle;
		Assert.True(small > coasted);
		GameScene.Do("wait 1");
		Assert.Equal(small, inGame.currentAngle, 2);
	}

	[Fact]
	public void BounceThenBreakStartsTheGame()
	{
		CInGame inGame = GameScene.StartNew();
		CCircle first = Current;
		// Before the first break, a landing on a deadly part only bounces.
		GameScene.Do("hit disable", "wait 0.2");
		Assert.True(first.mIsActive);
		Assert.False(inGame.mIsGameStart);
		Assert.Equal(CBall.STATE.JUMP, inGame.mpBall.GetSTATE());

		string printed = GameScene.Do("hit enable", "wait 0.1");
		Assert.False(first.mIsActive);
		Assert.Same(inGame.mpCircleList[1].transform, inGame.mpCamera.target);
		// 29 breakable rings, so one break fills 1/29 of the stage bar.
		Assert.Equal(1f / 29f, GameScene.MainUI.mpTopUI.mpStageBar.fillAmount, 4);
		Assert.True(CEffectMgr.GetInst().IsPlaying(CEnums.eSound.BLOCK_DESTROY));
		Assert.Contains("Vibrate 55 ms", printed);
		Assert.Contains(inGame.mpCircleListObj.GetComponentsInChildren<Transform>(), t => t.name == "fx_touch_01(Clone)");
		Assert.Contains(inGame.mpBlock_explosionPullList, fx => fx.gameObject.activeSelf);
		Assert.True(inGame.mIsGameStart);
		Assert.False(GameScene.MainUI.mpBottom.gameObject.activeSelf);
		// The first break scores 2.
		Assert.Contains("mpScore: 2\n", GameScene.Do("screen"));
		Assert.Contains("+ 2", GameScene.MainUI.mpMiddleUI.GetComponentInChildren<CPFScore>().mpText.text);
	}

	[Fact]
	public void CombosFillTheFeverBarAndStartTheFever()
	{
		CInGame inGame = GameScene.StartNew();
		GameScene.Do("hit enable", "wait 0.3", "pass", "hit enable", "wait 0.3");
		Assert.Equal(0, inGame.mCombo);
		// Breaks with one pass between score 2 then 3 and leave the combo at 0; the next pass and
		// break makes the combo 1 and fills a third of the fever bar.
		Assert.Equal(2 + 3, inGame.mScore);

		GameScene.Do("pass", "hit enable", "wait 0.3");
		Assert.Equal(1, inGame.mCombo);
		Assert.True(GameScene.MainUI.mpTopUI.mpPFCombo.GetOpen());
		Assert.Equal("1", GameScene.MainUI.mpTopUI.mpPFCombo.mpComboText.text);
		Assert.Equal(1f / 3f, GameScene.MainUI.mpTopUI.mpFeverBar2.fillAmount, 4);

		GameScene.Do("pass", "hit enable", "wait 0.3", "pass", "hit enable", "wait 0.05");
		// Two more combos start fever level 1, and the next ring starts turning.
		Assert.Equal(1, inGame.mFever_Level);
		Assert.True(inGame.mpBall.mIsFeverTime);
		Assert.Equal("1", GameScene.MainUI.mpTopUI.mpFeverLv.text);
		Assert.True(inGame.mpBall.mpFever_font[0].gameObject.activeSelf);
		CCircle turned = inGame.mpCircleList[inGame.mCurrentIndex + 1];
		float before = turned.transform.eulerAngles.y;
		GameScene.Do("wait 0.5");
		Assert.NotEqual(before, turned.transform.eulerAngles.y);

		GameScene.Do("hit enable", "wait 0.3");
		// A break during fever puts the ball in FEVER. A deadly landing then ends the fever
		// instead of the run, and the next break clears the combo and fever level.
		Assert.Equal(CBall.STATE.FEVER, inGame.mpBall.GetSTATE());
		GameScene.Do("hit disable", "wait 0.3");
		Assert.False(inGame.mpBall.mIsFeverTime);
		GameScene.Do("hit enable", "wait 0.3");
		Assert.Equal(0, inGame.mCombo);
		Assert.Equal(0, inGame.mFever_Level);
		Assert.False(GameScene.MainUI.mpTopUI.mpPFCombo.GetOpen());
	}

	[Fact]
	public void AShieldTakesTheDeadlyHit()
	{
		GameScene.StartNew();
		GameScene.Save.mItemData.mShield = 2;
		GameScene.Do("hit enable", "wait 0.3");
		Assert.True(GameScene.InGame.misItemActive.mShield);
		// The active shield absorbs the deadly landing: the ball stays, one shield is spent and no
		// end screen opens.
		GameScene.Do("hit disable", "wait 0.5");
		Assert.True(GameScene.InGame.mpBall.gameObject.activeSelf);
		Assert.Equal(1, GameScene.Save.mItemData.mShield);
		Assert.Contains("mpShield: 1\n", GameScene.Do("screen"));
		Assert.False(GameScene.MainUI.mpGameEndUI.gameObject.activeSelf);
	}

	[Fact]
	public void TheBoosterItemDrillsThroughTheRingsUntilItsTimeRunsOut()
	{
		GameScene.StartNew();
		// Saving help for stage 1 with count 2 before the relaunch puts the booster item on a
		// ring; the loop breaks rings until the ring in play carries it.
		GameScene.Save.mpHelp.mStage = 1;
		GameScene.Save.mpHelp.mCount = 2;
		CPlayerDataMgr.GetInst().Player_Save();
		CInGame inGame = GameScene.Launch();
		while (Current.mEnable_Piece[0].gameObject.layer != (int)CInGame.COLLIDER_LAYER.Item)
		{
			GameScene.Do("hit enable", "wait 0.2");
		}
		GameScene.Do("hit enable", "wait 1.2");
		// Breaking the item ring starts the booster, and while it lasts a deadly landing breaks
		// that ring too.
		Assert.Equal(CBall.STATE.BOOSTER, inGame.mpBall.GetSTATE());
		Assert.True(inGame.mpBall.mpBooster_Fx.activeSelf);
		CCircle next = Current;
		GameScene.Do("hit disable", "wait 0.1");
		Assert.False(next.mIsActive);
		Assert.True(inGame.mpBall.gameObject.activeSelf);

		GameScene.Do("wait 1.5");
		// After 1.5 s the booster has ended, and a deadly landing bounces again.
		Assert.False(inGame.mpBall.mpBooster_Fx.activeSelf);
		CCircle deadly = Current;
		GameScene.Do("hit disable", "wait 0.1");
		Assert.True(deadly.mIsActive);
		Assert.Equal(CBall.STATE.JUMP, inGame.mpBall.GetSTATE());
		Assert.True(inGame.mpBall.gameObject.activeSelf);
	}
}
