using UnityEngine;

public static partial class Scenes
{
	static void RegisterBoot()
	{
		Engine.RegisterScene("Logo", Logo);
		Engine.RegisterScene("Loading", () => Engine.Blank("Loading").AddComponent<LoadingInit>());
		Engine.RegisterPrefab("UI/Prefabs/LoadingPrefabs", Engine.BlankPrefab("LoadingPrefabs")).AddComponent<LoadingInit>();
	}

	/// <summary>The logo scene: the billing object that lives on, and the logo screen.</summary>
	static void Logo()
	{
		Engine.Blank("GooglePlayBilling").AddComponent<Purchase>();
		Engine.Blank("Logo").AddComponent<LogoInit>();
	}
}
