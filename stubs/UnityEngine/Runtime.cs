// Stand-in for the Unity engine's Time, Input, Application, Screen, PlayerPrefs, Debug, GUI and
// attributes. Time steps 1/60 s a frame times timeScale; input is what the player fed in for
// this frame; the profile folder (persistentDataPath) can be set by the player or a test.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public const float FrameSeconds = 1f / 60f;
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float fixedDeltaTime = FrameSeconds;
		public static float time { get; private set; }

		internal static void Advance()
		{
			// A fixed 1/60 s step times timeScale, where Unity measures the real length of each
			// frame; at timeScale 0.5 this is exactly 1/120 s.
			deltaTime = FrameSeconds * timeScale;
			time += deltaTime;
		}

		internal static void Reset() { timeScale = 1f; deltaTime = 0f; time = 0f; }
	}

	public enum KeyCode { Escape, A, B, I, O }

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
		public int tapCount;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static Touch[] touchList = new Touch[0];
		public static Vector3 acceleration { get; set; }

		/// <summary>Presses a key for the next frame.</summary>
		public static void PressKey(KeyCode key) { down.Add(key); }

		/// <summary>Sets the touches that the next frame sees.</summary>
		public static void SetTouches(params Touch[] touches) { touchList = touches; }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static int touchCount { get { return touchList.Length; } }
		public static Touch GetTouch(int index) { return touchList[index]; }

		internal static void EndFrame() { down.Clear(); touchList = new Touch[0]; }

		internal static void Reset() { EndFrame(); acceleration = Vector3.zero; }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static string loadedLevelName { get; internal set; } = "";
		static string dataPath;

		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null)
					dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "racing-game");
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			// Unity's persistentDataPath is read-only; here it can be set, and setting it drops
			// the loaded PlayerPrefs so they are read again from the new folder.
			set { dataPath = value; PlayerPrefs.Reset(); }
		}

		public static void LoadLevel(string name) { Engine.RequestLoad(name, null); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation();
			Engine.RequestLoad(name, op);
			return op;
		}

		public static void Quit() { Engine.QuitRequested = true; Engine.Trace("quit"); }

		/// <summary>Writes the screenshot file; headless, it holds a blank picture.</summary>
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new byte[0]);
		}

		internal static void Reset() { platform = RuntimePlatform.WindowsPlayer; loadedLevelName = ""; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	/// <summary>Key-value settings, kept in a file in persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int i = line.IndexOf('=');
							if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
						}
				}
				return values;
			}
		}

		static void Set(string key, string value)
		{
			Values[key] = value;
			// Rewrites the whole file on every Set, where Unity keeps changes in memory until
			// PlayerPrefs.Save or quit.
			File.WriteAllLines(FilePath, values.Select(kv => kv.Key + "=" + kv.Value));
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }

		internal static void Reset() { values = null; }
	}

	public static class Debug
	{
		/// <summary>False keeps the console quiet (tests).</summary>
		public static bool Echo = true;

		public static void Log(object message)
		{
			if (Echo) Console.WriteLine("[log] " + (message == null ? "Null" : message.ToString()));
		}
		public static void LogError(object message) { Log("error: " + message); }
	}

	public static class GUI
	{
		static string clicked;

		/// <summary>Clicks the OnGUI button with this label on the next frame.</summary>
		public static void Click(string label) { clicked = label; }

		/// <summary>
		/// Draws nothing; true only while the label equals the one passed to Click, where Unity
		/// draws the button and reports a real click.
		/// </summary>
		public static bool Button(Rect position, string text) { return text == clicked; }

		internal static void EndFrame() { clicked = null; }
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
