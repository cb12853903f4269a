using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The gems' names, in the order RewardInit.gemsCount counts them.</summary>
	static readonly string[] RewardGemNames = { "Reward_Green", "Reward_Red", "Reward_Blue", "Reward_Gray", "Reward_Purple", "Reward_Yellow" };

	/// <summary>The treasure draw screen. RewardEvent's object, found by name by RewardLight, carries
	/// the draw; the blank prefab fills its references (RewardInit, the reels, their detection objects,
	/// JFDEffectShow, StoryLogic, the popups) with objects of their own, which are put in place here.
	/// The GuiCamera (PauseMenu) is RewardInit's pauseMenu; three reels roll the six gems and stop in
	/// order; the stock gems below them fly up when a draw is paid in gems.</summary>
	static GameObject RewardScreen()
	{
		GameObject screen = Engine.BlankPrefab("RewardPrefabs");
		RewardEvent draw = RewardPart(screen, "RewardEvent").AddComponent<RewardEvent>();
		// Start finds the scene's sound object.
		RewardDrop(draw.ac);
		draw.ac = null;

		RewardInit init = draw.init;
		RewardAdopt(screen, init, "RewardInit");
		RewardDrop(init.rewardEvent);
		init.rewardEvent = draw;
		// Set only while the guide is shown: CreateGuide makes it.
		RewardDrop(init.curGuideTip);
		init.curGuideTip = null;
		init.pauseMenu.name = "GuiCamera";
		// The reels' tick, the gems' flight, the chest appearing, the chest opening.
		init.audioClips = new[] { "RewardRoll", "RewardGemFly", "RewardTreasure", "RewardTreasureOpen" }
			.Select(n => new AudioClip { name = n }).ToArray();
		init.gemNumsText = RewardGemNames.Select(n => RewardPart(init.gameObject, n + "Num").AddComponent<SpriteText>()).ToArray();
		// The tip's children 0-3 are the coin, gem and rocket icons and a fourth one; TipFont follows.
		init.tipPanel.transform.GetChild(3);
		init.tipPanel.transform.FindChild("TipFont");
		init.treasure.name = "Treasure";
		init.treasureOpen.name = "TreasureOpen";
		init.guideTip.name = "GuideTip";
		UIButton guide = init.guideTip.GetComponent<UIButton>();
		guide.scriptWithMethodToInvoke = draw;
		guide.methodToInvoke = "EZGuideTip";
		UIButton back = RewardPart(screen, "Return").AddComponent<UIButton>();
		back.scriptWithMethodToInvoke = draw;
		back.methodToInvoke = "EZReturn";

		// Reel 1 stops first, reel 2 after it and reel 3 last; each rolls its own copy of the gems
		// (Start shuffles the array) and stops its chosen gem at y 129.5, where the reel sits.
		GameObject[] gems = RewardGemNames.Select(n => Engine.BlankPrefab(n)).ToArray();
		SlotMachineAni[] reels = { draw.slotMachineAni1, draw.slotMachineAni2, draw.slotMachineAni3 };
		for (int i = 0; i < 3; i++)
		{
			RewardAdopt(screen, reels[i], "Reel" + (i + 1));
			reels[i].transform.localPosition = new Vector3(-10f + 10f * i, 129.5f, 0f);
			reels[i].oneselfId = i + 1;
			RewardDrop(reels[i].sma);
			reels[i].sma = i > 0 ? reels[i - 1] : null;
			reels[i].gems = (GameObject[])gems.Clone();
		}
		// RewardEvent flashes reel 2's gem when changeNameCollide1's is missing and reel 1's for
		// changeNameCollide2, so those two are the detection objects of reels 2 and 1.
		RewardDrop(draw.changeNameCollide1);
		RewardDrop(draw.changeNameCollide2);
		RewardDrop(draw.changeNameCollide3);
		draw.changeNameCollide1 = reels[1].detectionGem.gameObject;
		draw.changeNameCollide2 = reels[0].detectionGem.gameObject;
		draw.changeNameCollide3 = reels[2].detectionGem.gameObject;
		// The gems in stock, by colour, under the reels.
		draw.moveGems = RewardGemNames.Select(n => RewardPart(screen, n)).ToArray();
		for (int i = 0; i < 6; i++) draw.moveGems[i].transform.localPosition = new Vector3(-15f + 6f * i, 110f, 0f);

		RewardAdopt(screen, draw.JFDShow, "JFDEffectShow");
		RewardDrop(draw.JFDShow.rewardEvent);
		draw.JFDShow.rewardEvent = draw;
		RewardAdopt(screen, draw.storyLogic, "StoryLogic");
		RewardPart(screen, "RewardLight").AddComponent<RewardLight>();
		return screen;
	}

	static GameObject RewardPart(GameObject parent, string name) { return parent.transform.FindChild(name).gameObject; }

	/// <summary>Moves a script's object the blank filled in to the screen's top level, named.</summary>
	static void RewardAdopt(GameObject screen, Component part, string name)
	{
		part.name = name;
		part.transform.parent = screen.transform;
	}

	/// <summary>Takes a placeholder the blank filled in out of the screen: a prefab asset alone, its
	/// scripts never run.</summary>
	static void RewardDrop(Object placeholder)
	{
		(placeholder as GameObject ?? ((Component)placeholder).gameObject).transform.parent = null;
	}
}
