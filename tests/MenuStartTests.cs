// The menu comes up through scene 1 (MidLoading) as the game goes back to it: the loading screen with a tip
// and its percent, then the screen that MenuUIController.beginshow asks for.
using System.Globalization;
using UnityEngine;
using Xunit;

public class MenuStartTests
{
	// Back to the menu through scene 1, as the battle's result screens do; `seconds` after the load.
	static string Load(BeginShow show, float seconds, params object[] save)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Drive.Fresh(save);
		MenuUIController.beginshow = show;
		MidLoading.loadlevel = (int)LOADLEVEL.HOME;
		Application.LoadLevel(1);
		Engine.Run(seconds);
		return Drive.Show();
	}


	[Fact]
	public void LoadingScreenWithTipAndPercentThenTheMainScreen()
	{
		string loading = Load(BeginShow.main, 1f, "coin", 1234, "diamond", 56, "energy", 30, "menufirst", 0, "saleid", 1);
		Assert.Contains("UI Root/menuload/tipslabel: 提示:" + GlobalInf.tips[MenuLoad.tipsindex], loading);
		// One second in, the percent is between 1 and 99.
		Assert.Matches("UI Root/menuload/percentlabel: [1-9][0-9]?%", loading);
		Assert.DoesNotContain("uplineui", loading);
		Assert.DoesNotContain("mainui", loading);
		int first = MenuLoad.curprogress;
		Drive.Run("wait 1");
		// Progress still climbs a second later and has not finished.
		Assert.True(MenuLoad.curprogress > first && MenuLoad.curprogress < 100);
		Assert.Equal(MenuUIState.loading, Drive.State);

		Drive.Run("wait 2");
		string main = Drive.Show();
		Assert.DoesNotContain("menuload", main);
		Assert.Contains("UI Root/uplineui/moneylabel: 1,234", main);
		Assert.Contains("UI Root/uplineui/diamondlabel: 56", main);
		Assert.Contains("UI Root/uplineui/energylabel: 30/30", main);
		Assert.Contains("UI Root/mainui/planenamelabel: F-5E", main);
		Assert.Equal(MenuUIState.mainui, Drive.State);
		// The main screen sits at the bottom of the back stack, so nothing is under it.
		Assert.Empty(MenuBackController.instance.prestate);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BeginShowOpensTheLevelListTheEnergyShopTheGarageOrTheChallenges()
	{
		// biglevel1 1000000 is what buying island 2 writes: the island is bought, with no stars
		// yet. Energy 2 shows on the energy tab.
		object[] save = { "menufirst", 0, "saleid", 1, "curlevel", 7, "nextlevel", 7, "biglevel1", 1000000, "energy", 2 };
		// level: the island of the next level, over the battle map
		string s = Load(BeginShow.level, 4f, save);
		Assert.Contains("UI Root/LevelUI(Clone)/titlelabel: 岛屿 2", s);
		Assert.Equal(MenuUIState.levelui, Drive.State);
		// The back stack runs main screen, then battle map, under the level list.
		Assert.Equal(new[] { MenuUIState.mainui, MenuUIState.battleui }, MenuBackController.instance.prestate);
		// level_energy: the shop's energy tab over the battle map
		s = Load(BeginShow.level_energy, 4f, save);
		Assert.Contains("UI Root/chargeui/selectfors2: [selectfors2]", s);
		Assert.Contains("UI Root/chargeui/chargeitemobj2/energylabel: 2/30", s);
		Assert.Contains("UI Root/BattleUI(Clone)/starwis1/starlabels1: 0/18", s);
		Assert.Equal(MenuUIState.chargeui, Drive.State);
		// garage: needs the garage object, which the menu loads 0.8 s after its start
		s = Load(BeginShow.garage, 4f, save);
		Assert.Contains("UI Root/garageui/planenamelabel: F-5E", s);
		Assert.True(MenuUIController.instance.jikuobj.activeSelf);
		Assert.Equal(MenuUIState.garageui, Drive.State);
		// challenge
		s = Load(BeginShow.challenge, 4f, save);
		Assert.Contains("UI Root/challengeui/challengeitem0/area1wi/forchancewi/numlabel: 3/3", s);
		Assert.Equal(MenuUIState.challengeui, Drive.State);
		Assert.DoesNotContain("mainui/", s);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FirstLaunchGoesStraightToTheMainScreenWithTheNewSave()
	{
		// No save and no menufirst pair still lands on the main screen with the new-save amounts.
		Drive.Fresh();
		Application.LoadLevel(0);
		Engine.Run(1f);

		string main = Drive.Show();
		Assert.Contains("UI Root/uplineui/moneylabel: 200", main);
		Assert.Contains("UI Root/uplineui/diamondlabel: 20", main);
		Assert.Contains("UI Root/uplineui/energylabel: 30/30", main);
		Assert.Contains("UI Root/mainui/planenamelabel: F-5E", main);
	}
}
