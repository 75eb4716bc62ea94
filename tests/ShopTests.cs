// The shop tabs (energy for diamonds, packs to billing), sale offers 1 and 2, the rewarded video.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test seeds the menu's save through Drive.Menu, drives taps and waits given as command
/// strings, then checks both PlayerPrefs and the screen text that Drive.Show returns; every test
/// ends by asserting that Engine.Errors is empty.
/// </summary>
public class ShopTests
{


	/// <summary>
	/// Gives a time stamp as DateTime ticks in text, in the form the sale clock is seeded with;
	/// DaysAgo(1) is one day before now, DaysAgo(3) three days.
	/// </summary>
	static string DaysAgo(double days)
	{
		return DateTime.Now.AddDays(-days).Ticks.ToString();
	}

	[Fact]
	public void EnergyTabSellsEnergyForDiamonds()
	{
		// The player starts with 100 diamonds and 20 of 30 energy.
		Drive.Menu("diamond", 100, "energy", 20);
		string s = Drive.Run("tap uplineui/energybtn", "show");
		Assert.Equal(MenuUIState.chargeui, Drive.State);
		Assert.Contains("chargeui/selectfors2: ", s);
		Assert.Contains("chargeitemobj2/energylabel: 20/30", s);
		Assert.Contains("item3wi/spendlimitlabel: 10", s);
		Assert.Contains("item3wi/limittimesflag: [CZ_0_3]", s);

		// Together, the two energy items cost 6 diamonds and give 6 energy: 100 → 94 and 20 → 26.
		s = Drive.Run("tap energy0", "tap energy1", "wait 1", "show");
		Assert.Equal(94, PlayerPrefs.GetInt("diamond"));
		Assert.Equal(26, PlayerPrefs.GetInt("energy"));
		Assert.Contains("uplineui/diamondlabel: 94", s);
		Assert.Contains("uplineui/energylabel: 26/30", s);

		// max energy +10 for 10, 20, then 50 diamonds; then the item goes
		s = Drive.Run("tap energy2", "show");
		Assert.Equal(84, PlayerPrefs.GetInt("diamond"));
		Assert.Equal(40, PlayerPrefs.GetInt("maxenergy"));
		Assert.Contains("item3wi/spendlimitlabel: 20", s);
		Assert.Contains("item3wi/limittimesflag: [CZ_1_3]", s);
		// The second and third raises cost 20 and 50: 84 − 70 = 14 diamonds, max energy 40 → 60,
		// with three raises bought; current energy stays at 26.
		s = Drive.Run("tap energy2", "tap energy2", "wait 1", "show");
		Assert.Equal(14, PlayerPrefs.GetInt("diamond"));
		Assert.Equal(60, PlayerPrefs.GetInt("maxenergy"));
		Assert.Equal(3, PlayerPrefs.GetInt("energylimittimes"));
		Assert.Contains("uplineui/energylabel: 26/60", s);
		Assert.DoesNotContain("energy2", s);
		// Once the third raise is used, the item is hidden, and tapping it takes no diamonds.
		Assert.Contains("energy2 is hidden", Drive.Run("tap energy2"));
		Assert.Equal(14, PlayerPrefs.GetInt("diamond"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TooFewDiamondsTurnToTheDiamondTabAndPacksGoToBillingUnpaid()
	{
		// With 4 diamonds, energy1 can't be paid, so the shop turns to its diamond tab and the
		// energy tab's content is not shown.
		Drive.Menu("diamond", 4, "energy", 20, "coin", 200);
		string s = Drive.Run("tap uplineui/energybtn", "tap energy1", "show");
		Assert.Contains("chargeui/selectfors1: ", s);
		Assert.Contains("chargeitemobj1/diamond5: ", s);
		Assert.DoesNotContain("chargeitemobj2", s);
		Assert.Equal(20, PlayerPrefs.GetInt("energy", 20));

		// Debug output goes to a fresh writer so the billing lines from the taps below can be read
		// back.
		Debug.Output = new System.IO.StringWriter();
		Drive.Run("tap diamond3", "tap chargeui/moneybtn", "tap money2");
		s = Debug.Output.ToString();
		Assert.Contains("payNew diamond3: not paid", s);
		Assert.Contains("payNew money2: not paid", s);
		// Billing answered nothing, so neither diamonds nor coins changed.
		Assert.Equal(4, PlayerPrefs.GetInt("diamond"));
		Assert.Equal(200, PlayerPrefs.GetInt("coin"));

		s = Drive.Run("tap chargeui/closebtn", "show");
		Assert.DoesNotContain("chargeui", s);
		Assert.Equal(MenuUIState.mainui, Drive.State);
		// Each top-bar button opens the shop on its own tab: coins on tab 0, diamonds on tab 1.
		Assert.Contains("chargeui/selectfors0: ", Drive.Run("tap uplineui/moneybtn", "show"));
		Assert.Contains("chargeui/selectfors1: ", Drive.Run("back", "tap uplineui/diamondbtn", "show"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FirstSaleOfferPopsOnTheMainScreenAndBuyingGoesToBilling()
	{
		// a new game's offer (saleid 0) pops as saleui1 in state sale1
		Drive.Menu("saleid", 0, "popsaleflag", 1, "salestarttime", DaysAgo(1));
		string s = Drive.Show();
		Assert.Contains("saleui1/timelabel: 24:00:00", s);
		Assert.Equal(MenuUIState.sale1, Drive.State);
		// Popping the offer clears popsaleflag, which is why the restart below shows no offer.
		Assert.Equal(0, PlayerPrefs.GetInt("popsaleflag"));

		List<int> billed = new List<int>();
		// Each billing id is collected into the list; with no payment, saleid stays 0 and the buy
		// button remains.
		Platform.BillingAnswer = billed.Add;
		Drive.Run("tap saleui1/buybtn");
		Assert.Equal(new[] { 12 }, billed);
		Assert.Contains("saleui1/buybtn", Drive.Show());
		Assert.Equal(0, PlayerPrefs.GetInt("saleid"));

		Drive.Run("tap saleui1/closebtn", "wait 1");
		Assert.DoesNotContain("saleui1", Drive.Show());
		Assert.Equal(MenuUIState.mainui, Drive.State);
		Drive.Restart();
		Assert.DoesNotContain("saleui", Drive.Show());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ExpiredOffersGiveWayToTheSecondFromLevel17()
	{
		// offer 1 over before level 17: no offer (saleid 1)
		Drive.Menu("saleid", 0, "salestarttime", DaysAgo(3), "curlevel", 5);
		Drive.Run("wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("saleid"));
		Assert.DoesNotContain("saleui", Drive.Show());

		// from level 17: offer 2 pops with a new 2-day clock, bought through billing 13
		Drive.Menu("saleid", 0, "salestarttime", DaysAgo(3), "curlevel", 17);
		Drive.Run("wait 1");
		Assert.Equal(2, PlayerPrefs.GetInt("saleid"));
		Assert.Contains("saleui2/timelabel: 48:00:00", Drive.Show());
		Assert.Equal(MenuUIState.sale2, Drive.State);
		List<int> billed = new List<int>();
		Platform.BillingAnswer = billed.Add;
		Drive.Run("tap saleui2/buybtn");
		Assert.Equal(new[] { 13 }, billed);

		// offer 2 over: none left (saleid 3)
		Drive.Menu("saleid", 2, "salestarttime", DaysAgo(3), "curlevel", 17);
		Drive.Run("wait 1");
		Assert.Equal(3, PlayerPrefs.GetInt("saleid"));
		Assert.DoesNotContain("saleui", Drive.Show());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RewardedVideoFromTheTopBarPays100CoinsOr1Diamond()
	{
		Drive.Menu();
		// The top bar shows the next video's reward before the tap: 100 coins first.
		Assert.Contains("uplineui/AdLabel: +100", Drive.Show());
		string s = Drive.Run("tap ADsBtn", "show");
		Assert.Contains("uplineui/AdLabel: +1", s);	// the top bar announces the next video's reward
		Assert.Contains("AdReward/getnumlabel: 100", s);
		Assert.Contains("AdReward/flagsp: [CZ_jinBi_02]", s);
		Assert.Equal(MenuUIState.ADReward, Drive.State);
		s = Drive.Run("tap claimbtn", "wait 1", "show");
		// The 200 starting coins plus the video's 100 make 300.
		Assert.Equal(300, PlayerPrefs.GetInt("coin"));
		Assert.Contains("uplineui/moneylabel: 300", s);
		Assert.DoesNotContain("AdReward", s);
		Assert.Equal(MenuUIState.mainui, Drive.State);

		// the next video carries a diamond, the one after it coins again
		s = Drive.Run("tap ADsBtn", "show");
		Assert.Contains("uplineui/AdLabel: +100", s);
		Assert.Contains("AdReward/getnumlabel: 1", s);
		s = Drive.Run("tap claimbtn", "wait 1", "show");
		// The second video pays one diamond (20 → 21) and no coins; the third pays 100 coins again
		// (300 → 400).
		Assert.Equal(21, PlayerPrefs.GetInt("diamond"));
		Assert.Equal(300, PlayerPrefs.GetInt("coin"));
		Assert.Contains("uplineui/diamondlabel: 21", s);
		Drive.Run("tap ADsBtn", "tap claimbtn", "wait 1");
		Assert.Equal(400, PlayerPrefs.GetInt("coin"));
		Assert.Empty(Engine.Errors);
	}
}
