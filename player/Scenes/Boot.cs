using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	static void RegisterBoot()
	{
		Engine.RegisterScene("Logo", Logo);
		Engine.RegisterScene("Loading", () => Engine.Blank("Loading").AddComponent<LoadingInit>());
		Engine.RegisterPrefab("UI/Prefabs/LoadingPrefabs", Engine.BlankPrefab("LoadingPrefabs")).AddComponent<LoadingInit>();
		Engine.RegisterScene("Cover", Cover);
		Engine.RegisterPrefab("UI/AudioControlUI", SoundObject());
	}

	/// <summary>The logo scene: the billing object that lives on, and the logo screen, whose first logo
	/// plays as the scene opens.</summary>
	static void Logo()
	{
		Engine.Blank("GooglePlayBilling").AddComponent<Purchase>();
		Engine.Blank("Logo").AddComponent<LogoInit>().logoFennonix.animation.Play("LogoFennonix");
	}

	/// <summary>The menu scene: LeavePrefabs holds every screen as a prefab and shows one; the debug
	/// button that resets the profile sits on it.</summary>
	static void Cover()
	{
		GameObject holder = new GameObject("LeavePrefabs");
		LeavePrefabs screens = holder.AddComponent<LeavePrefabs>();
		screens.fixer = holder.AddComponent<UIScreenFixer>();
		screens.coverPrefabs = CoverScreen();
		screens.carGaragePrefabs = GarageScreen();
		screens.selectMapPrefabs = Engine.BlankPrefab("SelectMapPrefabs");
		screens.selectLevelPrefabs = Engine.BlankPrefab("SelectLevelPrefabs");
		screens.selectPlayerPrefabs = Engine.BlankPrefab("SelectPlayerPrefabs");
		screens.rankingPrefabs = RankingScreen();
		screens.strengthenPrefabs = StrengthenScreen();
		screens.shopPrefabs = ShopScreen();
		screens.RMBPrefabs = RMBScreen();
		screens.rewardPrefabs = RewardScreen();
		holder.AddComponent<DeleteProfile>();
	}

	/// <summary>The cover screen: CoverEvent, the intro objects, the buttons that slide in (the pulsing
	/// play button first), and the panels it makes, which are prefabs of their own.</summary>
	static GameObject CoverScreen()
	{
		CoverEvent cover = Engine.BlankPrefab("CoverPrefabs").AddComponent<CoverEvent>();
		// The car-and-logo sound and the second logo's sound.
		cover.audioClips = new[] { new AudioClip { name = "CoverLogo1" }, new AudioClip { name = "CoverLogo2" } };
		foreach (GameObject panel in new[] { cover.guideTip, cover.coverSetup, cover.coverHelp, cover.pushReward, cover.exitGame, cover.ac.gameObject })
			panel.transform.parent = null;
		// Start finds the scene's sound object.
		cover.ac = null;
		GameObject buttons = cover.coverBtn;
		cover.playButton.name = "Play";
		cover.playButton.transform.parent = buttons.transform;
		Button(cover.playButton, cover, "EZBtn1");
		// The play button's words are art: the English and Traditional Chinese editions swap it.
		cover.playButton.AddComponent<ChangePhoto>();
		Button(buttons.transform.FindChild("Endless").gameObject, cover, "EZBtn2");
		Button(buttons.transform.FindChild("Garage").gameObject, cover, "EZBtn3");
		Button(buttons.transform.FindChild("Setup").gameObject, cover, "EZSetup");
		Button(buttons.transform.FindChild("Help").gameObject, cover, "EZCoverHelp");
		Button(buttons.transform.FindChild("Exit").gameObject, cover, "EZExit");
		ChangeFont exitText = cover.exitGame.transform.FindChild("ExitFont").gameObject.AddComponent<ChangeFont>();
		exitText.changeFont = "Exit the game?";
		exitText.CFCchangeFont = "是否退出遊戲？";
		return cover.gameObject;
	}

	/// <summary>A button as a prefab carries it: tapping it calls the handler on the script.</summary>
	static void Button(GameObject button, MonoBehaviour script, string method)
	{
		UIButton b = button.GetComponent<UIButton>();
		b.scriptWithMethodToInvoke = script;
		b.methodToInvoke = method;
	}

	/// <summary>The sound object every screen loads: one source per type in AudioControlUI's order
	/// (music, then effects), each with its clip; clips[i] is type i's clip.</summary>
	static GameObject SoundObject()
	{
		GameObject sound = Engine.BlankPrefab("AudioControlUI");
		AudioControlUI ac = sound.AddComponent<AudioControlUI>();
		ac.types = new[] { AudioControlUI.BMG1, AudioControlUI.BMG2, AudioControlUI.Eff1, AudioControlUI.Eff2,
			AudioControlUI.Eff3, AudioControlUI.Eff4, AudioControlUI.Eff5, AudioControlUI.Eff6 };
		ac.clips = ac.types.Select(t => new AudioClip { name = t }).ToArray();
		ac.source = ac.clips.Select(c =>
		{
			AudioSource s = sound.AddComponent<AudioSource>();
			s.clip = c;
			return s;
		}).ToArray();
		return sound;
	}
}
