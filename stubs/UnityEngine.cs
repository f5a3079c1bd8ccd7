// Stand-in for the Unity engine's objects and components (UnityEngine) that the game's scripts call.
// Not the engine: plain C# classes, run by the frame loop in Engine.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static void Destroy (Object obj)
		{
			// Casts to GameObject, so passing a component throws an InvalidCastException in this
			// stub, unlike Unity, where Destroy on a component removes just that component from
			// its GameObject.
			Engine.destroyQueue.Add ((GameObject)obj);
		}

		/// <summary>
		/// Takes only a GameObject here; a component fails the cast, whereas Unity also accepts a
		/// component and keeps the GameObject it belongs to.
		/// </summary>
		public static void DontDestroyOnLoad (Object target)
		{
			((GameObject)target).persistent = true;
		}

		// A destroyed object equals null, as in the engine.
		public static bool operator == (Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object other)
		{
			return other is Object o && this == o;
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}
	}

	public class GameObject : Object
	{
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool persistent;

		public GameObject (string name, GameObject parent = null)
		{
			this.name = name;
			this.transform = AddComponent<Transform> ();
			if (parent != null)
			{
				this.transform.parent = parent.transform;
				parent.transform.children.Add (this.transform);
			}
			Engine.objects.Add (this);
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			if (!Engine.loading)
				Engine.Refresh (this);
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () where T : Component
		{
			return components.OfType<T> ().ToArray ();
		}

		public T GetComponentInChildren<T> (bool includeInactive = false) where T : Component
		{
			if (!includeInactive && !activeInHierarchy)
				return null;
			return GetComponent<T> () ?? transform.children.Select (c => c.gameObject.GetComponentInChildren<T> (includeInactive)).FirstOrDefault (c => c != null);
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Transform parent;
		internal List<Transform> children = new List<Transform> ();
	}

	public class RectTransform : Transform
	{
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		public void StartCoroutine (string methodName)
		{
			Engine.StartCoroutine (this, methodName);
		}

		public void StopCoroutine (string methodName)
		{
			Engine.coroutines.RemoveAll (r => r.owner == this && r.name == methodName);
		}

		public static void print (object message)
		{
			Console.WriteLine (message);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		// max is exclusive.
		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public static class Application
	{
		// The scene is swapped at the end of the frame.
		public static void LoadLevel (string name)
		{
			Engine.pendingScene = name;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public Vector3 normalized { get { return magnitude > 1E-05f ? this * (1 / magnitude) : new Vector3 (); } }

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color gray { get { return new Color (0.5f, 0.5f, 0.5f, 1f); } }
	}

	public static class ColorUtility
	{
		// Reads "#RRGGBBAA".
		public static bool TryParseHtmlString (string htmlString, out Color color)
		{
			color = default (Color);
			// Only the nine-character #RRGGBBAA form parses in this stub. Unity also accepts #RGB,
			// #RGBA and #RRGGBB and colour names such as red, all of which return false here.
			if (htmlString.Length != 9 || htmlString [0] != '#' || !uint.TryParse (htmlString.Substring (1), NumberStyles.HexNumber, null, out uint v))
				return false;
			color = new Color ((v >> 24) / 255f, (v >> 16 & 0xFF) / 255f, (v >> 8 & 0xFF) / 255f, (v & 0xFF) / 255f);
			return true;
		}
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play ()
		{
			Console.WriteLine ("sound: " + clip.name);
		}

		public void PlayOneShot (AudioClip clip)
		{
			Console.WriteLine ("sound: " + clip.name);
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Returns the first live Camera of any tag in this stub, whereas Unity's Camera.main
		/// returns the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Engine.Live<Camera> ().FirstOrDefault (); } }
	}

	public class Renderer : Component
	{
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class TrailRenderer : Renderer
	{
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> parameters = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value)
		{
			parameters [name] = value;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal HashSet<Collider2D> touching = new HashSet<Collider2D> ();
	}

	public class Rigidbody2D : Component
	{
		public Vector3 velocity;

		// A force over one physics step changes the velocity of a body of mass 1.
		public void AddForce (Vector3 force)
		{
			velocity = velocity + force * Engine.step;
		}
	}

	public static class Resources
	{
		internal static string Folder { get { return Path.Combine (AppContext.BaseDirectory, "Resources"); } }

		public static T[] LoadAll<T> (string path) where T : Object, new ()
		{
			return Directory.GetFiles (Path.Combine (Folder, path)).OrderBy (f => f).Select (f => new T { name = Path.GetFileNameWithoutExtension (f) }).ToArray ();
		}
	}

	// Kept in a key=value text file, written on every change.
	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, string> prefs = new Dictionary<string, string> ();

		public static void Load (string path)
		{
			file = path;
			prefs.Clear ();
			if (File.Exists (path))
			{
				foreach (string line in File.ReadAllLines (path).Where (l => l.Contains ('=')))
					prefs [line.Substring (0, line.IndexOf ('='))] = line.Substring (line.IndexOf ('=') + 1);
			}
		}

		public static string GetString (string key)
		{
			return prefs.TryGetValue (key, out string value) ? value : string.Empty;
		}

		public static int GetInt (string key)
		{
			int.TryParse (GetString (key), out int value);
			return value;
		}

		public static float GetFloat (string key)
		{
			float.TryParse (GetString (key), NumberStyles.Float, CultureInfo.InvariantCulture, out float value);
			return value;
		}

		public static void SetString (string key, string value)
		{
			prefs [key] = value;
			File.WriteAllLines (file, prefs.Select (p => p.Key + "=" + p.Value));
		}

		public static void SetInt (string key, int value)
		{
			SetString (key, value.ToString ());
		}
	}
}
