using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game at the Logo scene and reads commands, one a line, from standard input or from
/// the file given as the first argument. `--data DIR` keeps the profile in DIR.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string script = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data" && i + 1 < args.Length) Application.persistentDataPath = args[++i];
			else script = args[i];
		}
		// Unity seeds its Random anew at each start.
		UnityEngine.Random.InitState(Environment.TickCount);
		var player = new GamePlayer(Console.WriteLine);
		player.Start();
		TextReader input = script != null ? new StreamReader(script) : Console.In;
		Console.WriteLine("Type 'help' for the commands.");
		string line;
		while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
		{
			if (script != null) Console.WriteLine("> " + line);
			player.Execute(line);
		}
		return 0;
	}
}
