using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The heads (rivals 1-40, and 100, the player's own) that the challenge invitation and
	/// the results load; the leaderboard holds them in this order (PhotoId n at n-1, 100 last).</summary>
	static readonly int[] headIds = Enumerable.Range(1, 40).Concat(new[] { 100 }).ToArray();

	/// <summary>The menu screens' own prefabs: the heads (buttons) and the recharge packs.</summary>
	static void RegisterMenus()
	{
		foreach (int id in headIds)
			Engine.RegisterPrefab("UI/Ranking/Heads/Head" + id, Engine.BlankPrefab("Head" + id)).AddComponent<UIButton>();
		for (int pack = 0; pack < 4; pack++)
		{
			RMBFrame(pack, "");
			RMBFrame(pack, "EN");
		}
	}

	/// <summary>UI/RMB/RMB_Frame&lt;N&gt; (and its English twin): pack N's list item, whose frame and
	/// buy button RMB_Buy both call RMBEvent.EZBuyN (RMBInit hands them the script); Money shows the
	/// price.</summary>
	static void RMBFrame(int pack, string edition)
	{
		GameObject frame = Engine.BlankPrefab("RMB_Frame" + pack + edition);
		frame.AddComponent<UIListItem>().methodToInvoke = "EZBuy" + pack;
		frame.transform.FindChild("RMB_Buy").gameObject.AddComponent<UIButton>().methodToInvoke = "EZBuy" + pack;
		frame.transform.FindChild("Money").gameObject.AddComponent<SpriteText>();
		Engine.RegisterPrefab("UI/RMB/RMB_Frame" + pack + edition, frame);
	}

	/// <summary>A screen script as a prefab carries it: the blank objects the stand-in makes for its
	/// object fields become prefabs of their own (the tips and frames it copies, named after the
	/// fields); what sits on the screen, and the other scripts, are wired by the caller.</summary>
	static T MenuScript<T>(GameObject screen) where T : MonoBehaviour
	{
		int before = screen.transform.childCount;
		T script = screen.AddComponent<T>();
		while (screen.transform.childCount > before)
			screen.transform.GetChild(before).parent = null;
		return script;
	}

	static GameObject MenuButton(GameObject screen, string name, MonoBehaviour script, string method)
	{
		UIButton button = screen.transform.FindChild(name).gameObject.AddComponent<UIButton>();
		button.scriptWithMethodToInvoke = script;
		button.methodToInvoke = method;
		return button.gameObject;
	}

	static SpriteText MenuText(GameObject parent, string name)
	{
		return parent.transform.FindChild(name).gameObject.AddComponent<SpriteText>();
	}

	/// <summary>The garage screen with its timed popups: EveryTimeTip (the challenge invitation, whose
	/// first child carries ChallengeTip) and EveryMarketing (the offer).</summary>
	static GameObject GarageScreen()
	{
		GameObject screen = Engine.BlankPrefab("CarGaragePrefabs");
		EveryTimeTip tips = MenuScript<EveryTimeTip>(screen);
		EveryMarketing marketing = MenuScript<EveryMarketing>(screen);
		tips.parent = screen;
		tips.marketing = marketing;
		// Unset until the first invitation finds the sound object (EZChallengeNo checks it).
		tips.ac = null;
		marketing.parent = screen;
		tips.challengeTip = Engine.BlankPrefab("challengeTip");
		tips.challengeTip.transform.FindChild("ChallengeFrame").gameObject.AddComponent<ChallengeTip>();
		return screen;
	}

	/// <summary>The leaderboard: RankInit and RankEvent wired to each other, the player's own line,
	/// the list, the heads, and the buttons (daily reward, endless mode, return).</summary>
	static GameObject RankingScreen()
	{
		GameObject screen = Engine.BlankPrefab("RankingPrefabs");
		RankInit init = MenuScript<RankInit>(screen);
		RankEvent events = MenuScript<RankEvent>(screen);
		init.rankEvent = events;
		events.init = init;
		init.parent = screen;
		init.heads = headIds.Select(id => (GameObject)Resources.Load("UI/Ranking/Heads/Head" + id)).ToArray();
		init.curPlayerRank = screen.transform.FindChild("Ranking_Player").gameObject;
		init.list = screen.transform.FindChild("Ranking_List").gameObject.AddComponent<UIScrollList>();
		init.everyDayBtn = MenuButton(screen, "Ranking_EveryDay", events, "EZEveryDay");
		MenuButton(screen, "Ranking_Endless", events, "EZInEndless");
		MenuButton(screen, "Ranking_Return", events, "EZReturn");
		return screen;
	}

	/// <summary>The upgrade screen: the four upgrade buttons (attributes 0-3, each with its price as
	/// child 0) and level texts, the coins, the guide (pointing at the second button, then at
	/// return), the navigation buttons and the exit prompt's button.</summary>
	static GameObject StrengthenScreen()
	{
		GameObject screen = Engine.BlankPrefab("StrengthenPrefabs");
		StrengthenInit init = MenuScript<StrengthenInit>(screen);
		StrengthenEvent events = MenuScript<StrengthenEvent>(screen);
		StrengthenGuide guide = MenuScript<StrengthenGuide>(screen);
		events.init = init;
		guide.init = init;
		guide.stEvent = events;
		init.parent = screen;
		init.audioClips = new[] { new AudioClip { name = "Strengthen_Succeed" }, new AudioClip { name = "Strengthen_Fail" } };
		init.updateBtns = new GameObject[4];
		init.levelTexts = new SpriteText[4];
		for (int i = 0; i < 4; i++)
		{
			init.updateBtns[i] = MenuButton(screen, "Strengthen_Update" + (i + 1), events, "EZBtn" + (i + 1));
			MenuText(init.updateBtns[i], "PriceFont");
			init.levelTexts[i] = MenuText(screen, "LevelFont" + (i + 1));
		}
		init.moneyText = MenuText(screen, "MoneyFont");
		guide.updateBtn = init.updateBtns[1];
		guide.returnBtn = MenuButton(screen, "Strengthen_Return", events, "EZReturn");
		MenuButton(screen, "Strengthen_SelectPlayer", events, "EZSkipSelectPlayer");
		MenuButton(screen, "Strengthen_Shop", events, "EZSkipShop");
		MenuButton(screen, "Strengthen_RMB", events, "EZJFDMoney");
		MenuButton(screen, "Strengthen_Exit", events, "CreateExitGame");
		return screen;
	}

	/// <summary>The item shop: ShopInit and ShopEvent wired to each other, the list its six rows go
	/// into, the row photos, the coins and the return button.</summary>
	static GameObject ShopScreen()
	{
		GameObject screen = Engine.BlankPrefab("ShopPrefabs");
		ShopInit init = MenuScript<ShopInit>(screen);
		ShopEvent events = MenuScript<ShopEvent>(screen);
		init.shopEvent = events;
		events.init = init;
		init.parent = screen;
		init.list = screen.transform.FindChild("Shop_List").gameObject.AddComponent<UIScrollList>();
		init.photos = Enumerable.Range(0, 6).Select(i => Engine.BlankPrefab("Shop_Photo" + i)).ToArray();
		init.moneyText = MenuText(screen, "MoneyFont");
		MenuButton(screen, "Shop_Return", events, "EZReturn");
		return screen;
	}

	/// <summary>The recharge shop: RMBInit and RMBEvent wired to each other, the list the packs go
	/// into, the packs' pictures, the coins, the shop button and the return button.</summary>
	static GameObject RMBScreen()
	{
		GameObject screen = Engine.BlankPrefab("RMBPrefabs");
		RMBInit init = MenuScript<RMBInit>(screen);
		RMBEvent events = MenuScript<RMBEvent>(screen);
		init.rmbEvent = events;
		events.init = init;
		init.parent = screen;
		init.list = screen.transform.FindChild("RMB_List").gameObject.AddComponent<UIScrollList>();
		init.props = Enumerable.Range(0, 4).Select(i => Engine.BlankPrefab("RMB_Prop" + i)).ToArray();
		init.moneyText = MenuText(screen, "MoneyFont");
		init.shopBtn = MenuButton(screen, "RMB_Shop", events, "EZSkipShop");
		init.shopBtn.AddComponent<BoxCollider>();
		MenuButton(screen, "RMB_Return", events, "EZReturn");
		return screen;
	}
}
