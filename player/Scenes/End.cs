using UnityEngine;

public static partial class Scenes
{
	/// <summary>The results scene, EndCount, and its loss frame (registered beside the screen's other
	/// prefabs so that it is an asset; EndInit takes it from a field).</summary>
	static void RegisterEnd()
	{
		Engine.RegisterPrefab("UI/EndCount/End_FailFrame", FailFrame());
		Engine.RegisterScene("EndCount", EndCount);
	}

	/// <summary>The results screen: one plain object carries EndInit (with the characters' clips on its
	/// own Animation), EndEvent and EndGuide, wired to each other (a blank one would fill their
	/// references to each other with blank scripts of their own); the buttons call EndEvent; the
	/// panels and the prefabs it copies are blank art.</summary>
	static void EndCount()
	{
		GameObject end = new GameObject("EndCount");
		EndInit init = end.AddComponent<EndInit>();
		EndEvent events = end.AddComponent<EndEvent>();
		EndGuide guide = end.AddComponent<EndGuide>();
		events.init = init;
		events.eGuide = guide;
		events.exitGame = Engine.BlankPrefab("End_ExitGame");
		guide.init = init;
		guide.eEvent = events;
		guide.finger = Engine.BlankPrefab("End_Finger");
		init.endEvent = events;

		Animation clips = end.AddComponent<Animation>();
		foreach (string clip in new[] { "ACT_NanZi_Standby", "ACT_NanZi_Win", "ACT_NanZi_Lose", "ACT_MiShu_Standby", "ACT_MiShu_Win",
			"ACT_MiShu_Lose", "ACT_LaoBan_Standby", "ACT_LaoBan_Win", "ACT_LaoBan_Lose_01", "ACT_LaoBan_Lose_02" })
			clips.AddClip(new AnimationClip { name = clip }, clip);
		init.audioClips = new[] { new AudioClip { name = "End_Win" }, new AudioClip { name = "End_Lose" } };

		init.endCamera = Engine.Blank("EndCamera");
		init.endTilte = Engine.Blank("End_Title");
		init.endPanel = Engine.Blank("EndPanel");
		init.endTime = Engine.Blank("End_TimePanel");
		init.endBigMoney = Engine.Blank("End_BigMoney");
		init.moneyFont = Engine.Blank("End_MoneyFont");
		init.weiBoBtn = EndButton("End_BtnWeiBo", events, "EZWeiBo");
		init.rankingBtn = EndButton("End_BtnRanking", events, "EZRanking");
		init.nextBtn = EndButton("End_BtnNext", events, "EZNext");
		init.restartBtn = EndButton("End_BtnRestart", events, "EZRestart");
		init.homeBtn = EndButton("End_BtnCarGarage", events, "EZCarGarage");
		init.levelBtn = EndButton("End_BtnSelectLevel", events, "EZSelectLevel");
		init.addBtn = EndButton("End_+", events, "EZRMB");

		init.star = Engine.BlankPrefab("End_Star");
		init.starClips = new[] { new AnimationClip { name = "EndStar1" }, new AnimationClip { name = "EndStar2" }, new AnimationClip { name = "EndStar3" } };
		init.endNewRecord = Engine.BlankPrefab("End_NewRecord");
		init.nums = new GameObject[10];
		for (int i = 0; i < 10; i++) init.nums[i] = Engine.BlankPrefab("End_Num" + i);
		init.evaluateClip = new AnimationClip { name = "evaluateClip" };
		init.evaluateClip2 = new AnimationClip { name = "EvaluateClip2" };
		init.evaluateClip3 = new AnimationClip { name = "EvaluateClip3" };
		init.endPerfect = Engine.BlankPrefab("End_Perfect");
		init.endGood = Engine.BlankPrefab("End_Good");
		init.endNotBad = Engine.BlankPrefab("End_NotBad");
		init.endVeryBad = Engine.BlankPrefab("End_VeryBad");
		init.gold = Engine.BlankPrefab("End_Gold");
		init.silver = Engine.BlankPrefab("End_Silver");
		init.copper = Engine.BlankPrefab("End_Copper");
		init.lost = Engine.BlankPrefab("End_Lost");
		init.challengeTipFrame = Engine.BlankPrefab("End_ChallengeTip");
		init.challengeSucceed = Engine.BlankPrefab("End_ChallengeSucceed");
		init.challengeFail = Engine.BlankPrefab("End_ChallengeFail");
		init.guideTip = Engine.BlankPrefab("End_GuideTip");
		init.endRewardShadow = Engine.BlankPrefab("End_RewardShadow");
		init.endRewardTip = Engine.BlankPrefab("End_RewardTip");
		init.endLoading = Engine.BlankPrefab("End_Loading");
		init.endFailFrame = (GameObject)Resources.Load("UI/EndCount/End_FailFrame");
		// Indexed by SelectPlayerInit.curPlayerCar (0 Emily, 1 Jacky, 2 Boss); the effects are the
		// foot dust and the three mouth effects.
		init.cars = new[] { Engine.BlankPrefab("Car_Emily"), Engine.BlankPrefab("Car_Jacky"), Engine.BlankPrefab("Car_Boss") };
		init.characters = new[] { Engine.BlankPrefab("Emily"), Engine.BlankPrefab("Jacky"), Engine.BlankPrefab("Boss") };
		init.charEffs = new[] { Engine.BlankPrefab("EFF_FootDust"), Engine.BlankPrefab("EFF_EmilyWin"), Engine.BlankPrefab("EFF_EmilyLose"), Engine.BlankPrefab("EFF_BossWin") };
	}

	static GameObject EndButton(string name, MonoBehaviour script, string method)
	{
		GameObject go = Engine.Blank(name);
		UIButton button = go.AddComponent<UIButton>();
		button.scriptWithMethodToInvoke = script;
		button.methodToInvoke = method;
		return go;
	}

	/// <summary>The loss frame: the three result buttons (EndInit points them at EndEvent), and
	/// EndFailLogic with its promotion tip, the arrow (turned so that its right points down, the way
	/// it bobs) and the three promotion buttons.</summary>
	static GameObject FailFrame()
	{
		GameObject frame = Engine.BlankPrefab("End_FailFrame");
		EndButton("End_BtnCarGarage", null, "EZCarGarage").transform.parent = frame.transform;
		EndButton("End_BtnRestart", null, "EZRestart").transform.parent = frame.transform;
		EndButton("End_BtnSelectLevel", null, "EZSelectLevel").transform.parent = frame.transform;
		GameObject logic = new GameObject("EndFailLogic");
		logic.transform.parent = frame.transform;
		EndFailLogic fail = logic.AddComponent<EndFailLogic>();
		fail.failTip = Engine.Blank("End_FailTip").AddComponent<SpriteText>();
		fail.failTip.transform.parent = logic.transform;
		fail.failArrows = Engine.Blank("End_FailArrows");
		fail.failArrows.transform.parent = logic.transform;
		fail.failArrows.transform.localEulerAngles = new Vector3(0, 0, -90);
		for (int i = 1; i <= 3; i++) EndButton("End_FailBtn" + i, fail, "EZEndFrame" + i).transform.parent = logic.transform;
		return frame;
	}
}
