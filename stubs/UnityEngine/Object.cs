// Plain stand-in for the Unity engine, which can't be had here: the scene's objects, their
// components and transforms, with only the members that src/ and the start call.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		// As in Unity, a destroyed object counts as null.
		public static implicit operator bool (Object o)
		{
			return !(o is null) && !o.destroyed;
		}

		public static bool operator == (Object a, Object b)
		{
			return a ? ReferenceEquals (a, b) : !b;
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Unlike Unity, which sends OnEnable to the copy at once and points references into the
		/// cloned object at the copy's parts, this stub sends no OnEnable and copies each field as
		/// it is, so a reference to a part of the template still points at the template.
		/// </summary>
		public static GameObject Instantiate (GameObject original)
		{
			GameObject copy = original.Copy ();
			copy.transform.localPosition = original.transform.position;
			return copy;
		}

		/// <summary>
		/// Carried out at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj)
		{
			PlayerLoop.destroys.Add (obj);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		internal Component Copy ()
		{
			return (Component)MemberwiseClone ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke (string methodName, float time)
		{
			PlayerLoop.invokes.Add (new PlayerLoop.Call { target = this, method = methodName, due = PlayerLoop.time + time });
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			PlayerLoop.objects.Add (this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			bool wasActive = activeInHierarchy;
			if (wasActive && !value)
				PlayerLoop.Broadcast (this, "OnDisable");
			active = value;
			if (!wasActive && activeInHierarchy)
				PlayerLoop.Broadcast (this, "OnEnable");
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			foreach (Component component in components)
				if (component is T found)
					return found;
			return default (T);
		}

		internal GameObject Copy ()
		{
			GameObject copy = new GameObject (name) { tag = tag, active = active };
			foreach (Component component in components) {
				if (component is Transform)
					continue;
				Component twin = component.Copy ();
				twin.gameObject = copy;
				copy.components.Add (twin);
			}
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localEulerAngles = transform.localEulerAngles;
			copy.transform.localScale = transform.localScale;
			foreach (Transform child in transform.children)
				child.gameObject.Copy ().transform.SetParent (copy.transform);
			return copy;
		}
	}

	/// <summary>
	/// Only the parent's position is passed on to its children: nothing in this game rotates or
	/// scales a parent of what it places.
	/// </summary>
	public class Transform : Component
	{
		Transform _parent;
		internal List<Transform> children = new List<Transform> ();

		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = Vector3.one;

		public Vector3 position {
			get { return _parent is null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent is null ? value : value - _parent.position; }
		}

		/// <summary>
		/// Setting it keeps the world position.
		/// </summary>
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 world = position;
				SetParent (value);
				position = world;
			}
		}

		internal void SetParent (Transform newParent)
		{
			_parent?.children.Remove (this);
			_parent = newParent;
			newParent?.children.Add (this);
		}

		/// <summary>
		/// From the z angle: 0 is up, -90 is right.
		/// </summary>
		public Vector3 up {
			// Uses only this transform's own z angle, unlike Unity, which takes the world
			// rotation, parents included.
			get {
				double angle = localEulerAngles.z * System.Math.PI / 180;
				return new Vector3 ((float)-System.Math.Sin (angle), (float)System.Math.Cos (angle), 0);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public Transform FindChild (string childName)
		{
			// Matches a direct child by exact name only; Unity's lookup also follows
			// slash-separated paths.
			return children.Find (child => child.name == childName);
		}
	}
}
