// Stand-in for the Unity engine's Resources and TextAsset: a path gives the prefab the player
// registered for it, else the data file under the game's Resources folder as a TextAsset, else a
// blank placeholder named after the path (missing art).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		/// <summary>The folder that holds the data files; the game's build copies them beside it.</summary>
		static readonly string DataFolder = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path)
		{
			if (Engine.prefabs.TryGetValue(path, out Object prefab)) return prefab;
			if (cache.TryGetValue(path, out Object known)) return known;
			Object found = null;
			string dir = Path.GetDirectoryName(Path.Combine(DataFolder, path));
			if (Directory.Exists(dir))
				foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
				{
					found = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
					break;
				}
			if (found == null) found = new GameObject(Path.GetFileName(path), true, true);
			cache[path] = found;
			return found;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }
	}
}
