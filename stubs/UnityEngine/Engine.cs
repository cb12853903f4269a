// The engine stand-in's own loop (it has no counterpart in Unity's API): the scene's objects, the
// frame (Start, FixedUpdate, Update, coroutines, Invoke, LateUpdate, OnGUI, then destroys and a
// quit or a pending scene load), the app leaving and coming back, the scene and prefab registries
// the player fills, blank placeholders for missing art, and UnitySendMessage for callbacks from the
// Java side.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Queue<string[]> javaMessages = new Queue<string[]>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		static List<MonoBehaviour> deferred;
		static int fillDepth;
		internal static string pendingLevel;
		internal static AsyncOperation pendingOperation;
		static int pendingFrame;

		/// <summary>Receives what a person would see change: scene loads, objects made and destroyed.</summary>
		public static Action<string> Tracer;
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;
		public static int FrameCount { get; private set; }

		sealed class PendingInvoke
		{
			public MonoBehaviour owner;
			public string method;
			public float at;
		}

		internal static void Trace(string text) { Tracer?.Invoke(text); }

		/// <summary>Forgets every object, registry and setting: a fresh engine, as at a new start.</summary>
		public static void Reset()
		{
			Tracer = null;
			foreach (GameObject root in Roots().ToArray())
			{
				try { DestroyNow(root); }
				catch (Exception) { }
			}
			scene.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
			javaMessages.Clear(); scenes.Clear(); prefabs.Clear();
			Resources.cache.Clear();
			pendingLevel = null; pendingOperation = null; deferred = null; QuitRequested = false; FrameCount = 0;
			Time.Reset(); Input.Reset(); Application.Reset(); Random.InitState(0); PlayerPrefs.Reset();
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Makes the hierarchy a prefab served by Resources.Load(path): it leaves the scene.</summary>
		public static GameObject RegisterPrefab(string path, GameObject prefab)
		{
			foreach (Transform t in new[] { prefab.transform }.Concat(prefab.transform.AllDescendants()))
			{
				t.gameObject.asset = true;
				scene.Remove(t.gameObject);
				foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>()) behaviours.Remove(mb);
			}
			prefabs[path] = prefab;
			return prefab;
		}

		/// <summary>A blank placeholder object in the scene: missing children and components are made on
		/// demand, and components added to it get their unset public object references filled with
		/// blank children named after the fields.</summary>
		public static GameObject Blank(string name) { return new GameObject(name, true, false); }

		/// <summary>A blank placeholder prefab: outside the scene, like Blank otherwise.</summary>
		public static GameObject BlankPrefab(string name) { return new GameObject(name, true, true); }

		internal static Transform BlankChild(Transform parent, string name)
		{
			var child = new GameObject(name, true, parent.gameObject.asset);
			child.transform.SetParentLocal(parent);
			return child.transform;
		}

		internal static void FillReferences(Component c)
		{
			if (fillDepth > 3) return;
			fillDepth++;
			try
			{
				for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					{
						if (f.GetValue(c) != null) continue;
						object blank = BlankReference(c.gameObject, f.FieldType, f.Name);
						if (blank != null) f.SetValue(c, blank);
					}
				}
			}
			finally { fillDepth--; }
		}

		/// <summary>A referenced object is a blank child of the owner, as a prefab keeps the objects its
		/// scripts point at; a referenced asset (clip, material) is a blank of its type.</summary>
		static object BlankReference(GameObject owner, Type type, string name)
		{
			if (type == typeof(GameObject)) return BlankChild(owner.transform, name).gameObject;
			if (typeof(Component).IsAssignableFrom(type))
			{
				if (type.IsAbstract || type == typeof(MonoBehaviour) || type == typeof(Component) || type == typeof(Behaviour)) return null;
				return BlankChild(owner.transform, name).gameObject.AddComponentInternal(type, true);
			}
			if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(Object))
			{
				var o = (Object)Activator.CreateInstance(type, true);
				o.name = name;
				return o;
			}
			return null;
		}

		internal static void AddToScene(GameObject go) { scene.Add(go); }

		public static IEnumerable<GameObject> SceneObjects() { return scene.Where(g => !g.destroyed).ToArray(); }

		public static IEnumerable<GameObject> Roots() { return SceneObjects().Where(g => g.transform.parent == null); }

		internal static void Register(MonoBehaviour mb)
		{
			if (mb.gameObject.asset) return;
			behaviours.Add(mb);
			if (deferred != null) deferred.Add(mb);
			else Awaken(mb);
		}

		internal sealed class AwakeScope : IDisposable
		{
			readonly List<MonoBehaviour> outer;
			public AwakeScope() { outer = deferred; deferred = new List<MonoBehaviour>(); }
			public void Dispose()
			{
				List<MonoBehaviour> list = deferred;
				deferred = outer;
				foreach (MonoBehaviour mb in list)
				{
					if (outer != null) outer.Add(mb);
					else Awaken(mb);
				}
			}
		}

		/// <summary>Holds back Awake and OnEnable until the scope ends, as Unity does while it loads a scene
		/// or copies a prefab, so the fields are set first.</summary>
		public static IDisposable DeferAwake() { return new AwakeScope(); }

		static void Awaken(MonoBehaviour mb)
		{
			if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled && !mb.onEnableSent && !mb.destroyed)
			{
				mb.onEnableSent = true;
				Call(mb, "OnEnable");
			}
		}

		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			if (go.asset) return;
			bool now = go.activeInHierarchy;
			if (now == wasActive) return;
			foreach (Transform t in new[] { go.transform }.Concat(go.transform.AllDescendants()))
				foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToArray())
				{
					if (now) Awaken(mb);
					else if (mb.onEnableSent)
					{
						mb.onEnableSent = false;
						Call(mb, "OnDisable");
						coroutines.RemoveAll(c => c.owner == mb);
					}
				}
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb.gameObject.asset || !mb.gameObject.activeInHierarchy || !behaviours.Contains(mb)) return;
			if (mb.enabled) Awaken(mb);
			else if (mb.onEnableSent)
			{
				mb.onEnableSent = false;
				Call(mb, "OnDisable");
			}
		}

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static MethodInfo Method(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			if (!methods.TryGetValue(key, out MethodInfo m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
				methods[key] = m;
			}
			return m;
		}

		static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = Method(mb.GetType(), name, 0);
			if (m == null) return;
			object result = Run(m, mb, null);
			if (result is IEnumerator routine) StartCoroutine(mb, routine);
		}

		static object Run(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) when (e.InnerException != null)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		/// <summary>Calls a method by name, as SendMessage and EZ GUI do: with the value when it takes
		/// one, else without. False when the behaviour has no such method.</summary>
		public static bool Invoke(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = value != null ? Method(mb.GetType(), name, 1) : null;
			if (m != null)
			{
				object result = Run(m, mb, new[] { value });
				if (result is IEnumerator r) StartCoroutine(mb, r);
				return true;
			}
			m = Method(mb.GetType(), name, 0) ?? Method(mb.GetType(), name, 1);
			if (m == null) return false;
			object res = Run(m, mb, m.GetParameters().Length == 0 ? null : new object[] { DefaultOf(m.GetParameters()[0].ParameterType) });
			if (res is IEnumerator routine) StartCoroutine(mb, routine);
			return true;
		}

		static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.steppedFrame = FrameCount;
			co.waitFor = null;
			if (!co.routine.MoveNext())
			{
				co.done = true;
				coroutines.Remove(co);
				return;
			}
			object y = co.routine.Current;
			co.waitFor = y;
			if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
		}

		static bool Ready(Coroutine co)
		{
			if (co.steppedFrame == FrameCount) return false;
			switch (co.waitFor)
			{
				case WaitForSeconds _: return Time.time >= co.resumeAt;
				case Coroutine inner: return inner.done;
				case AsyncOperation op: return op.isDone;
				default: return true;
			}
		}

		internal static void AddInvoke(MonoBehaviour mb, string name, float time)
		{
			invokes.Add(new PendingInvoke { owner = mb, method = name, at = Time.time + time });
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj) { DestroyNow(obj, true); }

		/// <summary>Destroys at once; only the object named in the call is traced, not its children.</summary>
		static void DestroyNow(Object obj, bool trace)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject, false);
				foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
				go.transform.SetParentLocal(null);
				go.transform.destroyed = true;
				go.destroyed = true;
				scene.Remove(go);
				if (trace) Trace("destroyed " + go.name);
				return;
			}
			if (obj is Component comp)
			{
				if (comp is MonoBehaviour mb)
				{
					if (mb.onEnableSent) { mb.onEnableSent = false; Call(mb, "OnDisable"); }
					if (mb.awoken) Call(mb, "OnDestroy");
					behaviours.Remove(mb);
					coroutines.RemoveAll(c => c.owner == mb);
					invokes.RemoveAll(i => i.owner == mb);
				}
				if (comp is Transform && !comp.gameObject.destroyed) { DestroyNow(comp.gameObject, trace); return; }
				comp.gameObject.components.Remove(comp);
			}
			obj.destroyed = true;
		}

		/// <summary>The phone leaves the game (true) or comes back to it (false): OnApplicationPause goes to
		/// every running script, as Unity sends it.</summary>
		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (Runs(mb)) Invoke(mb, "OnApplicationPause", paused);
		}

		/// <summary>Queues a call from the Java side, delivered on the next frame as Unity's
		/// UnitySendMessage is: SendMessage to the active object of that name.</summary>
		public static void UnitySendMessage(string objectName, string method, string arg)
		{
			javaMessages.Enqueue(new[] { objectName, method, arg });
		}

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		/// <summary>One frame of the game.</summary>
		public static void Frame()
		{
			FrameCount++;
			while (javaMessages.Count > 0)
			{
				string[] m = javaMessages.Dequeue();
				GameObject target = GameObject.Find(m[0]);
				if (target != null) target.SendMessage(m[1], m[2], SendMessageOptions.DontRequireReceiver);
			}
			RunStarts();
			Time.Advance();
			if (Time.timeScale > 0)
			{
				foreach (MonoBehaviour mb in behaviours.ToArray()) if (Runs(mb) && mb.started) Call(mb, "FixedUpdate");
				foreach (GameObject go in SceneObjects())
					if (go.activeInHierarchy) foreach (Rigidbody rb in go.GetComponents<Rigidbody>()) rb.Step(Time.deltaTime);
			}
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (!Runs(mb)) continue;
				if (!mb.started) { mb.started = true; Call(mb, "Start"); }
				if (Runs(mb)) Call(mb, "Update");
			}
			foreach (PendingInvoke inv in invokes.ToArray())
			{
				if (Time.time < inv.at || !invokes.Contains(inv)) continue;
				invokes.Remove(inv);
				if (Runs(inv.owner)) Invoke(inv.owner, inv.method, null);
			}
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && !co.owner.destroyed && co.owner.gameObject.activeInHierarchy && Ready(co)) Step(co);
			foreach (GameObject go in SceneObjects())
			{
				foreach (Animation a in go.GetComponents<Animation>()) a.Advance(Time.deltaTime);
				foreach (AudioSource s in go.GetComponents<AudioSource>()) s.Advance(Time.deltaTime);
			}
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (Runs(mb) && mb.started) Call(mb, "LateUpdate");
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (Runs(mb) && mb.started) Call(mb, "OnGUI");
			GUI.EndFrame();
			Input.EndFrame();
			foreach (var d in destroys.ToArray())
			{
				if (d.Value > Time.time) continue;
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
			// A quit, as in Unity, destroys every object at the end of the frame.
			if (QuitRequested) foreach (GameObject go in Roots().ToArray()) DestroyNow(go);
			// An async load, as in Unity, finishes on a later frame: the loading screen's coroutines run once more.
			else if (pendingLevel != null && (pendingOperation == null || FrameCount > pendingFrame)) LoadNow();
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (Runs(mb) && !mb.started) { mb.started = true; Call(mb, "Start"); }
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count && !QuitRequested; i++) Frame();
		}

		/// <summary>Runs frames until the condition holds or the count runs out; true if it held.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition()) return true;
				Frame();
			}
			return condition();
		}

		/// <summary>Loads a registered scene now, as at the end of a frame.</summary>
		public static void LoadNow()
		{
			string name = pendingLevel;
			AsyncOperation op = pendingOperation;
			pendingLevel = null;
			pendingOperation = null;
			foreach (GameObject go in Roots().ToArray()) if (!go.keptOnLoad) DestroyNow(go, false);
			destroys.RemoveAll(d => d.Key.destroyed);
			Application.loadedLevelName = name;
			Trace("scene " + name);
			using (DeferAwake()) scenes[name]();
			if (op != null) op.done = true;
		}

		internal static void RequestLoad(string name, AsyncOperation op)
		{
			if (!scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLevel = name;
			pendingOperation = op;
			pendingFrame = FrameCount;
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			return null;
		}
	}
}
