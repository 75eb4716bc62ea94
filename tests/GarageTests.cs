// The garage (buy planes, rank hint, pieces and where they drop, hot sale), weapon upgrades, the rank list and hints.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test resets the save through Drive.Menu. A tap on an item selects that plane for the buy,
/// rank and piece buttons: item1 is MiG-21, item3 is paid for in pieces, item5 is F-15.
/// </summary>
public class GarageTests
{


	[Fact]
	public void GarageBuysALockedPlaneForCoinsAfterTheConfirm()
	{
		Drive.Menu("exp", 500, "coin", 5000);	// rank 3
		// Rank 3 meets MiG-21's rank 2, so the buy button shows its coin price of 3000.
		string s = Drive.Run("tap storebtn", "tap item1", "show");
		Assert.Contains("garageui/planenamelabel: MiG-21", s);
		Assert.Contains("garageui/valuelabel0: 340", s);
		Assert.Contains("garageui/needrankflag: [2.二等兵]", s);
		Assert.Contains("garageui/forstars1: [JS_banXing]", s);
		Assert.Contains("garageui/buywi/buyflag: [CZ_jinBi_02]", s);
		Assert.Contains("garageui/buywi/buynumlabel: 3000", s);
		Assert.Contains("garageui/planelock1: [planelock1]", s);
		Assert.DoesNotContain("garageui/lastwi", s);	// the list at its start: no last arrow
		Assert.Contains("garageui/hintflags2: ", s);	// new planes within the rank, until picked
		Assert.DoesNotContain("hintflags1", s);
		// With a default of 1, this fails unless picking the plane wrote 0 to planehint1.
		Assert.Equal(0, PlayerPrefs.GetInt("planehint1", 1));

		// The buy button only opens the confirm, and coins stay at 5000 until it is accepted.
		s = Drive.Run("tap buybtn", "show");
		Assert.Contains("garageui/confirmwi/spendnumlabel: 3000", s);
		Assert.Equal(MenuUIState.confirm_buyplane, Drive.State);
		Assert.Equal(5000, PlayerPrefs.GetInt("coin"));

		// 5000 − 3000 = 2000. The bar shows "2,000" because Drive.Menu sets the invariant culture.
		// Once the plane is owned, its lock goes and the upgrade button appears.
		s = Drive.Run("tap okbtn", "show");
		Assert.Equal(2000, PlayerPrefs.GetInt("coin"));
		Assert.Equal(0, PlayerPrefs.GetInt("planelock1"));
		Assert.Contains("uplineui/moneylabel: 2,000", s);
		Assert.Contains("garageui/upgradewi/upgradebtn: ", s);
		Assert.DoesNotContain("confirmwi", s);
		Assert.DoesNotContain("planelock1", s);
		Assert.Equal(MenuUIState.garageui, Drive.State);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CancelTooFewDiamondsAndTooLowARank()
	{
		// The save holds 20 diamonds against the 60 plane 2 costs. Closing the confirm must return
		// to garageui with nothing spent.
		Drive.Menu("exp", 500, "diamond", 20);
		Drive.Run("tap storebtn", "tap item2", "tap buybtn", "tap closebtn", "wait 1");
		Assert.DoesNotContain("confirmwi", Drive.Show());
		Assert.Equal(MenuUIState.garageui, Drive.State);

		// 60 diamonds wanted: the shop opens on its diamond tab, nothing is bought
		string s = Drive.Run("tap buybtn", "tap okbtn", "show");
		Assert.Contains("garageui/buywi/buyflag: [GY_zuanShi_01]", s);
		Assert.Contains("chargeui/selectfors1: ", s);
		Assert.Equal(MenuUIState.chargeui, Drive.State);
		// The default of 1 holds the plane locked whether or not its key was ever written.
		Assert.Equal(1, PlayerPrefs.GetInt("planelock2", 1));
		// Back from the shop returns to the garage that opened it.
		Drive.Run("back");
		Assert.Equal(MenuUIState.garageui, Drive.State);

		// F-15 wants rank 8: a hint instead of the confirm
		s = Drive.Run("tap item5", "tap buybtn", "show");
		Assert.Contains("garageui/buywi/buybtnflag: [JS_anNiuHui]", s);
		Assert.Contains("hitinfoui/infolabel: 需要军衔: 一级准尉", s);
		Assert.DoesNotContain("confirmwi", s);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PiecesBuyAPlaneOrShowWhereThePieceDropsAndGoThere()
	{
		// Plane 3 needs 10 of piece 0 and 4 are held, so buy then ok opens the piece sources
		// instead of buying.
		Drive.Menu("exp", 1500, "piecenum0", 4, "curlevel", 3);	// rank 4, levels up to 1-4 reached
		string s = Drive.Run("tap storebtn", "tap item3", "show");
		Assert.Contains("garageui/buywi/buyflag: [GY_SP_0]", s);
		Assert.Contains("garageui/buywi/buynumlabel: 4/10", s);

		s = Drive.Run("tap buybtn", "tap okbtn", "show");
		// The pieces are left untouched when the sources are shown.
		Assert.Equal(4, PlayerPrefs.GetInt("piecenum0"));
		Assert.Contains("getpieceui/pieceflag: [GY_SP_0]", s);
		// Source 0 (level 1-2) is among the reached levels and has no lock. Source 1 (level 5-6)
		// is past them, so its go button only gives a hint.
		Assert.Contains("parenttra/item0/namelabel: 关卡 1-2", s);
		Assert.DoesNotContain("parenttra/item0/lockflag", s);
		Assert.Contains("parenttra/item1/namelabel: 关卡 5-6", s);
		Assert.Contains("parenttra/item1/lockflag: ", s);
		Assert.Contains("parenttra/item5/namelabel: 宝箱", s);
		Assert.Contains("hitinfoui/infolabel: 请先通过前面的关卡", Drive.Run("tap parenttra/item1/gotobtn", "show"));

		// go there: the garage closes and the start panel of level 1-2 opens
		s = Drive.Run("tap parenttra/item0/gotobtn", "wait 1", "show");
		Assert.Contains("startui/titlename: 关卡1-2", s);
		Assert.DoesNotContain("garageui", s);
		Assert.DoesNotContain("getpieceui", s);
		Assert.Equal(MenuUIState.startui, Drive.State);

		// enough pieces: bought, and the piece no longer drops from boxes
		Drive.Menu("exp", 1500, "piecenum0", 12);
		// This is a new save with 12 pieces. The piece button opens the same sources panel, which
		// back then closes.
		Drive.Run("tap storebtn", "tap item3", "tap piecebtn");
		Assert.Contains("getpieceui/pieceflag: [GY_SP_0]", Drive.Show());
		Drive.Run("back", "tap buybtn", "tap okbtn");
		Assert.Equal(0, PlayerPrefs.GetInt("planelock3"));
		// 12 − 10 = 2 pieces remain after the buy.
		Assert.Equal(2, PlayerPrefs.GetInt("piecenum0"));
		Assert.Equal(1, PlayerPrefs.GetInt("pieceflag0"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void HotSaleOpensTheFirstSaleOfferOnTheMainScreen()
	{
		// saleid 0 lands on saleui1 and state sale1
		Drive.Menu("exp", 500, "saleid", 0, "salestarttime", DateTime.Now.Ticks.ToString());
		string s = Drive.Run("tap storebtn", "tap item2", "show");
		// The hot sale button shows for plane 2; selecting plane 3 hides it.
		Assert.Contains("garageui/hotsalewi/hotsalebtn: ", s);
		Assert.DoesNotContain("hotsalebtn", Drive.Run("tap item3", "show"));

		s = Drive.Run("tap item2", "tap hotsalebtn", "show");
		// Following the offer closes the garage. The main screen keeps its own plane, F-5E, and
		// the sale panel opens over it.
		Assert.DoesNotContain("garageui", s);
		Assert.Contains("mainui/planenamelabel: F-5E", s);
		Assert.Contains("saleui1/timelabel: ", s);
		Assert.Equal(MenuUIState.sale1, Drive.State);
		// Back closes the sale panel and leaves the state at mainui.
		Drive.Run("back", "wait 1");
		Assert.DoesNotContain("saleui1", Drive.Show());
		Assert.Equal(MenuUIState.mainui, Drive.State);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RankAndPieceButtonsActOnThePlaneSelectedWhenTheGarageOpens()
	{
		// show_hintflag must not leave planebuydata at plane 9 (a piece plane, rank 16)
		Drive.Menu();
		// On the default save, the piece button for the plane selected at opening shows no sources
		// panel. The rank button names that plane's rank, and after item6 is tapped it names plane
		// 6's rank instead.
		Drive.Run("tap storebtn", "tap piecebtn");
		Assert.DoesNotContain("getpieceui", Drive.Show());
		Assert.Contains("hitinfoui/infolabel: 需要军衔: 三等兵", Drive.Run("tap needrankbtn", "show"));
		Assert.Contains("hitinfoui/infolabel: 需要军衔: 中尉", Drive.Run("tap item6", "tap needrankbtn", "show"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void UpgradeFromTheGarageSpendsCoinsPerLevel()
	{
		// With 700 coins, 200 for level 2 leaves 500, 400 for level 3 leaves 100, and the 800 for
		// level 4 is out of reach.
		Drive.Menu("coin", 700);
		string s = Drive.Run("tap storebtn", "tap upgradebtn", "show");
		Assert.Equal(MenuUIState.upgradeui, Drive.State);
		Assert.Contains("upgradeui/btnsprite1: [QH_biaoQianWeiXuanZhong]", s);	// F-5E: armour and gun
		Assert.Contains("upgradeui/btnsprite2: [QH_biaoQianWeiXuanZhongHui]", s);
		Assert.Contains("item0/namelabel0: 轻型装甲", s);
		Assert.Contains("item0/levellabel0: 等级 1", s);
		Assert.Contains("item0/pricelabel0: 200", s);
		// Item 1 is not bought yet, so it reads as locked and has no upgrade button.
		Assert.Contains("item1/levellabel1: 未解锁", s);
		Assert.DoesNotContain("upgradebtn1", s);

		s = Drive.Run("tap weaponitem0/item0/upgradebtn0", "show");
		Assert.Equal(500, PlayerPrefs.GetInt("coin"));
		// armourlock0 counts the levels bought, so a value of 1 shows as level 2.
		Assert.Equal(1, PlayerPrefs.GetInt("armourlock0"));
		Assert.Contains("item0/levellabel0: 等级 2", s);
		Assert.Contains("item0/valuelabel0: 血量 40 防御 4", s);
		Assert.Contains("item0/nextlabel0: 血量 60 防御 6", s);
		Assert.Contains("item0/pricelabel0: 400", s);
		Assert.Contains("uplineui/moneylabel: 100", Drive.Run("tap weaponitem0/item0/upgradebtn0", "show"));

		// 800 wanted, 100 held: the shop's coin tab
		s = Drive.Run("tap weaponitem0/item0/upgradebtn0", "show");
		// The shop opens on its coin tab, and the level and coins stay as they were.
		Assert.Contains("chargeui/selectfors0: ", s);
		Assert.Equal(2, PlayerPrefs.GetInt("armourlock0"));
		Assert.Equal(100, PlayerPrefs.GetInt("coin"));

		// back twice: the shop, then the upgrades, to the garage
		s = Drive.Run("back", "back", "show");
		Assert.Equal(MenuUIState.garageui, Drive.State);
		Assert.DoesNotContain("upgradeui/", s);
		Assert.Contains("garageui/planenamelabel: F-5E", s);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void UpgradeTabsMaxLevelAndEquip()
	{
		// armourlock0 at 4 shows MAX with no upgrade button. armourlock1 at 2 shows level 3, one
		// above the stored count.
		Drive.Menu("armourlock0", 4, "armourlock1", 2);
		string s = Drive.Run("tap storebtn", "tap upgradebtn", "show");
		Assert.Contains("item0/nextlabel0: MAX", s);
		Assert.DoesNotContain("upgradebtn0", s);
		Assert.Contains("item0/equipflag0: ", s);
		Assert.Contains("item1/levellabel1: 等级 3", s);

		// Equipping item 1 saves its index in planearmour0 and moves the equipped flag to it. Item
		// 0 gets its equip button back.
		s = Drive.Run("tap weaponitem0/item1/equipbtn1", "show");
		Assert.Equal(1, PlayerPrefs.GetInt("planearmour0"));
		Assert.Contains("item1/equipflag1: ", s);
		Assert.Contains("item0/equipbtn0: ", s);

		// The gun tab shows itemobj1 and hides itemobj0.
		s = Drive.Run("tap machinebtn", "show");
		Assert.Contains("upgradeui/btnitemflag1: ", s);
		Assert.Contains("itemobj1/weaponitem1/item0/namelabel0: M61机炮", s);
		Assert.DoesNotContain("itemobj0/", s);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RankListMarksTheRankAndTheExpToTheNext()
	{
		Drive.Menu("exp", 50914);	// rank 11, 13926 into it
		string s = Drive.Run("tap junxianbtn", "wait 1", "show");
		Assert.Equal(MenuUIState.showjunxian, Drive.State);
		// Rank 19's flag is rankflags18, because flags are numbered from 0.
		Assert.Contains("junxianui/rankflags18: [19.元帅]", s);
		// The save is 13926 exp into rank 11, and 15364 are needed for the next rank.
		Assert.Contains("junxianui/explabel: 13926/15364", s);
		Assert.Contains("junxianui/nextlabel: 下一军衔: 少校", s);
		JunxianUI j = MenuUIController.instance.junxianui;
		// Rank 11 is index 10: the selection marker is parented to its flag, and its name turns
		// yellow.
		Assert.Same(j.rankflags[10].transform, j.selecttra.parent);
		Assert.Equal(Color.yellow, j.ranknames[10].color);
		Drive.Run("tap junxianui/closebtn", "wait 1");
		Assert.DoesNotContain("junxianui", Drive.Show());
		Assert.Equal(MenuUIState.mainui, Drive.State);

		// from the garage's rank button; back returns to the garage
		Drive.Run("tap storebtn", "tap rankbtn", "back");
		Assert.Equal(MenuUIState.garageui, Drive.State);
		Assert.DoesNotContain("junxianui", Drive.Show());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void HintPopupsShowTheirMessageAndCloseThemselves()
	{
		Drive.Menu();
		Assert.Contains("hitinfoui/infolabel: 这是我们的舰队!", Drive.Run("tap shipbtn", "show"));	// the main screen's ship
		Drive.Run("tap storebtn");
		Assert.Contains("hitinfoui/infolabel: 机枪: 在升级界面升级和装备", Drive.Run("tap weapon1", "show"));
		Assert.Contains("hitinfoui/infolabel: 需要军衔: 上士", Drive.Run("tap item4", "tap buybtn", "show"));
		// Two seconds after the last hint no popup is left. The state stays garageui, since hints
		// do not change the state.
		Assert.DoesNotContain("hitinfoui", Drive.Run("wait 2", "show"));
		Assert.Equal(MenuUIState.garageui, Drive.State);
	}
}
