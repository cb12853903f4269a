/*
 * Drives the Cover scene's treasure draw through a test game, from the shake or A key through the
 * spinning reels to the chest and its reward. Open boots the game, seeds the static profile and
 * loads screen 7. The other helpers read scene objects and the profile back, so each test can
 * compare what the screen shows, what is kept in memory and what was saved. Statics such as
 * StaticInfo, RewardInit's counters and the billing agent are shared across the game's scripts,
 * and these helpers reset or read them directly. Picks and Chest run frames until a draw reaches a
 * given stage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The treasure draw (RewardInit, RewardEvent, SlotMachineAni, RewardLight,
/// JFDEffectShow) on the Cover scene's screen 7.</summary>
public class RewardTests
{
	/// <summary>
	/// The buy tip's text when a draw lacks gems, matched against the output line that the tip's
	/// label writes.
	/// </summary>
	const string GemsTip = "宝石不足     是否进入商城购买";

	/// <summary>Starts the game (the logo loads the profile and starts billing), prepares the profile
	/// and opens the draw as the results screen's guide tip 10 does: the Cover scene on screen 7.
	/// Unless told, today's count is kept (the next reset day is tomorrow).</summary>
	static TestGame Open(bool bought, int coins, int count = 0, bool guided = false, Action<PlayerProfile> prepare = null)
	{
		var g = new TestGame();
		// These static guide flags survive between tests, so each opening clears them before the
		// logo runs.
		StaticInfo.isGuideStory1 = StaticInfo.isGuideStory2 = StaticInfo.isGuideStory3 = StaticInfo.isGuideStory12 = false;
		g.Player.Start();
		// One frame lets the logo load the profile and start billing before the profile fields
		// below are overwritten.
		Engine.Frame();
		// The billing agent is static and outlives the engine's reset: a start finds it idle.
		PurchaseAgent.ClearPurchase();
		// Purchases fail unless a test sets another answer, as GuidedActivation does.
		Android.Billing.UnityMiddle.NextAnswer = "fail";
		PlayerProfile p = StaticInfo.Profile;
		p.isBuyGame = bought;
		p.Coins = coins;
		p.EveryDayRewardCount = count;
		// A reset day later than today keeps the stored count.
		p.TomorrowDay = DateTime.Now.Day + 1;
		// Six of each gem is enough for any three picks, so a draw reaches the chest unless a test
		// sets the stock itself.
		SetStock(6, 6, 6, 6, 6, 6);
		prepare?.Invoke(p);
		StaticInfo.isGuideReward = guided;
		UISkip.curScene = 7;
		Application.LoadLevel("Cover");
		// Three frames let the Cover scene's start code read the prepared profile and build the
		// draw screen.
		Engine.Frames(3);
		return g;
	}

	static RewardEvent Draw { get { return UnityEngine.Object.FindObjectOfType<RewardEvent>(); } }
	static RewardInit Init { get { return UnityEngine.Object.FindObjectOfType<RewardInit>(); } }

	static SlotMachineAni[] Reels()
	{
		// Ordered by reel id, so index 0 is reel 1 and index 2 is the last reel to stop.
		return Engine.SceneObjects().SelectMany(o => o.GetComponents<SlotMachineAni>()).OrderBy(r => r.oneselfId).ToArray();
	}

	static GameObject Find(string name) { return Engine.SceneObjects().FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

	static int Count(string prefix) { return Engine.SceneObjects().Count(o => o.name.StartsWith(prefix)); }

	static string Text(string name) { return Find(name).GetComponent<SpriteText>().Text; }

	static int[] Stock() { return Stones(StaticInfo.Profile); }

	static int[] Stones(PlayerProfile p) { return new[] { p.GreenStone, p.RedStone, p.BlueStone, p.BlackStone, p.PurpleStone, p.YellowStone }; }

	/// <summary>
	/// Takes the stones in the order green, red, blue, black, purple, yellow, which matches Stones
	/// and the colour list in Picks.
	/// </summary>
	static void SetStock(params int[] s)
	{
		PlayerProfile p = StaticInfo.Profile;
		p.GreenStone = s[0]; p.RedStone = s[1]; p.BlueStone = s[2]; p.BlackStone = s[3]; p.PurpleStone = s[4]; p.YellowStone = s[5];
		// Refreshes the counts that the draw screen holds, when it is loaded, so the shown and
		// kept counts follow the new stock.
		if (Init != null) Init.SetGemData();
	}

	static GameObject[] Detections(RewardEvent d) { return new[] { d.changeNameCollide1, d.changeNameCollide2, d.changeNameCollide3 }; }

	/// <summary>Runs until the slowing reels have chosen their gems (each renames its detection object),
	/// before they stop; returns how many gems of each colour the three ask for.</summary>
	static int[] Picks()
	{
		// Each detection object starts with another name and is renamed to "Detection_" plus its
		// gem's name once its reel has chosen.
		Assert.True(Engine.RunUntil(() => Detections(Draw).All(c => c.name.StartsWith("Detection_")), 300));
		string[] colours = { "Green", "Red", "Blue", "Gray", "Purple", "Yellow" };
		var need = new int[6];
		// For example "Detection_Reward_Blue" loses its 17-character prefix, leaving "Blue", which
		// is index 2, so need[2] goes up by one.
		foreach (GameObject c in Detections(Draw)) need[Array.IndexOf(colours, c.name.Substring("Detection_Reward_".Length))]++;
		return need;
	}

	/// <summary>
	/// Waits up to 700 frames for the chest that appears once every picked gem has reached it.
	/// </summary>
	static bool Chest() { return Engine.RunUntil(() => Find("Treasure(Clone)") != null, 700); }

	static PlayerProfile Saved()
	{
		PlayerProfile now = StaticInfo.Profile;
		// Loading replaces StaticInfo.Profile with the stored profile, so the live one is put back
		// and the test keeps working on it.
		FileOperation.LoadProfile();
		PlayerProfile saved = StaticInfo.Profile;
		StaticInfo.Profile = now;
		return saved;
	}

	[Fact]
	public void ShakeStartsAPaidDrawWhoseReelsStopInOrderAndWhoseGemsFlyToAChest()
	{
		TestGame g = Open(bought: true, coins: 1000, count: 2);
		Assert.Equal("抽奖需要200金币", Text("rewardFont"));
		Assert.NotNull(Find("GuideTip(Clone)"));
		g.Player.Execute("shake");
		Assert.Null(Find("GuideTip(Clone)"));
		// With a count of 2 the draw costs 200 coins.
		Assert.Equal(800, StaticInfo.Profile.Coins);
		Assert.Equal(3, RewardInit.curRewardCount);
		// The new count is saved as soon as the draw is paid, before the reels stop.
		Assert.Equal(3, Saved().EveryDayRewardCount);
		SlotMachineAni[] reels = Reels();
		Assert.All(reels, r => Assert.True(r.isBeginRoll));
		int[] need = Picks();
		var order = new List<int>();
		Assert.True(Engine.RunUntil(() =>
		{
			// Records each reel the first time it is seen stopped, so the list gives the order in
			// which they stopped.
			foreach (SlotMachineAni r in reels) if (!r.isBeginRoll && !order.Contains(r.oneselfId)) order.Add(r.oneselfId);
			return order.Count == 3;
		}, 700));
		Assert.Equal(new[] { 1, 2, 3 }, order);
		foreach (SlotMachineAni r in reels)
		{
			// The stopped gem matches the name its reel gave the detection object while slowing
			// down.
			Assert.Equal("Detection_" + r.moveGems[r.isSureId].name, r.detectionGem.name);
			Assert.Equal(129.5f, r.moveGems[r.isSureId].transform.position.y);
		}
		Assert.True(Chest());
		// Each of the three picked gem copies is destroyed when it reaches the chest.
		Assert.Equal(3, g.Output.Count(l => l.StartsWith("destroyed Reward_") && l.EndsWith("(Clone)")));
		// For example, picks of {1,0,2,0,0,0} leave a stock of {5,6,4,6,6,6}.
		Assert.Equal(need.Select(n => 6 - n), Stock());
		Assert.Equal(Stock(), RewardInit.gemsCount);
		Assert.Equal(Stock(), Stones(Saved()));
		Assert.Equal((6 - need[0]).ToString(), Text("Reward_GreenNum"));
	}

	[Fact]
	public void TheFirstDrawIsFreeThePriceFollowsTheCountAndStopsAtTheLast()
	{
		TestGame g = Open(bought: true, coins: 0, prepare: p => SetStock(0, 0, 0, 0, 0, 0));
		Assert.Equal("抽奖免费", Text("rewardFont"));
		g.Player.Execute("key A");
		Assert.Equal(0, StaticInfo.Profile.Coins);
		Assert.Equal(1, RewardInit.curRewardCount);

		// At count 10 a draw costs 51200 and at 11 it costs 102400. Across the asserted footers
		// the price doubles with each count, from 100 at 1 to 1600 at 5.
		g = Open(bought: true, coins: 200000, count: 10, prepare: p => SetStock(0, 0, 0, 0, 0, 0));
		var paid = new List<int>();
		for (int i = 0; i < 3; i++)
		{
			int before = StaticInfo.Profile.Coins;
			g.Player.Execute("key A");
			paid.Add(before - StaticInfo.Profile.Coins);
			// No gems: each draw ends at the gems tip, with the next price in the footer.
			Assert.True(Engine.RunUntil(() => !Reels()[2].isBeginRoll, 700));
			Engine.Frame();
			// The count stays at 11 after the second draw, and the third draw is refused because
			// 46400 coins remain.
			Assert.Equal(11, RewardInit.curRewardCount);
			Assert.Equal("抽奖需要102400金币", Text("rewardFont"));
			g.Player.Execute("tap Select_No");
		}
		Assert.Equal(new[] { 51200, 102400, 0 }, paid);
		Assert.Equal(200000 - 51200 - 102400, StaticInfo.Profile.Coins);
		Assert.Contains("text Select_BuyLanguage: 金币不足     是否进入商城购买", g.Output);
	}

	[Fact]
	public void TooFewCoinsRefuseTheDrawAndOpenTheBuyTipWhoseYesLeadsToTheRechargeShop()
	{
		TestGame g = Open(bought: true, coins: 99, count: 1);
		g.Player.Execute("key A");
		Assert.Equal(99, StaticInfo.Profile.Coins);
		Assert.Equal(1, RewardInit.curRewardCount);
		Assert.All(Reels(), r => Assert.False(r.isBeginRoll));
		Assert.Contains("text Select_BuyLanguage: 金币不足     是否进入商城购买", g.Output);
		// The reel camera is hidden while the buy tip is open.
		Assert.False(Init.LHJCamera.activeSelf);
		UISkip.lastScene = "SelectLevel";
		g.Player.Execute("tap Select_Yes");
		// Yes loads the recharge prefab and sets the return scene to the garage, replacing the
		// previous one.
		Assert.Equal("RMBPrefabs", Find("LeavePrefabs").GetComponent<LeavePrefabs>().curPrefabs.name);
		Assert.Equal("CarGarage", UISkip.lastScene);
		Assert.Null(Find("buyTip(Clone)"));
	}

	[Fact]
	public void AMatchedGemIsTakenFromStockAndAnUnmatchedOneIsNot()
	{
		// One reel's gem is missing: the gems tip opens, nothing is taken, no chest, a new draw may start.
		TestGame g = Open(bought: true, coins: 0);
		g.Player.Execute("key A");
		int[] need = Picks();
		// The first colour that was picked is the one left short.
		int missing = Array.FindIndex(need, n => n > 0);
		// For example, need {1,0,2,0,0,0} gives missing 0 and stock {0,1,3,1,1,1}: green is one
		// short and every other colour has one spare.
		int[] stock = need.Select((n, i) => i == missing ? n - 1 : n + 1).ToArray();
		// The stock is set after the picks are known and before the reels stop, so the check at
		// the stop sees it.
		SetStock(stock);
		Assert.True(Engine.RunUntil(() => Find("buyTip(Clone)") != null, 700));
		Assert.Contains("text Select_BuyLanguage: " + GemsTip, g.Output);
		// The extra frames show that nothing is taken from stock later on.
		Engine.Frames(60);
		Assert.Equal(stock, Stock());
		Assert.Equal(stock, RewardInit.gemsCount);
		Assert.Null(Find("Treasure(Clone)"));
		g.Player.Execute("tap Select_No");
		// 100 coins is the price at count 1 after the free draw.
		StaticInfo.Profile.Coins = 100;
		g.Player.Execute("key A");
		Assert.True(Reels()[0].isBeginRoll);

		// Exactly the gems asked for: all are taken, and the last of each colour still gives the chest.
		g = Open(bought: true, coins: 0, prepare: p => SetStock(0, 0, 0, 0, 0, 0));
		g.Player.Execute("key A");
		need = Picks();
		// Stocking exactly the picks, with zero of every other colour, checks that a count falling
		// to zero still counts as a match.
		SetStock(need);
		Assert.True(Chest());
		Engine.Frames(30);
		Assert.Equal(new int[6], Stock());
		Assert.Null(Find("buyTip(Clone)"));
		Assert.NotNull(Find("Treasure(Clone)"));
	}

	[Fact]
	public void TheChestShowsTheTiersStarsGrantsItsRewardAndTheOpenedChestClosesAfterItsAnimation()
	{
		TestGame g = Open(bought: true, coins: 0);
		g.Player.Execute("key A");
		Assert.True(Chest());
		// The reward may be coins, rockets or gems, so all three are summed and only one of them
		// is expected to change.
		int coins = StaticInfo.Profile.Coins, rockets = StaticInfo.Profile.RocketEjectorCount, gems = Stock().Sum();
		g.Player.Execute("tap Treasure(Clone)");
		Assert.Null(Find("Treasure(Clone)"));
		Assert.Equal(1, Count("Star"));
		Assert.NotNull(Find("Star1"));
		string tip = Find("tipPanel(Clone)").transform.FindChild("TipFont").GetComponent<SpriteText>().Text;
		// Only one kind changes, so the sum equals the amount in the tip.
		int gained = (StaticInfo.Profile.Coins - coins) + (StaticInfo.Profile.RocketEjectorCount - rockets) + (Stock().Sum() - gems);
		Assert.Contains(tip, new[] { "金币+99", "金币+299", "宝石x1", "宝石x2", "宝石x3", "火箭喷射+1" });
		Assert.EndsWith(gained.ToString(), tip);
		Assert.Equal(StaticInfo.Profile.Coins, Saved().Coins);
		Assert.Equal(StaticInfo.Profile.RocketEjectorCount, Saved().RocketEjectorCount);

		g.Player.Execute("tap TreasureOpen(Clone)");
		Assert.Null(Find("tipPanel(Clone)"));
		Assert.Equal(0, Count("Star"));
		// Closing the open chest refreshes the footer with the price for count 1.
		Assert.Equal("抽奖需要100金币", Text("rewardFont"));
		Assert.True(Init.LHJCamera.activeSelf);
		Assert.NotNull(Find("TreasureOpen(Clone)"));
		Assert.True(Find("TreasureOpen(Clone)").animation.IsPlaying("TreasureOpen"));
		// After 61 frames the open chest's animation has finished and the chest is gone.
		Engine.Frames(61);
		Assert.Null(Find("TreasureOpen(Clone)"));
	}

	[Fact]
	public void EachTierShowsItsStarsAndGrantsOneOfItsRewards()
	{
		var rewards = new Dictionary<int, string[]>
		{
			{ 1, new[] { "金币+99", "金币+299", "宝石x1", "宝石x2", "宝石x3", "火箭喷射+1" } },
			{ 2, new[] { "金币+555", "金币+888", "金币+1300", "宝石x6", "火箭喷射+1", "火箭喷射+2" } },
			{ 3, new[] { "金币+3000", "金币+5000", "宝石x12", "宝石x24", "火箭喷射+3", "火箭喷射+6" } },
			{ 4, new[] { "金币+8888", "金币+7777", "宝石x30", "火箭喷射+5", "火箭喷射+10" } },
			{ 5, new[] { "金币+20000", "宝石x60", "火箭喷射+12", "火箭喷射+20" } },
		};
		Open(bought: true, coins: 0);
		RewardInit init = Init;
		// The tier of draw index i: 0-2 one star, 3-5 two, 6-7 three, 8-9 four, 10-11 five.
		foreach (var tier in new[] { 0, 2, 3, 5, 6, 7, 8, 9, 10, 11 }.Select(i => new { index = i, stars = i < 3 ? 1 : i < 6 ? 2 : i < 8 ? 3 : i < 10 ? 4 : 5 }))
		{
			var seen = new HashSet<string>();
			// Twelve tips per tier give room for more than one reward kind to appear, which the
			// check after the loop requires.
			for (int n = 0; n < 12; n++)
			{
				PlayerProfile p = StaticInfo.Profile;
				int coins = p.Coins, rockets = p.RocketEjectorCount, gems = Stock().Sum();
				// RewardTip picks the tier from the current count, so setting the count chooses
				// the tier directly.
				RewardInit.curRewardCount = tier.index;
				init.RewardTip();
				string tip = Find("tipPanel(Clone)").transform.FindChild("TipFont").GetComponent<SpriteText>().Text;
				Assert.Contains(tip, rewards[tier.stars]);
				string kind = tip.StartsWith("金币") ? "coins" : tip.StartsWith("宝石") ? "gems" : "rockets";
				// "金币+299" splits at '+' into 299, and "宝石x3" splits at 'x' into 3.
				int amount = int.Parse(tip.Substring(tip.IndexOfAny(new[] { '+', 'x' }) + 1));
				Assert.Equal(kind == "coins" ? amount : 0, p.Coins - coins);
				Assert.Equal(kind == "gems" ? amount : 0, Stock().Sum() - gems);
				Assert.Equal(kind == "rockets" ? amount : 0, p.RocketEjectorCount - rockets);
				Assert.Equal(Stock(), RewardInit.gemsCount);
				Assert.Equal(tier.stars, Count("Star"));
				seen.Add(kind);
				// Clears the open chest and its stars before the next tip, so the star count is
				// not added to.
				init.DestroyOpenTreasure();
				Engine.Frame();
			}
			Assert.True(seen.Count > 1);
		}
		Assert.Equal(StaticInfo.Profile.Coins, Saved().Coins);
		Assert.Equal(Stock(), Stones(Saved()));
	}

	[Fact]
	public void TheCountResetsOnANewDayAndAnUnboughtGameStartsEachVisitAtTheFirstPrice()
	{
		Open(bought: true, coins: 0, count: 5);
		Assert.Equal(5, RewardInit.curRewardCount);
		Assert.Equal("抽奖需要1600金币", Text("rewardFont"));
		// The leaderboard keeps its own day: a visit there leaves today's count.
		UISkip.curScene = 8;
		Application.LoadLevel("Cover");
		Engine.Frames(3);
		UISkip.curScene = 7;
		Application.LoadLevel("Cover");
		Engine.Frames(3);
		Assert.Equal(5, RewardInit.curRewardCount);

		// A reset day equal to today triggers the reset. The PlayerPrefs copy is set as well, to
		// check that it is cleared too.
		Open(bought: true, coins: 0, count: 5, prepare: p => { p.TomorrowDay = DateTime.Now.Day; PlayerPrefs.SetInt("EverydayRewardCount", 5); });
		Assert.Equal(0, RewardInit.curRewardCount);
		Assert.Equal("抽奖免费", Text("rewardFont"));
		Assert.Equal(DateTime.Now.Day + 1, Saved().TomorrowDay);
		Assert.Equal(0, Saved().EveryDayRewardCount);
		Assert.Equal(0, PlayerPrefs.GetInt("EverydayRewardCount"));
		// The next visit the same day keeps the reset.
		Application.LoadLevel("Cover");
		Engine.Frames(3);
		Assert.Equal(0, RewardInit.curRewardCount);
		Assert.Equal("抽奖免费", Text("rewardFont"));

		// An unbought game resets the count on every visit, even when the reset day is tomorrow.
		Open(bought: false, coins: 0, count: 5);
		Assert.Equal(0, RewardInit.curRewardCount);
		Assert.Equal(0, Saved().EveryDayRewardCount);
		Assert.Equal("抽奖免费", Text("rewardFont"));

		// The last draw was on a later day of the month, so the month has turned.
		Open(bought: true, coins: 0, count: 5, prepare: p => p.TomorrowDay = DateTime.Now.Day + 2);
		Assert.Equal(0, RewardInit.curRewardCount);
		Assert.Equal(DateTime.Now.Day + 1, Saved().TomorrowDay);
	}

	/// <summary>The guided first draw up to the activation: the free draw on the guide's six of each
	/// gem, the chest, the two banners in order and the five-star tip, then the open chest buys the
	/// game through billing, which answers on the next frame.</summary>
	static TestGame GuidedActivation(string answer)
	{
		// The guided draw supplies six of each gem itself, replacing the empty stock that prepare
		// sets.
		TestGame g = Open(bought: false, coins: 0, count: 3, guided: true, prepare: p => SetStock(0, 0, 0, 0, 0, 0));
		Assert.Equal(new[] { 6, 6, 6, 6, 6, 6 }, Stock());
		g.Player.Execute("key A");
		int[] need = Picks();
		Assert.True(Chest());
		g.Player.Execute("tap Treasure(Clone)");
		Assert.NotNull(Find("TreasureOpen(Clone)"));
		Assert.True(Engine.RunUntil(() => Find("guideTipPanel(Clone)") != null, 900));
		Assert.Equal(5, Count("Star"));
		// The banners overlap: the second appears before the first is destroyed, and the guide tip
		// appears before the second goes.
		Assert.Equal(new[] { "created JFDBG1(Clone)", "created JFDBG2(Clone)", "destroyed JFDBG1(Clone)", "created guideTipPanel(Clone)", "destroyed JFDBG2(Clone)" },
			g.Output.Where(l => l.Contains("JFDBG") || l.Contains("guideTipPanel")));
		Assert.Equal(need.Select(n => 6 - n), Stock());
		PauseMenu pause = Find("GuiCamera").GetComponent<PauseMenu>();
		Assert.Same(Init.LHJCamera, pause.rewardObj);
		Android.Billing.UnityMiddle.NextAnswer = answer;
		g.Player.Execute("tap TreasureOpen(Clone)");
		// Tapping the open chest starts the purchase and marks the pause menu as being in the
		// draw, with the reel camera as its reward object.
		Assert.True(pause.isInJFD);
		// The gems are taken once.
		Assert.Equal(need.Select(n => 6 - n), Stock());
		return g;
	}

	[Fact]
	public void AnUnpaidGuidedDrawRunsTheDeclinePath()
	{
		GuidedActivation("fail");
		// The billing answer arrives on the next frame, so one more frame runs before the decline
		// path is checked.
		Engine.Frame();
		PlayerProfile p = StaticInfo.Profile;
		Assert.False(StaticInfo.isGuideReward);
		Assert.True(p.isBuyGame);
		Assert.Equal(0, p.Coins);
		Assert.Equal(1, p.curPlayerId);
		Assert.Equal(1, SelectPlayerInit.curPlayerCar);
		Assert.False(SelectLevelInit.levelLock[0, 2]);
		Assert.Equal(0, RewardInit.curRewardCount);
		Assert.True(Saved().isBuyGame);
		Assert.Equal("CoverPrefabs", Find("LeavePrefabs").GetComponent<LeavePrefabs>().curPrefabs.name);
		Assert.Null(Find("RewardEvent"));
		Assert.Equal(0, Count("Star"));
	}

	[Fact]
	public void APaidGuidedDrawActivatesTheGameAndPlaysStoryThree()
	{
		GuidedActivation("success");
		PlayerProfile p = StaticInfo.Profile;
		Assert.True(p.isBuyGame);
		Assert.False(p.isGudie3);
		Assert.Equal(10000, p.Coins);
		Assert.Equal(5, p.RocketEjectorCount);
		Assert.False(SelectLevelInit.levelLock[0, 2]);
		Assert.Equal(10000, Saved().Coins);
		Assert.False(StaticInfo.isGuideReward);
		Assert.True(StaticInfo.isGuideStory3);
		Assert.NotNull(Find("story3(Clone)"));
		Assert.False(Init.LHJCamera.activeSelf);
		Assert.Equal(0, Count("Star"));
		// The story clears its flag when it ends, and one more frame lets its object be destroyed.
		Assert.True(Engine.RunUntil(() => !StaticInfo.isGuideStory3, 900));
		Engine.Frame();
		Assert.Null(Find("story3(Clone)"));
		Assert.Equal("CoverPrefabs", Find("LeavePrefabs").GetComponent<LeavePrefabs>().curPrefabs.name);
	}

	[Fact]
	public void TheLightsBlinkFasterWhileGemsMoveTheExitPromptAndTheReturn()
	{
		TestGame g = Open(bought: false, coins: 0);
		Transform light = Find("RewardLight").transform.GetChild(0);
		// Counts the frames in which the first light's alpha changed, which gives the number of
		// blinks over that many frames.
		Func<int, int> blinks = frames =>
		{
			int changes = 0;
			float last = light.renderer.material.color.a;
			for (int i = 0; i < frames; i++)
			{
				Engine.Frame();
				if (light.renderer.material.color.a != last) changes++;
				last = light.renderer.material.color.a;
			}
			return changes;
		};
		// Idle lights change two or three times in 180 frames.
		Assert.InRange(blinks(180), 2, 3);
		g.Player.Execute("key A");
		// The exit prompt is refused while a draw is running.
		Draw.CreateExitGame();
		Assert.Null(Find("exitGame(Clone)"));
		Assert.True(Chest());
		Assert.True(Draw.isGemMove);
		// While gems fly to the chest, the lights change eight to ten times in only 60 frames.
		Assert.InRange(blinks(60), 8, 10);
		g.Player.Execute("tap Treasure(Clone)");
		g.Player.Execute("tap TreasureOpen(Clone)");
		Assert.InRange(blinks(180), 2, 3);

		Draw.CreateExitGame();
		Assert.NotNull(Find("exitGame(Clone)"));
		Assert.False(Init.LHJCamera.activeSelf);
		g.Player.Execute("tap ExitNo");
		Assert.Null(Find("exitGame(Clone)"));
		Assert.True(Init.LHJCamera.activeSelf);

		// An unbought game cannot return, by the button or the back key.
		Application.platform = RuntimePlatform.Android;
		g.Player.Execute("tap Return");
		g.Player.Execute("key Escape");
		Assert.Equal("RewardPrefabs", Find("LeavePrefabs").GetComponent<LeavePrefabs>().curPrefabs.name);
		Draw.CreateExitGame();
		g.Player.Execute("tap ExitYes");
		Engine.Frames(3);
		Assert.Contains("scene Cover", g.Output);
		Assert.Contains("destroyed AudioControlUI", g.Output);
		// Yes reloads Cover and destroys the UI audio object, and the new scene builds a fresh
		// draw screen.
		Assert.NotNull(Draw);

		g = Open(bought: true, coins: 0);
		g.Player.Execute("tap Return");
		// A bought game's Return leaves the draw for the garage and removes the draw object.
		Assert.Equal("CarGaragePrefabs", Find("LeavePrefabs").GetComponent<LeavePrefabs>().curPrefabs.name);
		Assert.Null(Find("RewardEvent"));
	}
}
