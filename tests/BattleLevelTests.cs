// A level from the menu (battle map, island, level, Start, scene 1, scene 2),
// its HUD and first-battle guide, pause, relive, win and lose screens, and the results back in the menu.
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>
/// The facts share PlayerPrefs, Time.timeScale and the loaded scene, so each one begins with Start,
/// which gives its save pairs to Drive.Fresh before scene 0 is loaded.
/// </summary>
public class BattleLevelTests
{
	// From the main screen to level `level` (0-based) through typed commands; the guides already seen
	// unless the save says otherwise. Stops `load` seconds after Start.
	static void Start(int level, float load, params object[] save)
	{
		// The invariant culture fixes number formatting, so "wait " + load always reads like "wait
		// 0.5" and never "wait 0,5", and the asserted labels don't vary with the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Drive.Fresh(save);
		// gamefirst is set to 0 only when the save pairs left it unset, so a fact can ask for the
		// first-battle guide with "gamefirst", 1 while every other fact skips it.
		if (!PlayerPrefs.HasKey("gamefirst")) PlayerPrefs.SetInt("gamefirst", 0);
		PlayerPrefs.SetInt("menufirst", 0);
		Application.LoadLevel(0);
		// Four seconds of engine time let the menu come up before the first tap.
		Engine.Run(4f);
		// Levels are 0-based, six to an island: level 7 taps btn2 (7 / 6 + 1) and then
		// level2/levelbtn (7 % 6 + 1); level 1 taps btn1 and level2.
		Drive.Run("tap battlebtn", "wait 1", "tap btn" + (level / 6 + 1), "wait 1",
			"tap level" + (level % 6 + 1) + "/levelbtn", "wait 1", "tap startbtn", "wait " + load);
	}

	/// <summary>
	/// Each part is asserted on its own, so a failure names the missing piece rather than only the
	/// whole text.
	/// </summary>
	static void Has(string text, params string[] parts)
	{
		foreach (string p in parts) Assert.Contains(p, text);
	}

	// Level 1-2 (3 small buildings and a bunker): every enemy down.
	static string[] Clear12 = { "kill smallbuild", "kill smallbuild", "kill smallbuild", "kill aibunker", "wait 2" };

	[Fact]
	public void LoadingScreenThenHudWithStickDialsAndMinimapMarks()
	{
		// A 0.5 s load stops on the loading screen, before the HUD is built.
		Start(0, 0.5f);
		string loading = Drive.Show();
		Has(loading, "UI Root/loadui/tipslabel: 提示:", "UI Root/loadui/percentlabel: ");
		Assert.DoesNotContain("mainui2d", loading);

		Drive.Run("wait 3");
		string hud = Drive.Show();
		Assert.DoesNotContain("loadui", hud);
		Has(hud, "UIController/pausebtn: [pausebtn]", "UIController/ctrlbtnobj: [ctrlbtnobj]",	// stick, not tilt
			"mainui2d/joystick/insideCircle", "mainui2d/speed/ticks", "mainui2d/height/ticks");
		Assert.DoesNotContain("ctrlgraobj", hud);
		// level 1-1: three enemy planes on the minimap; one shot down leaves it
		minimapcontroller map = minimapcontroller.instance;
		// The first three flags are level 1-1's three enemy planes; each must sit somewhere on the
		// map, not at the origin.
		Assert.All(map.planeflag.GetRange(0, 3), t => Assert.NotEqual(Vector3.zero, t.localPosition));
		Drive.Run("kill aiplane", "tap joyStickAreaBtn");
		// After the kill, the first plane's flag is expected at (1000, 1000, 0).
		Assert.Equal(new Vector3(1000, 1000, 0), map.planeflag[0].localPosition);	// out of the map
		Assert.Empty(Engine.Errors);

		// The save pair puts controltype 1 in place before the scene loads, so the HUD shows the
		// tilt icon instead of the stick.
		Start(0, 4f, "controltype", 1);	// tilt chosen in the settings
		hud = Drive.Show();
		Assert.Contains("mainui2d/UIController/ctrlgraobj: [ctrlgraobj]", hud);
		Assert.DoesNotContain("ctrlbtnobj", hud);
	}

	[Fact]
	public void FirstBattleGuideShowsTheHudStepByStep()
	{
		// With gamefirst 1 the HUD is revealed in timed steps, checked here 3, 6 and 15 seconds
		// after loading.
		Start(0, 4f, "gamefirst", 1);
		string s = Drive.Show();
		Assert.Contains("mainui2d/speed/ticks", s);
		Assert.Contains("fingerflag: [fingerflag]", s);
		Assert.DoesNotContain("joystick", s);
		Assert.DoesNotContain("minimap", s);
		Assert.DoesNotContain("pausebtn", s);
		// Back during the guide leaves the state normal.
		Drive.Run("back");
		Assert.Equal(GameUIState.normal, gamebackctl.instance.curstate);	// no pause in the guide

		Drive.Run("wait 3");
		Assert.Contains("mainui2d/joystick", Drive.Show());
		Drive.Run("wait 3");
		Assert.Contains("mainui2d/minimap", Drive.Show());
		Drive.Run("wait 9");
		s = Drive.Show();
		Assert.Contains("pausebtn", s);
		Assert.DoesNotContain("fingerflag", s);
		// The end of the guide writes gamefirst 0 to the save.
		Assert.Contains("gamefirst=0", Drive.Run("prefs"));
	}

	[Fact]
	public void PauseShowsTitleAndGoalsThenContinueSettingsAndMenu()
	{
		Start(1, 4f, "curlevel", 1);
		Has(Drive.Run("tap pausebtn", "show"), "pauseuilevel/titlename: 关卡 1-2", "pauseuilevel/taskstarlabel0: 1. 完成这一关",
			"pauseuilevel/taskstarlabel1: 2. 摧毁所有建筑物", "pauseuilevel/taskstarlabel2: 3. 至少剩 50% 血量");
		Assert.Equal(0f, Time.timeScale);
		// Battle.Kill answers false while time is stopped.
		Assert.False(Battle.Kill(AI_TYPE.smallbuild));	// nothing flies while paused

		Drive.Run("tap continuebtn");
		Assert.DoesNotContain("pauseuilevel", Drive.Show());
		Assert.Equal(1f, Time.timeScale);

		// Back pauses like the pause button, so the settings button is reachable from the pause
		// screen.
		Drive.Run("back", "tap settingbtn");	// Back pauses too
		string s = Drive.Show();
		Assert.Contains("UI Root/optionui/", s);
		Assert.DoesNotContain("pauseuilevel", s);
		Drive.Run("back");	// settings closed: the pause screen again
		Assert.Contains("pauseuilevel/titlename", Drive.Show());

		Drive.Run("tap pauseuilevel/mainbtn", "wait 5");
		Assert.Contains("UI Root/mainui/battlebtn", Drive.Show());
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void WinShowsStarsRewardsAndDropSavesThenNextOpensTheNextLevel()
	{
		// Coins start at 500 here, so the win's 120 brings them to the asserted 620.
		Start(1, 4f, "curlevel", 1, "levelstar0", 111, "biglevel0", 1000003, "coin", 500);
		// A chance of 100 makes the level's first drop certain, so piecenum0=1 holds on every run.
		DataController.instance.DataLevel[1].dropitem[0].gailv = 100;	// the level's piece always drops
		Drive.Run(Clear12);
		string s = Drive.Show();
		for (int i = 0; i < 3; i++) Assert.Contains("resultuilevel_win/upstarflag" + i, s);
		Has(s, "win/fixobj0/explabel: 50", "win/fixobj1/moneylabel: 120", "win/getobj0/getpiece0");
		Has(Drive.Run("prefs"), "curlevel=2\n", "nextlevel=2\n", "levelstar1=111\n", "biglevel0=1000033\n",
			"coin=620\n", "exp=50\n", "piecenum0=1\n", "daytask1=1\n", "item_achi8=4\n");

		Drive.Run("tap nextbtn", "wait 5");
		s = Drive.Show();
		// After Next, level 1-3 is open and 1-4 still locked.
		Has(s, "LevelUI(Clone)/level2/starobj2/startrueflag2", "level4/lockflag");
		Assert.DoesNotContain("level3/lockflag", s);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LossPaysPartOfTheRewardThenRetrySpendsEnergy()
	{
		Start(1, 4f, "curlevel", 1);
		// The relive offer comes 3 s after being shot down; nobtn declines it and leads to the
		// loss screen.
		Drive.Run("kill smallbuild", "die", "wait 3", "tap nobtn", "wait 1");
		Has(Drive.Show(), "lose/parentwi/strongbtn/Label: 选择战机",	// the first loss's guide points at it
			"lose/explabel: 15", "lose/moneylabel: 36", "lose/energylabel: 4");	// step 1 of 1 reached: 30%
		// The fresh save's coins are 200 here (236 - 36); one start has taken energy from 30 to
		// 26.
		Has(Drive.Run("prefs"), "coin=236\n", "exp=15\n", "energy=26\n", "falsefirst=0\n");

		Drive.Run("tap retrybtn", "wait 0.5");
		Assert.Contains("UI Root/loadui/percentlabel", Drive.Show());
		// The retry takes another 4 energy at once, while the loading screen is still up: 26 - 4 =
		// 22.
		Assert.Contains("energy=22\n", Drive.Run("prefs"));
		Drive.Run("wait 3");
		Assert.True(Battle.Kill(AI_TYPE.smallbuild));	// the same level again
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ReliveFor5DiamondsGoesOnToTheWin()
	{
		// With 12 diamonds, the relive's 5 leave the 7 asserted after yesbtn.
		Start(1, 4f, "curlevel", 1, "diamond", 12);
		Drive.Run("die");
		Assert.DoesNotContain("reliveui", Drive.Show());
		Drive.Run("wait 3");
		Assert.Contains("UI Root/reliveui/ownlabel: 你所拥有的 12", Drive.Show());
		Assert.Equal(0f, Time.timeScale);

		Drive.Run("tap yesbtn");
		Assert.DoesNotContain("reliveui", Drive.Show());
		Assert.Contains("diamond=7\n", Drive.Run("prefs"));
		Drive.Run(Clear12);
		string s = Drive.Show();
		Assert.Contains("resultuilevel_win/upstarflag1", s);
		// Only two stars remain, since being shot down cost the third.
		Assert.DoesNotContain("upstarflag2", s);	// "at least 50% left" lost with the plane
		Assert.Contains("levelstar1=11\n", Drive.Run("prefs"));
	}

	[Fact]
	public void TheMenuShowsTheBattlesResults()
	{
		// Without the coin pair, money in the menu is 200 + 120 = 320.
		Start(1, 4f, "curlevel", 1, "levelstar0", 111, "biglevel0", 1000003);
		DataController.instance.DataLevel[1].dropitem[0].gailv = 100;
		Drive.Run(Clear12);
		Drive.Run("tap mainbtn", "wait 5");
		Has(Drive.Show(), "uplineui/moneylabel: 320", "uplineui/energylabel: 26/30");
		Drive.Run("tap storebtn", "wait 1", "tap item3");
		Assert.Contains("garageui/buywi/buynumlabel: 1/10", Drive.Show());	// Su-27's pieces
		Drive.Run("back", "wait 1", "tap rewardbtn", "wait 1", "tap achievementbtn");
		Assert.Contains("achiui/items8/scrolllabel: 4/10", Drive.Show());	// 摧毁 10 建筑
		Drive.Run("tap dailybtn");
		Assert.Contains("dailyui/items1/scrolllabel: 1/3", Drive.Show());	// 通过3个关卡
		Drive.Run("back", "wait 1", "tap battlebtn", "wait 1");
		// 6 of 18: three stars each on levels 1-1 and 1-2, out of three for each of the island's
		// six levels.
		Assert.Contains("starwis0/starlabels0: 6/18", Drive.Show());
		Drive.Run("tap btn1", "wait 1");
		string s = Drive.Show();
		Assert.Contains("level2/starobj2/startrueflag2", s);
		Assert.DoesNotContain("level3/lockflag", s);
		Assert.Empty(Engine.Errors);
	}

	// The rules the battles rest on.

	[Fact]
	public void FirstBattleWonBeforeItsGuideEndsGetsAllStarsOnceThenStarsAreEarnedAndTheBestKept()
	{
		Start(0, 4f, "gamefirst", 1);
		Drive.Run("die", "wait 3", "tap yesbtn", "kill aiplane", "kill aiplane", "kill aiplane", "wait 2");
		// The first battle gives all three stars even though the plane was shot down and relived.
		Has(Drive.Show(), "win/upstarflag2", "win/starflag1:");	// the first battle's gift, though shot down
		Assert.Contains("gamefirst=0\n", Drive.Run("prefs"));

		// the next battle: no guide, the stars as earned (3 分钟完成关卡 missed), the best stars kept
		Drive.Run("tap mainbtn", "wait 5", "tap battlebtn", "wait 1", "tap btn1", "wait 1",
			"tap level1/levelbtn", "wait 1", "tap startbtn", "wait 4");
		Assert.Contains("pausebtn", Drive.Show());
		// Waiting 180 s before the kills misses the 3-minute star.
		Drive.Run("wait 180", "kill aiplane", "kill aiplane", "kill aiplane", "wait 2");
		string s = Drive.Show();
		Has(s, "win/timelabel: 03:0", "win/upstarflag1");
		Assert.DoesNotContain("upstarflag2", s);
		Assert.DoesNotContain("win/starflag2:", s);
		// The weaker result leaves the saved stars and curlevel as they were.
		Has(Drive.Run("prefs"), "levelstar0=111\n", "biglevel0=1000003\n", "curlevel=1\n");
	}

	[Fact]
	public void LossAtTheSecondStepPays60PercentAndChooseFighterOpensTheGarage()
	{
		// curlevel 3 opens level 1-4; falsefirst 0 skips the first loss's guide.
		Start(3, 4f, "curlevel", 3, "falsefirst", 0);
		Drive.Run("kill aiplane", "kill aiplane", "kill aiplane");	// step 1 of 1-4 done
		Assert.True(Battle.Kill(AI_TYPE.aiplane));	// step 2's planes are there
		Drive.Run("die", "wait 3", "tap nobtn", "wait 1");
		// 42 and 96 are 60 % of 70 exp and 160 coins.
		Has(Drive.Show(), "lose/explabel: 42", "lose/moneylabel: 96");
		Drive.Run("tap strongbtn", "wait 5");
		Assert.Contains("UI Root/garageui/", Drive.Show());
	}

	[Fact]
	public void ReliveWithoutDiamondsIsRefusedBackLosesAndRetryWithoutEnergyOpensTheEnergyShop()
	{
		// Four diamonds are under the relive's 5; energy 7 less one start's 4 leaves 3, too little
		// for a retry.
		Start(1, 4f, "curlevel", 1, "diamond", 4, "energy", 7, "falsefirst", 0);
		Drive.Run("die", "wait 3", "tap yesbtn");
		Assert.Equal(1f, GameUIController.instance.reliveui.hintwi.alpha);	// the "too few diamonds" hint
		Assert.Contains("diamond=4\n", Drive.Run("prefs"));
		Assert.False(Battle.Kill(AI_TYPE.smallbuild));	// still down

		// Back on the relive offer declines it, as nobtn does.
		Drive.Run("back", "wait 1");	// Back declines
		Assert.Contains("resultuilevel_lose/explabel", Drive.Show());
		Drive.Run("tap retrybtn", "wait 5");
		Has(Drive.Show(), "UI Root/chargeui/selectfors2", "/energylabel: 3/30");	// the shop's energy tab
	}

	[Fact]
	public void WinningTheLastLevelOfAnIslandCreditsTheFinishIslandAchievement()
	{
		// curlevel 5 opens level 1-6, the last of the first island.
		Start(5, 4f, "curlevel", 5, "biglevel0", 1033333);
		Drive.Run("kill smallbuild", "kill smallbuild", "kill smallbuild", "kill aibunker",
			"kill aiboss", "kill aiplane", "kill aiplane", "wait 3");
		Assert.Contains("resultuilevel_win/upstarflag0", Drive.Show());
		Drive.Run("tap mainbtn", "wait 5", "tap rewardbtn", "wait 1", "tap achievementbtn");
		Assert.Contains("achiui/items0/scrolllabel: 1/1", Drive.Show());	// 完成关卡 1-6
		Assert.Contains("item_achi0=1\n", Drive.Run("prefs"));
	}
}
