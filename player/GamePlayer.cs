/*
 * Drives the game from typed text. Start must run first: it routes the engine's trace lines and
 * every SpriteText change to the output action, registers the scenes and loads Logo. After that,
 * each line goes through Execute, which splits it into words and hands the lowercased command to
 * Run. Run turns a command into input set on Input, FingerGestures, GUI or Application. Each
 * command that acts on the game then runs one or more Engine frames so the game reacts before the
 * next line. Show and Profile only print: the scene tree, and the saved profile's public fields.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does Unity's part: registers the scenes and prefabs, starts at the Logo scene, runs frames and
/// turns typed commands into input. It prints what a person would see change.
/// </summary>
public class GamePlayer
{
	/// <summary>
	/// Receives every line this class prints, including engine traces and text changes hooked in
	/// Start.
	/// </summary>
	readonly Action<string> output;

	public GamePlayer(Action<string> output)
	{
		this.output = output;
	}

	public const string Help = @"Commands:
  frames [N]            run N frames (1/60 s each; default 1)
  seconds S             run S seconds of frames
  tap NAME              tap the button (or OnGUI button) called NAME
  call SCRIPT.METHOD [ARG]  call a screen script's handler by name, as its prefab's button does
  key KEY               press a key (Escape, A, B, I, O) for one frame
  touch X Y             a finger taps the screen at X,Y
  swipe X1 Y1 X2 Y2     a finger swipes from X1,Y1 to X2,Y2
  shake                 shake the phone: tilted left one frame, right the next
  away                  the phone leaves the game for a moment and comes back
  android               run as on Android
  race MAP LEVEL        start a race as the level-select screen would (map 0-2, level 0-15)
  race                  start the race already selected (after a challenge)
  load SCENE            load a scene directly
  show                  list the scene's objects with their texts
  profile               print the saved player's figures
  quit                  quit the game";

	/// <summary>Registers the scenes and prefabs and loads the Logo scene.</summary>
	public void Start()
	{
		// Both hooks are set before any scene registers or loads, so output produced while Logo is
		// being built is printed too.
		Engine.Tracer = text => output(text);
		SpriteText.TextChanged = t => output("text " + t.name + ": " + t.Text);
		Scenes.Register();
		Application.LoadLevel("Logo");
		Engine.LoadNow();
	}

	public void Execute(string line)
	{
		// Empty entries are dropped, so "tap  Play" gives two words. A line of spaces gives none
		// and is ignored, as is a line whose first word starts with #.
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		try
		{
			// Only the command is lowercased (invariant culture, so "TAP" matches on any locale).
			// Arguments keep their case because object and script names are compared exactly.
			Run(words[0].ToLowerInvariant(), words.Skip(1).ToArray());
		}
		catch (Exception e)
		{
			// A handler called through reflection surfaces as a TargetInvocationException, so the
			// inner message is printed instead. A missing argument or a bad number also lands
			// here, so one bad line never ends the session.
			output("error: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).Message);
		}
	}

	void Run(string command, string[] a)
	{
		switch (command)
		{
			case "help": output(Help); break;
			case "frames": Engine.Frames(a.Length > 0 ? int.Parse(a[0]) : 1); break;
			// Rounds up to whole frames: "seconds 0.51" gives ceiling(30.6) = 31 frames.
			case "seconds": Engine.Frames((int)Math.Ceiling(Number(a[0]) * 60)); break;
			// The words are joined again with single spaces, so a name containing spaces can be
			// tapped.
			case "tap": Tap(string.Join(" ", a)); break;
			case "call": Call(a[0], a.Length > 1 ? string.Join(" ", a.Skip(1)) : null); break;
			// The key name is parsed ignoring case ("escape" works). The frame lets the game see
			// the press.
			case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[0], true)); Engine.Frame(); break;
			case "touch": Touch(new Vector2(Number(a[0]), Number(a[1]))); break;
			case "swipe": Swipe(new Vector2(Number(a[0]), Number(a[1])), new Vector2(Number(a[2]), Number(a[3]))); break;
			// Tilts left for one frame and right for the next, then resets to zero so later frames
			// see no tilt.
			case "shake": Input.acceleration = new Vector3(-1f, 0f, 0f); Engine.Frame(); Input.acceleration = new Vector3(1f, 0f, 0f); Engine.Frame(); Input.acceleration = Vector3.zero; break;
			case "away": Engine.ApplicationPause(true); Engine.Frame(); Engine.ApplicationPause(false); Engine.Frame(); break;
			case "android": Application.platform = RuntimePlatform.Android; output("platform Android"); break;
			case "race": Race(a); break;
			case "load": Application.LoadLevel(a[0]); Engine.Frame(); break;
			case "show": Show(); break;
			case "profile": Profile(); break;
			case "quit": Application.Quit(); Engine.Frame(); break;
			default: output("unknown command '" + command + "'; type 'help'"); break;
		}
	}

	/// <summary>
	/// Invariant culture makes "1.5" parse the same whatever the machine's locale.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Taps the active button of that name; an OnGUI button when no object has the name.</summary>
	public void Tap(string name)
	{
		// Only objects active in the hierarchy count. Among them, the first one carrying a
		// UIButton is tapped.
		UIButton button = Engine.SceneObjects().Where(g => g.name == name && g.activeInHierarchy)
			.Select(g => g.GetComponent<UIButton>()).FirstOrDefault(b => b != null);
		if (button != null) button.Tap();
		else
		{
			GameObject target = Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
			// GUI.Click is tried only when no active object has the name. An active object without
			// a UIButton is just reported.
			if (target == null) { GUI.Click(name); output("no button '" + name + "' in the scene; tried as an on-screen label"); }
			else output("'" + name + "' is not a button");
		}
		// One frame runs whether or not anything was tapped.
		Engine.Frame();
	}

	/// <summary>Calls a handler by name on the first active script of that class.</summary>
	public void Call(string scriptAndMethod, string arg)
	{
		// The last dot splits the text: "A.B.C" gives script "A.B" and method "C".
		int dot = scriptAndMethod.LastIndexOf('.');
		if (dot < 0) { output("write SCRIPT.METHOD"); return; }
		string script = scriptAndMethod.Substring(0, dot), method = scriptAndMethod.Substring(dot + 1);
		// Matches the component's type name. The first match in scene-object order wins, taken
		// only from active objects.
		MonoBehaviour target = Engine.SceneObjects().Where(g => g.activeInHierarchy)
			.SelectMany(g => g.GetComponents<MonoBehaviour>()).FirstOrDefault(m => m.GetType().Name == script);
		if (target == null) output("no active " + script + " in the scene");
		else if (!Engine.Invoke(target, method, arg)) output(script + " has no handler " + method);
		Engine.Frame();
	}

	/// <summary>A tap: the finger goes down and up at one point.</summary>
	public void Touch(Vector2 at)
	{
		// The finger-down event is raised once. Then a Began touch and an Ended touch each last
		// one frame.
		FingerGestures.RaiseFingerDown(0, at);
		Input.SetTouches(new UnityEngine.Touch { position = at, phase = TouchPhase.Began, tapCount = 1 });
		Engine.Frame();
		Input.SetTouches(new UnityEngine.Touch { position = at, phase = TouchPhase.Ended, tapCount = 1 });
		Engine.Frame();
	}

	/// <summary>A swipe: the finger goes down, moves through the midpoint to the end, and lifts.</summary>
	public void Swipe(Vector2 from, Vector2 to)
	{
		FingerGestures.RaiseFingerDown(0, from);
		Input.SetTouches(new UnityEngine.Touch { position = from, phase = TouchPhase.Began });
		Engine.Frame();
		// Two Moved frames each carry half the delta. From (0,0) to (100,40): the first sits at
		// (50,20) and the second at (100,40), each with delta (50,20), together adding up to the
		// whole move.
		Input.SetTouches(new UnityEngine.Touch { position = (from + to) / 2f, deltaPosition = (to - from) / 2f, phase = TouchPhase.Moved });
		Engine.Frame();
		Input.SetTouches(new UnityEngine.Touch { position = to, deltaPosition = (to - from) / 2f, phase = TouchPhase.Moved });
		Engine.Frame();
		Input.SetTouches(new UnityEngine.Touch { position = to, phase = TouchPhase.Ended });
		Engine.Frame();
	}

	/// <summary>Starts a race as the level-select screen does: the map and level chosen, then the loading
	/// screen; with no arguments, the selection already made.</summary>
	public void Race(string[] a)
	{
		if (a.Length >= 2)
		{
			int map = int.Parse(a[0]), level = int.Parse(a[1]);
			// Range and lock are checked before anything loads. levelLock is indexed [map, level].
			if (map < 0 || map > 2 || level < 0 || level > 15) { output("map 0-2, level 0-15"); return; }
			if (SelectLevelInit.levelLock[map, level]) { output("level " + map + "-" + level + " is locked"); return; }
			SelectLevelInit.LoadLevel(map, level);
		}
		else
		{
			// With fewer than two arguments, loadType is set to 0 before the Loading scene is
			// requested.
			LoadingInit.loadType = 0;
			Application.LoadLevel("Loading");
		}
		Engine.Frame();
	}

	public void Show()
	{
		foreach (GameObject root in Engine.Roots()) Show(root.transform, 0);
	}

	void Show(Transform t, int depth)
	{
		GameObject go = t.gameObject;
		string scripts = string.Join(",", go.GetComponents<MonoBehaviour>().Select(m => m.GetType().Name));
		SpriteText text = go.GetComponents<SpriteText>().FirstOrDefault();
		// Indents two spaces per depth level. It marks objects not active in the hierarchy and
		// lists their scripts. It quotes the first SpriteText's text only when that text is not
		// empty.
		output(new string(' ', depth * 2) + go.name + (go.activeInHierarchy ? "" : " (hidden)")
			+ (scripts.Length > 0 ? " [" + scripts + "]" : "") + (text != null && text.Text != "" ? " \"" + text.Text + "\"" : ""));
		for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
	}

	public void Profile()
	{
		PlayerProfile p = StaticInfo.Profile;
		if (p == null) { output("no profile loaded yet"); return; }
		foreach (FieldInfo f in typeof(PlayerProfile).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object v = f.GetValue(p);
			// Arrays are tested first because an array is also an IList: an array prints in full,
			// another list only by its count, and anything else as an invariant-culture string.
			string text = v is Array arr ? "[" + string.Join(",", arr.Cast<object>()) + "]"
				: v is System.Collections.IList list ? list.Count + " entries" : Convert.ToString(v, CultureInfo.InvariantCulture);
			output(f.Name + " = " + text);
		}
	}
}
