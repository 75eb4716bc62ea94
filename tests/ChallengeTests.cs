// Challenges (TDM, DTB, FFA, Survival cards; 3 chances, one back every 4 h; difficulties unlocked
// by progress; info popup; a difficulty started loads the battle).
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from Drive.Menu, which resets the static engine and writes a new save, so no
/// state carries between tests. Card positions 0 to 3 in the paths map to save suffixes 1, 2, 3 and
/// 0.
/// </summary>
public class ChallengeTests
{
	// The carousel holds the cards TDM (id 7), DTB (8), FFA (9), Survival (6); saves index id-6.
	const string Card = "UI Root/challengeui/challengeitem";

	/// <summary>
	/// Gives the local-clock tick count from hoursago hours back, as a string, the form
	/// challengetime keys are saved in. Ticks(10.0 / 60) is ten minutes ago; Ticks(4 + 10.0 / 60)
	/// is four hours ten minutes ago.
	/// </summary>
	static string Ticks(double hoursago)
	{
		return DateTime.Now.AddHours(-hoursago).Ticks.ToString();
	}

	[Fact]
	public void CardsUnlockByProgressAndADifficultyStartsTheBattle()
	{
		Drive.Menu("curlevel", 7);	// levels 1-1 .. 2-1 cleared
		Drive.Run("tap challengebtn", "wait 1");
		string s = Drive.Show();
		Assert.Contains(Card + "0/area1wi/forchancewi/numlabel: 3/3", s);	// TDM opens after level 1-6
		Assert.Contains(Card + "0/area1wi/forchancewi/timelabel: 挑战", s);
		Assert.Contains(Card + "0/area1wi/forhint", s);	// never played
		Assert.Contains(Card + "1/area1wi/forlockwi/forlockinfo: 通过关卡\\n2-3解锁", s);	// DTB
		Assert.Contains(Card + "2/area1wi/forlockwi/forlockinfo: 通过关卡\\n2-6解锁", s);	// FFA
		Assert.Contains(Card + "3/area1wi/forchancewi/numlabel: 3/3", s);	// Survival

		// A locked card's picture shows only a hint, and its difficulty area stays closed.
		Drive.Run("tap challengeitem1/area1wi/picbtn");
		Assert.Contains("UI Root/hitinfoui/infolabel: 通过更多关卡后开启", Drive.Show());

		Drive.Run("tap challengeitem0/area1wi/picbtn", "wait 1");
		s = Drive.Show();
		Assert.Contains(Card + "0/area2wi/easy/unlockwi0/energylabel0: 5", s);
		Assert.Contains(Card + "0/area2wi/medium/lockwi1/locklabel1: 通过关卡3-6解锁", s);
		Assert.Contains(Card + "0/area2wi/hard/lockwi2/locklabel2: 通过关卡5-6解锁", s);
		Assert.Contains(Card + "0/area2wi/backhint0", s);
		Assert.DoesNotContain(Card + "0/area2wi/backhint1", s);
		// The two seconds let the earlier hint close, so the hint asserted next comes from the tap
		// on the locked hard difficulty and not from the locked card above.
		Drive.Run("wait 2", "tap challengeitem0/area2wi/hard");
		Assert.Contains("UI Root/hitinfoui/infolabel: 通过更多关卡后开启", Drive.Show());
		// With GetInt's default of 30 this passes whether or not the save holds energy yet; the
		// locked difficulty spends none.
		Assert.Equal(30, PlayerPrefs.GetInt("energy", 30));

		// Taken before the tap, so the saved start time must fall between this and the time read
		// after it.
		long before = DateTime.Now.Ticks;
		Drive.Run("tap challengeitem0/area2wi/easy");
		// Easy costs the 5 on its label, so 30 − 5 = 25. TDM's chances go from 3 to 2 under suffix
		// 1 (id 7 − 6).
		Assert.Equal(25, PlayerPrefs.GetInt("energy"));
		Assert.Equal(2, PlayerPrefs.GetInt("challengenum1"));
		Assert.InRange(long.Parse(PlayerPrefs.GetString("challengetime1")), before, DateTime.Now.Ticks);	// the 4 h start
		Assert.Equal(1, PlayerPrefs.GetInt("challhint3"));
		// The mode, card id 7 and difficulty 0 (the easy one tapped) are set before the battle
		// scene loads.
		Assert.Equal(TASKMODE.chanllenge, GlobalInf.gamemode);
		Assert.Equal(7, GlobalInf.chanllengeid);
		Assert.Equal(0, GlobalInf.chanllenge_mode);
		// Five seconds let the load into scene 2 finish and its 2D battle UI come up.
		Drive.Run("wait 5");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Contains("UI Root/mainui2d/", Drive.Show());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ChancesComeBackOneEveryFourHours()
	{
		// Energy 3 is below the 5 an easy start costs, which is used further down. With 4 h per
		// chance: TDM has 0 left, 10 min in, so 3:50:00 to go. DTB has 1 left, 4 h 10 min in, so
		// one is back (2) with 3:50:00 to the next. FFA has 1 left, 9 h in, so two are back and it
		// is full with no timer. Survival has 2 left, 1 h in, so 3:00:00 to go.
		Drive.Menu("curlevel", 12, "energy", 3,
			"challengenum1", 0, "challengetime1", Ticks(10.0 / 60),	// TDM: none left, the last 10 min ago
			"challengenum2", 1, "challengetime2", Ticks(4 + 10.0 / 60),	// DTB: one came back 10 min ago
			"challengenum3", 1, "challengetime3", Ticks(9),	// FFA: two came back, full again
			"challengenum0", 2, "challengetime0", Ticks(1));	// Survival
		Drive.Run("tap challengebtn", "wait 1");
		string s = Drive.Show();
		Assert.Contains(Card + "0/area1wi/forchancewi/numlabel: 0/3", s);
		// The alternatives allow a few seconds to pass between writing the save and the show.
		Assert.Matches(@"challengeitem0/area1wi/forchancewi/timelabel: 下一次 \\n03:(50:00|49:5\d)", s);
		Assert.Contains(Card + "1/area1wi/forchancewi/numlabel: 2/3", s);
		Assert.Matches(@"challengeitem1/area1wi/forchancewi/timelabel: 下一次 \\n03:(50:00|49:5\d)", s);
		Assert.Contains(Card + "2/area1wi/forchancewi/numlabel: 3/3", s);
		Assert.Contains(Card + "3/area1wi/forchancewi/numlabel: 2/3", s);
		Assert.Matches(@"challengeitem3/area1wi/forchancewi/timelabel: 下一次 \\n0(3:00:00|2:59:5\d)", s);
		// Opening the carousel writes the recovered chances to the save, not only to the labels.
		Assert.Equal(2, PlayerPrefs.GetInt("challengenum2"));
		Assert.Equal(3, PlayerPrefs.GetInt("challengenum3"));

		Drive.Run("wait 10");	// the clock counts down
		// Ten seconds later the clock reads 03:49:4x or 03:49:5x.
		Assert.Matches(@"challengeitem0/area1wi/forchancewi/timelabel: 下一次 \\n03:49:[45]\d", Drive.Show());

		// With no chances left, the card gives a hint and never opens its difficulty area.
		Drive.Run("tap challengeitem0/area1wi/picbtn");
		s = Drive.Show();
		Assert.Contains("UI Root/hitinfoui/infolabel: 挑战次数已用完,请稍后再来", s);
		Assert.DoesNotContain(Card + "0/area2wi", s);

		// DTB has 2 chances, but easy needs 5 energy and only 3 are held. The shop's energy tab
		// opens instead, no chance is taken and scene 0 stays loaded.
		Drive.Run("tap challengeitem1/area1wi/picbtn", "wait 1", "tap challengeitem1/area2wi/easy");	// too little energy
		Assert.Contains("UI Root/chargeui/selectfors2", Drive.Show());
		Assert.Equal(2, PlayerPrefs.GetInt("challengenum2"));
		Assert.Equal(0, Application.loadedLevel);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void InfoPopupNamesTheModeAndItsPieces()
	{
		// Level 12 is reached. The help button on Survival (position 3) opens the info popup.
		Drive.Menu("curlevel", 12);
		Drive.Run("tap challengebtn", "wait 1", "tap challengeitem3/area1wi/helpbtn", "wait 1");
		string s = Drive.Show();
		Assert.Contains("UI Root/challinfoui/name_label: 生存", s);
		Assert.Contains("UI Root/challinfoui/info_label: ", s);
		Assert.Contains("UI Root/challinfoui/pieceobj0/pieceitem0/pieceflag: [GY_SP_4]", s);
		// Both the back key and the popup's close button close it and leave the carousel in place.
		Drive.Run("back", "wait 1");
		Assert.DoesNotContain("challinfoui", Drive.Show());
		Drive.Run("tap challengeitem0/area1wi/helpbtn", "wait 1");
		Assert.Contains("UI Root/challinfoui/name_label: 团队", Drive.Show());
		Drive.Run("tap challinfoui/closebtn", "wait 1");
		s = Drive.Show();
		Assert.DoesNotContain("challinfoui", s);
		Assert.Contains(Card + "0/area1wi/picbtn", s);
		Assert.Empty(Engine.Errors);
	}
}
