// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour: a component belongs to
// one GameObject; a MonoBehaviour's Awake, Start, Update, FixedUpdate, LateUpdate, OnGUI, OnEnable,
// OnDisable and OnDestroy are found by name (private or not) and run by the engine's frame loop;
// coroutines and Invoke run in scaled time.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject gameObjectRef;

		public GameObject gameObject { get { return gameObjectRef; } }
		public Transform transform { get { return gameObjectRef.transform; } }
		public override string name { get { return gameObjectRef.name; } set { gameObjectRef.name = value; } }
		public string tag { get { return gameObjectRef.tag; } set { gameObjectRef.tag = value; } }

		public T GetComponent<T>() where T : Component { return gameObjectRef.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObjectRef.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : Component { return gameObjectRef.GetComponentInChildren<T>(); }
		public T[] GetComponents<T>() where T : Component { return gameObjectRef.GetComponents<T>(); }

		public Animation animation { get { return gameObjectRef.animation; } }
		public Renderer renderer { get { return gameObjectRef.renderer; } }
		public Camera camera { get { return gameObjectRef.camera; } }
		public Rigidbody rigidbody { get { return gameObjectRef.rigidbody; } }
		public Collider collider { get { return gameObjectRef.collider; } }
		public AudioSource audio { get { return gameObjectRef.audio; } }
		public ParticleSystem particleSystem { get { return gameObjectRef.particleSystem; } }
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (this is MonoBehaviour mb) Engine.EnabledChanged(mb);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnableSent;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitFor;
		internal float resumeAt;
		internal int steppedFrame;
		internal bool done;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class AsyncOperation : YieldInstruction
	{
		internal bool done;
		public bool isDone { get { return done; } }
		/// <summary>
		/// In this stub progress jumps from 0 straight to 1 when the operation is done, while Unity
		/// reports the load's progress in between.
		/// </summary>
		public float progress { get { return done ? 1f : 0f; } }
	}
}
