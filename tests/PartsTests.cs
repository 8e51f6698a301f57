/*
 * Exercises single components directly: the effect and music audio bundles, the cooltime ticker,
 * the test panel, enemy spawning on a ring, small movers and timers, the camera, the bonus title
 * and the AdBrix hooks. Most tests start a fresh game so the singletons and scene objects exist.
 * They then call component methods or run GameScene commands and read the fields back. Printed
 * captures console output from a direct call that does not go through GameScene.Do.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PartsTests
{
	/// <summary>
	/// Records the frame number of each OnUpdate call, so the gap between calls can be counted in
	/// frames.
	/// </summary>
	class Ticks : IUpdateable
	{
		public List<int> mFrames = new List<int>();
		public void OnUpdate(float tDeltaTime) { mFrames.Add(Time.frameCount); }
	}

	static string Printed(Action action)
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		// Console.Out is restored even if the action throws, so later output is not lost.
		try { action(); } finally { Console.SetOut(console); }
		return output.ToString();
	}

	/// <summary>
	/// One flag per audio source, in bundle order.
	/// </summary>
	static bool[] Playing(CAudioBundle bundle) { return bundle.mArray.Select(a => a.isPlaying).ToArray(); }

	[Fact]
	public void EffectSoundsPlayStopPauseAndMuteTogether()
	{
		GameScene.StartNew();
		CAudioBundle bundle = Host.FindAll<CMainScene>()[0].mpEffectBundle;
		UISound sound = new GameObject("ui").AddComponent<UISound>();
		sound.BtnSound_0();
		sound.GemBoxSound();
		sound.GoldBoxSound();
		// The three UISound calls start sources 2, 6 and 7.
		Assert.Equal(new[] { false, false, true, false, false, false, true, true }, Playing(bundle));
		CEffectMgr effects = CEffectMgr.GetInst();
		effects.Stop(2);
		effects.Pause(7);
		effects.Play(8);
		effects.Stop(8);
		// Stop and Pause both clear isPlaying; Play then Stop on 8 leaves it off, and only 6 is
		// still playing.
		Assert.Equal(new[] { false, false, false, false, false, false, true, false }, Playing(bundle));
		Assert.False(effects.IsPlaying(8));
		// The settings sound button mutes every source in the bundle, and a second click unmutes
		// them.
		GameScene.Do("click CSettingPopup.OnClickbtn_Sound");
		Assert.All(bundle.mArray, a => Assert.True(a.mute));
		GameScene.Do("click CSettingPopup.OnClickbtn_Sound");
		Assert.All(bundle.mArray, a => Assert.False(a.mute));
	}

	[Fact]
	public void TheBgmManagerPlaysABundleItIsHanded()
	{
		// No game is started here; the manager needs Create, SetAudioBundle and Build, in that
		// order, before Play. It is fed a fresh copy of the effect bundle prefab.
		CBgmMgr bgm = CBgmMgr.GetInst();
		CAudioBundle bundle = UnityEngine.Object.Instantiate(Resources.Load<CAudioBundle>("Prefabs/MainScene/instEffectBundle"));
		bgm.Create();
		bgm.SetAudioBundle(bundle);
		bgm.Build();
		bgm.Play(1);
		bgm.Play(8);
		// Playing 8 after 1 leaves 1 playing, and its source object active.
		Assert.True(bgm.IsPlaying(1) && bundle.mArray[1].gameObject.activeSelf);
		bgm.Pause(1);
		Assert.False(bgm.IsPlaying(1));
		bgm.Play(1);
		bgm.Stop(1);
		// After Stop(1), neither 1 nor 8 reports playing, and source 1's object is inactive.
		Assert.False(bgm.IsPlaying(1) || bundle.mArray[1].gameObject.activeSelf || bgm.IsPlaying(8));
		bgm.DoSoundOff();
		// ChkSound is true while the sound is off.
		Assert.True(bundle.mArray.All(a => a.mute) && bgm.ChkSound());
		bgm.DoSoundOn();
		Assert.All(bundle.mArray, a => Assert.False(a.mute));
	}

	[Fact]
	public void TheCooltimeUpdatesItsObjectsOnceASecond()
	{
		GameScene.StartNew();
		CCooltime cooltime = Host.FindAll<CMainScene>()[0].mpCooltime;
		Ticks ticks = new Ticks();
		cooltime.RegisterUpdateable(ticks);
		GameScene.Do("wait 3");
		Assert.Equal(3, ticks.mFrames.Count);
		// Three updates in three seconds, 60 frames apart: one update per second.
		Assert.Equal(60, ticks.mFrames[2] - ticks.mFrames[1]);
		cooltime.DeregisterUpdateable(ticks);
		GameScene.Do("wait 2");
		// No update arrives after deregistering.
		Assert.Equal(3, ticks.mFrames.Count);
	}

	[Fact]
	public void TheTestPanelSetsTheBallsSpeedAndJump()
	{
		CInGame inGame = GameScene.StartNew();
		CTest test = GameScene.MainUI.mpTest;
		test.mpSpeed.text = "3.5";
		test.mpJump.text = "12";
		test.OnClickbtn_ChangeSpeed();
		test.OnClickbtn_ChangeJump();
		// The jump field sets both the jump and the crush-jump power.
		Assert.Equal(new[] { 3.5f, 12f, 12f }, new[] { inGame.mpBall._speed, inGame.mpBall._jumpPower, inGame.mpBall._CrushJumpPower });
		test.OnClickbtn_initSpeed();
		test.OnClickbtn_initJump();
		// The init buttons restore speed 1.5 and jump 10.
		Assert.Equal(new[] { 1.5f, 10f, 10f }, new[] { inGame.mpBall._speed, inGame.mpBall._jumpPower, inGame.mpBall._CrushJumpPower });
	}

	[Fact]
	public void ATestRunEndsOnTheLastRingAndItsRatingIsKeptPerStage()
	{
		CInGame inGame = GameScene.StartNew();
		CTest test = GameScene.MainUI.mpTest;
		// In test mode, 29 breaks then a landing end the run on the last ring with retry and the
		// rating toggles, but no Next.
		test.TestModeBtn();
		for (int i = 0; i < 29; i++)
		{
			GameScene.Do("hit enable", "wait 0.1");
		}
		GameScene.Do("hit disable", "wait 1");
		Assert.False(inGame.mpBall.gameObject.activeSelf);
		Assert.True(GameScene.MainUI.mpGameEndUI.mpReTrybtn.gameObject.activeInHierarchy);
		Assert.False(GameScene.MainUI.mpGameEndUI.mpNextbtn.gameObject.activeSelf);
		Assert.True(test.Togg.activeSelf && !test.mpSave[0].gameObject.activeSelf && test.mpSave[1].gameObject.activeSelf);
		test.mptogg[2].isOn = true;
		test.StageSave(true);

		GameScene.Launch();
		test = GameScene.MainUI.mpTest;
		// The level and stage fields choose the save's current stage: level 5 with stage 1 gives
		// stage 2.
		test.mpLevel.text = "5";
		test.mpStage.text = "1";
		test.OnClickbtn_StageChange();
		Assert.Equal(2, GameScene.Save.mCurrentStage);
		test.mpLevel.text = "0";
		test.mpStage.text = "1";
		test.OnClickbtn_StageChange();
		Assert.Contains("Stage 1 ", GameScene.Do("screen"));
		// Back on level 0 stage 1, the toggles show the rating saved before the relaunch.
		Assert.Equal(new[] { false, false, true }, test.mptogg.Take(3).Select(t => t.isOn));
	}

	[Fact]
	public void EnemiesOfThePatternTakeTheRingsFreePointsAndMove()
	{
		CInGame inGame = GameScene.StartNew();
		Dictionary<string, object> row = new Dictionary<string, object>();
		int[] values = { 3, 2, 0, 3, 4, 5, 0, 0, 0 };
		for (int i = 0; i < values.Length; i++)
		{
			row[i.ToString()] = values[i];
		}
		// The same row eight times, so the ring reads this row whatever its index.
		inGame.Pattern_data = Enumerable.Repeat(row, 8).ToList();
		inGame.mPFEnemy.mMoveSpeed = 90;
		inGame.mPFEnemy.mJumpHeight = 3;
		inGame.mPFEnemy.mJumpSpeed = 6;
		CCircle circle = inGame.mpCircleList[1];
		for (int i = 0; i < circle.mPointArray.Length; i++)
		{
			circle.mPointArray[i].transform.localPosition = new Vector3(i, 0, 0);
		}
		circle.mExceptionIndex.Add(0);
		circle.CreateEnemy();
		List<CEnemy> enemies = inGame.mpEnemyList;
		// Point 0 is excluded, and the three enemies sit at local x 20, 30 and 40, use models 2, 1
		// and 3, and are children of the ring.
		Assert.Equal(new[] { 20f, 30f, 40f }, enemies.Select(e => e.mpGobj.transform.localPosition.x));
		Assert.Equal(new[] { 2, 1, 3 }, enemies.Select(e => Array.IndexOf(e.mpEnemyArray, e.mpGobj.mpEnemyObj)));
		Assert.All(enemies, e => Assert.Same(circle.transform, e.transform.parent));
		float[] turn = enemies.Select(e => e.transform.rotation.eulerAngles.y).ToArray();
		float[] height = enemies.Select(e => e.mpGobj.transform.localPosition.y).ToArray();
		GameScene.Do("wait 0.5");
		// In half a second only the second enemy turns more than 30 degrees, and only the first
		// two rise more than 1 unit.
		Assert.Equal(new[] { false, true, false }, enemies.Select((e, i) => e.transform.rotation.eulerAngles.y > turn[i] + 30));
		Assert.Equal(new[] { true, true, false }, enemies.Select((e, i) => e.mpGobj.transform.localPosition.y > height[i] + 1));
	}

	[Fact]
	public void TheMoveEnemyCirclesItsObject()
	{
		GameScene.StartNew();
		CMoveEnemy mover = new GameObject("mover").AddComponent<CMoveEnemy>();
		mover.transform.position = new Vector3(1, 0, 3);
		mover.mpGobj = new GameObject("body");
		GameScene.Do("wait 1.8");
		// The body circles the mover at radius 0.4, a quarter turn every 1.8 s: (1, 0, 3.4) after
		// 1.8 s, then (0.6, 0, 3) after 3.6 s.
		Assert.True(Vector3.Distance(new Vector3(1, 0, 3.4f), mover.mpGobj.transform.position) < 0.01f);
		GameScene.Do("wait 1.8");
		Assert.True(Vector3.Distance(new Vector3(0.6f, 0, 3), mover.mpGobj.transform.position) < 0.01f);
	}

	[Fact]
	public void CDestroyRemovesItsObjectAfterItsTime()
	{
		GameScene.StartNew();
		CDestroy destroy = new GameObject("fx").AddComponent<CDestroy>();
		destroy.mTime = 2;
		GameScene.Do("wait 1.9");
		Assert.True(destroy.gameObject != null);
		GameScene.Do("wait 0.2");
		// With mTime 2 the object lives through 1.9 s and is gone by 2.1 s; Unity's == makes a
		// destroyed object equal null.
		Assert.True(destroy.gameObject == null);
	}

	[Fact]
	public void TheCameraFollowsTheRingsAndALayoutPutsItBack()
	{
		GameScene.StartNew();
		CCamera camera = Host.FindAll<CCamera>()[0];
		GameScene.Do("hit enable", "wait 0.3", "hit enable", "wait 1");
		// The camera keeps 5.69 above its target and has moved down as rings broke.
		Assert.Equal(camera.target.position.y + 5.69f, camera.transform.position.y, 2);
		Assert.True(camera.transform.position.y < 4);
		GameScene.Do("hit disable", "wait 6", "click CGameEndUI.OnClickbtn_ReTry");
		// Retry returns the camera to its starting position.
		Assert.True(new Vector3(0, 5.69f, -15.73f) == camera.transform.position);
	}

	[Fact]
	public void TheBonusTitleClosesWithItsPanel()
	{
		GameScene.StartNew();
		// Stage 11 is saved before the relaunch, so the launch opens the bonus title with its
		// panel.
		GameScene.Save.mCurrentStage = 11;
		CPlayerDataMgr.GetInst().Player_Save();
		GameScene.Launch();
		CBonusStageTitle title = GameScene.MainUI.mpBonusStage;
		Assert.True(title.gameObject.activeSelf && title.BunusPanel.activeSelf);
		GameScene.Do("click CBonusStageTitle.Close");
		Assert.False(title.gameObject.activeSelf || title.BunusPanel.activeSelf);
	}

	[Fact]
	public void AdBrixFollowsPauseAndPrintsADeepLink()
	{
		GameScene.StartNew();
		// Pausing the host ends the AdBrix session and resuming starts it again; a received
		// deeplink is printed.
		Assert.Contains("AdBrix: session ended", Printed(() => Host.Pause(true)));
		Assert.Contains("AdBrix: session started", Printed(() => Host.Pause(false)));
		Assert.Contains("HandleDidReceiveDeeplink : helix://stage/3", Printed(() => AdBrixRmAOS.AdBrixRm.ReceiveDeeplink("helix://stage/3")));
	}
}
