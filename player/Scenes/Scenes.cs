using UnityEngine;

/// <summary>
/// The scenes and prefabs that Unity's editor would hold, in their plainest form: each scene is a
/// few objects carrying the game's scripts; what the scripts only show (art, sounds, clips) is left
/// to blank placeholders.
/// </summary>
public static partial class Scenes
{
	public static void Register()
	{
		RegisterBoot();
		RegisterRace();
		RegisterEnd();
		RegisterMenus();
	}
}
