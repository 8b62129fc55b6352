// Plain stand-in for the Unity engine's services: saved prefs, input, time, art, physics bodies
// and sound. The renderer and the speaker are not rebuilt: a sprite only holds its texture, and a
// sound is printed.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Kept in a file in the working folder, so stars and characters last from one run to the next
	/// as on a device.
	/// </summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs {
			get {
				if (prefs == null)
					prefs = File.Exists (file) ? File.ReadAllLines (file).Select (line => line.Split ('=')).ToDictionary (pair => pair [0], pair => int.Parse (pair [1])) : new Dictionary<string, int> ();
				return prefs;
			}
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			int value;
			return Prefs.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Prefs [key] = value;
			Save ();
		}

		public static void DeleteAll ()
		{
			Prefs.Clear ();
			Save ();
		}

		static void Save ()
		{
			File.WriteAllLines (file, Prefs.Select (pair => pair.Key + "=" + pair.Value));
		}
	}

	public enum KeyCode
	{
		Escape = 27
	}

	/// <summary>
	/// Holds the frame's tap and Escape, set by the player loop.
	/// </summary>
	public static class Input
	{
		internal static bool tap, escape;

		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && tap;
		}

		public static bool GetKeyUp (KeyCode key)
		{
			return key == KeyCode.Escape && escape;
		}
	}

	public static class Time
	{
		public static readonly float deltaTime = 1f / 60f;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public int width, height;

		public Texture2D (int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;

		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, name = texture.name };
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public bool enabled = true;
	}

	/// <summary>
	/// A box of the given size round its object's position.
	/// </summary>
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 size;
	}

	public class Collision2D
	{
		public Transform transform;
	}

	public enum ForceMode2D
	{
		Force,
		Impulse
	}

	public class Rigidbody2D : Component
	{
		internal Vector3 velocity;

		public void AddForce (Vector2 force, ForceMode2D mode)
		{
			velocity += new Vector3 (force.x, force.y, 0) * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);
		}
	}

	public class ParticleSystem : Component
	{
		public Color startColor;
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot (AudioClip clip)
		{
			System.Console.WriteLine ("sound: " + clip.name);
		}
	}
}
