// Stand-in for the Unity engine's GameObject: a named node with components, a tag, the active
// flag, Find by name, SendMessage, and the component shortcuts. A blank placeholder (for missing
// art and prefabs) answers a missing child or component with a blank one made on the spot.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly bool blank;
		internal bool asset;
		internal bool keptOnLoad;
		internal bool activeFlag = true;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false, false) { }

		internal GameObject(string name, bool blank, bool asset)
		{
			this.name = name;
			this.blank = blank;
			this.asset = asset;
			components.Add(new Transform { gameObjectRef = this });
			if (!asset) Engine.AddToScene(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeFlag; } internal set { activeFlag = value; } }

		public bool activeInHierarchy
		{
			get { return activeFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			bool wasActive = activeInHierarchy;
			activeFlag = value;
			Engine.ActiveChanged(this, wasActive);
		}

		public void SetActiveRecursively(bool state)
		{
			bool wasActive = activeInHierarchy;
			foreach (Transform t in transform.AllDescendants()) t.gameObject.activeFlag = state;
			activeFlag = state;
			Engine.ActiveChanged(this, wasActive);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (name.Contains("/"))
				{
					if (go.transform.parent == null && go.name == name.Split('/')[0])
					{
						Transform t = go.transform.Find(name.Substring(name.IndexOf('/') + 1));
						if (t != null) return t.gameObject;
					}
				}
				else if (go.name == name) return go;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponentInternal(typeof(T), true); }

		public Component AddComponent(Type type) { return AddComponentInternal(type, true); }

		internal Component AddComponentInternal(Type type, bool fill)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObjectRef = this;
			components.Add(c);
			if (fill && blank) Engine.FillReferences(c);
			if (c is MonoBehaviour mb) Engine.Register(mb);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		internal Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			// On a blank placeholder, a missing component of a concrete type is made on the spot
			// and returned, with its unset public object references filled; Unity's GetComponent
			// gives null instead.
			if (blank && !type.IsAbstract && type != typeof(MonoBehaviour) && type != typeof(Component) && type != typeof(Behaviour))
				return AddComponentInternal(type, true);
			return null;
		}

		public Component GetComponent(string type)
		{
			Type t = Engine.FindType(type);
			return t == null ? null : GetComponent(t);
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			foreach (Transform t in new[] { transform }.Concat(transform.AllDescendants()))
				foreach (Component c in t.gameObject.components)
					if (c is T found && !c.destroyed && t.gameObject.activeInHierarchy) return found;
			// When nothing matches, a blank placeholder makes the component on itself instead of
			// returning null as Unity does.
			return blank ? GetComponent<T>() : null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().Where(c => !c.destroyed).ToArray();
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
				received |= Engine.Invoke(mb, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}
}
