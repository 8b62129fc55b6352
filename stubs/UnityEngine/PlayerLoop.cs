// Plain stand-in for the Unity engine's player loop: it loads a scene, then runs it one frame at
// a time, sending the messages that Unity sends by name, private methods included.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal class Call
		{
			public MonoBehaviour target;
			public string method;
			public float due;
		}

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Object> destroys = new List<Object> ();
		internal static List<Call> invokes = new List<Call> ();
		internal static float time;
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)> ();

		/// <summary>
		/// Destroys the old scene's objects, lets build make the new one's, then calls OnEnable,
		/// then Start, on every active behaviour.
		/// </summary>
		public static void Load (System.Action build)
		{
			foreach (GameObject g in objects.ToArray ())
				Kill (g);
			objects.Clear ();
			destroys.Clear ();
			invokes.Clear ();
			contacts.Clear ();
			build ();
			foreach (MonoBehaviour b in Running ())
				Send (b, "OnEnable", null);
			foreach (MonoBehaviour b in Running ())
				Begin (b);
		}

		/// <summary>
		/// One frame: its input, Start where not yet called, Update, a physics step, due Invokes,
		/// then pending Destroys.
		/// </summary>
		public static void Frame (bool tap, bool escape)
		{
			Input.tap = tap;
			Input.escape = escape;
			foreach (MonoBehaviour b in Running ())
				Begin (b);
			foreach (MonoBehaviour b in Running ())
				if (b.started)
					Send (b, "Update", null);
			Physics ();
			time += Time.deltaTime;
			foreach (Call call in invokes.FindAll (call => call.due <= time + 0.0001f)) {
				invokes.Remove (call);
				if (call.target)
					Send (call.target, call.method, null);
			}
			foreach (Object obj in destroys.ToArray ())
				Kill (obj);
			destroys.Clear ();
			objects.RemoveAll (g => g.destroyed);
			Input.tap = Input.escape = false;
		}

		/// <summary>
		/// Calls the method on every behaviour of the object that has it; false when none has.
		/// </summary>
		public static bool Send (GameObject g, string method, object arg = null)
		{
			bool found = false;
			foreach (Component component in g.components.ToArray ())
				if (component is MonoBehaviour b)
					found |= Send (b, method, arg);
			return found;
		}

		static bool Send (MonoBehaviour b, string method, object arg)
		{
			MethodInfo m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return false;
			m.Invoke (b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : new [] { arg }, null);
			return true;
		}

		/// <summary>
		/// Sends the message (OnEnable or OnDisable) to the enabled behaviours of an object and its
		/// active children.
		/// </summary>
		internal static void Broadcast (GameObject g, string message)
		{
			if (!g.activeSelf)
				return;
			foreach (Component component in g.components.ToArray ())
				if (component is MonoBehaviour b && b.enabled)
					Send (b, message, null);
			foreach (Transform child in g.transform.children.ToArray ())
				Broadcast (child.gameObject, message);
		}

		/// <summary>
		/// The enabled behaviours on active objects, each checked when its turn comes.
		/// </summary>
		static IEnumerable<MonoBehaviour> Running ()
		{
			foreach (GameObject g in objects.ToArray ())
				foreach (Component component in g.components.ToArray ())
					if (component is MonoBehaviour b && b && b.enabled && g.activeInHierarchy)
						yield return b;
		}

		static void Begin (MonoBehaviour b)
		{
			if (b.started)
				return;
			b.started = true;
			Send (b, "Start", null);
		}

		static void Kill (Object obj)
		{
			if (obj is GameObject g) {
				g.transform.SetParent (null);
				foreach (Transform child in g.transform.children.ToArray ())
					Kill (child.gameObject);
				foreach (Component component in g.components)
					component.destroyed = true;
			}
			obj.destroyed = true;
		}

		/// <summary>
		/// Rigidbodies move; two enabled colliders whose boxes begin to overlap both get
		/// OnTriggerEnter2D if either is a trigger, else OnCollisionEnter2D, once per contact.
		/// </summary>
		static void Physics ()
		{
			List<Collider2D> colliders = new List<Collider2D> ();
			foreach (GameObject g in objects) {
				if (!g.activeInHierarchy)
					continue;
				Rigidbody2D body = g.GetComponent<Rigidbody2D> ();
				if (body)
					g.transform.position += body.velocity * Time.deltaTime;
				foreach (Component component in g.components)
					if (component is Collider2D c && c.enabled)
						colliders.Add (c);
			}
			HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders [i], b = colliders [j];
					Vector3 d = a.transform.position - b.transform.position;
					if (System.Math.Abs (d.x) * 2 >= a.size.x + b.size.x || System.Math.Abs (d.y) * 2 >= a.size.y + b.size.y)
						continue;
					touching.Add ((a, b));
					if (contacts.Contains ((a, b)))
						continue;
					if (a.isTrigger || b.isTrigger) {
						Send (a.gameObject, "OnTriggerEnter2D", b);
						Send (b.gameObject, "OnTriggerEnter2D", a);
					} else {
						Send (a.gameObject, "OnCollisionEnter2D", new Collision2D { transform = b.transform });
						Send (b.gameObject, "OnCollisionEnter2D", new Collision2D { transform = a.transform });
					}
				}
			}
			contacts = touching;
		}
	}
}
