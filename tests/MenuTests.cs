using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menu screens of the Cover scene: leaderboard, timed popups on the garage, upgrades,
/// item shop and recharge shop.</summary>
public class MenuTests
{
	/// <summary>
	/// Screen numbers that UISkip.curScene takes to choose which Cover screen opens.
	/// </summary>
	const int RMB = 3, Shop = 2, Strengthen = 5, Garage = 6, Ranking = 8;

	/// <summary>Starts the game as a player does and, when the Cover scene has loaded, has it open the
	/// screen UISkip.curScene names, as the loading screen does after a race; prepare runs first on the
	/// loaded profile.</summary>
	static TestGame Open(int screen, Action<PlayerProfile> prepare = null)
	{
		var g = new TestGame();
		// The guide flags are statics and outlive a test, so they are cleared before boot and no
		// guide left by an earlier test covers the screen.
		StaticInfo.isGuideBuyJump = StaticInfo.isGuideBuyFly = StaticInfo.isGuideBuyRocket = StaticInfo.isGuideBuyMoney = false;
		StaticInfo.isGuideUpgrade = StaticInfo.isGuideReward = false;
		// An invitation accepted in an earlier test would otherwise still be set; the decline test
		// expects null here.
		StaticInfo.CurrentRank = null;
		g.Player.Start();
		// 1200 frames is 20 s at 60 frames a second for the logo to reach the Cover scene.
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Cover", 1200));
		// Runs after the profile is loaded and before curScene is set, so its changes are in place
		// when the screen builds.
		prepare?.Invoke(StaticInfo.Profile);
		UISkip.curScene = screen;
		// Two frames let the screen build before the test looks for its objects.
		Engine.Frames(2);
		return g;
	}

	/// <summary>The Cover scene again with that screen, as the loading screen opens it.</summary>
	static void Reopen(int screen)
	{
		UISkip.curScene = screen;
		// curScene is set first because the reloaded Cover scene reads it to pick the screen.
		Application.LoadLevel("Cover");
		Engine.Frames(2);
	}

	static GameObject Find(string name)
	{
		// Only active objects count, so a closed or hidden screen reads as null in the Assert.Null
		// checks.
		return Engine.SceneObjects().FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	static string Text(GameObject parent, string child)
	{
		// A missing child fails with a null reference rather than giving empty text.
		return parent.transform.FindChild(child).GetComponent<SpriteText>().Text;
	}

	/// <summary>The profile as saved on disk.</summary>
	static PlayerProfile Saved()
	{
		PlayerProfile now = StaticInfo.Profile;
		// LoadProfile replaces StaticInfo.Profile, so the live profile is put back and only the
		// returned object reflects the disk.
		FileOperation.LoadProfile();
		PlayerProfile saved = StaticInfo.Profile;
		StaticInfo.Profile = now;
		return saved;
	}

	static Transform[] Rows(string list)
	{
		// Direct children only, in their sibling order, which is the order the list shows.
		return Find(list).transform.Cast<Transform>().ToArray();
	}

	static int Stones(PlayerProfile p)
	{
		return p.GreenStone + p.RedStone + p.BlueStone + p.BlackStone + p.PurpleStone + p.YellowStone;
	}

	/// <summary>
	/// Clips played once on the Eff1 source; Last() is the most recent sound.
	/// </summary>
	static List<AudioClip> Clicks { get { return Find("AudioControlUI").GetComponent<AudioControlUI>().GetSource("Eff1").OneShots; } }

	/// <summary>
	/// A greyed button is tinted to red 0.5; the float comparison is exact.
	/// </summary>
	static bool Grey(GameObject button) { return button.renderer.material.color.r == 0.5f; }

	// --- Leaderboard ---

	[Fact]
	public void LeaderboardCopiesTheDistanceRanksByItWithHeadsAndLeadsToEndlessOrGarage()
	{
		// RankDay set to today keeps the daily rollover from moving the rivals. At 11000 the
		// player is fourth, so no top-three reward is paid.
		var g = Open(Ranking, p => { p.playerDistance = 11000; p.RankDay = DateTime.Now.Day; });
		Transform[] rows = Rows("Ranking_List");
		// 31 rows, the player's among them.
		Assert.Equal(31, rows.Length);
		int[] journeys = rows.Select(r => int.Parse(Text(r.gameObject, "JourneyFont"))).ToArray();
		Assert.Equal(journeys.OrderByDescending(j => j), journeys);
		// 12000, 11600, 11200, then the player's 11000.
		Assert.Equal("myRank(Clone)3", rows[3].name);
		Assert.Equal(new[] { "11000", "Player", "4" }, new[] { "JourneyFont", "NameFont", "NumFont" }.Select(c => Text(rows[3].gameObject, c)));
		Assert.NotNull(rows[3].FindChild("Head100(Clone)"));
		Assert.NotNull(rows[0].FindChild("Head1(Clone)"));
		Assert.Equal("4", Text(Find("Ranking_Player"), "NumFont"));
		// Fourth place pays nothing.
		Assert.Equal(0, StaticInfo.Profile.Coins);
		PlayerProfile saved = Saved();
		Assert.True(saved.RankList[3].IsPlayer);
		Assert.Equal(11000, saved.RankList[3].Journey);

		g.Player.Tap("Ranking_Endless");
		Assert.NotNull(Find("SelectMapPrefabs"));
		Assert.Null(Find("RankingPrefabs"));
		// 2 is the same mode the endless starts in RaceTests set.
		Assert.Equal(2, CoverEvent.modelType);
		// The Endless tap left the ranking screen, so it is opened again before testing Return.
		Reopen(Ranking);
		g.Player.Tap("Ranking_Return");
		Assert.NotNull(Find("CarGaragePrefabs"));
		Assert.Null(Find("RankingPrefabs"));
	}

	/// <summary>With no profile loaded the list is empty and the screen still works.</summary>
	[Fact]
	public void LeaderboardOpensEmptyWithNoProfileLoaded()
	{
		// The lambda ignores its argument and clears the static profile itself.
		var g = Open(Ranking, p => StaticInfo.Profile = null);
		Assert.Empty(Rows("Ranking_List"));
		g.Player.Tap("Ranking_Return");
		Assert.NotNull(Find("CarGaragePrefabs"));
	}

	[Fact]
	public void EachTopThreeRewardIsPaidOnceAndSaved()
	{
		// Third (between 11600 and 11200), second, first.
		Open(Ranking, p => { p.playerDistance = 11400; p.RankDay = DateTime.Now.Day; });
		Assert.Equal(2000, StaticInfo.Profile.Coins);
		Assert.Equal("金币+2000", Text(Find("rewardTip(Clone)").transform.FindChild("Ranking_RewardTip").gameObject, "RewardFont"));
		// Each distance is opened twice: the first visit pays only a newly reached place, the
		// second pays nothing. Totals: 2000, then 2000 + 3000 = 5000, then 5000 + 5000 = 10000.
		foreach (var step in new[] { Tuple.Create(11400, 2000), Tuple.Create(11800, 5000), Tuple.Create(12500, 10000) })
		{
			StaticInfo.Profile.playerDistance = step.Item1;
			Reopen(Ranking);
			Assert.Equal(step.Item2, StaticInfo.Profile.Coins);
			Reopen(Ranking);
			Assert.Equal(step.Item2, StaticInfo.Profile.Coins);
		}
		PlayerProfile saved = Saved();
		Assert.Equal(10000, saved.Coins);
		// Once paid, all three saved reward flags read false.
		Assert.False(saved.isRankFirstReward || saved.isRankSecondReward || saved.isRankThirdlyReward);
	}

	[Fact]
	public void DailyRewardOncePerDayAndRivalsAdvanceWhenTheDayChanges()
	{
		int today = DateTime.Now.Day;
		// Yesterday's day number; on the 1st, 28 is used because every month has it, so it always
		// differs from today. isClickEveryDay is static and is reset so the daily button starts
		// active.
		var g = Open(Ranking, p => { p.RankDay = today == 1 ? 28 : today - 1; RankInit.isClickEveryDay = false; });
		PlayerProfile saved = Saved();
		Assert.Equal(today, saved.RankDay);
		// The day change moved this rival to 12300; the check at the end shows a same-day reopen
		// leaves him there.
		Assert.Equal(12300, saved.RankList.First(r => r.Name == "Tom").Journey);
		GameObject button = Find("Ranking_EveryDay");
		Assert.False(Grey(button));

		PlayerProfile p0 = StaticInfo.Profile;
		g.Player.Tap("Ranking_EveryDay");
		int coins = p0.Coins, stones = Stones(p0);
		// The reward is either 235 coins or a single red or black stone.
		Assert.True(coins == 235 && stones == 0 || coins == 0 && stones == 1 && (p0.RedStone == 1 || p0.BlackStone == 1));
		Assert.Equal(coins, Saved().Coins);
		Assert.True(Grey(button));
		g.Player.Tap("rewardTip(Clone)");
		Engine.Frame();
		Assert.Null(Find("rewardTip(Clone)"));

		// A second tap, and a tap after reopening on the same day, pay nothing and show no tip.
		g.Player.Tap("Ranking_EveryDay");
		Reopen(Ranking);
		g.Player.Tap("Ranking_EveryDay");
		Assert.Equal(coins, p0.Coins);
		Assert.Equal(stones, Stones(p0));
		Assert.Null(Find("rewardTip(Clone)"));
		Assert.Equal(12300, StaticInfo.Profile.RankList.First(r => r.Name == "Tom").Journey);
	}

	// --- Timed popups on the garage ---

	static TestGame OpenGarage(bool bought)
	{
		// tipTime reads as minutes: 0.11 × 60 = 6.6 s falls inside the 7 s waits below, and 1
		// gives the invitation its one-minute window.
		EveryMarketing.multiply = 1;
		EveryMarketing.tipTime = 0.11f;
		EveryTimeTip.multiply = 1;
		EveryTimeTip.tipTime = 1;
		return Open(Garage, p => { p.isBuyGame = bought; p.isShowMarketingAndChallenge = true; });
	}

	[Fact]
	public void OfferThenInvitationShowOnlyForABoughtGameAndDecliningClearsThem()
	{
		var g = OpenGarage(false);
		// 12 s is longer than the offer's 6.6 s, so an unbought game never gets an offer.
		Engine.Frames(60 * 12);
		Assert.Null(Find("marketingTip(Clone)"));
		// Bought after start: the offer still appears within the next 7 s.
		StaticInfo.Profile.isBuyGame = true;
		Assert.True(Engine.RunUntil(() => Find("marketingTip(Clone)") != null, 60 * 7));
		GameObject frame = Find("MarketingFrame");
		int id = EveryMarketing.everyMarketId;
		Assert.Equal(new[] { "极速飞行", "甄选白富美", "尊贵礼包" }[id], Text(Find("marketingTip(Clone)").transform.GetChild(0).gameObject, "MarketingFont"));
		// The offer with id n shows 3 + n stars.
		Assert.Equal(3 + id, frame.transform.Cast<Transform>().Count(t => t.name == "MarketingStar(Clone)"));
		g.Player.Tap("MarketingExit");
		Assert.Null(Find("marketingTip(Clone)"));
		Assert.False(Find("CarGaragePrefabs").GetComponent<EveryMarketing>().isCreateMarketing);

		// The invitation's first window ends at one minute.
		Assert.True(Engine.RunUntil(() => Find("challengeTip(Clone)") != null, 60 * 60));
		// Just under 60 s, allowing the frames the waits took.
		Assert.True(Time.time >= 58.2f);
		Assert.Null(Find("marketingTip(Clone)"));
		g.Player.Tap("ChallengeNo");
		Engine.Frames(60 * 3);
		Assert.Null(Find("challengeTip(Clone)"));
		// Declining leaves no rival chosen.
		Assert.Null(StaticInfo.CurrentRank);
	}

	[Fact]
	public void AcceptedInvitationSetsUpEndlessAgainstThatRivalOnAnOpenMap()
	{
		// In this guide state the rival is entry 29.
		var g = OpenGarage(true);
		// The guide is turned off; "key A" then makes the invitation at once.
		StaticInfo.Profile.isGudie1 = false;
		g.Player.Execute("key A");
		Engine.Frame();
		GameObject frame = Find("challengeTip(Clone)").transform.GetChild(0).gameObject;
		Assert.Equal("Ruby挑战你", frame.GetComponent<ChallengeTip>().vsText.Text);
		// The head image number is one above the rival's entry number (entry 29, Head30).
		Assert.NotNull(frame.transform.FindChild("Head30(Clone)"));
		g.Player.Tap("ChallengeYes");
		Engine.Frame();
		Assert.Equal("Ruby", StaticInfo.CurrentRank.Name);
		Assert.Equal(2, CoverEvent.modelType);
		// Only an unlocked map is picked, and its level index is 100 plus the map id.
		Assert.False(SelectMapInit.isLock[SelectMapInit.mapTypeId]);
		Assert.Equal(100 + SelectMapInit.mapTypeId, StaticInfo.SelectedLevelIndex);
		Assert.Equal(SelectMapInit.scene[SelectMapInit.mapTypeId], StaticInfo.SelectSC);
		Assert.Equal("Cover", UISkip.lastScene);
		Assert.NotNull(Find("SelectPlayerPrefabs"));
		Assert.Null(Find("CarGaragePrefabs"));
		Assert.Null(Find("challengeTip(Clone)"));

		// With every map open, any of them may be picked.
		SelectMapInit.isLock = new[] { false, false, false };
		var maps = new HashSet<int>();
		for (int i = 0; i < 6; i++)
		{
			Reopen(Garage);
			g.Player.Execute("key A");
			g.Player.Tap("ChallengeYes");
			maps.Add(SelectMapInit.mapTypeId);
		}
		// isLock is static, so its default is restored before the assertion can throw.
		SelectMapInit.isLock = new[] { false, true, true };
		Assert.Equal(3, maps.Count);
	}

	[Fact]
	public void AcceptedOfferOpensTheRechargeShopWithEmilyFirstForHerOffer()
	{
		var g = OpenGarage(true);
		Assert.True(Engine.RunUntil(() => Find("marketingTip(Clone)") != null, 60 * 7));
		// Declined (and made again by key B) until the Emily offer (id 1) shows.
		for (int i = 0; i < 10 && EveryMarketing.everyMarketId != 1; i++)
		{
			g.Player.Tap("MarketingExit");
			g.Player.Execute("key B");
		}
		int id = EveryMarketing.everyMarketId;
		// Its accept button is the one named MarketingNo.
		g.Player.Tap("MarketingNo");
		Engine.Frame();
		Assert.Null(Find("CarGaragePrefabs"));
		Assert.Equal("CarGarage", UISkip.lastScene);
		Assert.Equal(1, id);
		// The Emily offer puts pack 3 first; typeOrder is back at 0 once the list is built.
		Assert.Equal(new[] { 3, 0, 1, 2 }.Select(n => "RMB_Frame" + n + "(Clone)"), Rows("RMB_List").Select(r => r.name));
		Assert.Equal(0, RMBInit.typeOrder);
	}

	[Fact]
	public void AnOfferClosesAnInvitationAlreadyOnScreen()
	{
		var g = OpenGarage(true);
		g.Player.Execute("key A");
		Assert.NotNull(Find("challengeTip(Clone)"));
		Assert.True(Engine.RunUntil(() => Find("marketingTip(Clone)") != null, 60 * 7));
		Engine.Frame();
		// The offer closes the invitation, and a further minute brings no new one.
		Assert.Null(Find("challengeTip(Clone)"));
		Engine.Frames(60 * 60);
		Assert.Null(Find("challengeTip(Clone)"));
	}

	// --- Upgrades ---

	static string[] StrengthenTexts()
	{
		// Level then price for upgrades 1 to 4, then the coin total: nine strings.
		return Enumerable.Range(1, 4).SelectMany(i => new[] { Text(Find("StrengthenPrefabs"), "LevelFont" + i), Text(Find("Strengthen_Update" + i), "PriceFont") })
			.Concat(new[] { Text(Find("StrengthenPrefabs"), "MoneyFont") }).ToArray();
	}

	[Fact]
	public void EachUpgradeButtonPaysRaisesItsAttributeOfTheSelectedCarAndSaves()
	{
		// Static, so the car is set before the screen opens; car 1 is row 1 of StrengthenLevels.
		SelectPlayerInit.curSelectStrengthenCar = 1;
		var g = Open(Strengthen, p => p.Coins = 10000);
		Assert.Equal(new[] { "0", "2000", "0", "1000", "0", "1500", "0", "1200", "10000" }, StrengthenTexts());
		g.Player.Execute("android");
		g.Player.Tap("Strengthen_Update1");
		// A level doubles that upgrade's price: 2000 becomes 4000, and coins fall from 10000 to
		// 8000.
		Assert.Equal(new[] { "1", "4000", "0", "1000", "0", "1500", "0", "1200", "8000" }, StrengthenTexts());
		Assert.Equal("Strengthen_Succeed", Clicks.Last().name);
		for (int i = 2; i <= 4; i++) g.Player.Tap("Strengthen_Update" + i);
		// 10000 − 2000 − 1000 − 1500 − 1200 = 4300.
		Assert.Equal(new[] { "1", "4000", "1", "2000", "1", "3000", "1", "2400", "4300" }, StrengthenTexts());
		PlayerProfile saved = Saved();
		Assert.Equal(4300, saved.Coins);
		// Flattened row by row, three cars of four: entries 4 to 7 are car 1.
		Assert.Equal(new[] { 0, 0, 0, 0, 1, 1, 1, 1, 0, 0, 0, 0 }, saved.StrengthenLevels.Cast<int>());
		foreach (string e in new[] { "喷射装置升级次数", "氮气恢复升级次数", "引擎升级次数", "生命升级次数" })
			Assert.Contains(TalkingDataGA.Events, line => line.Contains(e));
	}

	[Fact]
	public void AnUpgradeIsRefusedWhenTooPoorOrAtTheTopLevel()
	{
		SelectPlayerInit.curSelectStrengthenCar = 0;
		// One coin short of 2000; level 5 is the top and shows MAX.
		var g = Open(Strengthen, p => { p.Coins = 1999; p.StrengthenLevels[0, 3] = 5; });
		g.Player.Tap("Strengthen_Update1");
		Assert.Equal("Strengthen_Fail", Clicks.Last().name);
		Assert.Equal("MAX", Text(Find("Strengthen_Update4"), "PriceFont"));
		StaticInfo.Profile.Coins = 100000;
		g.Player.Tap("Strengthen_Update4");
		Assert.Equal("Strengthen_Fail", Clicks.Last().name);
		// At the top level the tap is refused even with coins to spare, and nothing is spent.
		Assert.Equal(100000, StaticInfo.Profile.Coins);
		Assert.Equal(5, StaticInfo.Profile.StrengthenLevels[0, 3]);
		Assert.Equal(0, StaticInfo.Profile.StrengthenLevels[0, 0]);
	}

	[Fact]
	public void FirstUpgradeGuidePointsAtAnUpgradeThenAtReturn()
	{
		SelectPlayerInit.curSelectStrengthenCar = 0;
		// 1000 coins is exactly upgrade 2's price at level 0, so the saved coins end at 0.
		var g = Open(Strengthen, p => { p.Coins = 1000; StaticInfo.isGuideUpgrade = true; });
		Assert.NotNull(Find("levelGuideTip(Clone)"));
		// Opening the screen consumes the static guide flag.
		Assert.False(StaticInfo.isGuideUpgrade);
		g.Player.Tap("Strengthen_Update2");
		Engine.Frame();
		Assert.Null(Find("levelGuideTip(Clone)"));
		Assert.Equal(1, StaticInfo.Profile.StrengthenLevels[0, 1]);
		PlayerProfile saved = Saved();
		Assert.False(saved.isGuideUpgrade);
		Assert.Equal(0, saved.Coins);
		Assert.Equal("返回", Find("levelGuideExit(Clone)").transform.FindChild("GuideClickTip").GetChild(0).GetComponent<SpriteText>().Text);
		g.Player.Tap("Strengthen_Return");
		Engine.Frame();
		Assert.NotNull(Find("SelectMapPrefabs"));
		Assert.Null(Find("levelGuideExit(Clone)"));
	}

	[Fact]
	public void UpgradeScreenNavigationReturnAndExitPrompt()
	{
		var g = Open(Strengthen);
		foreach (var hop in new[] { Tuple.Create("Strengthen_Shop", "ShopPrefabs"), Tuple.Create("Strengthen_RMB", "RMBPrefabs"),
			Tuple.Create("Strengthen_SelectPlayer", "SelectPlayerPrefabs"), Tuple.Create("Strengthen_Return", "CarGaragePrefabs") })
		{
			// Return follows lastScene, so it is set before each hop; each tap leaves the screen,
			// so it is reopened.
			UISkip.lastScene = "CarGarage";
			Reopen(Strengthen);
			g.Player.Tap(hop.Item1);
			Engine.Frame();
			Assert.NotNull(Find(hop.Item2));
			Assert.Null(Find("StrengthenPrefabs"));
		}
		UISkip.lastScene = "SelectLevel";
		Reopen(Strengthen);
		g.Player.Execute("android");
		g.Player.Execute("key Escape");
		Engine.Frame();
		Assert.NotNull(Find("SelectMapPrefabs"));

		Reopen(Strengthen);
		g.Player.Tap("Strengthen_Exit");
		g.Player.Tap("ExitNo");
		Engine.Frame();
		Assert.Null(Find("exitGame(Clone)"));
		// Held before exiting: Unity's == reads a destroyed object as null, and Assert.Null would
		// not.
		GameObject sound = Find("AudioControlUI");
		g.Player.Tap("Strengthen_Exit");
		g.Player.Tap("ExitYes");
		Assert.Contains("scene Cover", g.Output.Skip(g.Output.Count - 30));
		Assert.True(sound == null);
	}

	// --- Item shop ---

	static void ShopTap(TestGame g, int row)
	{
		// Rows are tapped through their list item because every row has children with the same
		// names.
		Rows("Shop_List")[row].GetComponent<UIListItem>().Tap();
		Engine.Frame();
	}

	[Fact]
	public void ShopListsSixRowsAndABuyPaysGrantsGreysAndSaves()
	{
		// A new player owns double jump, so it is cleared to make row 0 buyable.
		var g = Open(Shop, p => { p.Coins = 5000; p.isOpenDoubleJump = false; });
		Transform[] rows = Rows("Shop_List");
		Assert.Equal(new[] { "4000", "3500", "500", "3000", "50000", "97000" }, rows.Select(r => Text(r.gameObject, "BuyMoneyFont")));
		Assert.Equal(new[] { 4, 3, 1, 2, 5, 5 }, rows.Select(r => r.Cast<Transform>().Count(t => t.name == "star(Clone)")));
		Assert.Equal("解锁新人物Emily", Text(rows[5].gameObject, "BuyTipFont"));
		Assert.Equal(new[] { false, false, false, false, false, false }, rows.Select(r => Grey(r.FindChild("Shop_Buy").gameObject)));
		Assert.Equal("5000", Text(Find("ShopPrefabs"), "MoneyFont"));

		ShopTap(g, 1);
		Assert.Equal("飞行冷却减5秒", Text(Find("Shop_JFDFrame"), "BuyTipFont"));
		g.Player.Tap("Shop_JFDFrame");
		Assert.Null(Find("buyingTip(Clone)"));
		Assert.True(StaticInfo.Profile.isFlyTimeSubCD);
		Assert.True(Grey(rows[1].FindChild("Shop_Buy").gameObject));
		// 5000 − 3500 = 1500.
		Assert.Equal("1500", Text(Find("ShopPrefabs"), "MoneyFont"));
		PlayerProfile saved = Saved();
		Assert.Equal(1500, saved.Coins);
		Assert.True(saved.isFlyTimeSubCD);

		UISkip.lastScene = "CarGarage";
		g.Player.Tap("Shop_Return");
		Assert.NotNull(Find("CarGaragePrefabs"));
		UISkip.lastScene = "SelectLevel";
		Reopen(Shop);
		g.Player.Tap("Shop_Return");
		Assert.NotNull(Find("SelectLevelPrefabs"));
	}

	[Fact]
	public void EachShopRowGrantsItsGoods()
	{
		// The six prices total 158000, leaving 42000.
		var g = Open(Shop, p => { p.Coins = 200000; p.isOpenDoubleJump = false; });
		PlayerProfile p0 = StaticInfo.Profile;
		int[] before = { p0.GreenStone, p0.RedStone, p0.BlueStone, p0.BlackStone, p0.PurpleStone, p0.YellowStone };
		for (int row = 0; row < 6; row++)
		{
			ShopTap(g, row);
			g.Player.Tap("Shop_JFDFrame");
		}
		Assert.True(p0.isOpenDoubleJump && p0.isFlyTimeSubCD);
		Assert.False(p0.HasBossCar || p0.HasLadyCar);
		int[] after = { p0.GreenStone, p0.RedStone, p0.BlueStone, p0.BlackStone, p0.PurpleStone, p0.YellowStone };
		// Every gem once (row 3) and one random gem (row 2).
		Assert.Equal(7, after.Sum() - before.Sum());
		// Every gem rises by 1 or 2.
		Assert.All(after.Zip(before, (a, b) => a - b), d => Assert.InRange(d, 1, 2));
		Assert.Equal(200000 - 4000 - 3500 - 500 - 3000 - 50000 - 97000, Saved().Coins);
		// Rows 2 and 3 sell gems and stay buyable; the others grey once bought.
		Assert.Equal(new[] { true, true, false, false, true, true }, Rows("Shop_List").Select(r => Grey(r.FindChild("Shop_Buy").gameObject)));
	}

	[Fact]
	public void APoorPurchaseOpensTheMoneyTipAndAnOwnedRowIsNotSoldAgain()
	{
		var g = Open(Shop, p => p.Coins = 3000);
		// Double jump is owned (a new player has it for the tutorial).
		ShopTap(g, 0);
		Assert.Null(Find("buyingTip(Clone)"));
		ShopTap(g, 4);
		g.Player.Tap("Shop_JFDFrame");
		Assert.Equal(3000, StaticInfo.Profile.Coins);
		Assert.True(StaticInfo.Profile.HasBossCar);
		Assert.Equal("金币不足是否进入商城购买？", Text(Find("Select_BuyTip"), "Select_BuyLanguage"));
		g.Player.Tap("Select_No");
		Engine.Frame();
		Assert.Null(Find("notMoneyTip(Clone)"));

		ShopTap(g, 3);
		g.Player.Tap("Shop_JFDFrame");
		// Row 3 costs 3000 and adds one of each of the six gems; the second try, with 0 coins
		// left, opens the money tip.
		Assert.Equal(0, StaticInfo.Profile.Coins);
		ShopTap(g, 3);
		g.Player.Tap("Shop_JFDFrame");
		Assert.Equal(0, StaticInfo.Profile.Coins);
		Assert.Equal(6, Stones(StaticInfo.Profile));
		g.Player.Tap("Select_Yes");
		Assert.NotNull(Find("RMBPrefabs"));
		Assert.Null(Find("ShopPrefabs"));
	}

	[Fact]
	public void BuyJumpGuideLeadsFromTheRechargeShopToTheShopRowAndItsFingerGoesOnce()
	{
		var g = Open(RMB, p => { p.isOpenDoubleJump = false; StaticInfo.isGuideBuyJump = true; });
		// While this guide runs, the shop button's collider depth is -5 and the row's buy button
		// sits at z 13.
		Assert.Equal(-5f, Find("RMB_Shop").GetComponent<BoxCollider>().size.z);
		Assert.NotNull(Find("finger(Clone)"));
		g.Player.Tap("RMB_Shop");
		Assert.NotNull(Rows("Shop_List")[0].FindChild("finger(Clone)"));
		Assert.Equal(new Vector3(200, 100, 0), Find("finger(Clone)").GetComponent<BoxCollider>().size);
		Assert.Equal(13f, Rows("Shop_List")[0].FindChild("Shop_Buy").position.z);
		Assert.False(StaticInfo.isGuideBuyJump);
		ShopTap(g, 0);
		Engine.Frame();
		Assert.Null(Find("finger(Clone)"));
		Assert.NotNull(Find("buyingTip(Clone)"));
		// The guide flag was consumed, so reopening shows no finger.
		Reopen(Shop);
		Assert.Null(Find("finger(Clone)"));
	}

	// --- Recharge shop ---

	static string[] Prices() { return Rows("RMB_List").Select(r => Text(r.gameObject, "Money")).ToArray(); }

	[Fact]
	public void RechargeShopListsPacksAndAnUnpaidPurchaseCreditsNothingWhileAPaidOneCredits()
	{
		var g = Open(RMB, p => p.Coins = 10);
		// The billing agent lives for the whole process; an earlier test may have left it waiting.
		PurchaseAgent.ClearPurchase();
		Assert.Equal(new[] { 0, 1, 2, 3 }.Select(n => "RMB_Frame" + n + "(Clone)"), Rows("RMB_List").Select(r => r.name));
		Assert.Equal(new[] { "$1500", "$5000", "$9999", "$99998" }, Prices());
		Assert.Equal("10", Text(Find("RMBPrefabs"), "MoneyFont"));

		g.Player.Tap("RMB_Frame1(Clone)");
		Assert.Equal("金币+100000", Text(Find("buyTipFrame(Clone)").transform.GetChild(0).gameObject, "BuyTipLanguage"));
		g.Player.Tap("BuyYes");
		Engine.Frames(3);
		// With no "success" answer the purchase reports FAIL and credits nothing.
		Assert.Equal(PurchaseAgent.PurchaseResult.FAIL, PurchaseAgent.CheckPurchase("com.example.game.iap02"));
		Assert.Equal(10, StaticInfo.Profile.Coins);
		Assert.Null(Find("buyTipFrame(Clone)"));
		Assert.Null(Find("buySucceedFrame(Clone)"));

		// Only a test's own answer pays.
		g.Player.Tap("RMB_Buy");
		Android.Billing.UnityMiddle.NextAnswer = "success";
		g.Player.Tap("BuyYes");
		// One purchase consumes the answer and it returns to "fail", so the next purchase is
		// unpaid again.
		Assert.Equal("fail", Android.Billing.UnityMiddle.NextAnswer);
		Engine.Frames(3);
		Assert.Equal(PurchaseAgent.PurchaseResult.SUCCESS, PurchaseAgent.CheckPurchase("com.example.game.iap03"));
		Assert.Equal(70, StaticInfo.Profile.RocketEjectorCount);
		Assert.Equal("火箭喷射器", Text(Find("BuySucceedFrame"), "BuySucceedFont"));
		// The rockets are credited; the coin total is unchanged.
		Assert.Equal("10", Text(Find("RMBPrefabs"), "MoneyFont"));
		Assert.Equal(70, Saved().RocketEjectorCount);
		g.Player.Tap("BuySucceedFrame");
		Engine.Frame();
		Assert.Null(Find("buySucceedFrame(Clone)"));
	}

	[Fact]
	public void PackOrderFollowsTypeOrderAndBoughtCharacterPacksAreGreyedAndNotSoldAgain()
	{
		// Static; typeOrder 2 moves pack 3 to the front and is reset to 0 once the list is built.
		RMBInit.typeOrder = 2;
		var g = Open(RMB, p => p.HasLadyCar = false);
		Assert.Equal(new[] { 3, 0, 1, 2 }.Select(n => "RMB_Frame" + n + "(Clone)"), Rows("RMB_List").Select(r => r.name));
		Assert.Equal(new[] { "$99998", "$1500", "$5000", "$9999" }, Prices());
		Assert.Equal(new[] { true, false, false, false }, Rows("RMB_List").Select(r => Grey(r.FindChild("RMB_Buy").gameObject)));
		Assert.Equal(0, RMBInit.typeOrder);
		g.Player.Tap("RMB_Frame3(Clone)");
		// A greyed pack opens no buy prompt.
		Assert.Null(Find("buyTipFrame(Clone)"));

		// Honor bought: credited, and its slot (2 in the default order) greyed at once.
		PurchaseAgent.ClearPurchase();
		Reopen(RMB);
		g.Player.Tap("RMB_Frame2(Clone)");
		Android.Billing.UnityMiddle.NextAnswer = "success";
		g.Player.Tap("BuyYes");
		Engine.Frames(3);
		Assert.False(StaticInfo.Profile.HasBossCar);
		Assert.Equal(15000, StaticInfo.Profile.Coins);
		Assert.Equal(new[] { false, false, true, true }, Rows("RMB_List").Select(r => Grey(r.FindChild("RMB_Buy").gameObject)));
		Assert.Equal(15000, Saved().Coins);
	}

	[Fact]
	public void EnglishAndLogoBuildsHidePricesAndTheShopLeadsOnByLastScene()
	{
		var g = Open(RMB, p => StaticInfo.isEnglishEdition = true);
		try
		{
			Assert.Equal(new[] { 0, 1, 2, 3 }.Select(n => "RMB_Frame" + n + "EN(Clone)"), Rows("RMB_List").Select(r => r.name));
			// Both builds show empty price text.
			Assert.Equal(new[] { "", "", "", "" }, Prices());
		}
		finally { StaticInfo.isEnglishEdition = false; }
		StaticInfo.isInLogo = true;
		try
		{
			Reopen(RMB);
			Assert.Equal(new[] { "", "", "", "" }, Prices());
		}
		finally { StaticInfo.isInLogo = false; }
		g.Player.Tap("RMB_Shop");
		Assert.NotNull(Find("ShopPrefabs"));
		UISkip.lastScene = "CarGarage";
		Reopen(RMB);
		g.Player.Tap("RMB_Return");
		Assert.NotNull(Find("CarGaragePrefabs"));
		UISkip.lastScene = "SelectLevel";
		Reopen(RMB);
		g.Player.Tap("RMB_Return");
		Assert.NotNull(Find("SelectLevelPrefabs"));
	}
}
