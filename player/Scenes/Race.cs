/*
 * Builds the race content in code. RegisterRace registers three race scenes, which differ only in
 * the chaser prefab and its tag, along with the road, item and event prefabs. RoadPrefab lays out
 * a segment's end point and eight points and, for trap roads, the fall animation, dust and sound
 * key. RaceScene builds one race's objects and wires the scripts' fields to each other:
 * RoadBuilder, GameUIData, GamingEvent, GuideGame, StoryLogic, the car and the three UI panels.
 * The small helpers RaceNode, RaceButton, RacePanelButton, RaceStory and RacePrompt do the
 * repeated creation and wiring.
 */
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The race scenes SC1-SC3 and the road, item and trap prefabs.</summary>
	static void RegisterRace()
	{
		// The lambda holds off building until the engine calls it for that scene. SC1 and SC3 give
		// their chaser the tag "Untagged"; SC2 tags "Shark" as "DaBaiSha".
		Engine.RegisterScene("SC1", () => RaceScene("Tornado", "Untagged"));
		Engine.RegisterScene("SC2", () => RaceScene("Shark", "DaBaiSha"));
		Engine.RegisterScene("SC3", () => RaceScene("Sandstorm", "Untagged"));
		// Each of the two straight and two slope roads has no trap. Each trap road is straight and
		// gets the sound key its MusicKey will hold.
		RoadPrefab("Road_Straight01", RoadStatus.RoadType.Straight, false, null);
		RoadPrefab("Road_Straight02", RoadStatus.RoadType.Straight, false, null);
		RoadPrefab("Road_Slope01", RoadStatus.RoadType.Slope, false, null);
		RoadPrefab("Road_Slope02", RoadStatus.RoadType.Slope, false, null);
		RoadPrefab("Road_Collapse01", RoadStatus.RoadType.Straight, true, "SE_Building_Collapse");
		RoadPrefab("Road_Collapse02", RoadStatus.RoadType.Straight, true, "SE_Building_Collapse");
		RoadPrefab("Road_Crack01", RoadStatus.RoadType.Straight, true, "SE_Road_Crack");
		// Produces MDL_Items_01 to MDL_Items_08, each with ItemScores. The "0" is fixed text, so
		// it only suits single-digit numbers.
		for (int i = 1; i <= 8; i++)
		{
			GameObject item = new GameObject("MDL_Items_0" + i);
			item.AddComponent<ItemScores>();
			Engine.RegisterPrefab("Items/MDL_Items_0" + i, item);
		}
		// Event prefabs are plain objects with no scripts.
		foreach (string e in new[] { "Meteor01", "Meteor02", "Surfboard01", "Surfboard02", "Rock01", "Rock02" })
			Engine.RegisterPrefab("Events/" + e, new GameObject(e));
	}

	/// <summary>A road segment 20 units long (a slope climbs 2): its RoadStatus on the root, EndPos at
	/// the far end, points p1-p8 along it; a trap road has the animation, dust and sound of its fall.</summary>
	static void RoadPrefab(string name, RoadStatus.RoadType type, bool trap, string musicKey)
	{
		GameObject road = new GameObject(name);
		RoadStatus rs = road.AddComponent<RoadStatus>();
		// A slope rises 2 units over its length; any other type stays flat.
		float rise = type == RoadStatus.RoadType.Slope ? 2f : 0f;
		rs.Type = type;
		rs.EndPos = RaceNode(road, "EndPos");
		rs.EndPos.transform.localPosition = new Vector3(20, rise, 0);
		rs.Points = RaceNode(road, "Points");
		for (int i = 1; i <= 8; i++)
		{
			// The points sit at the centres of eight 2.5-unit slices: x = 1.25, 3.75 … 18.75. Each
			// stands 1 above the road, plus the slope's share of its rise; on a slope, p4 at x =
			// 8.75 gets y = 1 + 2 × 8.75 / 20 = 1.875.
			float x = 2.5f * i - 1.25f;
			RaceNode(rs.Points, "p" + i).transform.localPosition = new Vector3(x, 1 + rise * x / 20, 0);
		}
		rs.HasTrap = trap;
		if (trap)
		{
			rs.AnimObj = RaceNode(road, "AnimObj");
			Animation fall = rs.AnimObj.AddComponent<Animation>();
			// The 2.5 s clip is also added under its own name, for example "Road_Collapse01_Fall",
			// so it can be looked up by name as well as being the default clip.
			fall.clip = new AnimationClip { name = name + "_Fall", length = 2.5f };
			fall.AddClip(fall.clip, fall.clip.name);
			rs.pySystem = new System.Collections.Generic.List<GameObject>();
			// Dust01 and Dust02 each get a ParticleSystem and are kept in pySystem in that order.
			for (int i = 1; i <= 2; i++)
			{
				GameObject dust = RaceNode(road, "Dust0" + i);
				dust.AddComponent<ParticleSystem>();
				rs.pySystem.Add(dust);
			}
			// The keys used here match two of the clips RaceScene adds to AudioControl's
			// MusicList.
			rs.MusicKey = musicKey;
		}
		Engine.RegisterPrefab("Roads/" + name, road);
	}

	static GameObject RaceNode(GameObject parent, string name)
	{
		var go = new GameObject(name);
		// With a null parent the node stays at the scene root, as the cameras and scripts' holders
		// do.
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Generic so that UIBtnChangePanel, a UIButton type, gets the same script-and-method wiring.
	/// </summary>
	static T RaceButton<T>(GameObject parent, string name, MonoBehaviour script, string method) where T : UIButton
	{
		T b = RaceNode(parent, name).AddComponent<T>();
		b.scriptWithMethodToInvoke = script;
		b.methodToInvoke = method;
		return b;
	}

	static UIBtnChangePanel RacePanelButton(GameObject parent, string name, MonoBehaviour script, string method, UIPanelManager manager, string panel)
	{
		UIBtnChangePanel b = RaceButton<UIBtnChangePanel>(parent, name, script, method);
		b.panelManager = manager;
		b.panel = panel;
		return b;
	}

	/// <summary>A story prefab: subtitles, then pictures, then the button (StoryLogic reads them by
	/// index); names give the order the story shows them in.</summary>
	static GameObject RaceStory(string name, params string[] children)
	{
		GameObject story = Engine.BlankPrefab(name);
		// The names are looked up in the given order. The button is then taken by index as the
		// last of children.Length children, so its name must come last.
		foreach (string c in children) story.transform.FindChild(c);
		story.transform.GetChild(children.Length - 1).gameObject.AddComponent<UIButton>();
		return story;
	}

	/// <summary>A race: the car on the roads RoadBuilder lays, the cameras, the race UI with its
	/// panels (gaming, pause, shop), the tutorial prompts and the stories.</summary>
	static void RaceScene(string chaser, string chaserTag)
	{
		// The camera follows the car; picked-up items fly to the coin counter it carries.
		GameObject mainCamera = Engine.Blank("Main Camera");
		// Tagged MainCamera; FollowCarmera_x is also put on the UFO below.
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<Animation>();
		mainCamera.AddComponent<FollowCarmera_x>();
		// UIParent sits under the UI camera and is handed to GamingEvent, GameUIData, GuideGame
		// and StoryLogic as the place their UI goes.
		GameObject uiCamera = RaceNode(null, "UICamera");
		uiCamera.AddComponent<Camera>();
		GameObject uiParent = RaceNode(uiCamera, "UIParent");

		var roadBuilder = RaceNode(null, "RoadBuilder").AddComponent<RoadBuilder>();
		var uiData = RaceNode(null, "GameUIData").AddComponent<GameUIData>();
		var gEvent = RaceNode(null, "GamingEvent").AddComponent<GamingEvent>();
		var guide = RaceNode(null, "GuideGame").AddComponent<GuideGame>();
		var story = RaceNode(null, "StoryLogic").AddComponent<StoryLogic>();

		// The UI panels: racing, paused, the in-race shop.
		var panels = RaceNode(uiParent, "UIPanelManager").AddComponent<UIPanelManager>();
		GameObject gaming = RaceNode(panels.gameObject, "GamingPanel");
		GameObject pause = RaceNode(panels.gameObject, "PausePanel");
		GameObject shop = RaceNode(panels.gameObject, "ShopPanel");
		// Only GamingPanel shows as the race starts.
		pause.SetActive(false);
		shop.SetActive(false);
		// GamingEvent gives these two their panels after the first 3 s.
		GameObject pauseBtn = RacePanelButton(gaming, "Btn_Pause", gEvent, "EZStop", panels, "").gameObject;
		GameObject shopBtn = RacePanelButton(gaming, "Btn_Shop", gEvent, "EZGameShop", panels, "").gameObject;
		RaceButton<UIButton>(gaming, "Btn_Jump", gEvent, "EZPlayerJump");
		RaceButton<UIButton>(gaming, "Btn_CarFly", gEvent, "EZCarFly");
		GameObject rocket = RaceButton<UIButton>(gaming, "Btn_CarRocket", gEvent, "EZCarRocket").gameObject;
		// The five progress bars of UIBar are shared: GamingEvent, the car's CarControl and
		// GuideGame all get this same bar.
		var bar = RaceNode(gaming, "UIBar").AddComponent<UIBar>();
		bar.UIBar_Value1 = RaceNode(bar.gameObject, "UIBar_Value1").AddComponent<UIProgressBar>();
		bar.UIBar_Value2 = RaceNode(bar.gameObject, "UIBar_Value2").AddComponent<UIProgressBar>();
		bar.UIBar_Value3 = RaceNode(bar.gameObject, "UIBar_Value3").AddComponent<UIProgressBar>();
		bar.UIBar_Value4 = RaceNode(bar.gameObject, "UIBar_Value4").AddComponent<UIProgressBar>();
		bar.UIBar_Value5 = RaceNode(bar.gameObject, "UIBar_Value5").AddComponent<UIProgressBar>();
		// The return buttons name "GamingPanel", the panel they switch back to.
		RacePanelButton(pause, "Btn_Return", gEvent, "EZPauseReturn", panels, "GamingPanel");
		RaceButton<UIButton>(pause, "Btn_Reload", gEvent, "EZReload");
		RaceButton<UIButton>(pause, "Btn_Restart", gEvent, "EZPauseRestart");
		RaceButton<UIButton>(pause, "Btn_SelectLevel", gEvent, "EZPauseSelectLevel");
		RaceButton<UIButton>(pause, "Btn_Home", gEvent, "EZPauseHome");
		RaceButton<UIButton>(shop, "Btn_BuyRocket", gEvent, "EZGameShopBtn1");
		RaceButton<UIButton>(shop, "Btn_BuyRevive", gEvent, "EZGameShopBtn2");
		RaceButton<UIButton>(shop, "Btn_BuyMagnet", gEvent, "EZGameShopBtn3");
		RacePanelButton(shop, "Btn_ShopReturn", gEvent, "EZGameShopReturn", panels, "GamingPanel");

		gEvent.gamePanel = gaming;
		gEvent.uiData = uiData;
		gEvent.pauseBtn = pauseBtn;
		gEvent.shopBtn = shopBtn;
		// The rocket count text is a child of the rocket button.
		gEvent.rocketText = RaceNode(rocket, "RocketText").AddComponent<SpriteText>();
		gEvent.exitGame = Engine.BlankPrefab("ExitGame");
		gEvent.uiParent = uiParent;
		gEvent.uibar = bar;

		// The car: it drives itself along the roads; GuideGame pushes its rigidbody.
		GameObject car = RaceNode(null, "Car");
		car.AddComponent<Rigidbody>();
		var carControl = car.AddComponent<CarControl>();
		carControl.roadBuilder = roadBuilder;
		carControl.bar = bar;

		// GoldPoint is looked up under the main camera, the coin counter that the comment above
		// says picked-up items fly to.
		roadBuilder.GoldPoint = mainCamera.transform.FindChild("GoldPoint").gameObject;
		roadBuilder.GoldEFFPoint = Engine.BlankPrefab("GoldEFF");
		roadBuilder.GameUI = uiData;
		roadBuilder.GG = guide;
		roadBuilder.UFOPoint = Engine.Blank("UFOPoint");
		roadBuilder.UFOPoint.transform.FindChild("UFO").gameObject.AddComponent<FollowCarmera_x>();
		// The chaser prefab is named by the scene, tagged and given LongJunFeng before RoadBuilder
		// takes it as LongJuanFengpre.
		GameObject feng = Engine.BlankPrefab(chaser);
		feng.tag = chaserTag;
		feng.AddComponent<LongJunFeng>();
		roadBuilder.LongJuanFengpre = feng;
		roadBuilder.PreEndBuilding = Engine.BlankPrefab("EndBuilding");

		uiData.UIParent = uiParent;
		uiData.roadBuilder = roadBuilder;
		uiData.gEvent = gEvent;
		uiData.storyLogic = story;
		uiData.playerHp = RaceNode(gaming, "PlayerHp").AddComponent<UIProgressBar>();
		uiData.evaluates = new[] { Engine.BlankPrefab("Evaluate1"), Engine.BlankPrefab("Evaluate2"), Engine.BlankPrefab("Evaluate3") };
		uiData.flyButtonScale = Engine.BlankPrefab("FlyButtonScale");
		uiData.dangerousTip = Engine.BlankPrefab("DangerousTip");
		uiData.revive = Engine.BlankPrefab("Revive");
		uiData.evaluateFrame = Engine.BlankPrefab("EvaluateFrame");
		uiData.winTip = Engine.BlankPrefab("WinTip");
		// The race's sounds, played by key (StaticInfo.ScenesMusic).
		var music = uiData.gameObject.AddComponent<AudioControl>();
		// Each clip is 1 s long. Two keys match the trap roads' MusicKey values; the third is the
		// UI click.
		foreach (string key in new[] { "SE_UI_Public_Click", "SE_Building_Collapse", "SE_Road_Crack" })
			music.MusicList.Add(new AudioClip { name = key, length = 1f });

		// The tutorial prompts: the talking ones log their step, the timed ones close themselves.
		guide.guideClickJump = RacePrompt("GuideClickJump", typeof(GuideTalking));
		guide.guideClickJump2 = RacePrompt("GuideClickJump2", typeof(GuideTalking));
		guide.guideSpeedUp = RacePrompt("GuideSpeedUp", typeof(GuideTalking));
		guide.guideSpeedUp2 = RacePrompt("GuideSpeedUp2", typeof(GuideTalking));
		// The rocket prompt carries both scripts. Its GuideObjDestroy time is set here, and its
		// GuideTalking time in the loop below, both to 5 s.
		guide.guideClickRocket = RacePrompt("GuideClickRocket", typeof(GuideTalking), typeof(GuideObjDestroy));
		guide.guideClickRocket.GetComponent<GuideObjDestroy>().destroyTime = 5f;
		// A talking step not acted on within 5 s of play is logged as failed.
		foreach (GameObject talking in new[] { guide.guideClickJump, guide.guideClickJump2, guide.guideSpeedUp, guide.guideSpeedUp2, guide.guideClickRocket })
			talking.GetComponent<GuideTalking>().destroyTime = 5f;
		// Prompts given no script types are blank prefabs.
		guide.guideClickFly = RacePrompt("GuideClickFly");
		guide.guideClickShop = RacePrompt("GuideClickShop");
		// This UIBtnChangePanel is added with no panel manager or panel name set here.
		guide.guideClickShop.transform.FindChild("Btn_Shop").gameObject.AddComponent<UIBtnChangePanel>();
		guide.guideClickShopBuy = RacePrompt("GuideClickShopBuy");
		guide.guideClickShopReturn = RacePrompt("GuideClickShopReturn");
		guide.guideClickShopReturn.transform.FindChild("ShopReturn").gameObject.AddComponent<UIBtnChangePanel>();
		guide.guideMagnetTip = RacePrompt("GuideMagnetTip");
		guide.guideNitrogenFinger = RacePrompt("GuideNitrogenFinger", typeof(GuideFingerAni));
		guide.guideClickDangerous = RacePrompt("GuideClickDangerous", typeof(GuideObjDestroy));
		// The dangerous-road prompt alone uses 3 s.
		guide.guideClickDangerous.GetComponent<GuideObjDestroy>().destroyTime = 3f;
		guide.bar = bar;
		guide.fc = RaceNode(null, "FingerControl").AddComponent<FingerControl>();
		guide.gEvent = gEvent;
		guide.UIParent = uiParent;

		story.UIParent = uiParent;
		// Story1 has seven children, so its button is index 6. Story2 lists Subtitle2 before
		// Subtitle1, so index 0 is Subtitle2 there. Story3 has nine children, with the button at
		// index 8.
		story.story1 = RaceStory("Story1", "Subtitle1", "Subtitle2", "Subtitle3", "Picture1", "Picture2", "Picture3", "StoryButton");
		story.story2 = RaceStory("Story2", "Subtitle2", "Subtitle1", "Subtitle3", "Picture1", "Picture2", "Picture3", "StoryButton");
		story.story3 = RaceStory("Story3", "Subtitle1", "Subtitle2", "Subtitle3", "Subtitle4", "Picture1", "Picture2", "Picture3", "Picture4", "StoryButton");
		// Story12 gets no children and no button.
		story.story12 = Engine.BlankPrefab("Story12");
	}

	static GameObject RacePrompt(string name, params System.Type[] scripts)
	{
		GameObject prompt = Engine.BlankPrefab(name);
		// Script types are added in the order given; with none, the prompt stays a bare prefab.
		foreach (System.Type t in scripts) prompt.AddComponent(t);
		return prompt;
	}
}
