/*
 * Drives the gacha screens through GameScene commands and checks prices, saved balances and
 * heroes. Draw confirms box 0 (gems) or box 1 (gold), and Got reads the drawn id from the printed
 * analytics line. All state lives in the shared save, so each test begins with StartNew. Ids below
 * 1000 are heroes and ids from 1001 up are items whose Count goes to shields, gold or gems by id
 * range.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GachaTests
{
	/// <summary>
	/// Assumes the select popup is already open; the OK click's print carries the analytics line
	/// that Got parses.
	/// </summary>
	static string Draw(int box)
	{
		return GameScene.Do("click GachaSelectPopup.OnClickbtn_GaCha " + box, "click CNoticePopup.OnClickbtn_ok");
	}

	static int Got(string printed)
	{
		// int.Parse on an empty group throws, so this is only used on draws that must succeed.
		return int.Parse(Regex.Match(printed, @"Analytics Gacha: .* Get=(\d+)").Groups[1].Value);
	}

	[Fact]
	public void GemBoxFromTheSelectPopupShowsTheDrawAfterItsStepsAndIsSaved()
	{
		GameScene.StartNew();
		GameScene.Save.mGem = 120;
		// The popup shows 100 gems and 1000 gold as the two prices; 120 gems covers exactly one
		// gem draw.
		Assert.Contains("mpTitle: Choose a Box\nmpGemValue: 100\nmpGoldValue: 1000\n", GameScene.Do("click GachaSelectPopup.Open", "screen"));
		Assert.Contains("mpText: 100 Gems: open the Gem Box?", GameScene.Do("click GachaSelectPopup.OnClickbtn_GaCha 0", "screen"));
		Assert.True(GameScene.MainUI.mpPopup.mpNoticePopup.mpOK.interactable);

		string printed = GameScene.Do("click CNoticePopup.OnClickbtn_ok", "screen");
		Assert.Contains("SaveToCloud : Success", printed);
		Assert.Contains(" Box=0 ", printed);
		int id = Got(printed), gems = GameScene.Save.mGem;
		// A gem item adds its Count, so ids 1015 to 1021 must give 50 here: 120 − 100 + 50 = 70,
		// while any other result leaves 20.
		Assert.Equal(id >= 1015 && id < 1022 ? 70 : 20, gems);
		// The result's OK button stays hidden during the reveal and shows only after about four
		// seconds.
		Assert.DoesNotContain("mpOkBtn", printed);
		Assert.Contains(" mpOkBtn", GameScene.Do("wait 4.1", "screen"));
		printed = GameScene.Do("click CGachaPopup.Close", "screen");
		Assert.DoesNotContain("mpOkBtn", printed);
		Assert.Contains("mpTitle: Choose a Box", printed);

		// too few gems: OK is not usable and changes nothing
		printed = Draw(0) + GameScene.Do("screen");
		Assert.False(GameScene.MainUI.mpPopup.mpNoticePopup.mpOK.interactable);
		// No analytics line means no draw ran and nothing was charged.
		Assert.DoesNotContain("Analytics", printed);
		Assert.Equal(gems, GameScene.Save.mGem);

		printed = GameScene.Do("click CNoticePopup.OnClickbtn_Cancel", "click GachaSelectPopup.Cancel", "click GachaSelectPopup.Close", "screen");
		Assert.DoesNotContain("mpTitle", printed);
		// Relaunch reloads from the same data folder, so the balance only holds if the draw saved
		// it.
		GameScene.Launch();
		Assert.Equal(gems, GameScene.Save.mGem);
	}

	[Fact]
	public void FirstGoldBoxDrawsAHeroThatSelectPlaysAndRetriesFromTheEndScreen()
	{
		GameScene.StartNew();
		// One break then a landing on a deadly part ends the run, leaving the end screen with its
		// retry button under the popup.
		Assert.Contains(" mpReTrybtn", GameScene.Do("hit enable", "wait 0.5", "hit disable", "wait 7", "screen"));
		GameScene.Save.mGold = 2000;
		GameScene.Do("click GachaSelectPopup.Open");
		int hero = Got(Draw(1));
		Assert.True(CPlayerDataMgr.GetInst().FindHero(hero));
		string printed = GameScene.Do("wait 3", "screen");
		// A drawn hero is labelled New Hero!, or Level Up!!! if it was already owned.
		Assert.Matches("mpNew_Hero: (New Hero!|Level Up!!!)", printed);
		Assert.Contains(" mpSelectBtn", printed);
		Assert.Contains("Share: picture 1080x1920", GameScene.Do("click CGachaPopup.OnClickbtn_Shared", "wait 0.1"));

		// Selecting the drawn hero makes it the played hero and closes the result, the select
		// popup and the end screen, leaving a fresh run at score 0.
		printed = GameScene.Do("click CGachaPopup.SelectHero", "screen");
		Assert.Equal(hero, GameScene.Save.mSelectCharNum);
		Assert.DoesNotContain("mpReTrybtn", printed);
		Assert.DoesNotContain("mpTitle", printed);
		Assert.Contains("Score 0 |", printed);
		Assert.Contains(" mpGoldBox", printed);

		// OK on a result shown over the end screen leaves the end screen
		GameScene.Do("hit enable", "wait 0.5", "hit disable", "wait 7", "click GachaSelectPopup.Open");
		Draw(1);
		// Closing the result returns to the retry button here, not to the main screen.
		printed = GameScene.Do("wait 3", "click CGachaPopup.Close", "screen");
		Assert.DoesNotContain("mpOkBtn", printed);
		Assert.Contains(" mpReTrybtn", printed);
	}

	[Fact]
	public void DrawsAddTheirCountAndLevelHeroesUpToFiveThenNoLongerDrawThem()
	{
		GameScene.StartNew();
		CPlayerDataMgr data = CPlayerDataMgr.GetInst();
		CPlayerSaveData save = GameScene.Save;
		save.mGold = 1000;
		GameScene.Do("click GachaSelectPopup.Open");
		// With 1000 gold the very first gold draw gives a hero, so its id is below 1000.
		Assert.True(Got(Draw(1)) < 1000);
		GameScene.Do("click CGachaPopup.Close");
		int heroes = CTable_LoadMgr.GetInst().mpHeroDic.Count;
		// Draws until every hero in the table is owned at level 5, capped at 5000 draws.
		for (int i = 0; i < 5000 && data.mpHeroDic.Values.Count(owned => owned.mLevel == 5) < heroes; i++)
		{
			// Starting each draw at 100 gems leaves the balance at 0 plus whatever gem item was
			// drawn.
			save.mGem = 100;
			long gold = save.mGold;
			int shield = save.mItemData.mShield;
			int id = Got(Draw(0));
			GameScene.Do("click CGachaPopup.Close");
			int count = id > 1000 ? (int)CTable_LoadMgr.GetInst().mpItemDic[id]["Count"] : 0;
			// Item ranges by id: 1001–1008 add shields, 1009–1014 add gold and 1015–1021 add gems,
			// each by the row's Count; heroes add nothing.
			Assert.Equal(id >= 1015 ? count : 0, save.mGem);
			Assert.Equal(gold + (id >= 1009 && id < 1015 ? count : 0), save.mGold);
			Assert.Equal(shield + (id > 1000 && id < 1009 ? count : 0), save.mItemData.mShield);
			Assert.InRange(id < 1000 ? data.mpHeroDic[id].mLevel : 0, 0, 5);
		}
		Assert.All(data.mpHeroDic.Values, owned => Assert.Equal(5, owned.mLevel));
		Assert.Equal(heroes, data.mpHeroDic.Count);

		// With every hero at level 5, both boxes, alternated by i % 2, must give only items, ids
		// 1001 to 1021.
		for (int i = 0; i < 100; i++)
		{
			save.mGem = 100;
			save.mGold = 1000;
			Assert.InRange(Got(Draw(i % 2)), 1001, 1021);
			GameScene.Do("click CGachaPopup.Close");
		}
	}

	[Fact]
	public void CharacterScreenBuysAndPlaysHeroesAndTheBadgeFollowsNewHeroesTabs()
	{
		GameScene.StartNew();
		CCharacters_Select select = GameScene.MainUI.mpMiddleUI.mpCharSelect;
		// Hero 7's card starts with red 0 because it is not owned; buying it turns the card white.
		Image dragon = select.mpTab[3].instPans.Single(card => card.mID == 7).GetComponent<Image>();
		Assert.Equal(new[] { 1, 2 }, select.mpTab[0].instPans.Select(card => card.mID));
		Assert.Equal(0, dragon.color.r);
		// A new save plays hero 1 at level 1, with no price shown.
		Assert.Contains("mpChar_Name: Bouncy\nmpChar_Value: -\nmpLevel: Lv.1\n", GameScene.Do("click CCharacters_Select.TabOpen", "screen"));

		// A buy click with too few gems shows the 1,000 price and buy button but buys nothing.
		string printed = GameScene.Do("click CCharacters_Select.OnClickbtn_Tab 3", "click CSnapScrolling.OnClickbtn_Pan 7", "click CCharacters_Select.OnClickbtn_Char_Buy", "screen");
		Assert.Contains("mpChar_Name: Dragon\nmpChar_Value: 1,000\n", printed);
		Assert.Contains(" mpChar_BuyBtn", printed);
		Assert.False(CPlayerDataMgr.GetInst().FindHero(7));
		GameScene.Save.mGem = 1000;
		// Exactly 1000 gems buys hero 7, leaving 0, and Select makes it the played hero.
		printed = GameScene.Do("click CCharacters_Select.OnClickbtn_Char_Buy", "click CSnapScrolling.OnClickbtn_Select", "screen");
		Assert.Contains("mpLevel: Lv.1", printed);
		Assert.DoesNotContain("mpChar_BuyBtn", printed);
		Assert.Contains("Gems 0 |", printed);
		Assert.Equal(Color.white, dragon.color);
		Assert.Equal(7, GameScene.Save.mSelectCharNum);
		GameScene.Save.mGold = 2000;
		// Tab 1 shows an unowned hero (no level line) at 2,000, which exactly 2000 gold buys,
		// leaving 0.
		printed = GameScene.Do("click CCharacters_Select.OnClickbtn_Tab 1", "wait 0.1", "screen");
		Assert.Contains("mpChar_Name: Panda\nmpChar_Value: 2,000\n", printed);
		Assert.DoesNotContain("mpLevel", printed);
		Assert.Contains(" mpChar_BuyBtn", printed);
		Assert.Contains("Gold 0 |", GameScene.Do("click CCharacters_Select.OnClickbtn_Char_Buy", "screen"));

		GameScene.Do("click GachaSelectPopup.Open");
		// Gem draws until the character badge shows, at most 50 times.
		for (int i = 0; i < 50 && !GameScene.MainUI.mpBottom.mpCharNotice.activeSelf; i++)
		{
			GameScene.Save.mGem = 100;
			Draw(0);
			GameScene.Do("click CGachaPopup.Close");
		}
		// Purchases, the selected hero and the badge all survive a relaunch.
		GameScene.Launch();
		Assert.True(CPlayerDataMgr.GetInst().FindHero(3));
		Assert.Equal(7, GameScene.Save.mSelectCharNum);
		Assert.True(GameScene.MainUI.mpBottom.mpCharNotice.activeSelf);
		select = GameScene.MainUI.mpMiddleUI.mpCharSelect;
		GameScene.Do("click CCharacters_Select.TabOpen", "click CCharacters_Select.OnClickbtn_Tab 0");
		Assert.True(select.mpTab[0].gameObject.activeSelf && !select.mpTab[3].gameObject.activeSelf);
		// The badge is still on after tab 0 and goes off once tabs 1 to 3 are also visited.
		GameScene.Do("click CCharacters_Select.OnClickbtn_Tab 1", "click CCharacters_Select.OnClickbtn_Tab 2", "click CCharacters_Select.OnClickbtn_Tab 3");
		Assert.False(GameScene.MainUI.mpBottom.mpCharNotice.activeSelf);
	}
}
