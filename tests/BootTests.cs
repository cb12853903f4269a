/*
 * Drives the game headlessly through xUnit, checking the logo, loading and cover scenes, the saved
 * profile and the level and map rules. Each test begins with NewGame, which resets the static
 * fields of game classes that the tests change. Tests then move frames with Engine.Frame, Frames
 * or RunUntil, and act as the player through g.Player (Tap, Execute). Saved reads the profile file
 * back without disturbing the running game's state, and Restart starts again on the same profile
 * folder, so tests can check what survives a new start.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The saved profile, the game state, and the boot (logo, loading, cover).</summary>
public class BootTests
{
	/// <summary>A fresh game, with the boot's static state as at a new start.</summary>
	static TestGame NewGame()
	{
		var g = new TestGame();
		// These are static fields, so they keep whatever the previous test left in the same
		// process; resetting them here gives each test a new start's values.
		StaticInfo.isChannel = false;
		StaticInfo.isGuideReward = false;
		StaticInfo.isEnglishEdition = StaticInfo.isComplexEdition = false;
		StaticInfo.SelectedLevelIndex = 0;
		StaticInfo.SelectSC = "SC1";
		LoadingInit.loadType = 0;
		UISkip.curScene = 4;
		SelectMapInit.isLock = new[] { false, true, true };
		Screen.width = 800;
		Screen.height = 480;
		TalkingDataGA.Events.Clear();
		return g;
	}

	/// <summary>A new start of the game with the same saved profile.</summary>
	static TestGame Restart()
	{
		// The folder is read before NewGame and set back after it, so the new start reads the same
		// profile.txt; setting it also drops the cached PlayerPrefs, which are then read again
		// from that folder.
		string dir = Application.persistentDataPath;
		TestGame g = NewGame();
		Application.persistentDataPath = dir;
		return g;
	}

	/// <summary>Starts at the logo and runs until the cover scene is up.</summary>
	static CoverEvent ToCover(TestGame g)
	{
		g.Player.Start();
		// Caps the boot at 400 frames, about 6.7 s of game time at 1/60 s a frame. The extra frame
		// lets the cover scene's objects start before CoverEvent is looked up.
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Cover", 400));
		Engine.Frame();
		return UnityEngine.Object.FindObjectOfType<CoverEvent>();
	}

	/// <summary>Runs the cover's intro until the theme plays (the buttons have slid in).</summary>
	static void Intro(CoverEvent cover)
	{
		// Up to 300 frames, 5 s of game time; the theme on source 0 is the sign that the intro has
		// finished.
		Assert.True(Engine.RunUntil(() => cover.ac.source[0].isPlaying, 300));
	}

	/// <summary>
	/// Only active objects count, so a panel that has been closed or hidden gives null.
	/// </summary>
	static GameObject Find(string name) { return Engine.SceneObjects().FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

	/// <summary>The profile as saved, leaving the game's state as it was.</summary>
	static PlayerProfile Saved()
	{
		PlayerProfile keep = StaticInfo.Profile;
		int days = StaticInfo.differDay;
		// LoadProfile replaces both StaticInfo.Profile and differDay, so both are kept beforehand
		// and put back; only the loaded copy is returned.
		FileOperation.LoadProfile();
		PlayerProfile saved = StaticInfo.Profile;
		StaticInfo.Profile = keep;
		StaticInfo.differDay = days;
		return saved;
	}

	static void SaveAsProfile(PlayerProfile p)
	{
		StaticInfo.Profile = p;
		FileOperation.SaveProfile();
	}

	// Job 1: the logo.
	[Fact]
	public void LogoLoadsANewPlayerFillsTheBarPlaysTheSecondLogoAndOpensTheCover()
	{
		TestGame g = NewGame();
		Application.platform = RuntimePlatform.Android;
		g.Player.Start();
		Engine.Frame();
		LogoInit logo = UnityEngine.Object.FindObjectOfType<LogoInit>();
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "profile.txt")));
		// Assert.Same checks that the level screens share the profile's own arrays rather than
		// copies, so a change there is also a change to the profile.
		Assert.Same(StaticInfo.Profile.LevelLock, SelectLevelInit.levelLock);
		Assert.Same(StaticInfo.Profile.StarCount, SelectLevelInit.levelStar);
		Assert.Same(StaticInfo.Profile.levelFirstReward, SelectLevelInit.levelFirstReward);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.Contains("TalkingDataGA.OnStart:", TalkingDataGA.Events.Select(e => e.Trim()));
		// The bar waits for the first logo, then fills, and the second logo plays once it is full.
		Engine.Frames(30);
		// After 30 frames (0.5 s) the bar is still empty while the first logo plays.
		Assert.Equal(0f, logo.logo1PB.Value);
		Assert.True(Engine.RunUntil(() => logo.logo1PB.Value >= 1f, 100));
		Engine.Frame();
		Assert.True(logo.logo2.animation.IsPlaying("Logologo2"));
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Cover", 100));
		Engine.Frame();
		Assert.Equal("CoverPrefabs", UnityEngine.Object.FindObjectOfType<LeavePrefabs>().curPrefabs.name);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<CoverEvent>());
		Assert.NotNull(Find("GooglePlayBilling"));
		Assert.True(PurchaseAgent.CanPurchase());
	}

	[Fact]
	public void LogoLoadsTheSavedPlayerAndOpensTheMapsItsStarsPay()
	{
		TestGame g = NewGame();
		PlayerProfile p = new PlayerProfile();
		p.Coins = 777;
		// Ten levels of map 0 at 3 stars make 30 stars. That opens map 1 but not map 2;
		// MapsOpenWhenTheStarsUpToThemMeetTheirNeed shows that 29 keeps map 1 shut.
		for (int i = 0; i < 10; i++) p.StarCount[0, i] = 3;
		SaveAsProfile(p);
		StaticInfo.Profile = null;
		ToCover(g);
		Assert.Equal(777, StaticInfo.Profile.Coins);
		Assert.Equal(new[] { false, false, true }, SelectMapInit.isLock);
		Assert.False(SelectLevelInit.levelLock[1, 0]);
		Assert.True(SelectLevelInit.levelLock[2, 0]);
		Assert.InRange(SelectLevelInit.randShowReward, 0, 7);
	}

	// Job 2: the loading screen.
	[Fact]
	public void LoadingLoadsTheSceneOfItsTypeAndTheLevelThenGoesBackToType0()
	{
		// Each load type is paired with the scene it should end on: 0 goes to the race scene in
		// SelectSC, 1 to EndCount, 3 to Cover.
		foreach (var (type, scene) in new[] { (0, "SC2"), (1, "EndCount"), (3, "Cover") })
		{
			TestGame g = NewGame();
			StaticInfo.Profile = new PlayerProfile();
			// Blank stand-ins for the race and results scenes: only the loading screen is under test.
			Engine.RegisterScene("SC2", () => { });
			Engine.RegisterScene("EndCount", () => { });
			StaticInfo.SelectSC = "SC2";
			StaticInfo.SelectedLevelIndex = 20;
			StaticInfo.CurrentLevel = null;
			LoadingInit.loadType = type;
			Application.LoadLevel("Loading");
			Engine.LoadNow();
			Assert.True(Engine.RunUntil(() => Application.loadedLevelName == scene, 5));
			// Whatever type was used, the loading screen sets loadType back to 0 afterwards.
			Assert.Equal(0, LoadingInit.loadType);
			// Level 20 must be loaded into CurrentLevel; comparing road counts against a fresh
			// load of the same file checks that.
			Assert.Equal(FileOperation.LoadLevelFile(20).Roads.Count, StaticInfo.CurrentLevel.Roads.Count);
		}
	}

	[Fact]
	public void LoadingTipFollowsTheLevelOrIsARandomEnglishOne()
	{
		// Levels 97 and 35 have their own tip, level 40 gives an empty one, and the English
		// edition ignores the level. A null tip means only the English form is checked.
		foreach (var (index, english, tip) in new[] { (97, false, "点击屏幕进行跳跃，滑动手指向前加速"), (35, false, "小心！沙尘暴形成了，赶快摆脱它！"),
			(40, false, ""), (97, true, null) })
		{
			NewGame();
			StaticInfo.isEnglishEdition = english;
			StaticInfo.SelectedLevelIndex = index;
			// Type 100 only shows the screen, as the results screen uses it.
			LoadingInit.loadType = 100;
			Application.LoadLevel("Loading");
			Engine.LoadNow();
			Engine.Frame();
			SpriteText font = UnityEngine.Object.FindObjectOfType<LoadingInit>().font;
			if (tip != null) Assert.Equal(tip, font.Text);
			else
			{
				// The pattern allows one or more printable ASCII characters, space through tilde,
				// so any Chinese text fails.
				Assert.Matches("^[ -~]+$", font.Text);
				Assert.Equal(0.85f, font.characterSpacing);
			}
		}
	}

	[Fact]
	public void LoadingDotsCountUpToThreeAndTheWheelTurns()
	{
		NewGame();
		LoadingInit.loadType = 100;
		Application.LoadLevel("Loading");
		Engine.LoadNow();
		LoadingInit loading = UnityEngine.Object.FindObjectOfType<LoadingInit>();
		Transform dots = loading.loading.transform;
		for (int shown = 1; shown <= 4; shown++)
		{
			Engine.Frame();
			// Frame k shows ((k - 1) % 3) + 1 dots: 1, 2, 3, then back to 1 at k = 4, since 3 % 3
			// + 1 = 1.
			int expect = (shown - 1) % 3 + 1;
			Assert.Equal(Enumerable.Range(0, 3).Select(i => i < expect), Enumerable.Range(0, 3).Select(i => dots.GetChild(i).gameObject.activeSelf));
		}
		// After the four frames the wheel stands at 12 degrees about z, 3 degrees a frame on
		// average.
		Assert.Equal(12f, loading.loadWheel.transform.localEulerAngles.z, 3);
	}

	[Fact]
	public void ChannelStartSetsUpLikeTheLogoAndGoesToTheCoverOnce()
	{
		TestGame g = NewGame();
		StaticInfo.Profile = null;
		// A channel start skips the logo: no profile is loaded, and curScene is set to 6 to check
		// that it is put back to 4.
		StaticInfo.isChannel = true;
		UISkip.curScene = 6;
		Engine.RegisterScene("SC1", () => { });
		Application.LoadLevel("Loading");
		Engine.LoadNow();
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "Cover", 5));
		// The channel path runs once: the flag is cleared and curScene is back to 4, so the next
		// Loading below takes the normal route to SelectSC, which NewGame set to SC1.
		Assert.False(StaticInfo.isChannel);
		Assert.Equal(4, UISkip.curScene);
		Assert.Same(StaticInfo.Profile.LevelLock, SelectLevelInit.levelLock);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "profile.txt")));
		Application.LoadLevel("Loading");
		Engine.Frame();
		Assert.True(Engine.RunUntil(() => Application.loadedLevelName == "SC1", 5));
	}

	// Job 3: the first screen.
	[Fact]
	public void CoverSceneOpensTheScreenOfUISkipAndFitsIt()
	{
		// Indexed by the UISkip.curScene code, 0 to 10, giving the screen the cover scene opens
		// for that code.
		string[] names = { "SelectMapPrefabs", "SelectLevelPrefabs", "ShopPrefabs", "RMBPrefabs", "CoverPrefabs", "StrengthenPrefabs",
			"CarGaragePrefabs", "RewardPrefabs", "RankingPrefabs", "LoadingPrefabs", "SelectPlayerPrefabs" };
		for (int code = 0; code <= 10; code++)
		{
			NewGame();
			StaticInfo.Profile = new PlayerProfile();
			SelectLevelInit.levelLock = StaticInfo.Profile.LevelLock;
			SelectLevelInit.levelStar = StaticInfo.Profile.StarCount;
			SelectLevelInit.levelFirstReward = StaticInfo.Profile.levelFirstReward;
			// At 1024 by 480, 1024 / 800 = 1.28, above the cap, so the expected stretch is 1.08.
			Screen.width = 1024;
			UISkip.curScene = code;
			LoadingInit.loadType = 100;
			Application.LoadLevel("Cover");
			Engine.LoadNow();
			Engine.Frame();
			GameObject screen = UnityEngine.Object.FindObjectOfType<LeavePrefabs>().curPrefabs;
			Assert.Equal(names[code], screen.name);
			// Wider than 1280:768 stretches by width / 800, at most 1.08; the loading screen only its line.
			Transform fitted = code == 9 ? screen.transform.FindChild("Loading_Line") : screen.transform;
			Assert.Equal(1.08f, fitted.localScale.x, 3);
			if (code == 9) Assert.Equal(1f, screen.transform.localScale.x);
		}
		Screen.width = 800;
	}

	[Fact]
	public void ScreenFixerKeepsNarrowScreensAndStretchesWideOnesByWidth()
	{
		NewGame();
		UIScreenFixer fixer = new GameObject("Fixer").AddComponent<UIScreenFixer>();
		// 800x480 is exactly 1280:768 and stays at 1. For 854x480, 854 / 800 = 1.0675. 1920x1080
		// would be 2.4, so it is capped at 1.08. 1024x768 is narrower than 1280:768 and stays at
		// 1.
		foreach (var (w, h, x) in new[] { (800, 480, 1f), (854, 480, 1.0675f), (1920, 1080, 1.08f), (1024, 768, 1f) })
		{
			GameObject screen = new GameObject("Screen");
			Screen.width = w;
			Screen.height = h;
			fixer.Fixer(screen);
			Assert.Equal(x, screen.transform.localScale.x, 4);
		}
		Screen.width = 800;
		Screen.height = 480;
	}

	// Job 4: the cover.
	[Fact]
	public void CoverIntroPlaysCarLogosButtonsThemeAndTheStartTipForAnUnboughtGame()
	{
		foreach (bool english in new[] { false, true })
		{
			TestGame g = NewGame();
			CoverEvent cover = ToCover(g);
			if (english)
			{
				StaticInfo.isEnglishEdition = true;
				Application.LoadLevel("Cover");
				Engine.Frame();
				Engine.Frame();
				cover = UnityEngine.Object.FindObjectOfType<CoverEvent>();
			}
			Engine.Frame();
			Assert.True(cover.coverCar.animation.IsPlaying("CoverCarMove"));
			Assert.Equal(english, cover.coverLogo1.animation.IsPlaying("CoverLogo1"));
			// The first effect clip plays once on the Eff2 source as the intro starts, while the
			// theme on source 0 is still silent.
			Assert.Equal(new[] { cover.audioClips[0] }, cover.ac.GetSource("Eff2").OneShots);
			Assert.False(cover.ac.source[0].isPlaying);
			Intro(cover);
			// The second logo's sound waits 0.6 s for the English logo; with no logo animation the
			// buttons come at once and it never plays.
			Assert.Equal(english, cover.ac.GetSource("Eff1").OneShots.Contains(cover.audioClips[1]));
			Assert.Same(cover.ac.clips[0], cover.ac.source[0].clip);
			Transform tip = cover.parent.transform.GetChild(0);
			Assert.Equal(english ? "Start" : "点击进入", tip.GetChild(0).GetComponent<SpriteText>().Text);
		}
	}

	[Fact]
	public void PlayOpensTheMapsAfterTheButtonsSlideOutUnlessTheRewardGuideRuns()
	{
		TestGame g = NewGame();
		CoverEvent cover = ToCover(g);
		Intro(cover);
		// With the reward guide running, Play does nothing: after 70 frames modelType is still 0.
		StaticInfo.isGuideReward = true;
		g.Player.Tap("Play");
		Engine.Frames(70);
		Assert.Equal(0, CoverEvent.modelType);
		StaticInfo.isGuideReward = false;
		g.Player.Tap("Play");
		// Play first slides the buttons out, and the cover stays the current screen until the
		// slide ends, within the 70 frames below.
		Assert.True(cover.coverBtn.animation.IsPlaying("CoverBtnOut"));
		Assert.Equal("CoverPrefabs", UnityEngine.Object.FindObjectOfType<LeavePrefabs>().curPrefabs.name);
		Engine.Frames(70);
		Assert.Equal("SelectMapPrefabs", UnityEngine.Object.FindObjectOfType<LeavePrefabs>().curPrefabs.name);
		Assert.True(cover == null);
		Assert.False(Find("AudioControlUI").GetComponent<AudioControlUI>().source[0].isPlaying);
	}

	[Fact]
	public void EndlessAndGarageNeedABoughtGameWithTheGuidesDoneButTheRewardGuideOpensTheGarage()
	{
		// (bought, guides on, reward guide, button) -> the screen that opens, or null.
		foreach (var (bought, guides, rewardGuide, button, screen) in new[] {
			(false, false, false, "Endless", (string)null), (false, false, true, "Garage", null),
			(true, true, false, "Endless", null), (true, true, false, "Garage", null), (true, true, true, "Garage", "CarGaragePrefabs"),
			(true, false, false, "Endless", "SelectMapPrefabs"), (true, false, false, "Garage", "CarGaragePrefabs") })
		{
			TestGame g = NewGame();
			// A bought profile is test data here; nothing in the game marks it bought.
			PlayerProfile p = new PlayerProfile();
			p.isBuyGame = bought;
			p.isGudie1 = p.isGudie3 = guides;
			SaveAsProfile(p);
			CoverEvent cover = ToCover(g);
			Intro(cover);
			StaticInfo.isGuideReward = rewardGuide;
			g.Player.Tap(button);
			Engine.Frames(70);
			Assert.Equal(screen ?? "CoverPrefabs", UnityEngine.Object.FindObjectOfType<LeavePrefabs>().curPrefabs.name);
			// Opening the maps through Endless also sets modelType to 2.
			if (button == "Endless" && screen != null) Assert.Equal(2, CoverEvent.modelType);
		}
		StaticInfo.isGuideReward = false;
	}

	[Fact]
	public void SettingsMuteTheSoundObjectAndSaveTheChoices()
	{
		TestGame g = NewGame();
		CoverEvent cover = ToCover(g);
		Intro(cover);
		AudioControlUI ac = cover.ac;
		g.Player.Tap("Setup");
		g.Player.Tap("Music");
		// Music mutes sources 0 and 1 only, so source 2 is left for the Sound button.
		Assert.True(ac.source[0].mute && ac.source[1].mute);
		Assert.False(ac.source[2].mute);
		// The button's first child fades to alpha 0 to show the setting is off.
		Assert.Equal(0f, Find("Music").transform.GetChild(0).renderer.material.color.a);
		g.Player.Tap("Sound");
		Assert.True(ac.source.Skip(2).All(s => s.mute));
		g.Player.Tap("Effect");
		PlayerProfile saved = Saved();
		// All three are false in the file, so each tap saves the profile as it goes, not only on
		// leaving the menu.
		Assert.False(saved.isPlayMusic || saved.isPlaySound || saved.isOpenEffect);
		g.Player.Tap("Music");
		Assert.False(ac.source[0].mute);
		Assert.True(Saved().isPlayMusic);
		g.Player.Tap("Return");
		Assert.Null(Find("Music"));
		// The choices hold at the next start.
		g = Restart();
		cover = ToCover(g);
		// After the restart, sound and effects are still muted and music is still on, as last
		// saved.
		Assert.True(cover.ac.source.Skip(2).All(s => s.mute));
		Assert.False(cover.ac.source[0].mute);
	}

	[Fact]
	public void HelpOpensOnceAndReturnClosesIt()
	{
		TestGame g = NewGame();
		CoverEvent cover = ToCover(g);
		g.Player.Tap("Help");
		// A second Help tap adds no second panel: childCount stays 1.
		g.Player.Tap("Help");
		Assert.Equal(1, cover.parent.transform.childCount);
		// The help panel sits 15 units in front of its parent along z.
		Assert.Equal(-15f, cover.parent.transform.GetChild(0).position.z - cover.parent.transform.position.z);
		g.Player.Tap("Return");
		Engine.Frame();
		Assert.Equal(0, cover.parent.transform.childCount);
	}

	[Fact]
	public void ExitPromptOpensByButtonOrAndroidBackKeyNoClosesItYesSavesTheDayAndQuits()
	{
		TestGame g = NewGame();
		CoverEvent cover = ToCover(g);
		// Before the android command the back key opens nothing; after it, the same key opens the
		// prompt.
		g.Player.Execute("key Escape");
		Assert.Null(Find("ExitNo"));
		g.Player.Tap("Exit");
		Assert.Equal("是否退出游戏？", Find("ExitFont").GetComponent<SpriteText>().Text);
		g.Player.Tap("Exit");
		// A second Exit tap leaves exactly one prompt.
		Assert.Single(Engine.SceneObjects(), o => o.name == "ExitNo");
		g.Player.Tap("ExitNo");
		Assert.Null(Find("ExitNo"));
		g.Player.Execute("android");
		g.Player.Execute("key Escape");
		Assert.NotNull(Find("ExitNo"));
		g.Player.Tap("ExitYes");
		Assert.True(Engine.QuitRequested);
		// Yes saves today's day of the month as the profile's day.
		Assert.Equal(DateTime.Now.Day, Saved().day);
		Assert.Contains("TalkingDataGA.OnEnd:", TalkingDataGA.Events);
	}

	/// <summary>With no profile loaded there is no day to save, and Yes still quits.</summary>
	[Fact]
	public void ExitYesQuitsWithNoProfileLoaded()
	{
		TestGame g = NewGame();
		ToCover(g);
		StaticInfo.Profile = null;
		g.Player.Tap("Exit");
		g.Player.Tap("ExitYes");
		Assert.True(Engine.QuitRequested);
	}

	/// <summary>The phone leaving and coming back, then the quit, reach billing through Purchase.</summary>
	[Fact]
	public void LeavingComingBackAndQuittingReachBillingInOrder()
	{
		TestGame g = NewGame();
		ToCover(g);
		Android.Billing.UnityMiddle.Calls.Clear();
		g.Player.Execute("away");
		// The away command gives onStop and then onStart. Quitting then adds onDestroy and empties
		// the scene.
		Assert.Equal(new[] { "onStop", "onStart" }, Android.Billing.UnityMiddle.Calls);
		g.Player.Execute("quit");
		Assert.Equal(new[] { "onStop", "onStart", "onDestroy" }, Android.Billing.UnityMiddle.Calls);
		Assert.Empty(Engine.SceneObjects());
	}

	// The return reward.
	[Fact]
	public void ReturnRewardAfterThreeDaysOrMoreIsCreditedOnce()
	{
		// Days since the last play map to coins: 2 gives none, 3 gives 1000, 4 gives 1500, 6 gives
		// 2000. Each starts from 10 coins.
		foreach (var (days, coins) in new[] { (2, 0), (3, 1000), (4, 1500), (6, 2000) })
		{
			TestGame g = NewGame();
			PlayerProfile p = new PlayerProfile();
			p.Coins = 10;
			p.day = DateTime.Now.AddDays(-days).Day;
			SaveAsProfile(p);
			CoverEvent cover = ToCover(g);
			// The saved day, set that many days back, gives that many days in differDay.
			Assert.Equal(days, StaticInfo.differDay);
			Intro(cover);
			Assert.Equal(10 + coins, StaticInfo.Profile.Coins);
			// The reward is saved as well as credited, so the restart below cannot pay it again.
			Assert.Equal(10 + coins, Saved().Coins);
			GameObject panel = Find("pushReward(Clone)");
			// The reward panel appears only when coins are paid.
			Assert.Equal(coins > 0, panel != null);
			if (panel == null) continue;
			Assert.Equal("Coin * " + coins, panel.transform.GetChild(0).FindChild("MarketingFont").GetComponent<SpriteText>().Text);
			g.Player.Tap("pushReward(Clone)");
			Engine.Frame();
			Assert.Null(Find("pushReward(Clone)"));
			// Back on the cover in this run, and at the next start: nothing more.
			Application.LoadLevel("Cover");
			Engine.Frames(2);
			Intro(UnityEngine.Object.FindObjectOfType<CoverEvent>());
			Assert.Null(Find("pushReward(Clone)"));
			g = Restart();
			Intro(ToCover(g));
			Assert.Equal(10 + coins, StaticInfo.Profile.Coins);
			Assert.Null(Find("pushReward(Clone)"));
		}
	}

	// Job 5: editions and reset.
	[Fact]
	public void EditionsSwapTheExitTextAndKeepThePlayButtonsHandler()
	{
		// English alone gives the English text; the complex edition wins whenever it is set, even
		// together with English.
		foreach (var (english, complex, text) in new[] { (true, false, "Exit the game?"), (false, true, "是否退出遊戲？"), (true, true, "是否退出遊戲？") })
		{
			TestGame g = NewGame();
			ToCover(g);
			StaticInfo.isEnglishEdition = english;
			StaticInfo.isComplexEdition = complex;
			Application.LoadLevel("Cover");
			Engine.Frame();
			Engine.Frames(2);
			g.Player.Tap("Exit");
			Engine.Frame();
			Assert.Equal(text, Find("ExitFont").GetComponent<SpriteText>().Text);
			UIButton play = Find("Play").GetComponent<UIButton>();
			// After the edition swap the Play button still calls EZBtn1 on the CoverEvent.
			Assert.Equal("EZBtn1", play.methodToInvoke);
			Assert.IsType<CoverEvent>(play.scriptWithMethodToInvoke);
		}
	}

	[Fact]
	public void DeleteProfileButtonSavesANewPlayer()
	{
		TestGame g = NewGame();
		ToCover(g);
		StaticInfo.Profile.Coins = 500;
		FileOperation.SaveProfile();
		// The button resets the profile to a new player and saves it, so both the game and the
		// file show 0 coins.
		g.Player.Tap("DeleteProfile");
		Assert.Equal(0, StaticInfo.Profile.Coins);
		Assert.Equal(0, Saved().Coins);
	}

	// The profile and the game state.
	[Fact]
	public void SavedProfileLoadsBackFieldForField()
	{
		NewGame();
		PlayerProfile p = new PlayerProfile();
		p.isBuyGame = true;
		p.Coins = 12345;
		p.YellowStone = 7;
		p.isGudie1 = false;
		p.day = 9;
		p.LevelLock[2, 15] = false;
		p.StarCount[1, 3] = 2;
		p.levelFirstReward[0, 4] = false;
		p.BestDistanceRecord[2, 1] = 1234.5f;
		p.StrengthenLevels[2, 3] = 4;
		p.RankList[0].Journey = 99;
		p.RankList[30].Name = "Me";
		// Removing a rival checks that the list length itself is saved, not only its entries.
		p.RankList.RemoveAt(5);
		SaveAsProfile(p);
		PlayerProfile back = Saved();
		// Compares each public instance field. Arrays are checked by their second dimension and
		// their elements in order, so every array field is taken to have at least two dimensions.
		// Lists are compared through Rivals, and everything else by Equals.
		foreach (FieldInfo f in typeof(PlayerProfile).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object a = f.GetValue(p), b = f.GetValue(back);
			if (a is Array arr)
			{
				Assert.Equal(arr.GetLength(1), ((Array)b).GetLength(1));
				Assert.Equal(arr.Cast<object>(), ((Array)b).Cast<object>());
			}
			else if (a is IList) Assert.Equal(Rivals(p), Rivals(back));
			else Assert.Equal(a, b);
		}
	}

	static string[] Rivals(PlayerProfile p)
	{
		// One comma-joined string of property values per rival, so both order and values must
		// match.
		return p.RankList.Select(r => string.Join(",", typeof(RankModel).GetProperties().Select(x => x.GetValue(r)))).ToArray();
	}

	[Fact]
	public void NewProfileIsANewPlayer()
	{
		NewGame();
		FileOperation.LoadProfile();
		PlayerProfile p = StaticInfo.Profile;
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "profile.txt")));
		Assert.False(p.isBuyGame);
		Assert.True(p.isGudie1 && p.isGudie3 && !p.isGudie2);
		Assert.True(p.isGuideBuyJump && p.isGuideBuyFly && p.isGuideBuyRocket && p.isGuideBuyMoney && p.isGuideUpgrade);
		// A new player has exactly one open level, the first level of map 0.
		Assert.Equal(1, p.LevelLock.Cast<bool>().Count(l => !l));
		Assert.False(p.LevelLock[0, 0]);
		Assert.True(p.levelFirstReward.Cast<bool>().All(r => r));
		Assert.True(p.HasBossCar && p.HasLadyCar && p.isOpenDoubleJump);
		Assert.True(p.isPlayMusic && p.isPlaySound && p.isOpenEffect);
		Assert.True(p.RankList.Count >= 30);
		Assert.Single(p.RankList, r => r.IsPlayer);
		Assert.Equal(0, StaticInfo.differDay);
	}

	[Fact]
	public void EveryReachableLevelLoads()
	{
		NewGame();
		// Levels 0 to 47, the bird levels 97 and 98, and the random levels 100 to 102. Only levels
		// below 100 must start and end on a start and end road.
		foreach (int i in Enumerable.Range(0, 48).Concat(new[] { 97, 98, 100, 101, 102 }))
		{
			LevelModel level = FileOperation.LoadLevelFile(i);
			Assert.NotEmpty(level.Roads);
			Assert.All(level.Roads, r => Assert.StartsWith("Roads/", r.FileName));
			Assert.Equal(i >= 100, level.IsRandom);
			Assert.Equal(i == 97 || i == 98, level.IsBird);
			if (i < 100) Assert.True(level.Roads[0].IsStartPos && level.Roads.Last().IsEndPos, "level " + i);
		}
	}

	[Fact]
	public void MapsOpenWhenTheStarsUpToThemMeetTheirNeed()
	{
		NewGame();
		SelectLevelInit.levelLock = new PlayerProfile().LevelLock;
		SelectLevelInit.levelStar = new int[3, 16];
		// 9 × 3 + 2 = 29 stars keeps map 1 shut.
		for (int i = 0; i < 9; i++) SelectLevelInit.levelStar[0, i] = 3;
		SelectLevelInit.levelStar[0, 9] = 2;
		SelectMapInit.OpenMapLock();
		Assert.Equal(29, SelectLevelInit.curAllStarCount);
		Assert.Equal(new[] { false, true, true }, SelectMapInit.isLock);
		// Raising level 9 to 3 stars gives 30, and map 1's 13 × 3 + 1 = 40 brings the total to 70.
		// That opens both maps and their first levels only.
		SelectLevelInit.levelStar[0, 9] = 3;
		for (int i = 0; i < 13; i++) SelectLevelInit.levelStar[1, i] = 3;
		SelectLevelInit.levelStar[1, 13] = 1;
		SelectMapInit.OpenMapLock();
		Assert.Equal(70, SelectLevelInit.curAllStarCount);
		Assert.Equal(new[] { false, false, false }, SelectMapInit.isLock);
		Assert.False(SelectLevelInit.levelLock[1, 0] || SelectLevelInit.levelLock[2, 0]);
		Assert.True(SelectLevelInit.levelLock[1, 1]);
		// InitLevelStar adds one map's stars to the running total.
		SelectLevelInit.ResetLevelStarVelue();
		SelectLevelInit.InitLevelStar(1);
		SelectLevelInit.InitLevelStar(1);
		Assert.Equal(80, SelectLevelInit.curAllStarCount);
	}

	[Fact]
	public void StarsAreZeroShortOfTheFinishElseByHP()
	{
		// Not reaching the finish gives 0 stars. At the finish, HP 100 gives 3, HP 50 to 99 gives
		// 2, and HP below 50, even 0, gives 1.
		foreach (var (arrive, hp, stars) in new[] { (false, 100f, 0), (true, 100f, 3), (true, 99f, 2), (true, 50f, 2), (true, 49f, 1), (true, 0f, 1) })
		{
			StaticInfo.isArrive = arrive;
			StaticInfo.HP = hp;
			Assert.Equal(stars, StaticInfo.GetCurrentStar());
		}
	}
}
