// Stand-in for the Unity engine's Object: names, Unity's null for destroyed objects, Instantiate
// (a deep copy of the hierarchy whose inner references point at the copies), Destroy and
// DontDestroyOnLoad. Headless: nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public override string ToString() { return name; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			if (IsNull(x) || IsNull(y)) return IsNull(x) && IsNull(y);
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			GameObject go = copy as GameObject ?? (copy as Component)?.gameObject;
			if (go != null) { go.transform.position = position; go.transform.rotation = rotation; }
			return copy;
		}

		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The thing you want to instantiate is null.");
			if (original is GameObject go) return Copier.CopyHierarchy(go, null);
			if (original is Component c)
			{
				GameObject root = Copier.CopyHierarchy(c.gameObject, null);
				int index = c.gameObject.components.IndexOf(c);
				return root.components[index];
			}
			return original.CloneAsset();
		}

		internal virtual Object CloneAsset()
		{
			Object copy = (Object)MemberwiseClone();
			copy.name = name + "(Clone)";
			return copy;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Engine.ScheduleDestroy(obj, t);
		}

		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }

		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keptOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Component
		{
			foreach (GameObject go in Engine.SceneObjects())
				foreach (Component c in go.components)
					if (c is T t && go.activeInHierarchy) return t;
			return null;
		}
	}

	/// <summary>Deep copy of a hierarchy: components' serialised fields are copied, and references to
	/// objects inside the copied hierarchy are pointed at their copies.</summary>
	static class Copier
	{
		internal static GameObject CopyHierarchy(GameObject source, Transform parent)
		{
			var map = new Dictionary<Object, Object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root;
			using (Engine.DeferAwake())
			{
				root = CopyObject(source, map, pairs, true);
				foreach (var pair in pairs) CopyFields(pair.Key, pair.Value, map);
				if (parent != null) root.transform.parent = parent;
			}
			Engine.Trace("created " + root.name);
			return root;
		}

		static GameObject CopyObject(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs, bool root)
		{
			var copy = new GameObject(root ? source.name + "(Clone)" : source.name, source.blank, false);
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			map[source] = copy;
			Transform st = source.transform, ct = copy.transform;
			map[st] = ct;
			ct.localPosition = root ? st.position : st.localPosition;
			ct.localEulerAngles = st.localEulerAngles;
			ct.localScale = st.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component cc = copy.AddComponentInternal(c.GetType(), false);
				map[c] = cc;
				pairs.Add(new KeyValuePair<Component, Component>(c, cc));
			}
			foreach (Transform child in st.children.ToArray())
			{
				GameObject cg = CopyObject(child.gameObject, map, pairs, false);
				cg.transform.SetParentLocal(ct);
			}
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
			if (from is IEngineComponent ec)
			{
				((IEngineComponent)to).CopyFrom(from, v => CopyValue(v, map));
				return;
			}
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.FieldType.IsSubclassOf(typeof(Delegate))) continue;
					// Public readonly fields are copied too, though Unity does not serialise
					// readonly fields and leaves them at their constructed value in a copy.
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array a)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			// Any other reference, such as an instance of a plain serialisable class or a
			// dictionary, ends up shared by the original and the copy; Unity's Instantiate gives
			// the copy its own instance of a serialisable class and does not copy a dictionary at
			// all.
			return value;
		}
	}

	/// <summary>The engine's own components copy their state themselves; remap points a reference into the
	/// copied hierarchy at its copy.</summary>
	interface IEngineComponent
	{
		void CopyFrom(Component source, Func<object, object> remap);
	}
}
