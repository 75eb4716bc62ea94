// Settings (music, sound, invert Y, control type; credits), kept over a restart and used by the stick.
// The first-launch guide on the main screen and in the garage.
using System.IO;
using UnityEngine;
using Xunit;

public class SettingsGuideTests
{
	/// <summary>
	/// The settings screen of the menu controller's instance.
	/// </summary>
	static optionUI Options { get { return MenuUIController.instance.optionui; } }

	[Fact]
	public void SettingsAreSavedKeptOverARestartAndCreditsOpenFromThem()
	{
		Drive.Menu();
		Drive.Run("tap settingbtn", "wait 1");
		string s = Drive.Show();
		Assert.Contains("UI Root/optionui/Panel/widgetscal/dibg/title/Label: 设置", s);
		Assert.Contains("UI Root/optionui/btnselect", s);	// the stick, music and sound on, Y not inverted
		Assert.DoesNotContain("graselect", s);
		// x = -24 marks a switch as on and 24 as off; the Y switch is on when inverted.
		Assert.Equal(-24, Options.musicselect.transform.localPosition.x);
		Assert.Equal(-24, Options.sfxselect.transform.localPosition.x);
		Assert.Equal(24, Options.yselect.transform.localPosition.x);

		Drive.Run("tap musicbtn", "tap sfxbtn", "tap invertybtn", "tap gravityctlbtn");
		s = Drive.Show();
		Assert.Contains("UI Root/optionui/graselect", s);
		Assert.DoesNotContain("btnselect", s);
		Assert.Equal(24, Options.musicselect.transform.localPosition.x);
		Assert.Equal(-24, Options.yselect.transform.localPosition.x);
		Drive.Run("tap optionui/closebtn", "wait 1");
		Assert.DoesNotContain("optionui", Drive.Show());

		// The restart reloads every setting from the saved prefs.
		Drive.Restart();
		Drive.Run("wait 2");
		StringWriter log = new StringWriter();
		// The log is captured only from here on, so it holds just the settings screen's sounds.
		Debug.Output = log;
		Drive.Run("tap settingbtn", "wait 1");
		// No "sound:" line, since sound was switched off before the restart.
		Assert.DoesNotContain("sound:", log.ToString());	// sound off
		s = Drive.Show();
		Assert.Contains("UI Root/optionui/graselect", s);
		Assert.DoesNotContain("btnselect", s);
		Assert.Equal(24, Options.musicselect.transform.localPosition.x);
		Assert.Equal(24, Options.sfxselect.transform.localPosition.x);
		Assert.Equal(-24, Options.yselect.transform.localPosition.x);
		Assert.False(GlobalInf.ismusic);
		Assert.Equal(PLANECTRLTYPE.GRAVITY, GlobalInf.PlaneCtrlType);

		Drive.Run("tap creditsbtn", "wait 1");
		s = Drive.Show();
		Assert.Contains("UI Root/creditsui/Panel/widgetscal/label1/Label: 制片人经理:林晓", s);
		Assert.DoesNotContain("optionui", s);
		Drive.Run("back", "wait 1");	// back to the settings
		s = Drive.Show();
		Assert.DoesNotContain("creditsui", s);
		Assert.Contains("UI Root/optionui/graselect", s);
		// Both choices are saved at once, without closing the screen.
		Drive.Run("tap musicbtn", "tap buttonctlbtn");
		Assert.Equal(1, PlayerPrefs.GetInt("ismusic"));
		Assert.Equal(0, PlayerPrefs.GetInt("controltype"));
		Assert.Contains("music: Menu_BG", log.ToString());	// on again
		Assert.Empty(Engine.Errors);
	}

	// Level 1-1 with the saved settings, the stick held toward the top of the screen for a second.
	static Joystick HoldStickUp(params object[] save)
	{
		Drive.Menu(save);
		PlayerPrefs.SetInt("gamefirst", 0);
		// The six seconds let the battle scene load.
		Drive.Run("tap battlebtn", "wait 1", "tap btn1", "wait 1", "tap level1/levelbtn", "wait 1", "tap startbtn", "wait 6");
		Joystick stick = Object.FindObjectOfType<Joystick>();
		UICamera.MouseOrTouch touch = new UICamera.MouseOrTouch { pos = new Vector2(100, 100) };
		// The stick reads UICamera.currentTouch, so it is set before onPress.
		UICamera.currentTouch = touch;
		stick.joyStickAreaBtn.onPress(stick.joyStickAreaBtn.gameObject, true);	// the stick centres on the touch
		// The same touch object is moved, and the stick reads its position during the wait.
		touch.pos += new Vector2(0, 100);	// and the finger moves up
		Drive.Run("wait 1");
		return stick;
	}

	[Fact]
	public void TheChosenControlTypeAndInvertYReachTheStick()
	{
		// the stick (Joystick compares with PLANECTRLTYPE.BUTTON): up is up when Y is inverted
		HoldStickUp("controltype", 0, "isinverty", 1);
		// Inverted Y: holding up gives a positive y.
		Assert.True(Joystick.joystickAxis.y > 0.5f);
		Assert.Equal(Vector2.zero, Joystick.gravityAxis);
		HoldStickUp("controltype", 0, "isinverty", 0);
		// Y not inverted: holding up gives a negative y.
		Assert.True(Joystick.joystickAxis.y < -0.5f);

		// tilt: the stick does nothing, the phone's tilt steers
		HoldStickUp("controltype", 1);
		Assert.Equal(Vector2.zero, Joystick.joystickAxis);
		Assert.NotEqual(Vector2.zero, Joystick.gravityAxis);
		Assert.Empty(Engine.Errors);
	}

	const string Guide = "UI Root/guideui/guidelabel: ";

	[Fact]
	public void FirstLaunchGuideLeadsFromTheMainScreenToTheFirstLevel()
	{
		// A fresh save, so the first-launch guide is due.
		Drive.Fresh();
		Application.LoadLevel(0);
		Engine.Run(3f);
		string s = Drive.Show();
		Assert.Contains(Guide + "点击战斗,开始你的第一场战斗", s);
		// No sale pops while the guide runs.
		Assert.DoesNotContain("saleui", s);
		Drive.Run("back");	// blocked while the guide runs
		Assert.DoesNotContain("exitui", Drive.Show());

		Drive.Run("tap settingbtn", "wait 1");	// off the path: the guide waits for the next main screen
		Assert.DoesNotContain("guideui", Drive.Show());
		Drive.Run("tap optionui/closebtn", "wait 1");
		Assert.Contains(Guide + "点击战斗", Drive.Show());

		Drive.Run("tap battlebtn", "wait 1");
		s = Drive.Show();
		Assert.Contains(Guide + "选择第一个岛屿", s);
		// The home button is hidden during the guide, so the path can't be left that way.
		Assert.DoesNotContain("uplineui/homebtn", s);
		Drive.Run("back", "wait 1");
		Assert.Contains(Guide + "选择第一个岛屿", Drive.Show());

		Drive.Run("tap btn1", "wait 1");
		Assert.Contains(Guide + "选择第一关", Drive.Show());
		Drive.Run("tap level1/levelbtn", "wait 1");
		s = Drive.Show();
		Assert.Contains("UI Root/startui/titlename: 关卡1-1", s);
		Assert.DoesNotContain("guideui", s);
		Assert.Contains("uplineui/homebtn", s);
		// menufirst becomes 0 once the first level is picked, and the guide is over.
		Assert.Equal(0, PlayerPrefs.GetInt("menufirst", 1));
		Drive.Run("back", "wait 1");	// the back key works again
		Assert.DoesNotContain("startui", Drive.Show());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AfterTheFirstDefeatTheGarageGuideLeadsToTheUpgrades()
	{
		Drive.Menu();
		PlayerPrefs.SetInt("menufirst", 2);	// as the first lost battle saves it
		Drive.Restart();
		Drive.Run("wait 2");
		Assert.DoesNotContain("guideui", Drive.Show());
		Drive.Run("tap storebtn", "wait 1");
		string s = Drive.Show();
		Assert.Contains(Guide + "点击升级,强化你的武器", s);
		// The garage guide hides the hot-sale button.
		Assert.DoesNotContain("hotsalebtn", s);
		Drive.Run("back", "wait 1");
		Assert.Contains(Guide + "点击升级", Drive.Show());

		Drive.Run("tap upgradebtn", "wait 1");
		s = Drive.Show();
		Assert.Contains("UI Root/upgradeui/", s);
		Assert.DoesNotContain("guideui", s);
		// Opening the upgrades clears menufirst, so the garage guide never returns.
		Assert.Equal(0, PlayerPrefs.GetInt("menufirst"));
		Drive.Run("back", "wait 1", "back", "wait 1", "tap storebtn", "wait 1");	// no guide any more
		Assert.DoesNotContain("guideui", Drive.Show());
		Assert.Empty(Engine.Errors);
	}
}
