// Stand-in for the Unity engine's Animation, AudioSource and the other built-in components, state
// only: an animation plays a clip by name until the clip's length has passed (a blank placeholder
// makes a blank one-second clip for a name it lacks, as missing art); an audio source keeps its
// clip, mute, volume and loop and plays for its clip's length; a rigidbody's AddForce changes a
// velocity that moves the transform in fixed steps (no gravity, no collisions). Nothing is drawn
// or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time;
		public float speed = 1f;
		public WrapMode wrapMode;
		public bool enabled;
		public float length { get { return clip.length; } }
		internal bool Loops { get { return wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever; } }
	}

	public sealed class Animation : Behaviour, IEnumerable, IEngineComponent
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;
		public WrapMode wrapMode;

		public AnimationState this[string name]
		{
			get { return State(name); }
		}

		AnimationState State(string name)
		{
			AnimationState s = states.FirstOrDefault(x => x.name == name);
			if (s == null && gameObject.blank) s = AddState(new AnimationClip { name = name }, name);
			return s;
		}

		AnimationState AddState(AnimationClip c, string name)
		{
			states.RemoveAll(x => x.name == name);
			var s = new AnimationState { name = name, clip = c, wrapMode = c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode };
			states.Add(s);
			return s;
		}

		public void AddClip(AnimationClip c, string newName) { if (c != null) AddState(c, newName); }

		public AnimationClip GetClip(string name) { return State(name)?.clip; }

		public bool Play() { return clip != null && Play(clip.name); }

		public bool Play(string animation)
		{
			AnimationState s = State(animation);
			if (s == null && clip != null && clip.name == animation) s = AddState(clip, animation);
			if (s == null) return false;
			foreach (AnimationState other in states) other.enabled = false;
			s.enabled = true;
			s.time = 0f;
			return true;
		}

		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; } }

		public void Stop(string name)
		{
			AnimationState s = states.FirstOrDefault(x => x.name == name);
			if (s != null) { s.enabled = false; s.time = 0f; }
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = states.FirstOrDefault(x => x.name == name);
			return s != null && s.enabled;
		}

		public bool isPlaying { get { return states.Any(s => s.enabled); } }

		internal void Advance(float dt)
		{
			foreach (AnimationState s in states)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				if (!s.Loops && s.time >= s.length) { s.enabled = false; s.time = 0f; }
			}
		}

		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		void IEngineComponent.CopyFrom(Component source, Func<object, object> remap)
		{
			var a = (Animation)source;
			clip = a.clip;
			wrapMode = a.wrapMode;
			foreach (AnimationState s in a.states) AddState(s.clip, s.name).wrapMode = s.wrapMode;
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public sealed class AudioSource : Behaviour, IEngineComponent
	{
		public AudioClip clip;
		public bool mute;
		public bool loop;
		public bool playOnAwake = true;
		float vol = 1f;
		float played = -1f;
		/// <summary>The clips PlayOneShot was given, newest last.</summary>
		public readonly List<AudioClip> OneShots = new List<AudioClip>();

		public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }
		public bool isPlaying { get { return played >= 0f; } }
		public float time { get { return Math.Max(played, 0f); } set { if (isPlaying) played = value; } }

		public void Play() { if (clip != null) played = 0f; }
		/// <summary>
		/// The delay is ignored in this stub, which starts at once; Unity delays the start by that
		/// many samples.
		/// </summary>
		public void Play(ulong delay) { Play(); }
		public void Stop() { played = -1f; }
		public void PlayOneShot(AudioClip c) { OneShots.Add(c); }
		/// <summary>
		/// volumeScale is ignored in this stub, unlike Unity, which scales the one-shot's volume by
		/// it.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale) { OneShots.Add(c); }

		internal void Advance(float dt)
		{
			if (!isPlaying) return;
			played += dt;
			if (!loop && clip != null && played >= clip.length) played = -1f;
		}

		void IEngineComponent.CopyFrom(Component source, Func<object, object> remap)
		{
			var a = (AudioSource)source;
			clip = a.clip; mute = a.mute; loop = a.loop; playOnAwake = a.playOnAwake; vol = a.vol;
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component, IEngineComponent
	{
		Material mat;
		public bool enabled = true;
		public Material material { get { return mat ?? (mat = new Material { name = name }); } set { mat = value; } }

		void IEngineComponent.CopyFrom(Component source, Func<object, object> remap)
		{
			var r = (Renderer)source;
			enabled = r.enabled;
			if (r.mat != null) material = new Material { name = r.mat.name, color = r.mat.color };
		}
	}

	public sealed class Camera : Behaviour, IEngineComponent
	{
		public float orthographicSize = 4.8f;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects())
					if (go.tag == "MainCamera" && go.activeInHierarchy)
						foreach (Camera c in go.GetComponents<Camera>()) if (c.enabled) return c;
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		/// <summary>Orthographic mapping: the screen's centre is the camera's position, and the screen's
		/// height spans twice orthographicSize world units; z is the distance in front.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// Ignores the camera's rotation and always maps orthographically; Unity uses the
			// camera's orientation and its actual projection.
			float unit = 2f * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}

		void IEngineComponent.CopyFrom(Component source, Func<object, object> remap)
		{
			orthographicSize = ((Camera)source).orthographicSize;
		}
	}

	public enum ForceMode { Force, Impulse }

	/// <summary>A body of mass 1: an impulse adds to the velocity, a force adds over one fixed step.</summary>
	public sealed class Rigidbody : Component, IEngineComponent
	{
		public Vector3 velocity;

		public void AddForce(float x, float y, float z, ForceMode mode)
		{
			Vector3 force = new Vector3(x, y, z);
			velocity += mode == ForceMode.Impulse ? force : force * Time.fixedDeltaTime;
		}

		internal void Step(float dt) { transform.position += velocity * dt; }

		void IEngineComponent.CopyFrom(Component source, Func<object, object> remap) { velocity = ((Rigidbody)source).velocity; }
	}

	public class Collider : Component, IEngineComponent
	{
		public bool enabled = true;

		public virtual void CopyFrom(Component source, Func<object, object> remap)
		{
			enabled = ((Collider)source).enabled;
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		public override void CopyFrom(Component source, Func<object, object> remap)
		{
			base.CopyFrom(source, remap);
			size = ((BoxCollider)source).size;
		}
	}

	public sealed class ParticleSystem : Component, IEngineComponent
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Play(bool withChildren) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		void IEngineComponent.CopyFrom(Component source, Func<object, object> remap) { }
	}
}
