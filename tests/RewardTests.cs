// Rewards (box tab: buy, open, reveal, help; achievements; daily tasks).
// The daily login bonus (7-day table, one claim a day, first week and later weeks).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class RewardTests
{

	/// <summary>
	/// A key that was never written reads as 0, so a 0 here can also mean the game never saved that
	/// key.
	/// </summary>
	static int Pref(string key) { return PlayerPrefs.GetInt(key); }

	const string Box = "UI Root/rewardui/itemobj0/boxui/";
	const string Reveal = Box + "openbox_fun/GetRewardwi/";

	[Fact]
	public void BuyBoxesForDiamondsOpenThemAndSeeTheReveal()
	{
		// 100 diamonds, enough for one box and a pack of five but not for ten more.
		Drive.Menu("diamond", 100);
		Drive.Run("tap boxbtn", "wait 1");
		string s = Drive.Show();
		Assert.Contains(Box + "shownumlabel: 0", s);
		Assert.DoesNotContain("rewardui/achihint", s);	// nothing to claim: no dot on the achievements tab

		Drive.Run("tap buyonebtn", "tap buyfivebtn", "wait 2");	// 10 + 45 diamonds
		s = Drive.Show();
		// 1 + 5 = 6 boxes, and 100 - 10 - 45 = 45 diamonds left.
		Assert.Contains(Box + "shownumlabel: 6", s);
		Assert.Contains("UI Root/uplineui/diamondlabel: 45", s);
		Drive.Run("tap buytenbtn");	// 85: too few, the shop opens on its diamond tab
		s = Drive.Show();
		Assert.Contains("UI Root/chargeui/selectfors1", s);
		// The failed purchase of ten leaves the box count at 6.
		Assert.Equal(6, Pref("haveboxnum"));
		Drive.Run("back", "wait 1");

		Drive.Run("tap openallbtn", "wait 0.5");
		// Half a second in, the reveal is not shown yet.
		Assert.DoesNotContain("GetRewardwi", Drive.Show());	// the box still opening
		Drive.Run("wait 6");
		s = Drive.Show();
		Assert.Contains(Reveal + "backflag", s);
		Assert.Contains(Box + "shownumlabel: 0", s);
		Assert.Equal(0, Pref("haveboxnum"));
		Assert.Equal(6, Pref("allopenboxnum"));
		// Six boxes opened in one go leave daily task 4 at 1, not 6.
		Assert.Equal(1, Pref("daytask4"));
		// each shown reward is paid
		int diamonds = Pref("diamond") - 45, coins = PlayerPrefs.GetInt("coin", 200) - 200, energy = PlayerPrefs.GetInt("energy", 30) - 30;
		// 200 coins and 30 energy are read as the amounts when those keys are unset; the
		// differences are what the six boxes paid, and pieces are not counted here.
		Assert.True(diamonds + coins + energy > 0);
		// A nonzero gain must match its reveal slot: fix0 holds diamonds, fix1 coins and fix2
		// energy.
		if (diamonds > 0) Assert.Contains(Reveal + "fix0/num: " + diamonds, s);
		if (coins > 0) Assert.Contains(Reveal + "fix1/num: " + coins, s);
		if (energy > 0) Assert.Contains(Reveal + "fix2/num: " + energy, s);

		Drive.Run("tap backbgbtn");
		Assert.DoesNotContain("GetRewardwi", Drive.Show());
		Drive.Run("tap openallbtn");	// none left
		Assert.Contains("UI Root/hitinfoui/infolabel: 没有宝箱,请先购买", Drive.Show());

		Drive.Run("tap helpbtn", "wait 1");
		Assert.Contains("UI Root/boxinfoui/infolabel: 1.宝箱可以开出", Drive.Show());
		Drive.Run("back", "wait 1");
		s = Drive.Show();
		Assert.DoesNotContain("boxinfoui", s);
		Assert.Contains(Box + "buyonebtn", s);
		Assert.Empty(Engine.Errors);
	}

	// The diamonds, coins and energy that opening n boxes pays (from a fresh seed), and the pieces.
	static int[] Open(int boxes, params object[] save)
	{
		Drive.Menu(save.Concat(new object[] { "haveboxnum", boxes }).ToArray());
		Drive.Run("tap boxbtn", "wait 1", "tap openallbtn", "wait 4");
		// The ten piece counters piecenum0 to piecenum9, added up.
		int pieces = Enumerable.Range(0, 10).Sum(i => Pref("piecenum" + i));
		// A fresh save holds 20 diamonds, 200 coins and 30 energy, so each entry is the gain.
		return new[] { Pref("diamond") - 20, PlayerPrefs.GetInt("coin", 200) - 200, PlayerPrefs.GetInt("energy", 30) - 30, pieces };
	}

	[Fact]
	public void EveryTenthBoxGivesAPieceAndWithNoPieceLeftEachBoxStillPays()
	{
		// the 9th box opened (counting from 0) always holds a piece
		Assert.Equal(1, Open(1, "allopenboxnum", 8)[3]);
		// The reveal shows the piece's sprite in one of its piece slots.
		Assert.Matches(@"GetRewardwi/piece\d/pieceflag: \[GY_SP_\d\]", Drive.Show());

		// no piece can drop any more: 5 boxes pay 5 boxes, not the first one only
		object[] allflagged = Enumerable.Range(0, 10).SelectMany(i => new object[] { "pieceflag" + i, 1 }).ToArray();
		// Both runs start from the same seed, so the first of the five boxes pays what the single
		// box pays.
		int[] one = Open(1, allflagged);
		int[] five = Open(5, allflagged);
		Assert.Equal(0, five[3]);
		// The opened-box counter starts from 0 on this save.
		Assert.Equal(5, Pref("allopenboxnum"));
		for (int k = 0; k < 3; k++) Assert.True(five[k] >= one[k]);	// the same first box, then 4 more
		// Strictly more: the four extra boxes must pay something even with every piece flagged.
		Assert.True(five.Take(3).Sum() > one.Take(3).Sum());
		Assert.Empty(Engine.Errors);
	}

	const string Achi = "UI Root/rewardui/itemobj1/achiui/items";

	[Fact]
	public void AchievementTiersAreClaimedOneAtATime()
	{
		// 60 planes shot down: tier 1 (50) done, tier 2 (200) not; tier 3 of warships already claimed
		Drive.Menu("item_achi6", 60, "item_achi7", 250, "starachi7", 3);
		// A claimable tier puts the dot on the main screen's reward button.
		Assert.Contains("UI Root/mainui/rewardhint", Drive.Show());
		Drive.Run("tap rewardbtn", "wait 1");
		string s = Drive.Show();
		Assert.Contains(Achi + "6/infolabel: 打掉 50 敌机", s);
		Assert.Contains(Achi + "6/scrolllabel: 60/50", s);
		Assert.Contains(Achi + "6/notfinishwi/claimsp: [JS_anNiu]", s);
		Assert.Contains(Achi + "6/notfinishwi/rewardlabel: 500", s);
		// The progress shows the last tier's target, so 250 reads as 200/200.
		Assert.Contains(Achi + "7/scrolllabel: 200/200", s);
		// With every tier claimed the claim widget is gone.
		Assert.DoesNotContain(Achi + "7/notfinishwi", s);
		Assert.Contains(Achi + "7/stars2", s);

		Drive.Run("tap items6/notfinishwi/claimbtn", "wait 2");
		s = Drive.Show();
		// 200 starting coins + 500 for tier 1 = 700.
		Assert.Contains("UI Root/uplineui/moneylabel: 700", s);
		Assert.Contains(Achi + "6/stars0", s);
		Assert.Contains(Achi + "6/infolabel: 打掉 200 敌机", s);
		Assert.Contains(Achi + "6/scrolllabel: 60/200", s);
		// The grey button: 60 of 200 is not enough to claim.
		Assert.Contains(Achi + "6/notfinishwi/claimsp: [JS_anNiuHui]", s);
		Assert.Equal(1, Pref("starachi6"));

		Drive.Run("tap items6/notfinishwi/claimbtn", "tap items0/notfinishwi/claimbtn", "wait 2");	// not reached: nothing paid
		Assert.Equal(700, Pref("coin"));
		Assert.Equal(1, Pref("starachi6"));
		Assert.Equal(0, Pref("starachi0"));
		Assert.Empty(Engine.Errors);
	}

	const string Daily = "UI Root/rewardui/itemobj2/dailyui/items";

	[Fact]
	public void DailyTasksCountClaimOnceAndStartAgainTheNextDay()
	{
		// daytaskday is set to today (yyyyMMdd) so the saved count of 12 for task 5 is kept and
		// not reset.
		Drive.Menu("haveboxnum", 1, "daytask5", 12, "daytaskday", DateTime.Now.ToString("yyyyMMdd"));
		// Opening the one box counts toward task 4 before the daily tab is opened.
		Drive.Run("tap rewardbtn", "wait 1", "tap boxbtn", "wait 1", "tap openallbtn", "wait 4", "tap backbgbtn", "tap dailybtn", "wait 1");
		string s = Drive.Show();
		Assert.Contains(Daily + "4/infolabel: 打开1个宝箱", s);
		Assert.Contains(Daily + "4/scrolllabel: 1/1", s);
		Assert.Contains(Daily + "4/claimsp: [JS_anNiu]", s);
		Assert.Contains(Daily + "5/scrolllabel: 12/30", s);
		Assert.Contains(Daily + "5/claimsp: [JS_anNiuHui]", s);
		Assert.Contains(Daily + "0/scrolllabel: 1/1", s);	// logging in is the first task

		int diamonds = Pref("diamond");
		// Task 4 is tapped twice and task 5 is still at 12/30, so only one claim of 2 diamonds may
		// land.
		Drive.Run("tap items4/claimbtn", "wait 2", "tap items4/claimbtn", "tap items5/claimbtn", "wait 2");
		Assert.Equal(diamonds + 2, Pref("diamond"));	// once
		Assert.Equal(200, PlayerPrefs.GetInt("coin", 200));
		// A claimed task is saved as -1.
		Assert.Equal(-1, Pref("daytask4"));
		Assert.Contains(Daily + "4/claimsp: [JS_anNiuHui]", Drive.Show());

		// the next day the tasks count from 0 again
		PlayerPrefs.SetString("daytaskday", DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
		// Switching tabs reloads the daily list, which sees the older day and resets the counts.
		Drive.Run("tap achievementbtn", "tap dailybtn", "wait 1");
		s = Drive.Show();
		Assert.Contains(Daily + "4/scrolllabel: 0/1", s);
		Assert.Contains(Daily + "5/scrolllabel: 0/30", s);
		Assert.Empty(Engine.Errors);
	}

	const string Bonus = "UI Root/dailybonusui/bonusitems";

	// The save of a player who claimed `count` days, the last one `daysago` days ago.
	static object[] Claimed(int count, int daysago, params object[] more)
	{
		// This key keeps the date as yyyy-MM-dd, unlike the yyyyMMdd of the daily tasks.
		return new object[] { "platform_bonus_count", count,
			"platform_bonus_date", DateTime.Now.AddDays(-daysago).ToString("yyyy-MM-dd") }.Concat(more).ToArray();
	}

	[Fact]
	public void FirstWeekTableOneClaimADay()
	{
		// A fresh save has claimed no day, so the main screen shows the bonus dot.
		Drive.Menu();
		Assert.Contains("UI Root/mainui/dailyhint", Drive.Show());
		Drive.Run("tap dailybtn", "wait 1");
		string s = Drive.Show();
		Assert.Contains(Bonus + "0/titlename: 星期1", s);
		Assert.Contains(Bonus + "0/getnumlabel: 500", s);
		Assert.Contains(Bonus + "0/selectsp", s);
		Assert.Contains(Bonus + "3/getrewardsp: [GY_SP_0]", s);
		Assert.Contains(Bonus + "6/getnumlabel: 火箭弹", s);
		// Only today's day is highlighted.
		Assert.Single(s.Split('\n'), l => l.Contains("selectsp"));

		// Day 2 is tapped before day 1 and must pay nothing; day 1 pays 500, so 200 becomes 700.
		Drive.Run("tap bonusitems1/claimbtn", "tap bonusitems0/claimbtn", "wait 2");
		s = Drive.Show();
		Assert.Contains("UI Root/uplineui/moneylabel: 700", s);
		Assert.Contains(Bonus + "0/yessp", s);
		Assert.DoesNotContain("selectsp", s);
		// Day 1 pays coins only; diamonds stay at the fresh 20.
		Assert.Equal(20, PlayerPrefs.GetInt("diamond", 20));
		Drive.Run("tap bonusitems0/claimbtn", "wait 1");	// once a day
		Assert.Equal(700, Pref("coin"));
		Drive.Run("tap closebtn", "wait 1");
		Assert.DoesNotContain("dailybonusui", Drive.Show());
		Assert.DoesNotContain("mainui/dailyhint", Drive.Show());

		// the next day: day 2; a day with pieces opens the piece's info when it is not today's
		DateTime now = DateTime.Now, yesterday = now.AddDays(-1);
		// The bonus also keeps a per-day key named Year-Month-Day without zero padding; the next
		// two lines clear today's key and mark yesterday's as claimed.
		PlayerPrefs.SetString("platform_bonus_date", yesterday.ToString("yyyy-MM-dd"));
		PlayerPrefs.DeleteKey(now.Year + "-" + now.Month + "-" + now.Day);
		PlayerPrefs.SetInt(yesterday.Year + "-" + yesterday.Month + "-" + yesterday.Day, 1);
		// Day 4 is not today's, so its tap opens the piece's info instead of claiming.
		Drive.Run("tap dailybtn", "wait 1", "tap bonusitems3/claimbtn", "wait 1");
		Assert.Contains("UI Root/showpieceui", Drive.Show());
		Drive.Run("back", "wait 1", "tap bonusitems1/claimbtn", "wait 2");
		// Day 2 pays 5 diamonds: 20 + 5 = 25.
		Assert.Equal(25, Pref("diamond"));
		Assert.Contains(Bonus + "1/yessp", Drive.Show());
		Assert.Equal(2, Pref("platform_bonus_count"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SeventhDayEndsTheFirstWeekThenTheUsualTable()
	{
		// Six days claimed, the last one yesterday, so day 7 is today's.
		Drive.Menu(Claimed(6, 1));
		Drive.Run("tap dailybtn", "wait 1");
		string s = Drive.Show();
		for (int i = 0; i < 6; i++) Assert.Contains(Bonus + i + "/yessp", s);
		Assert.Contains(Bonus + "6/selectsp", s);
		Drive.Run("tap bonusitems6/claimbtn", "wait 1");
		// Day 7's rockets leave multiplelock0 at 0.
		Assert.Equal(0, Pref("multiplelock0"));	// the rockets
		// 2 marks the first week as done, so later weeks use the usual table.
		Assert.Equal(2, Pref("bonusisfirst"));

		// a week later: day 1 of the usual table
		Drive.Menu(Claimed(7, 1, "bonusisfirst", 2));
		// Seven days claimed and bonusisfirst at 2: the week starts over on the usual table.
		Drive.Run("tap dailybtn", "wait 1");
		s = Drive.Show();
		Assert.Contains(Bonus + "0/getnumlabel: 300", s);
		Assert.Contains(Bonus + "6/getnumlabel: 20", s);
		Assert.Contains(Bonus + "0/selectsp", s);
		Assert.DoesNotContain("yessp", s);
		Drive.Run("tap bonusitems0/claimbtn", "wait 2");
		// Day 1 of the usual table pays 300: 200 + 300 = 500.
		Assert.Equal(500, Pref("coin"));
		// The first claim of the usual table sets bonusisfirst back to 0.
		Assert.Equal(0, Pref("bonusisfirst"));
		Assert.Empty(Engine.Errors);
	}
}
