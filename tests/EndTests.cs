/*
 * Scene tests of the EndCount results screen. Most tests prepare a finished run with Run, which
 * writes a profile, the level choice, stars and pickups into static fields. Load or Ready then
 * opens the scene, and the tests step frames to check timing, spawned clones, the saved profile
 * and where each button leads. One test plays a real race from start-up instead. Press taps
 * without advancing a frame, which shows the locked state while isBtnEffective is false.
 * Player.Tap with AssertCover follows a button into Cover and reads UISkip.curScene. Statics carry
 * over between loads, so later steps in a test build on earlier ones.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The results screen (EndInit, EndEvent, EndGuide, EndFailLogic) in the player's
/// EndCount scene, after a prepared run or a real race.</summary>
public class EndTests
{
	/// <summary>A fresh game and a prepared run: a profile past the tutorial (guides off), the map and
	/// level, the stars (3 full HP, 2 half, 1 less, 0 finish not reached), 305 m, 40 coins and one of
	/// each stone, story mode with Jacky.</summary>
	static TestGame Run(int map, int level, int stars, bool bought = true)
	{
		var g = new TestGame();
		// Every guide flag is off so no tutorial tip interrupts. Only isBuyGame varies between
		// callers.
		var p = new PlayerProfile { isBuyGame = bought, isGudie1 = false, isGudie3 = false, isGuideBuyJump = false,
			isGuideBuyFly = false, isGuideUpgrade = false, isGuideBuyRocket = false, isGuideBuyMoney = false };
		StaticInfo.Profile = p;
		// The level-select statics get the profile's own arrays, not copies, so a write through
		// either side shows in both.
		SelectLevelInit.levelLock = p.LevelLock;
		SelectLevelInit.levelStar = p.StarCount;
		SelectLevelInit.levelFirstReward = p.levelFirstReward;
		// Starts at -1. The open-level test sets 4, after which a repeat-reward shadow appears.
		SelectLevelInit.randShowReward = -1;
		// Only map 0 is open, so tests that open the next map start with map 1 locked.
		SelectMapInit.isLock = new[] { false, true, true };
		Select(map, level);
		Stars(stars);
		StaticInfo.CurrentDistance = 305;
		StaticInfo.CurrentCoins = 40;
		StaticInfo.CurrentBlack = StaticInfo.CurrentBlue = StaticInfo.CurrentGreen = StaticInfo.CurrentPurple = StaticInfo.CurrentRed = 1;
		// No rival by default; the endless and Weibo tests change the mode or rival themselves.
		StaticInfo.CurrentRank = null;
		StaticInfo.isEightLevel = StaticInfo.isEnglishEdition = false;
		CoverEvent.modelType = 1;
		SelectPlayerInit.curPlayerCar = 1;
		UISkip.curScene = 4;
		return g;
	}

	static void Select(int map, int level)
	{
		SelectMapInit.mapTypeId = map;
		SelectLevelInit.levelId = level;
		// Levels are numbered 16 to a map, so map 2 level 0 is index 32.
		StaticInfo.SelectedLevelIndex = level + map * 16;
		StaticInfo.SelectSC = SelectMapInit.scene[map];
	}

	static void Stars(int stars)
	{
		StaticInfo.isArrive = stars > 0;
		StaticInfo.MaxHP = 100;
		// HP is picked per star count: 0, 1, 2 and 3 stars give 0, 20, 60 and 100 out of 100.
		// isArrive is false only for 0.
		StaticInfo.HP = new[] { 0, 20, 60, 100 }[stars];
	}

	/// <summary>Opens EndCount and runs its Start.</summary>
	static EndInit Load()
	{
		Application.LoadLevel("EndCount");
		Engine.Frames(2);
		return UnityEngine.Object.FindObjectOfType<EndInit>();
	}

	/// <summary>Opens EndCount and waits until its buttons work.</summary>
	static EndInit Ready()
	{
		EndInit init = Load();
		// Fails if the buttons are still locked after 600 frames.
		Assert.True(Engine.RunUntil(() => init.endEvent.isBtnEffective, 600));
		return init;
	}

	/// <summary>
	/// Matches exact names, so clones must be counted as 'Name(Clone)'.
	/// </summary>
	static int Count(string name) { return Engine.SceneObjects().Count(o => o.name == name); }

	static GameObject Find(string name) { return GameObject.Find(name); }

	/// <summary>Taps a button without running a frame (the loads it starts stay pending).</summary>
	static void Press(string name) { Find(name).GetComponent<UIButton>().Tap(); }

	static string Digits(GameObject parent)
	{
		// Active children only, in child order, so 305 reads 'End_Num3 End_Num0 End_Num5'.
		return string.Join(" ", parent.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name.Replace("(Clone)", "")));
	}

	/// <summary>
	/// Result sounds play through the Eff1 source, whose OneShots list records each one-shot clip.
	/// </summary>
	static AudioSource Eff1() { return Find("AudioControlUI").GetComponent<AudioControlUI>().GetSource(AudioControlUI.Eff1); }

	/// <summary>The loading screen's load finishes a frame later.</summary>
	static void AssertCover(int screen)
	{
		// Fails unless Cover has loaded within two frames.
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Cover", 2));
		Assert.Equal(screen, UISkip.curScene);
	}

	[Fact]
	public void StoryWinShowsStarsThenPanelRatingMedalClipAndSoundAndKeepsTheResult()
	{
		Run(0, 3, 2);
		EndInit init = Load();
		Assert.True(init.isWin);
		// The distance and coins are laid out as digit rows as soon as the scene is loaded.
		Assert.Equal("End_Num3 End_Num0 End_Num5", Digits(init.endTime));
		Assert.Equal("End_Num4 End_Num0", Digits(init.endBigMoney));
		// Just after load, the rating is at zero scale, no stars show and the camera is off. The
		// profile is already updated: 2 stars for level 3, level 4 unlocked and 305 as best
		// distance.
		Assert.Equal(Vector3.zero, Find("End_Good(Clone)").transform.localScale);
		Assert.Equal(0, Count("End_Star(Clone)"));
		Assert.False(init.endCamera.activeSelf);
		Assert.Equal(2, StaticInfo.Profile.StarCount[0, 3]);
		Assert.False(StaticInfo.Profile.LevelLock[0, 4]);
		Assert.Equal(305f, StaticInfo.Profile.BestDistanceRecord[0, 3]);

		Assert.True(Engine.RunUntil(() => Count("End_Star(Clone)") == 2, 120));
		// The second star lands between 1.1 and 1.15 s of game time, with no loading screen
		// spawned.
		Assert.InRange(Time.time, 1.1f, 1.15f);
		Assert.True(init.endCamera.activeSelf);
		Assert.Equal(0, Count("LoadingPrefabs"));
		Assert.True(Engine.RunUntil(() => init.endPanel.animation.IsPlaying("EndPanel"), 120));
		// The panel shows a new record before any medal, and the buttons are still locked.
		Assert.Equal(1, Count("End_NewRecord(Clone)"));
		Assert.Equal(0, Count("End_Silver(Clone)"));
		Assert.False(init.endEvent.isBtnEffective);

		// Two stars give a silver medal. The rating clip, Jacky's win clip and the End_Win
		// one-shot then play, and the buttons unlock.
		Assert.True(Engine.RunUntil(() => Count("End_Silver(Clone)") == 1, 120));
		Assert.True(Find("End_Good(Clone)").animation.IsPlaying("evaluateClip"));
		Assert.True(Find("Jacky(Clone)").animation.IsPlaying("ACT_NanZi_Win"));
		Assert.Equal("End_Win", Eff1().OneShots.Last().name);
		Assert.True(init.endEvent.isBtnEffective);
		Assert.Equal("40", init.moneyFont.GetComponent<SpriteText>().Text);

		// Reloading from disk shows the stars and coins were saved, not only held in memory.
		FileOperation.LoadProfile();
		Assert.Equal(2, StaticInfo.Profile.StarCount[0, 3]);
		Assert.Equal(40, StaticInfo.Profile.Coins);
	}

	[Fact]
	public void StoryLossShowsTheFailFrameWiredToEndEventAndTheLoseClips()
	{
		Run(0, 3, 0);
		// With car 2, the lose clips below play on Boss(Clone).
		SelectPlayerInit.curPlayerCar = 2;
		EndInit init = Load();
		Assert.False(init.isWin);
		// On a loss, the four normal buttons are hidden. The fail frame's three buttons call the
		// same EndEvent, and its EndFailLogic points back at this EndInit.
		foreach (GameObject b in new[] { init.nextBtn, init.restartBtn, init.homeBtn, init.levelBtn }) Assert.False(b.activeSelf);
		GameObject frame = Find("End_FailFrame(Clone)");
		foreach (string b in new[] { "End_BtnCarGarage", "End_BtnRestart", "End_BtnSelectLevel" })
			Assert.Same(init.endEvent, frame.transform.FindChild(b).GetComponent<UIButton>().scriptWithMethodToInvoke);
		Assert.Same(init, frame.GetComponentInChildren<EndFailLogic>().init);
		Assert.Equal(1, Count("End_VeryBad(Clone)"));
		// A loss keeps 0 stars and level 4 locked, but the distance record is still saved.
		Assert.Equal(0, StaticInfo.Profile.StarCount[0, 3]);
		Assert.True(StaticInfo.Profile.LevelLock[0, 4]);
		Assert.Equal(305f, StaticInfo.Profile.BestDistanceRecord[0, 3]);

		Assert.True(Engine.RunUntil(() => Count("End_Lost(Clone)") == 1, 240));
		// The lost sign appears between 2.1 and 2.2 s. Boss's first lose clip and End_Lose play,
		// then the second clip follows.
		Assert.InRange(Time.time, 2.1f, 2.2f);
		GameObject boss = Find("Boss(Clone)");
		Assert.True(boss.animation.IsPlaying("ACT_LaoBan_Lose_01"));
		Assert.Equal("End_Lose", Eff1().OneShots.Last().name);
		Assert.True(Engine.RunUntil(() => boss.animation.IsPlaying("ACT_LaoBan_Lose_02"), 120));
	}

	[Theory]
	[InlineData(500, true, true, true)]
	[InlineData(350, true, false, true)]
	[InlineData(200, false, true, false)]
	public void EndlessWinsByBeatingTheRivalOrWithoutOneAndKeepsTheRecord(int distance, bool rival, bool win, bool record)
	{
		// The rival runs 400 and the stored record is 300. Distance 500 beats both. Distance 350
		// sets a record but loses to the rival. Distance 200 with no rival still wins, without a
		// record.
		Run(0, 3, 3);
		CoverEvent.modelType = 2;
		StaticInfo.CurrentDistance = distance;
		StaticInfo.Profile.playerDistance = 300;
		StaticInfo.CurrentRank = rival ? StaticInfo.Profile.RankList[29] : null;
		if (rival) StaticInfo.CurrentRank.Journey = 400;
		EndInit init = Load();
		Assert.Equal(win, init.isWin);
		Assert.Equal(record, init.weiBoBtn.activeSelf);
		// playerDistance and the Weibo button change only on a new record. Endless runs bank the
		// 40 coins and show no stars.
		Assert.Equal(record ? distance : 300, StaticInfo.Profile.playerDistance);
		Assert.True(init.rankingBtn.activeSelf);
		Assert.False(init.nextBtn.activeSelf);
		Assert.Equal(40, StaticInfo.Profile.Coins);
		Assert.Equal(0, Count("End_Star(Clone)"));

		Assert.True(Engine.RunUntil(() => init.endEvent.isBtnEffective, 240));
		Assert.Equal(record ? 1 : 0, Count("End_NewRecord(Clone)"));
		Assert.Equal(rival ? 1 : 0, Count(win ? "End_ChallengeSucceed(Clone)" : "End_ChallengeFail(Clone)"));
		// Once the buttons unlock, the rival is cleared. After 181 more frames the challenge tip
		// has gone.
		Assert.Null(StaticInfo.CurrentRank);
		Engine.Frames(181);
		Assert.Equal(0, Count("End_ChallengeTip(Clone)"));
	}

	[Theory]
	[InlineData(false, 2, false)]
	[InlineData(true, 0, false)]
	[InlineData(true, 2, true)]
	public void PickupsAreBankedOnlyForABoughtGameOnAStoryWin(bool bought, int stars, bool banked)
	{
		Run(0, 3, stars, bought);
		Load();
		// Coins and stones reach the profile only for a bought game that is won. An unbought win
		// or a bought loss banks nothing.
		Assert.Equal(banked ? 40 : 0, StaticInfo.Profile.Coins);
		Assert.Equal(banked ? 1 : 0, StaticInfo.Profile.RedStone);
		Assert.Equal(banked ? 1 : 0, StaticInfo.Profile.BlackStone);
	}

	[Fact]
	public void OpenLevelKeepsTheBestStarsAndPaysTheFirstRewardOnceThenTheRepeatReward()
	{
		Run(0, 4, 3);
		EndInit init = Load();
		// Just after load, levelFirstReward for level 4 still reads false.
		Assert.False(StaticInfo.Profile.levelFirstReward[0, 4]);
		Assert.True(Engine.RunUntil(() => Count("End_Gold(Clone)") == 1, 300));
		Assert.False(init.endEvent.isBtnEffective);
		// After the gold medal, the reward tip shows 1100 coins, which are added to the 40 banked,
		// and only then do the buttons unlock.
		Assert.True(Engine.RunUntil(() => Count("End_RewardTip(Clone)") == 1, 120));
		Assert.Equal("金币+1100", Find("End_RewardTip(Clone)").transform.FindChild("EndFont").GetComponent<SpriteText>().Text);
		Assert.Equal(40 + 1100, StaticInfo.Profile.Coins);
		Assert.True(init.endEvent.isBtnEffective);

		// A one-star replay keeps 3 as the best. No reward shadow appears within 360 frames, so
		// coins rise only by the run's 40.
		Stars(1);
		Load();
		Assert.Equal(3, StaticInfo.Profile.StarCount[0, 4]);
		Engine.Frames(360);
		Assert.Equal(0, Count("End_RewardShadow(Clone)"));
		Assert.Equal(1140 + 40, StaticInfo.Profile.Coins);

		Stars(3);
		// With randShowReward set to 4, the reward shadow appears and the buttons unlock after it.
		SelectLevelInit.randShowReward = 4;
		init = Load();
		Assert.True(Engine.RunUntil(() => Count("End_RewardShadow(Clone)") == 1, 360));
		Assert.True(init.endEvent.isBtnEffective);
	}

	[Fact]
	public void OpenLevelOpensLevelTwoOnlyForABoughtGameAndNothingPastTheEightLevelCap()
	{
		// In an unbought game, clearing level 1 leaves level 2 locked; a bought game opens it.
		Run(0, 1, 1, false);
		Load();
		Assert.True(StaticInfo.Profile.LevelLock[0, 2]);
		Run(0, 1, 1);
		Load();
		Assert.False(StaticInfo.Profile.LevelLock[0, 2]);

		// With isEightLevel on, clearing level 7 leaves level 8 locked; with it off, level 8
		// opens.
		Run(0, 7, 1);
		StaticInfo.isEightLevel = true;
		Load();
		Assert.True(StaticInfo.Profile.LevelLock[0, 8]);
		Run(0, 7, 1);
		Load();
		Assert.False(StaticInfo.Profile.LevelLock[0, 8]);
	}

	[Fact]
	public void TheLastLevelOfAMapOpensTheNextMapOnlyWithEnoughStars()
	{
		Run(0, 15, 2);
		// Ten three-star levels plus level 15's clear open map 1 and its first level. With only
		// level 0 at three stars, both stay locked and isEnoughStarOpenLevel is false.
		for (int i = 0; i < 10; i++) StaticInfo.Profile.StarCount[0, i] = 3;
		EndInit init = Load();
		Assert.False(SelectMapInit.isLock[1]);
		Assert.False(StaticInfo.Profile.LevelLock[1, 0]);
		Assert.True(init.isEnoughStarOpenLevel);

		var g = Run(0, 15, 2);
		StaticInfo.Profile.StarCount[0, 0] = 3;
		init = Ready();
		Assert.True(SelectMapInit.isLock[1]);
		Assert.True(StaticInfo.Profile.LevelLock[1, 0]);
		Assert.False(init.isEnoughStarOpenLevel);
		// Next then leads to Cover screen 1 and leaves levelId at 15.
		g.Player.Tap("End_BtnNext");
		AssertCover(1);
		Assert.Equal(15, SelectLevelInit.levelId);
	}

	[Fact]
	public void NextLevelValuoLeadsToTheStoryTheNextLevelOrMapOrStopsAtTheCaps()
	{
		var g = Run(0, 3, 2);
		EndInit init = Load();
		StaticInfo.isGuideStory2 = false;
		Select(0, 0);
		// From level 0 with isGuideStory2 off, NextLevelValuo picks level 1 but sets index 98 and
		// scene SC2. It also turns the story guide flag on and the car to 0.
		init.NextLevelValuo();
		Assert.Equal(new object[] { 1, 98, "SC2", true, 0 }, new object[] { SelectLevelInit.levelId, StaticInfo.SelectedLevelIndex, StaticInfo.SelectSC, StaticInfo.isGuideStory2, SelectPlayerInit.curPlayerCar });

		Select(0, 3);
		StaticInfo.Profile.curPlayerId = 2;
		// A plain step gives level 4, index 4, SC1, and takes the car from the profile's
		// curPlayerId.
		init.NextLevelValuo();
		Assert.Equal(new object[] { 0, 4, 4, "SC1", 2 }, new object[] { SelectMapInit.mapTypeId, SelectLevelInit.levelId, StaticInfo.SelectedLevelIndex, StaticInfo.SelectSC, SelectPlayerInit.curPlayerCar });

		Select(1, 15);
		// From map 1's last level it moves to map 2, level 0, index 32, SC3.
		init.NextLevelValuo();
		Assert.Equal(new object[] { 2, 0, 32, "SC3" }, new object[] { SelectMapInit.mapTypeId, SelectLevelInit.levelId, StaticInfo.SelectedLevelIndex, StaticInfo.SelectSC });

		foreach (int map in new[] { 0, 2 })
		{
			StaticInfo.isEightLevel = map == 0;
			init.isTempLockNextTip = false;
			Select(map, map == 0 ? 7 : 15);
			init.NextLevelValuo();
			Assert.True(init.isTempLockNextTip);
			Assert.Equal(map == 0 ? 7 : 15, SelectLevelInit.levelId);
		}

		// Without enough stars, it does not advance.
		init.isEnoughStarOpenLevel = false;
		Select(1, 3);
		init.NextLevelValuo();
		Assert.Equal(3, SelectLevelInit.levelId);

		// Next at the eight-level cap shows the "coming soon" tip, and its button closes it.
		g = Run(0, 7, 2);
		StaticInfo.isEightLevel = true;
		Ready();
		g.Player.Tap("End_BtnNext");
		// The tip appears inside EndCount, with no scene change.
		Assert.Equal("EndCount", Application.loadedLevelName);
		Assert.Equal("敬请期待", Find("EndGuideTip").GetComponentInChildren<SpriteText>().Text);
		g.Player.Tap("EndGuideBtn");
		Assert.Null(Find("EndGuideTip"));
	}

	[Fact]
	public void ButtonsWaitForIsBtnEffectiveThenLeadOn()
	{
		var g = Run(0, 3, 2);
		EndInit init = Load();
		Assert.True(Engine.RunUntil(() => init.endCamera.activeSelf, 120));
		// The camera is on but the buttons are still locked. Pressing each one spawns no loading
		// screen and leaves the level at 3.
		foreach (string b in new[] { "End_BtnNext", "End_BtnSelectLevel", "End_BtnCarGarage", "End_BtnRestart", "End_+" }) Press(b);
		Assert.Equal(0, Count("LoadingPrefabs"));
		Assert.Equal(3, SelectLevelInit.levelId);

		// Once ready, each of these reaches its Cover screen, sets levelId to 4 and resets
		// timeScale from 0.5 to 1.
		foreach (var (button, screen) in new[] { ("End_BtnSelectLevel", 1), ("End_BtnCarGarage", 6), ("End_+", 6) })
		{
			g = Run(0, 3, 2);
			Ready();
			Time.timeScale = 0.5f;
			g.Player.Tap(button);
			AssertCover(screen);
			Assert.Equal(4, SelectLevelInit.levelId);
			Assert.Equal(1f, Time.timeScale);
		}
		// In an unbought game, the garage and + buttons keep the player on EndCount.
		foreach (string button in new[] { "End_BtnCarGarage", "End_+" })
		{
			g = Run(0, 3, 2, false);
			Ready();
			g.Player.Tap(button);
			Assert.Equal("EndCount", Application.loadedLevelName);
		}

		// Within the same frame, Restart and Next set the level and index (3 or 4) and loadType 0,
		// spawn LoadingPrefabs and turn the end camera off.
		foreach (var (button, level) in new[] { ("End_BtnRestart", 3), ("End_BtnNext", 4) })
		{
			Run(0, 3, 2);
			init = Ready();
			Press(button);
			Assert.Equal(level, SelectLevelInit.levelId);
			Assert.Equal(level, StaticInfo.SelectedLevelIndex);
			Assert.Equal(0, LoadingInit.loadType);
			Assert.Equal(1, Count("LoadingPrefabs"));
			Assert.False(init.endCamera.activeSelf);
		}

		// In endless mode, Ranking leads to screen 8.
		g = Run(0, 3, 2);
		CoverEvent.modelType = 2;
		Ready();
		g.Player.Tap("End_BtnRanking");
		AssertCover(8);
	}

	[Fact]
	public void TheExitPromptOpensOnceOnAndroidAndKeyARepeatsTheReward()
	{
		var g = Run(0, 3, 2);
		Load();
		// Escape does nothing until the platform is switched to android. After that, two presses
		// still show a single prompt.
		g.Player.Execute("key Escape");
		Assert.Equal(0, Count("End_ExitGame(Clone)"));
		g.Player.Execute("android");
		g.Player.Execute("key Escape");
		g.Player.Execute("key Escape");
		Assert.Equal(1, Count("End_ExitGame(Clone)"));
		// ExitNo closes the prompt, and ExitYes requests a quit.
		g.Player.Tap("ExitNo");
		Assert.Equal(0, Count("End_ExitGame(Clone)"));
		g.Player.Execute("key Escape");
		g.Player.Tap("ExitYes");
		Assert.True(Engine.QuitRequested);

		g = Run(0, 3, 2);
		Load();
		// Key A pressed twice shows one reward shadow and tip, and tapping the shadow closes the
		// tip.
		g.Player.Execute("key A");
		g.Player.Execute("key A");
		Assert.Equal(1, Count("End_RewardShadow(Clone)"));
		Assert.Equal(1, Count("End_RewardTip(Clone)"));
		g.Player.Tap("End_RewardShadow(Clone)");
		Assert.Equal(0, Count("End_RewardTip(Clone)"));
	}

	[Theory]
	[InlineData(1, 5)]
	[InlineData(3, 4)]
	[InlineData(5, 5)]
	[InlineData(6, 2)]
	[InlineData(7, 3)]
	[InlineData(8, 3)]
	public void GuideTipsLeadToTheirScreens(int tip, int screen)
	{
		var g = Run(0, 3, 2);
		// Session guide flags start off, and the profile's rocket and money flags start on. Each
		// tip's button is then seen setting its own session flag and clearing its profile flag.
		StaticInfo.isGuideReward = StaticInfo.isGuideUpgrade = StaticInfo.isGuideBuyFly = StaticInfo.isGuideBuyRocket = StaticInfo.isGuideBuyMoney = false;
		StaticInfo.Profile.isGuideBuyRocket = StaticInfo.Profile.isGuideBuyMoney = true;
		UISkip.lastScene = "CarGarage";
		RMBInit.typeOrder = 0;
		EndInit init = Load();
		init.CreateGuideTip(tip);
		g.Player.Tap("EndGuideBtn");
		AssertCover(screen);
		// Tips 5 and above change lastScene to SelectLevel; lower tips leave CarGarage. Tip 8 also
		// sets RMBInit.typeOrder to 1.
		Assert.Equal(tip >= 5 ? "SelectLevel" : "CarGarage", UISkip.lastScene);
		Assert.Equal(tip == 3, StaticInfo.isGuideReward);
		Assert.Equal(tip == 5, StaticInfo.isGuideUpgrade);
		Assert.Equal(tip == 6, StaticInfo.isGuideBuyFly);
		Assert.Equal(tip == 7, StaticInfo.isGuideBuyRocket && !StaticInfo.Profile.isGuideBuyRocket);
		Assert.Equal(tip == 8, StaticInfo.isGuideBuyMoney && !StaticInfo.Profile.isGuideBuyMoney && RMBInit.typeOrder == 1);
	}

	[Fact]
	public void AnUnboughtSecondLevelShowsTheFreeDrawTipThenOpensTheDraw()
	{
		Run(0, 1, 1, false);
		StaticInfo.isGuideReward = false;
		Load();
		// In an unbought game, the level 1 run shows the tip between 3.3 and 3.35 s with no
		// button. Cover then loads by itself between 7.3 and 7.4 s, at screen 7 with isGuideReward
		// set.
		Assert.True(Engine.RunUntil(() => Find("EndGuideTip") != null, 300));
		Assert.InRange(Time.time, 3.3f, 3.35f);
		Assert.Equal("恭喜您！   获得一次免费抽奖机会！", Find("EndGuideTip").GetComponentInChildren<SpriteText>().Text);
		Assert.Null(Find("EndGuideBtn"));
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Cover", 300));
		Assert.InRange(Time.time, 7.3f, 7.4f);
		AssertCover(7);
		Assert.True(StaticInfo.isGuideReward);
	}

	[Fact]
	public void TheWeiboShareTakesAScreenshotAndASuccessPays500OnceAndHidesTheButton()
	{
		// Paths holds each path passed to the share call. It is static, so it is cleared first.
		com.weibo.android.CallWeibo.Paths.Clear();
		var g = Run(0, 3, 3);
		CoverEvent.modelType = 2;
		StaticInfo.CurrentDistance = 500;
		EndInit init = Load();
		// Before the buttons unlock, the share takes no screenshot.
		Press("End_BtnWeiBo");
		Assert.Empty(com.weibo.android.CallWeibo.Paths);
		Assert.True(Engine.RunUntil(() => init.endEvent.isBtnEffective, 240));
		g.Player.Tap("End_BtnWeiBo");
		string shot = Path.Combine(Application.persistentDataPath, "Screenshot.png");
		Assert.True(File.Exists(shot));
		Assert.Equal(new[] { shot }, com.weibo.android.CallWeibo.Paths);

		// The lock call shows End_Loading and disables the buttons; unlock reverses both.
		g.Player.Execute("call EndEvent.Button lock");
		Assert.False(init.endEvent.isBtnEffective);
		Assert.Equal(1, Count("End_Loading(Clone)"));
		g.Player.Execute("call EndEvent.Button unlock");
		Assert.True(init.endEvent.isBtnEffective);
		Assert.Equal(0, Count("End_Loading(Clone)"));

		int coins = StaticInfo.Profile.Coins;
		g.Player.Execute("call EndEvent.Button lock");
		// A failed share pays nothing. Success pays 500, updates the coin text, removes
		// End_Loading and hides the button, so a later tap neither shares nor pays.
		g.Player.Execute("call EndEvent.Weibo fail");
		Assert.Equal(coins, StaticInfo.Profile.Coins);
		g.Player.Execute("call EndEvent.Weibo success");
		Assert.Equal(coins + 500, StaticInfo.Profile.Coins);
		Assert.Equal((coins + 500).ToString(), init.moneyFont.GetComponent<SpriteText>().Text);
		Assert.Equal(0, Count("End_Loading(Clone)"));
		Assert.False(init.weiBoBtn.activeSelf);
		g.Player.Tap("End_BtnWeiBo");
		Assert.Single(com.weibo.android.CallWeibo.Paths);
		Assert.Equal(coins + 500, StaticInfo.Profile.Coins);
	}

	[Fact]
	public void GuideOneGivesItsRewardClosesTheGuideAndLeadsToTheUpgradeScreen()
	{
		var g = Run(0, 0, 1, false);
		// A brand-new profile, with the level-select statics pointed again at its arrays.
		StaticInfo.Profile = new PlayerProfile();
		SelectLevelInit.levelLock = StaticInfo.Profile.LevelLock;
		SelectLevelInit.levelStar = StaticInfo.Profile.StarCount;
		SelectLevelInit.levelFirstReward = StaticInfo.Profile.levelFirstReward;
		EndInit init = Load();
		// This tutorial run records 0 stars for level 0 and leaves level 1 locked.
		Assert.Equal(0, StaticInfo.Profile.StarCount[0, 0]);
		Assert.True(StaticInfo.Profile.LevelLock[0, 1]);
		Assert.True(Engine.RunUntil(() => Count("End_RewardShadow(Clone)") == 1, 300));
		// Between 2.2 and 2.25 s, the reward gives 3000 coins and isGudie1 is cleared. A reload
		// from disk shows the cleared flag was saved, and double jump stays closed.
		Assert.InRange(Time.time, 2.2f, 2.25f);
		Assert.Equal("金币+3000", Find("End_RewardTip(Clone)").transform.FindChild("EndFont").GetComponent<SpriteText>().Text);
		Assert.Equal(3000, StaticInfo.Profile.Coins);
		Assert.False(StaticInfo.Profile.isGudie1);
		Assert.False(StaticInfo.Profile.isOpenDoubleJump);
		FileOperation.LoadProfile();
		Assert.False(StaticInfo.Profile.isGudie1);

		// Closing the reward tip and then tapping the guide button leads to screen 5.
		g.Player.Tap("End_RewardShadow(Clone)");
		Assert.Equal(0, Count("End_RewardTip(Clone)"));
		g.Player.Tap("EndGuideBtn");
		AssertCover(5);
	}

	[Fact]
	public void TheBuyJumpGuideShowsTheFingerOnceHoldsTheButtonsAndTheShopButtonLeadsOn()
	{
		var g = Run(0, 2, 2);
		// The jump guide is pending in the profile but off for the session.
		StaticInfo.Profile.isGuideBuyJump = true;
		StaticInfo.isGuideBuyJump = false;
		EndInit init = Load();
		Assert.True(Engine.RunUntil(() => Find("EndGuideTip") != null, 180));
		Assert.InRange(Time.time, 2f, 2.05f);
		Assert.Null(Find("EndGuideBtn"));
		// While the tip shows, the + button sits at z -22.
		Assert.Equal(-22f, init.addBtn.transform.position.z);
		Engine.Frames(300);
		Assert.Equal(1, Count("End_Finger(Clone)"));
		// After 300 frames one finger shows, and the buttons stay locked even after an unlock
		// call. Next does nothing, but + leads to screen 3 and sets isGuideBuyJump.
		Assert.False(init.endEvent.isBtnEffective);
		g.Player.Execute("call EndEvent.Button unlock");
		Assert.False(init.endEvent.isBtnEffective);
		g.Player.Tap("End_BtnNext");
		Assert.Equal(2, SelectLevelInit.levelId);
		g.Player.Tap("End_+");
		AssertCover(3);
		Assert.True(StaticInfo.isGuideBuyJump);
	}

	[Fact]
	public void TheLossFramePromotesAnItemWithABobbingArrowAndItsButtonsLeadToGarageOrShop()
	{
		foreach (var (button, screen) in new[] { ("End_FailBtn1", 10), ("End_FailBtn2", 3), ("End_FailBtn3", 3) })
		{
			var g = Run(0, 3, 0);
			UISkip.lastScene = "SelectLevel";
			Load();
			EndFailLogic fail = UnityEngine.Object.FindObjectOfType<EndFailLogic>();
			Transform arrow = fail.failArrows.transform;
			string tip = fail.failTip.Text;
			string[] tips = { "亲，深红跑车现在5折优惠！赶快抢购！", "使用火箭喷射器可以帮助您通关游戏！", "立刻获得无敌护盾，无视障碍免疫闪电！" };
			Assert.Contains(tip, tips);
			// Any of three tips may show, and the arrow's x follows the tip shown: -6, 6 or 10.
			Assert.Equal(new[] { -6f, 6f, 10f }[System.Array.IndexOf(tips, tip)], arrow.position.x);
			// The starting y is taken as the top. Over 200 frames, the arrow bobs about 1.5 units
			// below it and never leaves that band.
			float top = arrow.position.y, low = top;
			for (int i = 0; i < 200; i++)
			{
				Engine.Frame();
				low = Mathf.Min(low, arrow.position.y);
			}
			Assert.InRange(top - low, 1.48f, 1.52f);
			Assert.InRange(arrow.position.y, low, top);
			// Each button reaches its screen and sets lastScene to CarGarage.
			g.Player.Tap(button);
			AssertCover(screen);
			Assert.Equal("CarGarage", UISkip.lastScene);
		}
	}

	[Fact]
	public void AfterARealRaceTheResultsShowTheRun()
	{
		var g = new TestGame();
		g.Player.Start();
		// Waits up to 1200 frames for the game to reach Cover from start-up.
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Cover", 1200));
		// A new player's first race is the tutorial: its story and prompts are answered as they come.
		g.Player.Execute("android");
		g.Player.Execute("race 0 0");
		// Capped at 60 * 60 frames; the loop stops as soon as EndCount is loaded.
		for (int i = 0; i < 60 * 60 && Application.loadedLevelName != "EndCount"; i++)
		{
			if (Count("Story1(Clone)") > 0) g.Player.Execute("tap StoryButton");
			else if (Count("GuideClickJump(Clone)") + Count("GuideClickJump2(Clone)") > 0) g.Player.Execute("tap GuideFrame");
			else if (Count("GuideSpeedUp(Clone)") + Count("GuideSpeedUp2(Clone)") > 0) g.Player.Execute("swipe 100 240 300 240");
			else Engine.Frame();
		}
		// One more frame runs before EndInit is looked up.
		Engine.Frame();
		EndInit init = UnityEngine.Object.FindObjectOfType<EndInit>();
		Assert.True(init.isWin);
		// The tutorial race ends at full HP, and its distance becomes the level's best record.
		Assert.Equal(100f, StaticInfo.HP);
		Assert.Equal(StaticInfo.CurrentDistance, StaticInfo.Profile.BestDistanceRecord[0, 0]);
		// The stars shown must equal GetCurrentStar, and a reward tip follows within 120 frames.
		Assert.True(Engine.RunUntil(() => Count("End_Star(Clone)") == StaticInfo.GetCurrentStar() && init.endCamera.activeSelf, 120));
		Assert.True(Engine.RunUntil(() => Count("End_RewardTip(Clone)") == 1, 120));
		Assert.False(StaticInfo.Profile.isGudie1);
	}
}
