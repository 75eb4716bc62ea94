// The menu's save (MenuPlayerprefs) as the menu's screens rest on it: spending more than one has fails and changes
// nothing; full energy stops regaining; what the battle saves (GamePlayerprefs) is what the menu reads;
// the rank stops at the first step of the exp table that doesn't fit.
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class SaveRulesTests
{


	[Fact]
	public void SpendingMoreThanOneHasFailsChangesNothingAndOpensTheShopTab()
	{
		// Each amount is one short of its price: 999 of 1000 coins, 3 of 4 energy, 4 of 5
		// diamonds.
		Drive.Menu("coin", 999, "diamond", 4, "energy", 3, "curlevel", 7);
		// coins: 999 for an island of 1000; it stays locked, the shop opens on its coin tab
		string s = Drive.Run("tap battlebtn", "tap btn2", "tap buybtn", "show");
		Assert.Contains("chargeui/selectfors0: [selectfors0]", s);
		Assert.Contains("uplineui/moneylabel: 999", s);
		Assert.Equal(999, PlayerPrefs.GetInt("coin"));
		// The failed buy writes no key for the island.
		Assert.False(PlayerPrefs.HasKey("biglevel1"));
		Assert.Contains("requirewi1/requirelabel1", Drive.Run("back", "show"));
		// The screen stays on the island list.
		Assert.Equal(MenuUIState.battleui, Drive.State);

		// energy: 3 of the 4 that level 1-1 takes; no battle, the energy tab instead
		s = Drive.Run("tap btn1", "tap level1/levelbtn", "tap startbtn", "show");
		Assert.Contains("chargeui/selectfors2: [selectfors2]", s);
		Assert.Contains("uplineui/energylabel: 3/30", s);
		Assert.Equal(3, PlayerPrefs.GetInt("energy"));
		// No level key is written when the start fails.
		Assert.False(PlayerPrefs.HasKey("levelfirst0"));
		Drive.Run("wait 1");
		// A second later the game is still in scene 0, so no battle was loaded.
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(MenuUIState.chargeui, Drive.State);

		// diamonds: 5 energy for 5 diamonds with 4; the diamond tab instead
		s = Drive.Run("tap energy1", "show");
		Assert.Contains("chargeui/selectfors1: [selectfors1]", s);
		Assert.Equal(4, PlayerPrefs.GetInt("diamond"));
		Assert.Equal(3, PlayerPrefs.GetInt("energy"));
		Assert.Contains("uplineui/diamondlabel: 4", s);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FullEnergyStopsRegainingInTheMenuAndForTimeAway()
	{
		// One short of full, with the regain clock started now.
		Drive.Menu("energy", 29, "energystarttime", DateTime.Now.Ticks.ToString());
		Assert.Contains("uplineui/energylabel: 30/30", Drive.Run("wait 301", "show"));
		// A second wait must not go past 30.
		Assert.Contains("uplineui/energylabel: 30/30", Drive.Run("wait 301", "show"));
		Assert.Equal(30, PlayerPrefs.GetInt("energy"));
		// Full energy shows no countdown to the next point.
		Assert.DoesNotContain("timelabel", Drive.Run("tap uplineui/energybtn", "show"));	// no countdown when full

		// ten hours away with none left: up to the maximum only (a raised one)
		Drive.Menu("energy", 0, "maxenergy", 40, "energystarttime", DateTime.Now.AddHours(-10).Ticks.ToString());
		// Capped at the raised maxenergy of 40, not at 30.
		Assert.Contains("uplineui/energylabel: 40/40", Drive.Show());
		Assert.Equal(40, PlayerPrefs.GetInt("energy"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheBattlesSavedStarsLevelExpAndCoinsShowInTheMenu()
	{
		// Invariant culture keeps number formatting independent of the machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Flags cleared so no guide or sale pops; the save starts with 300 coins.
		Drive.Fresh("menufirst", 0, "saleid", 1, "popsaleflag", 0, "gamefirst", 0, "coin", 300);
		GlobalInf.gamemode = TASKMODE.level;
		GlobalInf.CurrentLevel = 0;
		MidLoading.loadlevel = (int)LOADLEVEL.LEVEL;
		// Scene 1 loads the scene that MidLoading.loadlevel names.
		Application.LoadLevel(1);
		Engine.Run(2f);	// the battle's save reads after 1 s
		expdata e = GamePlayerprefs.instance.GetExp(50914);
		Assert.Equal(11, e.level);	// 10 steps fit (36988), the 11th (15364) not: the smaller 12th doesn't count
		Assert.Equal("上尉", e.name);
		// 50914 - 36988 = 13926 exp into rank 11.
		Assert.Equal(50914 - 36988, e.curexp);
		Assert.Equal(15364, e.maxexp);
		GamePlayerprefs g = GamePlayerprefs.instance;
		// Two goals met give 2 stars.
		g.save_level_info(new[] { true, false, true });	// level 1-1 won with goals 1 and 3
		g.add_exp(50914);
		g.add_money(500);

		MidLoading.loadlevel = (int)LOADLEVEL.HOME;
		Application.LoadLevel(1);
		Engine.Run(4f);
		string s = Drive.Show();
		// 300 + 500 = 800 coins.
		Assert.Contains("uplineui/moneylabel: 800", s);
		Assert.Contains("mainui/currankflag: [11.上尉]", s);
		s = Drive.Run("tap battlebtn", "show");
		Assert.Contains("BattleUI(Clone)/starwis0/starlabels0: 2/18", s);
		Assert.Contains("BattleUI(Clone)/allstarlabel: 2", s);
		s = Drive.Run("tap btn1", "show");
		Assert.Contains("level1/starobj1/startrueflag1", s);
		Assert.DoesNotContain("level1/starobj2/startrueflag2", s);
		Assert.DoesNotContain("level2/lockflag", s);	// the next level is open
		Assert.Contains("level3/lockflag", s);
		s = Drive.Run("tap level1/levelbtn", "show");
		Assert.Contains("startui/smallstar0", s);
		Assert.DoesNotContain("startui/smallstar1", s);
		Assert.Contains("startui/smallstar2", s);
		Assert.Empty(Engine.Errors);
	}
}
