// A challenge started from the menu (main screen, challenge card, difficulty), its pause
// with score tables, waves and clock, its result (rank, rewards, save) and the settings, help pages and
// popups of the battle with the back key.
using System.Globalization;
using UnityEngine;
using Xunit;

public class BattleChallengeTests
{
	// Cards in the carousel: 0 TDM, 1 DTB, 2 FFA, 3 Survival. All levels open (curlevel as GamePlayerprefs
	// saves it), the guides seen. Stops `load` seconds after the difficulty is tapped.
	static void Start(int card, string diff, float load = 5f, params object[] save)
	{
		// Labels are compared as text, so fix the culture to keep the number and time formats the
		// same on every machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Drive.Fresh(save);
		PlayerPrefs.SetInt("curlevel", 40);
		PlayerPrefs.SetInt("menufirst", 0);
		PlayerPrefs.SetInt("gamefirst", 0);
		Application.LoadLevel(0);
		Engine.Run(2f);
		string c = "challengeitem" + card;
		// picbtn opens the card and the area2wi button picks the difficulty. Each tap waits a
		// second so the carousel can settle first.
		Drive.Run("tap challengebtn", "wait 1", "tap " + c + "/area1wi/picbtn", "wait 1", "tap " + c + "/area2wi/" + diff, "wait " + load);
	}

	static GameUIState State { get { return gamebackctl.instance.curstate; } }

	/// <summary>
	/// PlayerPrefs.GetInt gives 0 for a key never written, so this string cannot tell unset from 0.
	/// Use HasKey for that, as the lost TDM does.
	/// </summary>
	static string Pref(params string[] keys)
	{
		return string.Join(" ", System.Array.ConvertAll(keys, k => k + "=" + PlayerPrefs.GetInt(k)));
	}

	[Fact]
	public void TdmPauseShowsTablesAndClockThenContinueThenQuitToTheResult()
	{
		Start(0, "easy");
		Assert.Equal(GameUIState.normal, State);
		Drive.Run("kill aiplane", "kill aiplane", "die", "wait 4", "back");
		string p = Drive.Show();
		// The label is read before TimeCal, and the two match only because the pause has stopped
		// the clock.
		Assert.Contains("pause_tdm/timelabel: " + MyMath.TimeSet(TasksController.instance.teamdeathmatch.TimeCal), p);
		Assert.Contains("pause_tdm/infoLabelsFri0/name: 1. 你", p);
		Assert.Contains("pause_tdm/infoLabelsFri0/kill: 2", p);
		Assert.Contains("pause_tdm/infoLabelsFri0/death: 1", p);
		Assert.Contains("pause_tdm/infoLabelsAI0/kill: 1", p);	// the one that shot the player down
		Assert.Contains("pause_tdm/friScore: 分数:2", p);
		Assert.Contains("pause_tdm/aiScore: 分数:1", p);
		float clock = TasksController.instance.teamdeathmatch.TimeCal;
		Drive.Run("wait 5");
		Assert.Equal(clock, TasksController.instance.teamdeathmatch.TimeCal);	// paused

		Drive.Run("tap continuebtn");
		Assert.DoesNotContain("pause_tdm", Drive.Show());
		Assert.Equal(GameUIState.normal, State);
		Assert.Equal(1f, Time.timeScale);
		Drive.Run("wait 2");
		// The clock counts down, so it is lower once play resumes.
		Assert.True(TasksController.instance.teamdeathmatch.TimeCal < clock);

		Drive.Run("back", "tap quitbtn", "wait 1", "back");
		string r = Drive.Show();
		Assert.Contains("result_tdm/infoLabelsFri0/name: 1. 你", r);
		Assert.Contains("result_tdm/friScore: 分数:2", r);
		Assert.Equal(GameUIState.result, State);	// back does nothing on the result
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PauseOfSurvivalDtbAndFfa_WavesBuildingsAndTheTenRowRanking()
	{
		// survival: wave n brings n+2 planes; the pause shows the wave and the saved best
		Start(3, "easy", 5f, "surbestwave0", 2);
		Drive.Run("back");
		// The newline makes bestlabel the line right after wavelabel in Show's listing.
		Assert.Contains("pause_sur/wavelabel: 1\nUI Root/pause_sur/bestlabel: 2", Drive.Show());
		Drive.Run("tap continuebtn", "kill aiplane", "kill aiplane", "kill aiplane", "back");
		Assert.Contains("pause_sur/wavelabel: 2", Drive.Show());	// 2 down: wave 2, 1 of its 3 down
		// These 2 take down the rest of wave 2's 3, so wave 3 begins.
		Drive.Run("tap continuebtn", "kill aiplane", "kill aiplane", "back");
		Assert.Contains("pause_sur/wavelabel: 3", Drive.Show());

		// DTB: the building column, the team score is the buildings
		Start(1, "easy");
		// The plane kill adds nothing to friScore below: 1 building gives a score of 1.
		Drive.Run("kill building", "kill aiplane", "back");
		string d = Drive.Show();
		Assert.Contains("pause_dtb/infoLabelsFri0/name: 1. 你", d);
		Assert.Contains("pause_dtb/infoLabelsFri0/build: 1", d);
		Assert.Contains("pause_dtb/friScore: 分数:1", d);

		// FFA: one table of ten; the settings give back the same pause with the player once
		Start(2, "easy");
		Drive.Run("die", "wait 4", "back", "tap settingbtn", "back");
		Assert.Equal(GameUIState.pauseffa, State);
		string f = Drive.Show();
		Assert.Contains("pause_ffa/rateinfo0/kill: 1", f);
		Assert.Contains("pause_ffa/rateinfo9/name: 10. 你", f);	// most deaths, no kills: last
		// n occurrences split the text into n+1 pieces.
		Assert.Equal(1, f.Split("你").Length - 1);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DtbWonShowsRankAndRewardsSavedAndSeenBackInTheMenu()
	{
		Start(1, "medium");
		Drive.Run("kill building", "kill building", "kill building", "wait 1");
		string r = Drive.Show();
		Assert.Equal(GameUIState.result, State);
		Assert.Contains("result_dtb/infoLabelsFri0/name: 1. 你", r);
		Assert.Contains("result_dtb/titlename: [titlename]", r);	// won: the title, not the lost text
		Assert.DoesNotContain("falsename", r);
		Assert.Contains("result_dtb/infoLabelsFri0/build: 3", r);
		Assert.Contains("result_dtb/explabel: 275", r);	// a won DTB pays in full at any time
		Assert.Contains("result_dtb/moneylabel: 700", r);
		Assert.Contains("result_dtb/diamondobj/diamondlabel: 4", r);
		// coin 900 is the 700 shown on top of the 200 a fresh save holds. diamond 24 is the 4 won
		// plus 20.
		Assert.Equal("exp=275 coin=900 diamond=24 item_achi10=1 item_achi16=1 item_achi8=3 daytask2=1",
			Pref("exp", "coin", "diamond", "item_achi10", "item_achi16", "item_achi8", "daytask2"));

		Drive.Run("wait 3", "back", "tap result_dtb/mainbtn", "wait 6");
		string m = Drive.Show();
		Assert.Contains("UI Root/uplineui/moneylabel: 900", m);
		Assert.Contains("UI Root/uplineui/diamondlabel: 24", m);
		Assert.Contains("UI Root/mainui/currankflag: [2.二等兵]", m);
		Drive.Run("tap challengebtn", "wait 1");
		Assert.Contains("challengeitem1/area1wi/forchancewi/numlabel: 2/3", Drive.Show());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RewardsFollowTheRankRatioAndTheTeamResult()
	{
		// FFA to the end: one kill, shot down twice; two planes with a kill each are ahead: rank 3, ratio 0.6
		Start(2, "easy");
		Drive.Run("kill aiplane", "die", "wait 4", "die", "wait 300");
		string f = Drive.Show();
		Assert.Contains("result_ffa/rateinfo2/name: 3. 你", f);
		// 90 = 0.6 × 150 and 240 = 0.6 × 400, the full pay of a won easy TDM (see the clock test).
		Assert.Contains("result_ffa/explabel: 90", f);
		Assert.Contains("result_ffa/moneylabel: 240", f);
		Assert.Equal("exp=90 coin=440", Pref("exp", "coin"));

		// TDM lost to the end: the player last of 5 (ratio 0.4), the loss rewards, no diamonds
		Start(0, "easy");
		Drive.Run("die", "wait 300");
		string t = Drive.Show();
		Assert.Contains("result_tdm/infoLabelsFri4/name: 5. 你", t);
		Assert.Contains("result_tdm/falsename: 失败", t);
		Assert.DoesNotContain("titlename", t);
		// 20 = 0.4 × 50 and 40 = 0.4 × 100. The ratio is taken of the smaller loss pay.
		Assert.Contains("result_tdm/explabel: 20", t);
		Assert.Contains("result_tdm/moneylabel: 40", t);
		Assert.DoesNotContain("diamondlabel", t);
		Assert.Equal("exp=20 coin=240", Pref("exp", "coin"));
		Assert.False(PlayerPrefs.HasKey("diamond"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SurvivalEndsWhenShotDownOrAfterTheLastWave_RewardOfTheWaveReached()
	{
		Start(3, "easy", 5f, "surbestwave0", 2);
		Drive.Run("kill aiplane", "kill aiplane", "kill aiplane", "kill aiplane", "kill aiplane", "wait 400", "back");
		Assert.Contains("pause_sur/wavelabel: 3", Drive.Show());	// no clock: still flying after 400 s
		Drive.Run("tap continuebtn", "die", "wait 1");
		string r = Drive.Show();
		Assert.Equal(GameUIState.result, State);
		Assert.Contains("result_sur/wavelabel: 3", r);
		Assert.Contains("result_sur/explabel: 60", r);
		Assert.Contains("result_sur/moneylabel: 150", r);
		// The best rises from 2 to 3. coin 350 = 200 + 150.
		Assert.Equal("surbestwave0=3 item_achi11=3 coin=350", Pref("surbestwave0", "item_achi11", "coin"));

		// all 10 waves (2+3+...+11 planes) down: the match ends, paid as wave 10; a better best is kept
		Start(3, "medium", 5f, "surbestwave1", 12);
		for (int i = 0; i < 65; i++) Battle.Kill(AI_TYPE.aiplane);
		Drive.Run("wait 1");
		r = Drive.Show();
		Assert.Contains("result_sur/wavelabel: 10", r);
		// Medium pays wave 10 in full here. The kept best of 12 is still above it.
		Assert.Contains("result_sur/explabel: 400", r);
		Assert.Contains("result_sur/moneylabel: 1000", r);
		Assert.Equal("surbestwave1=12", Pref("surbestwave1"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheClockEndsTheMatchOnce_AndAQuitEndsItForGood()
	{
		Start(0, "easy");
		Drive.Run("kill aiplane", "wait 290");
		Assert.Equal(GameUIState.normal, State);
		Drive.Run("wait 15");
		Assert.Equal(GameUIState.result, State);
		Assert.Equal(0f, TasksController.instance.teamdeathmatch.TimeCal);
		Assert.Contains("result_tdm/explabel: 150", Drive.Show());	// won, after the full 300 s
		string saved = "exp=150 coin=600 diamond=22 item_achi10=1";
		// 150 exp and 400 coins (600 - 200) are the full pay. diamond 22 = 20 + 2.
		Assert.Equal(saved, Pref("exp", "coin", "diamond", "item_achi10"));
		// A match already ended is not paid a second time, however long the wait.
		Drive.Run("wait 300", "back");
		Assert.Equal(saved, Pref("exp", "coin", "diamond", "item_achi10"));
		// Nothing is left to shoot after the end.
		Assert.False(Battle.Kill(AI_TYPE.aiplane));

		Start(0, "easy");
		Drive.Run("back", "tap quitbtn", "wait 310");
		// Fresh starts a new save, so this 1 comes from this match alone. The clock running out
		// 310 s after the quit credits it no second time.
		Assert.Equal("item_achi10=1", Pref("item_achi10"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SettingsAndBothHelpPagesFromThePause_BackStepsOut()
	{
		Start(0, "easy");
		Drive.Run("back", "tap pause_tdm/settingbtn", "tap gravityctlbtn", "tap invertybtn");
		Assert.Equal(GameUIState.option, State);
		string o = Drive.Show();
		Assert.DoesNotContain("pause_tdm", o);
		Assert.Contains("optionui/graselect: [graselect]", o);
		Assert.Contains("mainui2d/UIController/ctrlgraobj: [ctrlgraobj]", o);	// the HUD's tilt icon
		Assert.Equal("controltype=1 isinverty=1", Pref("controltype", "isinverty"));

		Drive.Run("tap optionui/creditsbtn");
		string h1 = Drive.Show();
		Assert.Contains("interfaceui/Panel/option_bg/Container1/minimap/bg/dir/info/Label: 小地图", h1);
		Assert.DoesNotContain("Container2", h1);
		Drive.Run("tap interfaceui/closebtn");
		string h2 = Drive.Show();
		Assert.Contains("interfaceui/Panel/option_bg/Container2/RightWeapon/machinegunBtn/dir/info/Label: 机关枪", h2);
		Assert.DoesNotContain("Container1", h2);
		Assert.Equal(0f, Time.timeScale);

		Drive.Run("back");	// help -> settings (the pause panel was closed by the settings)
		Assert.Equal(GameUIState.option, State);
		Assert.DoesNotContain("interfaceui", Drive.Show());
		Drive.Run("back");	// settings -> the pause again
		Assert.Equal(GameUIState.pausetdm, State);
		Assert.Contains("pause_tdm/infoLabelsFri4/name: 5. 你", Drive.Show());
		Drive.Run("back");	// pause -> flying
		Assert.Equal(GameUIState.normal, State);
		Assert.Equal(1f, Time.timeScale);
		Drive.Run("wait 2");
		Assert.Empty(Engine.Errors);	// the tilt control runs
	}

	[Fact]
	public void PieceAndRankPopupsOnTheResult_BackClosesEachThenStops_NothingDuringLoading()
	{
		// With only 0.5 s of loading the scene is still loading, so the back below must be
		// ignored.
		Start(1, "hard", 0.5f);
		Drive.Run("back");
		Assert.Equal(GameUIState.loading, State);
		UnityEngine.Random.seed = 14;	// the piece's roll: 5 of 100, under the 30 % chance
		Drive.Run("wait 5", "kill building", "kill building", "kill building", "wait 3");
		string r = Drive.Show();
		Assert.Contains("result_dtb/pieceobj/pieceitem/pieceflag: [GY_SP_4]", r);
		Assert.Contains("showrankui/rankflag: [2.二等兵]", r);	// 400 exp: the next rank
		Assert.Equal(GameUIState.rank, State);
		// The piece shown as GY_SP_4 is counted under the same index 4.
		Assert.Equal("piecenum4=1", Pref("piecenum4"));

		Drive.Run("tap pieceitem/itembtn");
		Assert.Contains("showpieceui/namelabel: 战斗机碎片", Drive.Show());
		Assert.Equal(GameUIState.piece, State);
		Drive.Run("back");
		Assert.DoesNotContain("showpieceui", Drive.Show());
		Assert.Equal(GameUIState.rank, State);
		Drive.Run("tap showrankui/closebtn", "wait 1");
		Assert.DoesNotContain("showrankui", Drive.Show());
		Assert.Equal(GameUIState.result, State);
		Drive.Run("back");
		Assert.Equal(GameUIState.result, State);
		Assert.Empty(Engine.Errors);
	}
}
