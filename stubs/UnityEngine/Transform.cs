// Stand-in for the Unity engine's Transform: position (world, as the parent's position plus the
// local offset; rotation and scale do not carry down), local position, scale, Euler angles, the
// parent (set with the world position kept), children by index or name, Translate (along the
// object's own axes unless Space.World) and Rotate.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public sealed class Transform : Component, IEnumerable, IEngineComponent
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentRef;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Vector3 position
		{
			get { return parentRef == null ? localPosition : parentRef.position + localPosition; }
			set { localPosition = parentRef == null ? value : value - parentRef.position; }
		}

		public Vector3 eulerAngles
		{
			get { return parentRef == null ? localEulerAngles : parentRef.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parentRef == null ? value : value - parentRef.eulerAngles; }
		}

		public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } set { eulerAngles = value.eulerAngles; } }

		public Transform parent
		{
			get { return parentRef; }
			set
			{
				Vector3 world = position;
				Vector3 angles = eulerAngles;
				SetParentLocal(value);
				position = world;
				eulerAngles = angles;
			}
		}

		internal void SetParentLocal(Transform newParent)
		{
			if (parentRef != null) parentRef.children.Remove(this);
			parentRef = newParent;
			if (newParent != null) newParent.children.Add(this);
		}

		public Transform root { get { return parentRef == null ? this : parentRef.root; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			// A blank placeholder grows placeholder children up to the index instead of throwing,
			// as Unity does past the last child.
			if (gameObject.blank)
				while (children.Count <= index) Engine.BlankChild(this, "Child" + children.Count);
			if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
			return children[index];
		}

		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in current.children) if (c.name == part && !c.destroyed) { next = c; break; }
				if (next == null && current.gameObject.blank) next = Engine.BlankChild(current, part);
				if (next == null) return null;
				current = next;
			}
			return current;
		}

		public Transform FindChild(string name) { return Find(name); }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo) { position += relativeTo == Space.Self ? Rotated(translation) : translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }

		/// <summary>A direction along this object's own axes, as Unity turns it: z, then x, then y.</summary>
		Vector3 Rotated(Vector3 v)
		{
			Vector3 a = eulerAngles * Mathf.Deg2Rad;
			float x = v.x * Mathf.Cos(a.z) - v.y * Mathf.Sin(a.z), y = v.x * Mathf.Sin(a.z) + v.y * Mathf.Cos(a.z);
			float y2 = y * Mathf.Cos(a.x) - v.z * Mathf.Sin(a.x), z = y * Mathf.Sin(a.x) + v.z * Mathf.Cos(a.x);
			return new Vector3(x * Mathf.Cos(a.y) + z * Mathf.Sin(a.y), y2, -x * Mathf.Sin(a.y) + z * Mathf.Cos(a.y));
		}
		/// <summary>
		/// Adds to the local Euler angles, where Unity composes the turn with the current rotation
		/// about the object's own axes.
		/// </summary>
		public void Rotate(Vector3 eulers) { localEulerAngles += eulers; }
		public void Rotate(float x, float y, float z) { localEulerAngles += new Vector3(x, y, z); }


		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		internal IEnumerable<Transform> AllDescendants()
		{
			foreach (Transform c in children.ToArray())
			{
				yield return c;
				foreach (Transform d in c.AllDescendants()) yield return d;
			}
		}

		void IEngineComponent.CopyFrom(Component source, Func<object, object> remap) { }
	}
}
