// Job 1: scene 0 comes up through the loading screen to the main screen, the top bar showing the save.
using System.Globalization;
using UnityEngine;
using Xunit;

public class MenuStartTests
{
	[Fact]
	public void LoadingScreenThenMainScreenWithTheSavesMoney()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Drive.Fresh("coin", 1234, "diamond", 56, "energy", 30, "maxenergy", 30, "menufirst", 0);
		MenuLoad.curprogress = 0;	// as MidLoading sets it on the way back to the menu
		Application.LoadLevel(0);
		Engine.Run(1f);

		string loading = Drive.Show();
		Assert.Contains("UI Root/menuload/percentlabel: ", loading);
		Assert.Contains("UI Root/menuload/tipslabel: 提示:", loading);
		Assert.DoesNotContain("uplineui", loading);

		Drive.Run("wait 3");
		string main = Drive.Show();
		Assert.DoesNotContain("menuload", main);
		Assert.Contains("UI Root/uplineui/moneylabel: 1,234", main);
		Assert.Contains("UI Root/uplineui/diamondlabel: 56", main);
		Assert.Contains("UI Root/uplineui/energylabel: 30/30", main);
		Assert.Contains("UI Root/mainui/planenamelabel: ", main);
	}

	[Fact]
	public void FirstLaunchGoesStraightToTheMainScreenWithTheNewSave()
	{
		Drive.Fresh();
		Application.LoadLevel(0);
		Engine.Run(1f);

		string main = Drive.Show();
		Assert.Contains("UI Root/uplineui/moneylabel: 200", main);
		Assert.Contains("UI Root/uplineui/diamondlabel: 20", main);
		Assert.Contains("UI Root/uplineui/energylabel: 30/30", main);
	}
}
