using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The race scenes, driven from the player as the level-select screen would start them.</summary>
public class RaceTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test and calls Dispose after it, so each test saves the
	/// mode and gets it back.
	/// </summary>
	readonly int modelType = CoverEvent.modelType;

	/// <summary>The endless test picks the ranking mode, as the ranking screen does; later tests get it back.</summary>
	public void Dispose() { CoverEvent.modelType = modelType; }

	/// <summary>A player who has just started the game: logo, then the cover.</summary>
	static TestGame Boot()
	{
		var g = new TestGame();
		// The story flags are static; each boot starts with them cleared.
		StaticInfo.isGuideStory1 = StaticInfo.isGuideStory2 = StaticInfo.isGuideStory12 = false;
		g.Player.Start();
		Until(() => Application.loadedLevelName == "Cover");
		// Billing state is shared across tests; "fail" means no purchase pays unless a test sets
		// "success".
		PurchaseAgent.ClearPurchase();
		Android.Billing.UnityMiddle.NextAnswer = "fail";
		return g;
	}

	/// <summary>Boots and starts the race MAP LEVEL (unlocked first), or the selection made by the caller;
	/// edit changes the level's roads once loaded, before any is laid.</summary>
	static TestGame Race(string race, Action<PlayerProfile> setup = null, Action<List<RoadModel>> edit = null)
	{
		TestGame g = Boot();
		setup?.Invoke(StaticInfo.Profile);
		// "MAP LEVEL" unlocks that entry of the static lock table; the empty string used by
		// Selected skips this.
		if (race.Contains(' ')) SelectLevelInit.levelLock[int.Parse(race.Split(' ')[0]), int.Parse(race.Split(' ')[1])] = false;
		// Cleared so the wait below sees the new level, not the one left by the previous test.
		StaticInfo.CurrentLevel = null;
		g.Player.Execute("race " + race);
		if (edit != null)
		{
			Until(() => StaticInfo.CurrentLevel != null);
			// Roads are edited before any is laid, so the builder only ever sees the edited list.
			edit(StaticInfo.CurrentLevel.Roads);
		}
		// Returns only once the first road is laid.
		Until(() => Builder() != null && Builder().RoadCount > 0);
		return g;
	}

	/// <summary>Starts a level the way the results or ranking screens select it.</summary>
	static TestGame Selected(int index, int map, int level, string scene, Action<PlayerProfile> setup = null, Action<List<RoadModel>> edit = null)
	{
		// An empty race string; the selection comes from the statics the setup sets.
		return Race("", p =>
		{
			SelectMapInit.mapTypeId = map;
			SelectLevelInit.levelId = level;
			StaticInfo.SelectedLevelIndex = index;
			StaticInfo.SelectSC = scene;
			setup?.Invoke(p);
		}, edit);
	}

	/// <summary>
	/// The default 4000 frames is about 67 s at 60 frames a second.
	/// </summary>
	static void Until(Func<bool> condition, int frames = 4000) { Assert.True(Engine.RunUntil(condition, frames)); }
	/// <summary>
	/// 60 frames a second, rounded: 0.6 s is 36 frames.
	/// </summary>
	static void Seconds(float s) { Engine.Frames((int)Math.Round(s * 60)); }
	static RoadBuilder Builder() { return UnityEngine.Object.FindObjectOfType<RoadBuilder>(); }
	static CarControl Car() { return StaticInfo.Player.GetComponent<CarControl>(); }
	static float CarX() { return StaticInfo.Player.transform.position.x; }
	static float CarY() { return StaticInfo.Player.transform.position.y; }
	static GameObject Find(string name) { return Engine.SceneObjects().FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
	/// <summary>
	/// Counts inactive objects too, unlike Find.
	/// </summary>
	static int Count(string name) { return Engine.SceneObjects().Count(o => o.name == name); }
	static T Script<T>() where T : Component { return UnityEngine.Object.FindObjectOfType<T>(); }
	static void Tap(TestGame g, string name, int times = 1) { for (int i = 0; i < times; i++) g.Player.Execute("tap " + name); }

	/// <summary>Waits for the race's first 3 s, before which the menus are refused.</summary>
	static void PastStart() { Until(() => StaticInfo.CurrentTime > 3.1f); }

	// ---- Roads ----

	[Fact]
	public void FixedLevelLaysRoadsEndToEndPlacesItemsAndRecyclesOldOnes()
	{
		Race("0 5");
		RoadBuilder rb = Builder();
		// Roads are 20 apart and six are live at once.
		Assert.Equal(new float[] { 0, 20, 40, 60, 80, 100 }, rb.RoadList.Select(r => r.transform.position.x));
		Assert.Equal(new[] { "Road_Straight01(Clone)", "Road_Straight02(Clone)", "Road_Collapse02(Clone)" }, rb.RoadList.Take(3).Select(r => r.name));
		Assert.Equal(new Vector3(0, 1, 0), StaticInfo.Player.transform.position);
		// The slope at 80 carries item 02 on p7 and coins at its offsets (p8: +3 above the slope line).
		Assert.Contains(Engine.SceneObjects(), o => o.name == "MDL_Items_02(Clone)" && o.transform.position == new Vector3(96.25f, 1 + 2 * 16.25f / 20 + 2.5f, 0));
		Assert.Contains(Engine.SceneObjects(), o => o.name == "MDL_Items_01(Clone)" && o.transform.position == new Vector3(98.75f, 1 + 2 * 18.75f / 20 + 3, 0));
		Assert.Equal(new float[] { 60 }, rb.EvaluateList.Select(e => e.PosX));
		Assert.NotNull(Find("DangerousTip(Clone)"));
		GameObject first = rb.RoadList[0];
		Until(() => CarX() > 125);
		// Unity's == reads the destroyed road as null.
		Assert.True(first == null);
		Assert.Equal(6, Builder().RoadList.Count);
		// Still six roads, the last at 180, so roads behind are dropped as new ones are laid
		// ahead.
		Assert.Equal(180f, rb.RoadList.Last().transform.position.x);
	}

	/// <summary>A fixed level of three roads.</summary>
	[Fact]
	public void ThreeRoadLevelLaysThemAllAndItsTrapCollapses()
	{
		// Keeps the first three; the trap is the third.
		Race("0 5", edit: roads => roads.RemoveRange(3, roads.Count - 3));
		Assert.Equal(3, Builder().RoadList.Count);
		RoadStatus trap = Builder().RoadList[2].GetComponent<RoadStatus>();
		Until(() => trap.IsDestroy);
	}

	[Fact]
	public void TrapRoadCollapsesAheadOfTheCarWithDustAndSoundAndFreezesWhilePaused()
	{
		TestGame g = Race("0 5");
		RoadStatus trap = Builder().RoadList[2].GetComponent<RoadStatus>();
		Assert.Equal(30f, trap.Distance);
		Until(() => trap.IsDestroy);
		// The trap at 40 with Distance 30 falls when the car reaches 40 − 30 = 10.
		Assert.InRange(CarX(), 10f, 11f);
		Animation fall = trap.AnimObj.animation;
		Assert.True(fall.IsPlaying("Road_Collapse02_Fall"));
		Assert.All(trap.pySystem, d => Assert.True(d.GetComponent<ParticleSystem>().isPlaying));
		Assert.True(StaticInfo.ScenesMusic.IsPlaying("SE_Building_Collapse"));
		float t = fall["Road_Collapse02_Fall"].time;
		StaticInfo.IsGamePause = true;
		Seconds(1);
		// Paused, the fall animation's time stays the same to three places.
		Assert.Equal(t, fall["Road_Collapse02_Fall"].time, 3);
		StaticInfo.IsGamePause = false;
		Seconds(0.5f);
		Assert.True(fall["Road_Collapse02_Fall"].time > t);
		// A jump crosses the gap, and the rating after it shows.
		Until(() => CarX() >= 45);
		Tap(g, "Btn_Jump");
		Until(() => CarX() > 61);
		Assert.Equal(100f, StaticInfo.HP);
		Assert.NotNull(Find("Evaluate1(Clone)"));
		// With effects off the next trap road falls without dust; the car drops into it, loses HP
		// and is set on the next road.
		StaticInfo.Profile.isOpenEffect = false;
		RoadStatus next = Builder().RoadList[4].GetComponent<RoadStatus>();
		Assert.Equal(100f, next.transform.position.x);
		Until(() => next.IsDestroy);
		Assert.All(next.pySystem, d => Assert.False(d.GetComponent<ParticleSystem>().isPlaying));
		Until(() => StaticInfo.HP < 100);
		// A fall costs 25 HP, 100 to 75, and the car is set on the road at 120.
		Assert.Equal(75f, StaticInfo.HP);
		Until(() => CarY() >= 1);
		Assert.Equal(120f, CarX(), 1);
	}

	[Fact]
	public void RandomLevelKeepsStraightAndSlopeLimitsAndRaisesDifficultyAfterAGoldStretch()
	{
		// Index 100 with mode 2 is the random endless race.
		Selected(100, 0, 0, "SC1", p => CoverEvent.modelType = 2);
		var seen = new List<RoadStatus>();
		Until(() =>
		{
			// HP is refilled every frame so the car lives through the long run.
			StaticInfo.HP = StaticInfo.MaxHP;
			foreach (GameObject r in Builder().RoadList)
				if (r != null && !seen.Contains(r.GetComponent<RoadStatus>())) seen.Add(r.GetComponent<RoadStatus>());
			return Builder().RoadCount >= 37;
		}, 6000);
		Assert.True(seen.Count >= 36);
		// The limits hold until the first gold stretch ends and long straights may start.
		string types = string.Concat(seen.Take(30).Select(r => r.Type == RoadStatus.RoadType.Straight ? 'S' : 'L'));
		// Over the first 30 roads, at most four straights in a row and at most two of any other
		// type in a row.
		Assert.DoesNotContain("SSSSS", types);
		Assert.DoesNotContain("LLL", types);
		Assert.Equal(1, Builder().infiniteLevel);
		// Items more than 200 behind the car are gone.
		Assert.DoesNotContain(Engine.SceneObjects(), o => o.name.StartsWith("MDL_Items") && o.transform.position.x < CarX() - 200);
		GameObject feng = Find("Tornado(Clone)");
		Assert.True(feng.transform.position.x < CarX());
	}

	/// <summary>A random level with no road that may follow the straights over the limit.</summary>
	[Fact]
	public void RandomLevelWithOnlyStraightsGoesOnPastTheStraightLimit()
	{
		// Only straight roads are left, so the builder must go on past its straight limit.
		Selected(100, 0, 0, "SC1", p => CoverEvent.modelType = 2, roads => roads.RemoveAll(r => r.RoadType != 0));
		Until(() => Builder().RoadCount >= 8);
		Assert.All(Builder().RoadList, r => Assert.Equal(RoadStatus.RoadType.Straight, r.GetComponent<RoadStatus>().Type));
	}

	[Fact]
	public void UfoLevelWarnsAtTheStartAndTheStrikeHurtsTheCarOnTheRoad()
	{
		Race("0 9");
		Assert.Equal(" 外星人入侵地球！！ 小心UFO的第三次攻击", Find("GuideClickDangerous(Clone)").transform.FindChild("GuideFrame/FrameFont").GetComponent<SpriteText>().Text);
		Until(() => CarX() > 60);
		Engine.Frame();
		Until(() => StaticInfo.HP < 100);
		// The strike lands at about 80.
		Assert.InRange(CarX(), 80f, 80.5f);
		Assert.Equal(CarControl.Player_Car.Hurt, Car().CarState);
	}

	// ---- The run's figures and the race's end ----

	[Fact]
	public void AnItemReachedAddsToTheRunsCoinsOrStones()
	{
		Race("0 4");
		Assert.Equal(0, StaticInfo.CurrentCoins);
		Until(() => CarX() > 19.5f);
		// 4 coins by 19.5; by 40, 11 coins and one green stone.
		Assert.Equal(4, StaticInfo.CurrentCoins);
		Until(() => CarX() > 40);
		Assert.Equal(11, StaticInfo.CurrentCoins);
		Assert.Equal(1, StaticInfo.CurrentGreen);
		// Picked items fly off and go; none is left lying behind the car.
		List<GameObject> running = Engine.SceneObjects().Where(o => o.name.StartsWith("MDL_Items") && o.GetComponent<ItemScores>().Running).ToList();
		Assert.NotEmpty(running);
		// 36 frames: picked items have flown off and been destroyed.
		Seconds(0.6f);
		Assert.All(running, o => Assert.True(o == null));
		Assert.DoesNotContain(Engine.SceneObjects(), o => o.name.StartsWith("MDL_Items") && o.transform.position.x < CarX() - 1.5f && !o.GetComponent<ItemScores>().Running);
	}

	[Fact]
	public void FinishingAStoryLevelOpensTheResultsWithTheRunsFigures()
	{
		TestGame g = Race("0 4");
		Until(() => Find("EndBuilding(Clone)") != null);
		// The finish of this level is at 220.
		Assert.Equal(220f, Find("EndBuilding(Clone)").transform.position.x);
		Until(() => Find("WinTip(Clone)") != null);
		Assert.True(StaticInfo.isArrive);
		Assert.True(StaticInfo.IsGamePause);
		Assert.InRange(StaticInfo.CurrentDistance, 220f, 221f);
		Assert.InRange(StaticInfo.CurrentTime, 18f, 20f);
		Assert.True(StaticInfo.CurrentCoins > 30);
		Assert.Equal(1, StaticInfo.CurrentGreen);
		Assert.Equal(3, StaticInfo.GetCurrentStar());
		// The results wait 1.5 s in SC1, then Loading follows within a second, and EndCount within
		// 10 frames.
		Seconds(1.5f);
		Assert.Equal("SC1", Application.loadedLevelName);
		Until(() => Application.loadedLevelName == "Loading", 60);
		Assert.Equal(1, LoadingInit.loadType);
		Assert.Null(StaticInfo.ScenesMusic);
		Until(() => Application.loadedLevelName == "EndCount", 10);
		Assert.True(StaticInfo.CurrentDistance > 220);
	}

	[Fact]
	public void AHurtCancelsOnePendingRating()
	{
		Race("1 14");
		List<EvaluateModel> ratings = Builder().EvaluateList;
		Assert.Equal(new float[] { 60, 100 }, ratings.Select(e => e.PosX));
		Car().HurtCar();
		// A hurt cancels only the first pending rating; the second stays live.
		Assert.Equal(new[] { true, false }, ratings.Select(e => e.HasTriggered));
		Assert.Equal(75f, StaticInfo.HP);
		// The level's trap event was laid 30 ahead of the car.
		Assert.Equal(30f, Find("Surfboard01(Clone)").transform.position.x);
	}

	[Fact]
	public void ReviveNoEndsTheRaceAsALoss()
	{
		TestGame g = Race("0 4");
		Seconds(1);
		// 25 HP is one hit, so the hit kills.
		StaticInfo.HP = 25;
		Car().StartCoroutine(Car().thunderHitCar());
		Engine.Frame();
		Assert.Equal(CarControl.Player_Car.Death, Car().CarState);
		Assert.NotNull(Find("Revive(Clone)"));
		Assert.True(StaticInfo.IsGamePause);
		Tap(g, "ReviveNo");
		Assert.Null(Find("Revive(Clone)"));
		Assert.Null(Find("PlayerHp"));
		Assert.NotNull(Find("EvaluateFrame(Clone)"));
		Until(() => Application.loadedLevelName == "Loading", 200);
		Assert.Equal(1, LoadingInit.loadType);
		Until(() => Application.loadedLevelName == "EndCount", 10);
		Assert.False(StaticInfo.isArrive);
		// A loss gives 0 stars and isArrive stays false.
		Assert.Equal(0, StaticInfo.GetCurrentStar());
	}

	[Fact]
	public void ReviveYesBuysThroughBillingAndUnpaidLoses()
	{
		TestGame g = Race("0 4");
		StaticInfo.HP = 25;
		Car().StartCoroutine(Car().thunderHitCar());
		Engine.Frame();
		Tap(g, "ReviveYes");
		Engine.Frames(2);
		Assert.Equal(2, Script<GameUIData>().sureRevive);
		Assert.NotNull(Find("EvaluateFrame(Clone)"));
		// An unpaid revive ends the race as a loss.
		Until(() => Application.loadedLevelName == "EndCount", 300);

		// Only a test's own answer makes billing report a payment: the car is revived and drives on.
		g = Race("0 4");
		StaticInfo.HP = 25;
		Car().StartCoroutine(Car().thunderHitCar());
		Engine.Frame();
		// Set just before the tap so that only this purchase pays.
		Android.Billing.UnityMiddle.NextAnswer = "success";
		Tap(g, "ReviveYes");
		Engine.Frames(2);
		Assert.Equal(100f, StaticInfo.HP);
		Assert.Equal(CarControl.Player_Car.Walk, Car().CarState);
		Assert.False(StaticInfo.IsGamePause);
		float x = CarX();
		Seconds(1);
		// A revived car moves more than 5 in one second.
		Assert.True(CarX() > x + 5);
	}

	// ---- Controls ----

	[Fact]
	public void TapJumpsAndAJumpIsRefusedWhileFlying()
	{
		// The guide is turned off so the fly button is accepted, and there is one fly to spend.
		TestGame g = Race("0 4", p => { p.isGudie1 = false; p.FlyEjectorCount = 1; });
		g.Player.Execute("android");
		Seconds(1);
		g.Player.Execute("touch 400 240");
		Engine.Frames(5);
		// A screen tap lifts the car above 1.5 within 5 frames.
		Assert.True(CarY() > 1.5f);
		Until(() => Car().IsOnGround);
		Tap(g, "Btn_CarFly");
		Assert.Equal(CarControl.Player_Car.Fly, Car().CarState);
		Assert.Equal(0, StaticInfo.Profile.FlyEjectorCount);
		Until(() => CarY() > 6.9f);
		g.Player.Execute("touch 400 240");
		Assert.Equal(CarControl.Player_Car.Fly, Car().CarState);
		// Had that tap jumped, the double jump would be spent; after the flight one jump is left.
		Until(() => Car().CarState == CarControl.Player_Car.Walk);
		Engine.Frames(2);
		float y = CarY();
		g.Player.Execute("touch 400 240");
		Engine.Frames(3);
		// After landing from the flight, a jump is still available.
		Assert.True(CarY() > y);
	}

	[Fact]
	public void SwipeRightSpendsANitroCellThatRefills()
	{
		TestGame g = Race("0 4");
		g.Player.Execute("android");
		UIBar bar = Script<UIBar>();
		g.Player.Execute("swipe 100 240 300 240");
		Assert.Equal(CarControl.Player_Car.Walk, Car().CarState);
		Until(() => bar.UIBar_Value1.Value >= 1f, 400);
		// Race time of about 5 s when the first cell is full.
		Assert.InRange(StaticInfo.CurrentTime, 4.9f, 5.2f);
		Seconds(2);
		float cells = bar.UIBar_Value1.Value + bar.UIBar_Value2.Value;
		g.Player.Execute("swipe 100 240 300 240");
		Assert.Equal(CarControl.Player_Car.Speed, Car().CarState);
		// A boost spends one cell, less the small refill during the frame: between cells − 1 and
		// cells − 0.95.
		Assert.InRange(bar.UIBar_Value1.Value + bar.UIBar_Value2.Value, cells - 1, cells - 0.95f);
		Assert.False(bar.N2oAdd);
		Until(() => Car().CarState == CarControl.Player_Car.Walk, 120);
		Engine.Frames(2);
		Assert.True(bar.N2oAdd);
		Seconds(5);
		Assert.True(bar.UIBar_Value1.Value >= 1f);
		// A swipe left does nothing.
		g.Player.Execute("swipe 300 240 100 240");
		Assert.Equal(CarControl.Player_Car.Walk, Car().CarState);
	}

	[Fact]
	public void FiveTapsFreeASlowedCar()
	{
		TestGame g = Race("0 4");
		Seconds(1);
		Car().StartCoroutine(Car().thunderHitCar());
		Engine.Frames(30);
		Assert.Equal(CarControl.Player_Car.Slow, Car().CarState);
		float x = CarX();
		Engine.Frames(60);
		// A slowed car covers about 3 per second.
		Assert.InRange(CarX() - x, 2.9f, 3.1f);
		Tap(g, "Btn_Jump", 4);
		Assert.Equal(CarControl.Player_Car.Slow, Car().CarState);
		Tap(g, "Btn_Jump");
		Assert.Equal(CarControl.Player_Car.Walk, Car().CarState);
		// The fifth tap frees the car and resets the tap count to 0.
		Assert.Equal(0, Script<GamingEvent>().clickdown);
	}

	[Fact]
	public void FlyAndRocketSpendTheirCountsAndWaitForTheGuidesAndCoolDown()
	{
		TestGame g = Race("0 4", p => { p.FlyEjectorCount = 2; p.RocketEjectorCount = 1; });
		Tap(g, "Btn_CarRocket");
		Tap(g, "Btn_CarFly");
		// While the first guide is on, rocket and fly are refused and nothing is spent.
		Assert.Equal(CarControl.Player_Car.Walk, Car().CarState);
		Assert.Equal(1, StaticInfo.Profile.RocketEjectorCount);
		StaticInfo.Profile.isGudie1 = false;
		Tap(g, "Btn_CarRocket");
		Assert.Equal(CarControl.Player_Car.Fly, Car().CarState);
		Assert.Equal(0, StaticInfo.Profile.RocketEjectorCount);
		Assert.Equal("0", Find("RocketText").GetComponent<SpriteText>().Text);
		// With no rockets left, this tap does nothing.
		Tap(g, "Btn_CarRocket");
		Until(() => Car().CarState == CarControl.Player_Car.Walk);
		Tap(g, "Btn_CarFly");
		Assert.Equal(CarControl.Player_Car.Fly, Car().CarState);
		Assert.True(Car().FlyBtnCD);
		Until(() => Car().CarState == CarControl.Player_Car.Walk);
		Tap(g, "Btn_CarFly");
		// Inside the cool-down, fly is refused and the count stays at 1.
		Assert.Equal(1, StaticInfo.Profile.FlyEjectorCount);
		Assert.Equal(CarControl.Player_Car.Walk, Car().CarState);
	}

	[Fact]
	public void PauseMenuWaitsThreeSecondsAndLeadsOnThroughLoading()
	{
		TestGame g = Race("0 4");
		// Without a bought game there is no pause button, and calling it directly does not pause.
		Assert.False(Find("Btn_Pause") != null);
		g.Player.Execute("call GamingEvent.EZStop");
		Assert.Equal(1f, Time.timeScale);

		g = Race("0 4", p => p.isBuyGame = true);
		// During the first 3 s a pause is refused.
		Tap(g, "Btn_Pause");
		Assert.Equal(1f, Time.timeScale);
		Assert.NotNull(Find("GamingPanel"));
		PastStart();
		Tap(g, "Btn_Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.Null(Find("GamingPanel"));
		float t = StaticInfo.CurrentTime;
		Seconds(1);
		// Race time stands still while timeScale is 0.
		Assert.Equal(t, StaticInfo.CurrentTime);
		Tap(g, "Btn_Return");
		Assert.Equal(1f, Time.timeScale);
		Assert.NotNull(Find("GamingPanel"));
		Tap(g, "Btn_Pause");
		Tap(g, "Btn_Reload");
		Assert.Equal("SC1", Application.loadedLevelName);
		// Reload stays in SC1, clears the roads, then lays them again.
		Assert.Equal(0, Builder().RoadCount);
		Until(() => Builder().RoadCount > 0);
		PastStart();
		Tap(g, "Btn_Pause");
		Tap(g, "Btn_Restart");
		Assert.Equal(1f, Time.timeScale);
		Assert.NotNull(Find("LoadingPrefabs"));
		Assert.Null(Find("UIParent"));
		RoadBuilder old = Builder();
		// Restart replaces the builder: the old one is destroyed before a new one lays roads.
		Until(() => old == null && Builder() != null && Builder().RoadCount > 0, 10);
		PastStart();
		Tap(g, "Btn_Pause");
		Tap(g, "Btn_SelectLevel");
		Assert.True(StaticInfo.IsGamePause);
		Until(() => Application.loadedLevelName == "Cover", 10);
		// Select Level returns to Cover with curScene 1.
		Assert.Equal(1, UISkip.curScene);
	}

	[Fact]
	public void InRaceShopSellsARocketOnlyWhenBillingReportsItPaid()
	{
		TestGame g = Race("0 4", p => p.isBuyGame = true);
		PastStart();
		g.Player.Execute("call GamingEvent.EZGameShop");
		Assert.Equal(1f, Time.timeScale);
		// The guides are turned off so the shop sells.
		StaticInfo.Profile.isGudie1 = StaticInfo.Profile.isGudie3 = false;
		Tap(g, "Btn_Shop");
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(Find("ShopPanel"));
		Tap(g, "Btn_BuyRocket");
		// Unpaid: no rocket.
		Engine.Frames(3);
		Assert.Equal(0, StaticInfo.Profile.RocketEjectorCount);
		Android.Billing.UnityMiddle.NextAnswer = "success";
		Tap(g, "Btn_BuyRocket");
		Engine.Frames(3);
		Assert.Equal(1, StaticInfo.Profile.RocketEjectorCount);
		Assert.Equal("1", Script<GamingEvent>().rocketText.Text);
		Tap(g, "Btn_ShopReturn");
		Assert.Equal(1f, Time.timeScale);
		Assert.NotNull(Find("GamingPanel"));
	}

	/// <summary>The in-race magnet is refused for the tutorial car, then opens and saved, and widens
	/// the pickup reach.</summary>
	[Fact]
	public void InRaceMagnetIsRefusedForTheTutorialCarThenWidensThePickupReach()
	{
		TestGame g = Race("0 4", p => p.isBuyGame = true);
		PastStart();
		StaticInfo.Profile.isGudie1 = StaticInfo.Profile.isGudie3 = false;
		Tap(g, "Btn_Shop");
		Tap(g, "Btn_BuyMagnet");
		Assert.False(StaticInfo.Profile.isOpenMagnet);
		// Static; car 1 is used because the magnet is refused for car 0.
		SelectPlayerInit.curPlayerCar = 1;
		Tap(g, "Btn_BuyMagnet");
		// Reloading the profile proves the magnet was saved.
		FileOperation.LoadProfile();
		Assert.True(StaticInfo.Profile.isOpenMagnet);
		Tap(g, "Btn_ShopReturn");
		ItemScores item = Engine.SceneObjects().Select(o => o.GetComponent<ItemScores>()).First(i => i != null && i.transform.position.x > CarX() + 6);
		Until(() => item.Running);
		// The magnet starts pulling the item while it is still more than 4 ahead.
		Assert.True(item.transform.position.x - CarX() > 4);
	}

	[Fact]
	public void TheBackKeyOpensTheExitPrompt()
	{
		TestGame g = Race("0 4", p => p.isBuyGame = true);
		g.Player.Execute("android");
		g.Player.Execute("key Escape");
		// During the first 3 s Escape is ignored.
		Assert.Null(Find("ExitGame(Clone)"));
		PastStart();
		g.Player.Execute("key Escape");
		Assert.NotNull(Find("ExitGame(Clone)"));
		Assert.Equal(0f, Time.timeScale);
		Tap(g, "ExitNo");
		Assert.Null(Find("ExitGame(Clone)"));
		Assert.Equal(1f, Time.timeScale);
		g.Player.Execute("key Escape");
		Tap(g, "ExitYes");
		Until(() => Application.loadedLevelName == "Cover", 10);
		// Exiting returns to Cover with curScene 4.
		Assert.Equal(4, UISkip.curScene);
	}

	// ---- Tutorial prompts ----

	/// <summary>Map 0's first level is tutorial 97 with story 1, then its prompts; any other level but
	/// the second (98, below) gives car 0 way to the profile's car.</summary>
	[Fact]
	public void TheFirstLevelIsTheTutorialWithItsStoryThenItsPrompts()
	{
		TestGame g = Race("0 0");
		// Analytics events are static; cleared so only events from here on count.
		TalkingDataGA.Events.Clear();
		Assert.Contains("text font: 点击屏幕进行跳跃，滑动手指向前加速", g.Output);
		Assert.Equal(new object[] { "SC1", 97, 0 }, new object[] { Application.loadedLevelName, StaticInfo.SelectedLevelIndex, SelectPlayerInit.curPlayerCar });
		Assert.True(StaticInfo.IsGamePause);
		Tap(g, "StoryButton", 3);
		Engine.Frame();
		Assert.Null(Find("Story1(Clone)"));
		Assert.False(StaticInfo.IsGamePause);
		Until(() => Find("GuideClickJump(Clone)") != null);
		Assert.InRange(CarX(), 65f, 66f);
		// The prompt halves the time scale until it is tapped.
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal("点击屏幕 = 跳跃", Find("FrameFont").GetComponent<SpriteText>().Text);
		Engine.Frame();
		Assert.Contains(TalkingDataGA.Events, e => e.StartsWith("TDGAMission.OnBegin") && e.Contains("新手教程跳跃1"));
		float y = CarY();
		Tap(g, "GuideFrame");
		Assert.Null(Find("GuideClickJump(Clone)"));
		Assert.Equal(1f, Time.timeScale);
		Engine.Frames(3);
		Assert.True(CarY() > y);
		Assert.DoesNotContain(TalkingDataGA.Events, e => e.StartsWith("TDGAMission.OnFailed"));

		StaticInfo.Profile.curPlayerId = 2;
		SelectLevelInit.LoadLevel(1, 3);
		// Level 1 3 is index 19 in SC2 and uses the profile's car 2.
		Assert.Equal(new object[] { 19, "SC2", 2 }, new object[] { StaticInfo.SelectedLevelIndex, StaticInfo.SelectSC, SelectPlayerInit.curPlayerCar });
	}

	/// <summary>A tutorial step not acted on within its time is logged as failed, once.</summary>
	[Fact]
	public void ATutorialPromptLeftAloneLogsItsStepFailedOnce()
	{
		TestGame g = Race("0 0");
		Tap(g, "StoryButton", 3);
		Until(() => Find("GuideClickJump(Clone)") != null);
		TalkingDataGA.Events.Clear();
		// Five seconds of play at half speed.
		Seconds(10.1f);
		// 10.1 s at half speed is about 5 s of play.
		Assert.Single(TalkingDataGA.Events, e => e == "TDGAMission.OnFailed: 新手教程跳跃1 没有操作");
	}

	[Fact]
	public void LevelStartWarningFillsTheNitroBarAndShowsTheFinger()
	{
		Race("0 3");
		GameObject frame = Find("GuideClickDangerous(Clone)");
		Assert.Equal("每次氮气加速消耗一格氮气", frame.transform.FindChild("GuideFrame/FrameFont").GetComponent<SpriteText>().Text);
		Assert.Equal(frame.transform, Find("GuideNitrogenFinger(Clone)").transform.parent);
		Assert.True(Script<UIBar>().UIBar_Value5.Value >= 1f);
		Seconds(3.1f);
		Assert.Null(Find("GuideClickDangerous(Clone)"));
		Assert.Null(Find("GuideNitrogenFinger(Clone)"));
	}

	[Fact]
	public void MagnetOfferAfterTwentySecondsPausesUntilAnswered()
	{
		TestGame g = Race("0 2", p => p.isGudie1 = false);
		Until(() => Find("GuideMagnetTip(Clone)") != null);
		// The offer comes at 20 s.
		Assert.InRange(StaticInfo.CurrentTime, 20f, 20.1f);
		Assert.True(StaticInfo.IsGamePause);
		Tap(g, "GuideBtnYes");
		Assert.False(StaticInfo.IsGamePause);
		FileOperation.LoadProfile();
		Assert.True(StaticInfo.Profile.isOpenMagnet);
		Assert.Null(Find("GuideMagnetTip(Clone)"));
	}

	[Fact]
	public void ShopPromptChainGrantsARocketAndFlyPromptGrantsAFly()
	{
		TestGame g = Race("0 4");
		GuideGame guide = Script<GuideGame>();
		Seconds(1);
		guide.CreateClickShop();
		Tap(g, "Btn_Shop");
		Assert.True(StaticInfo.IsGamePause);
		Assert.NotNull(Find("ShopPanel"));
		Tap(g, "BuyButton");
		Assert.Equal(1, StaticInfo.Profile.RocketEjectorCount);
		Tap(g, "ShopReturn");
		Assert.NotNull(Find("GamingPanel"));
		Assert.False(StaticInfo.IsGamePause);
		float x = CarX();
		Seconds(1);
		Assert.True(CarX() > x + 10);

		guide.CreateClickFly();
		Assert.Equal(1, StaticInfo.Profile.FlyEjectorCount);
		Tap(g, "Btn_fly");
		Assert.Equal(CarControl.Player_Car.Fly, Car().CarState);
		Assert.Equal(0, StaticInfo.Profile.FlyEjectorCount);
		Assert.Null(Find("GuideClickFly(Clone)"));

		// A warning takes the prompts' slot as the others do.
		guide.CreateClickFly();
		// The warning replaces the fly prompt on the next frame.
		guide.CreateClickDangerous("");
		Engine.Frame();
		Assert.Null(Find("GuideClickFly(Clone)"));
	}

	/// <summary>Level 98's rocket prompt pauses until tapped; the later prompts then run on to the
	/// lightning, the finish and the results.</summary>
	[Fact]
	public void RocketPromptOfLevelOnePausesUntilTappedAndTheTutorialRunsOnToTheResults()
	{
		TestGame g = Race("0 1");
		Tap(g, "StoryButton", 3);
		Until(() => Find("GuideClickRocket(Clone)") != null);
		Seconds(2.6f);
		Assert.True(StaticInfo.IsGamePause);
		float x = CarX();
		Seconds(1);
		// Paused: the car does not move for a second.
		Assert.Equal(x, CarX());
		Tap(g, "Btn_Rocket");
		Assert.False(StaticInfo.IsGamePause);
		Assert.Equal(CarControl.Player_Car.Fly, Car().CarState);
		Assert.Equal(0, StaticInfo.Profile.RocketEjectorCount);
		Assert.Null(Find("GuideClickRocket(Clone)"));
		Until(() => Find("GuideClickShop(Clone)") != null);
		Tap(g, "Btn_Shop");
		Tap(g, "BuyButton");
		Tap(g, "ShopReturn");
		Until(() => Find("GuideClickFly(Clone)") != null);
		Seconds(1);
		Tap(g, "Btn_fly");
		Assert.False(StaticInfo.IsGamePause);
		Until(() => Find("GuideClickJump(Clone)") != null);
		// The lightning prompt's words sit under GuideFrame, as the jump prompt's do.
		Assert.Equal("连点5下屏幕 = 解除闪电", Find("GuideClickJump(Clone)").transform.FindChild("GuideFrame/FrameFont").GetComponent<SpriteText>().Text);
		Tap(g, "GuideFrame", 5);
		Until(() => Application.loadedLevelName == "EndCount");
	}

	// ---- Stories ----

	[Fact]
	public void StoryStepsEveryThreeSecondsOrOnATapThenUnpauses()
	{
		TestGame g = Race("0 1");
		Assert.True(StaticInfo.IsGamePause);
		Assert.NotNull(Find("Subtitle1"));
		Assert.Null(Find("Subtitle2"));
		Seconds(3.1f);
		Assert.NotNull(Find("Subtitle2"));
		Assert.NotNull(Find("Picture2"));
		// The distance stays at 0 during the story.
		Assert.Equal(0, StaticInfo.CurrentDistance);
		Tap(g, "StoryButton");
		Engine.Frame();
		Assert.NotNull(Find("Subtitle3"));
		Tap(g, "StoryButton");
		Engine.Frame();
		Assert.Null(Find("Story2(Clone)"));
		Assert.False(StaticInfo.isGuideStory2);
		Assert.False(StaticInfo.IsGamePause);
		Assert.True(Camera.mainCamera.animation.IsPlaying("ACT_Camera_Move01"));
		Seconds(1);
		Assert.True(StaticInfo.CurrentDistance > 5);
	}

	/// <summary>A tap starts the next step's time afresh, and a tap that lands with the
	/// step's own move on still closes the story.</summary>
	[Fact]
	public void ATapRestartsTheStepTimeAndTwoMovesAtOnceStillCloseTheStory()
	{
		TestGame g = Race("0 1");
		Seconds(2.9f);
		Tap(g, "StoryButton");
		Seconds(2.5f);
		// Had the tap not restarted the step time, step 3 would have shown at 3.0 s, 0.1 s after
		// the tap; at 5.4 s it still has not.
		Assert.Null(Find("Subtitle3"));
		Tap(g, "StoryButton");
		Assert.NotNull(Find("Subtitle3"));
		UIButton button = Find("StoryButton").GetComponent<UIButton>();
		button.Tap();
		// Two taps in one frame still close the story only once.
		button.Tap();
		Engine.Frame();
		Assert.Null(Find("Story2(Clone)"));
		Assert.False(StaticInfo.IsGamePause);
	}

	[Fact]
	public void LastLevelEndsWithStory12ThenTheResults()
	{
		// Index 47, map 2, level 15 in SC3.
		Selected(47, 2, 15, "SC3");
		bool flyMarker = false;
		Until(() =>
		{
			// HP is refilled every frame so the car reaches the end.
			StaticInfo.HP = StaticInfo.MaxHP;
			flyMarker |= Find("FlyButtonScale(Clone)") != null;
			return Find("Story12(Clone)") != null;
		}, 6000);
		Assert.True(flyMarker);
		Assert.Null(Find("WinTip(Clone)"));
		Assert.True(StaticInfo.isGuideStory12);
		// The story holds SC3 for just under 5 s, then Loading follows within 30 frames.
		Seconds(4.9f);
		Assert.Equal("SC3", Application.loadedLevelName);
		Until(() => Application.loadedLevelName == "Loading", 30);
		Assert.Equal(1, LoadingInit.loadType);
		Until(() => Application.loadedLevelName == "EndCount", 10);
		Assert.False(StaticInfo.isGuideStory12);
		Assert.True(StaticInfo.isArrive);
	}
}
