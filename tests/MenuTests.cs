// The main screen, the top bar, the battle map, the level list, the level start panel, the back key and exit.
using System;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts a fresh save through Drive.Menu. Values from the game data are read through
/// Data, so the asserts follow the data file rather than fixed numbers.
/// </summary>
public class MenuTests
{


	// A number from data/game.json, e.g. Data("levellockinfo", 1, "moneybuy").
	static int Data(string table, int row, string field)
	{
		// Parses the whole data file on every call and disposes of it afterwards. Rows are
		// zero-based, so row 1 of levellockinfo is island 2. A field that is not an Int32 throws.
		using (JsonDocument d = JsonDocument.Parse(File.ReadAllBytes(GameData.FilePath)))
			return d.RootElement.GetProperty(table)[row].GetProperty(field).GetInt32();
	}

	[Fact]
	public void MainScreenBrowsesOwnedPlanesShowsRankAndHintsAndKeepsThePlane()
	{
		// Planes 3 and 5 unlocked alongside the first plane make three owned planes, hence the
		// third point.
		Drive.Menu("exp", 50914, "planelock3", 0, "planelock5", 0);
		string s = Drive.Show();
		Assert.Contains("mainui/planenamelabel: F-5E", s);
		Assert.Contains("mainui/planelevellabel: 1", s);
		Assert.Contains("mainui/points2: [points2]", s);	// three owned planes
		Assert.Contains("mainui/currankflag: [11.上尉]", s);	// 50914 exp: 10 steps of the table fit, the 11th not
		Assert.Contains("mainui/currankname: 上尉", s);
		Assert.Contains("mainui/storehint: [storehint]", s);
		Assert.Contains("mainui/dailyhint: [dailyhint]", s);
		Assert.DoesNotContain("moregamehint", s);	// it sits on the more-games button, which is hidden
		Assert.Contains("mainui/lastbtn: [lastbtn]", s);

		s = Drive.Run("tap nextbtn", "tap nextbtn", "show");	// the second tap within 1 s is ignored
		// One step from F-5E reaches Su-27 (plane 3).
		Assert.Contains("mainui/planenamelabel: Su-27", s);
		Assert.Contains("mainui/planelevellabel: 4", s);
		Assert.Contains("mainui/forstars1: [JS_xing2]", s);
		Assert.Contains("mainui/forstars2: [JS_banXing]", s);	// 2.5 stars
		Assert.DoesNotContain("forstars3", s);
		// One step back from Su-27 is F-5E, and the next wraps round to the last owned plane, F-15
		// (plane 5). Each wait 1 clears the 1 s guard.
		s = Drive.Run("wait 1", "tap lastbtn", "wait 1", "tap lastbtn", "show");	// wraps round
		Assert.Contains("mainui/planenamelabel: F-15", s);

		// The battle button saves the shown plane as startplane and sets the current player's
		// plane to 5. Going back keeps F-15 on the main screen.
		Drive.Run("tap battlebtn");
		Assert.Equal(5, PlayerPrefs.GetInt("startplane"));
		Assert.Equal(5, GlobalInf.CurPlayerAtt.planeindex);
		Assert.Contains("mainui/planenamelabel: F-15", Drive.Run("back", "show"));

		// no hints: the bonus taken today, the new planes seen, more games visited
		Drive.Menu("platform_bonus_date", DateTime.Now.ToString("yyyy-MM-dd"), "planehint0", 0, "firstshowgame", 1);
		s = Drive.Show();
		Assert.DoesNotContain("dailyhint", s);
		Assert.DoesNotContain("storehint", s);
		Assert.DoesNotContain("moregamehint", s);
		Assert.DoesNotContain("mainui/lastbtn", s);	// one plane: no arrows
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TopBarShowsTheSaveRegainsEnergyAndOpensTheShopTabs()
	{
		string away = DateTime.Now.AddSeconds(-650).Ticks.ToString();	// 650 s away: +2, 250 s to the next
		Drive.Menu("coin", 1234567, "diamond", 1234, "energy", 20, "energystarttime", away);
		string s = Drive.Show();
		Assert.Contains("uplineui/moneylabel: 1,234,567", s);
		Assert.Contains("uplineui/diamondlabel: 1,234", s);
		// 20 + 2 = 22, written back to the save when the menu opens.
		Assert.Contains("uplineui/energylabel: 22/30", s);
		Assert.Equal(22, PlayerPrefs.GetInt("energy"));

		s = Drive.Run("tap uplineui/energybtn", "show");
		Assert.Contains("chargeui/selectfors2: [selectfors2]", s);
		// 250 s remain on the timer, so it starts with 04.
		Assert.Contains("chargeui/chargeitemobj2/timelabel: 剩余时间 : 04:", s);
		// After 250 s the third unit arrives (23), and a new 300 s period starts.
		Assert.Contains("uplineui/energylabel: 23/30", Drive.Run("wait 250", "show"));
		// This is 150 s into that period. Buying does not reset the timer, so 150 s remain: after
		// 140 s energy is still 24, and after 11 more it is 25.
		Drive.Run("wait 150", "tap energy0");	// 1 energy for 1 diamond: the countdown goes on
		Assert.Equal(24, PlayerPrefs.GetInt("energy"));
		Assert.Contains("uplineui/energylabel: 24/30", Drive.Run("wait 140", "show"));
		Assert.Contains("uplineui/energylabel: 25/30", Drive.Run("wait 11", "show"));
		// away again while the game is in the background: 900 s more
		Engine.Focus(false);
		// 9000000000 ticks are 900 s at 10,000,000 ticks a second, which is three periods: 25 + 3
		// = 28. The new value is read when focus returns.
		PlayerPrefs.SetString("energystarttime", (long.Parse(PlayerPrefs.GetString("energystarttime")) - 9000000000L).ToString());
		Engine.Focus(true);
		Assert.Contains("uplineui/energylabel: 28/30", Drive.Run("wait 0.1", "show"));

		// The coin and diamond buttons open tabs 0 and 1. Each back between them returns to
		// mainui.
		Assert.Contains("chargeui/selectfors0: [selectfors0]", Drive.Run("back", "tap uplineui/moneybtn", "show"));
		Assert.Contains("chargeui/selectfors1: [selectfors1]", Drive.Run("back", "tap uplineui/diamondbtn", "show"));
		Drive.Run("back");
		Assert.Equal(MenuUIState.mainui, Drive.State);

		// back button: one screen back; home button: back to the main screen, then on to the garage
		Drive.Run("tap battlebtn", "tap btn1", "tap uplineui/backbtn");
		Assert.Equal(MenuUIState.battleui, Drive.State);
		// From the start panel, the home button unwinds to mainui and opens the garage, so the
		// back stack holds only mainui. The level list is destroyed.
		Drive.Run("tap btn1", "tap level1/levelbtn", "tap uplineui/homebtn");
		Assert.Equal(MenuUIState.garageui, Drive.State);
		Assert.Equal(new[] { MenuUIState.mainui }, MenuBackController.instance.prestate);
		Assert.DoesNotContain("LevelUI(Clone)", Drive.Show());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BattleMapShowsStarsAndBuysAReachedIslandAfterTheConfirm()
	{
		// This is island 2's coin price. The save gets 50 extra so the buy can be checked by what
		// is left.
		int price = Data("levellockinfo", 1, "moneybuy");
		// In biglevel0 = 1000321, the digits after the leading 1 give each level's stars, with
		// level 1 as the lowest digit (1, 2, 3, 0, 0, 0): 6 of 18. curlevel 7 reaches level 8, the
		// first on island 2.
		Drive.Menu("coin", price + 50, "curlevel", 7, "biglevel0", 1000321);
		string s = Drive.Run("tap battlebtn", "show");
		Assert.Contains("BattleUI(Clone)/starwis0/starlabels0: 6/18", s);
		Assert.Contains("BattleUI(Clone)/allstarlabel: 6", s);
		// Each locked island i + 1 shows the star count its data row requires.
		for (int i = 1; i < 8; i++)
			Assert.Contains("BattleUI(Clone)/requirewi" + i + "/requirelabel" + i + ": 需要 " + Data("levellockinfo", i, "maxstar"), s);
		Assert.DoesNotContain("starwis1", s);

		// island 3 is not reached yet: a hint, nothing else
		Assert.Contains("hitinfoui/infolabel: 请先解锁前面的岛屿", Drive.Run("tap btn3", "show"));
		Assert.Equal(MenuUIState.battleui, Drive.State);
		Assert.DoesNotContain("hitinfoui", Drive.Run("wait 2", "show"));

		// island 2 is reached (level 8 unlocked): the confirm shows its price, then the coins buy it
		s = Drive.Run("tap btn2", "show");
		// The confirm shows island 2's star requirement and price, and the coins are untouched
		// until the buy.
		Assert.Contains("confirmwi/reqlabel: 需要 " + Data("levellockinfo", 1, "maxstar"), s);
		Assert.Contains("confirmwi/spendnumlabel: 第 " + price, s);
		Assert.Equal(MenuUIState.confirm_unlocklevel, Drive.State);
		Assert.Equal(price + 50, PlayerPrefs.GetInt("coin"));
		s = Drive.Run("tap buybtn", "show");
		Assert.Equal(50, PlayerPrefs.GetInt("coin"));
		// A value of 1000000 means island 2 is unlocked with no stars.
		Assert.Equal(1000000, PlayerPrefs.GetInt("biglevel1"));
		Assert.Contains("uplineui/moneylabel: 50", s);
		Assert.Contains("BattleUI(Clone)/starwis1/starlabels1: 0/18", s);
		Assert.DoesNotContain("requirewi1", s);
		Assert.DoesNotContain("confirmwi", s);
		Assert.Equal(MenuUIState.battleui, Drive.State);
		Assert.Contains("BattleUI(Clone)/lastwi/lastbtn", s);	// island 2 in view: the map is off its start
		// Five taps, each with a wait, scroll the map to its end.
		for (int i = 0; i < 5; i++) Drive.Run("tap nextbtn", "wait 1");
		Assert.DoesNotContain("nextbtn", Drive.Show());	// at the end its arrow hides
		// The bought island now opens its level list.
		Assert.Contains("LevelUI(Clone)/titlelabel: 岛屿 2", Drive.Run("tap btn2", "show"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LevelListShowsLocksStarsAndBattleTypes()
	{
		// curlevel 8 reaches level 9. Read from the lowest digit, 1321321 gives island 1's levels
		// 1, 2, 3, 1, 2, 3 stars, and 1000012 gives island 2's levels 2, 1, 0.
		Drive.Menu("curlevel", 8, "biglevel0", 1321321, "biglevel1", 1000012);
		// battletype values 1 to 3 index these sprites; index 0 is empty.
		string[] flag = { "", "ZY_biaoZhiFeiJi", "ZY_biaoZhiJianZhu", "ZY_biaoZhiZhanJian" };
		string s = Drive.Run("tap battlebtn", "tap btn2", "show");
		Assert.Contains("LevelUI(Clone)/titlelabel: 岛屿 2", s);
		for (int i = 0; i < 6; i++) {
			string item = "LevelUI(Clone)/level" + (i + 1) + "/";
			// Row 6 + i is level 7 + i, the i-th level of island 2. Reached levels use the plain
			// sprite, and the rest use the "Hui" sprite plus a lock.
			string type = flag[Data("levelinfo", 6 + i, "battletype")];
			Assert.Contains(item + "battleflag: [" + type + (i <= 2 ? "]" : "Hui]"), s);	// levels 7-9 reached
			Assert.Equal(i > 2, s.Contains(item + "lockflag"));
		}
		Assert.Contains("level1/starobj1/startrueflag1", s);	// 2 stars, 1 star, none
		Assert.DoesNotContain("level1/starobj2/startrueflag2", s);
		Assert.Contains("level2/starobj0/startrueflag0", s);
		Assert.DoesNotContain("level2/starobj1/startrueflag1", s);
		Assert.DoesNotContain("level3/starobj", s);
		Assert.DoesNotContain("level4/starobj", s);

		// a locked level: a hint; an open one: its start panel
		Assert.Contains("hitinfoui/infolabel: 请先通过前面的关卡", Drive.Run("tap level4/levelbtn", "show"));
		// The hint for a locked level leaves the state at levelui.
		Assert.Equal(MenuUIState.levelui, Drive.State);
		Assert.Contains("startui/titlename: 关卡2-3", Drive.Run("tap level3/levelbtn", "show"));

		// the same six items on island 1 show their stars again
		s = Drive.Run("back", "back", "tap btn1", "show");
		Assert.Contains("level6/starobj2/startrueflag2", s);
		Assert.DoesNotContain("lockflag", s);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StartPanelShowsGoalsRewardsAndDropsThenStartSpendsEnergyAndLoadsTheBattle()
	{
		// curlevel 7 reaches level 1-6 (levelinfo row 5), and 10 energy covers its cost.
		Drive.Menu("energy", 10, "curlevel", 7, "levelstar5", 101);
		string s = Drive.Run("tap battlebtn", "tap btn1", "tap level6/levelbtn", "show");
		Assert.Contains("startui/titlename: 关卡1-6", s);
		Assert.Contains("startui/starinfo0: 1. 完成这一关", s);
		Assert.Contains("startui/starinfo1: 2. 杀死所有的敌人", s);
		// Goal 3's time is stored in seconds and shown in whole minutes by integer division.
		Assert.Contains("startui/starinfo2: 3. " + Data("starinfo", 11, "sontype") / 60 + " 分钟完成关卡", s);
		Assert.Contains("startui/smallstar0", s);	// goals 1 and 3 reached: 2 big stars
		Assert.DoesNotContain("startui/smallstar1", s);
		Assert.Contains("startui/smallstar2", s);
		Assert.Contains("startui/bigstar1", s);
		Assert.DoesNotContain("startui/bigstar2", s);
		// The energy, exp and gold come from the level's data row.
		int energy = Data("levelinfo", 5, "energy");
		Assert.Contains("startui/energylabel: -" + energy, s);
		Assert.Contains("startui/explabel: " + Data("levelinfo", 5, "success_exp"), s);
		Assert.Contains("startui/moneylabel: " + Data("levelinfo", 5, "success_gold"), s);
		Assert.Contains("getpieceitem0/pieceflag: [GY_SP_2]", s);	// drops: pieces 2 and 3
		Assert.Contains("getpieceitem1/pieceflag: [GY_SP_3]", s);
		Assert.Contains("getpieceitem1/piecekuang: [JS_jiangLi_S]", s);

		// Start spends the level's energy, sets level 5 in level mode and moves to the loading
		// screen of scene 2.
		Drive.Run("tap startbtn");
		Assert.Equal(10 - energy, PlayerPrefs.GetInt("energy"));
		// With a default of 1, this fails unless the start wrote levelfirst5.
		Assert.Equal(0, PlayerPrefs.GetInt("levelfirst5", 1));
		Assert.Equal(5, GlobalInf.CurrentLevel);
		Assert.Equal(TASKMODE.level, GlobalInf.gamemode);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Contains("UI Root/loadui/percentlabel", Drive.Show());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BackClosesEachScreenAndExitsOnTheMainScreen()
	{
		Drive.Menu("curlevel", 7);
		// Each path opens one screen through any screens before it. The array first holds the
		// state expected after each path, in the same order.
		string[][] paths = {
			new[] { "tap battlebtn", "tap btn1", "tap level2/levelbtn", "tap getpieceitem0/itembtn" },
			new[] { "tap battlebtn", "tap btn2" }, new[] { "tap storebtn", "tap upgradebtn" },
			new[] { "tap uplineui/energybtn" }, new[] { "tap challengebtn" }, new[] { "tap rewardbtn" },
			new[] { "tap settingbtn" }, new[] { "tap dailybtn" }, new[] { "tap junxianbtn" },
		};
		MenuUIState[] first = { MenuUIState.showpieceui, MenuUIState.confirm_unlocklevel, MenuUIState.upgradeui,
			MenuUIState.chargeui, MenuUIState.challengeui, MenuUIState.rewardui, MenuUIState.optionui,
			MenuUIState.bonusui, MenuUIState.showjunxian };
		for (int p = 0; p < paths.Length; p++) {
			Drive.Run(paths[p]);
			Assert.Equal(first[p], Drive.State);
			// Up to five backs, one second apart, unwind to mainui. Each path must leave the back
			// stack empty and show only mainui and the top bar.
			for (int i = 0; i < 5 && Drive.State != MenuUIState.mainui; i++) Drive.Run("back", "wait 1");
			Assert.Equal(MenuUIState.mainui, Drive.State);
			Assert.Empty(MenuBackController.instance.prestate);
			string s = Drive.Show();
			foreach (string line in s.Split('\n'))
				Assert.True(line == "" || line.StartsWith("UI Root/mainui/") || line.StartsWith("UI Root/uplineui/"), line);
		}
		// None of the backs above asked to quit. Only a back on the main screen does.
		Assert.False(Engine.QuitRequested);
		Drive.Run("back");
		Assert.True(Engine.QuitRequested);
		Assert.Empty(Engine.Errors);
	}
}
