using System.Collections.Generic;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh engine with the player's scenes and an empty profile folder for each test.</summary>
public class TestGame
{
	public readonly List<string> Output = new List<string>();
	public readonly GamePlayer Player;

	public TestGame()
	{
		Engine.Reset();
		Debug.Echo = false;
		string dir = Path.Combine(Path.GetTempPath(), "racing-tests", Path.GetRandomFileName());
		Directory.CreateDirectory(dir);
		Application.persistentDataPath = dir;
		Player = new GamePlayer(Output.Add);
		Scenes.Register();
	}
}
