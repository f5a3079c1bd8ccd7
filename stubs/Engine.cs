// Stand-in for the Unity engine's player loop, the host side of UnityEngine: scenes registered by the
// program that plays the engine's part, activation messages, frames, coroutines, 2D trigger contacts
// and end-of-frame destruction. An exception in a script is printed and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each frame advances the clock by this fixed 20 ms times Time.timeScale, whereas Unity
		/// frames last as long as they take.
		/// </summary>
		public const float step = 0.02f;
		public static string sceneName;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<GameObject> destroyQueue = new List<GameObject> ();
		internal static List<Routine> coroutines = new List<Routine> ();
		internal static string pendingScene;
		internal static bool loading;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static long clock;
		const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public long resumeAt;
		}

		public static IEnumerable<GameObject> Objects { get { return objects; } }

		public static void RegisterScene (string name, Action build)
		{
			scenes [name] = build;
		}

		// Unloads all but the objects kept with DontDestroyOnLoad, builds the scene, then wakes what is
		// active in it.
		public static void LoadScene (string name)
		{
			foreach (GameObject o in objects.ToArray ())
			{
				if (!Persistent (o))
					Kill (o);
			}
			sceneName = name;
			loading = true;
			scenes [name] ();
			loading = false;
			foreach (GameObject o in objects.Where (o => o.transform.parent == null).ToArray ())
				Refresh (o);
			Flush ();
		}

		public static void Reset ()
		{
			foreach (GameObject o in objects.ToArray ())
				Kill (o);
			pendingScene = null;
			Time.timeScale = 1;
		}

		public static void Frame ()
		{
			clock += (long)Math.Round (step * 1000 * Time.timeScale);
			List<MonoBehaviour> behaviours = Live<MonoBehaviour> ();
			foreach (MonoBehaviour b in behaviours.Where (b => !b.started && b.live))
			{
				b.started = true;
				Send (b, "Start");
			}
			foreach (MonoBehaviour b in behaviours.Where (b => b.started && b.live))
				Send (b, "Update");
			List<Collider2D> colliders = Live<Collider2D> ();
			// Only circle triggers are tested, by centre distance against the summed radii;
			// OnTriggerEnter2D reaches only the trigger's own object, and since touching is never
			// cleared and no exit is sent, a pair fires once, whereas Unity also messages the
			// other object, sends OnTriggerExit2D and fires again on re-entry.
			foreach (CircleCollider2D trigger in colliders.OfType<CircleCollider2D> ().Where (c => c.isTrigger))
			{
				foreach (Collider2D other in colliders.Where (c => c.gameObject != trigger.gameObject && !trigger.touching.Contains (c)))
				{
					float reach = trigger.radius + (other is CircleCollider2D circle ? circle.radius : 0);
					if ((other.transform.position - trigger.transform.position).magnitude > reach)
						continue;
					trigger.touching.Add (other);
					foreach (MonoBehaviour b in trigger.gameObject.GetComponents<MonoBehaviour> ())
						Send (b, "OnTriggerEnter2D", other);
				}
			}
			foreach (Routine r in coroutines.ToArray ())
			{
				if (coroutines.Contains (r) && clock >= r.resumeAt)
					Resume (r);
			}
			Flush ();
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				LoadScene (scene);
			}
		}

		// Calls a script's method; an exception it throws is printed, as the engine's console does.
		public static object Invoke (object target, MethodInfo method, params object[] args)
		{
			try
			{
				return method.Invoke (target, args);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine (e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
				return null;
			}
		}

		internal static List<T> Live<T> () where T : Component
		{
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.GetComponents<T> ()).ToList ();
		}

		// Awake the first time an object is active, then OnEnable; OnDisable when it stops being active.
		internal static void Refresh (GameObject go)
		{
			bool on = go.activeInHierarchy;
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour> ().Where (b => b.live != on))
			{
				b.live = on;
				if (on && !b.awoken)
				{
					b.awoken = true;
					Send (b, "Awake");
				}
				Send (b, on ? "OnEnable" : "OnDisable");
			}
			foreach (Transform child in go.transform.children.ToArray ())
				Refresh (child.gameObject);
		}

		internal static void StartCoroutine (MonoBehaviour owner, string name)
		{
			Routine r = new Routine { owner = owner, name = name, body = (IEnumerator)owner.GetType ().GetMethod (name, Methods).Invoke (owner, null) };
			coroutines.Add (r);
			Resume (r);
		}

		// Runs a coroutine to its next yield; WaitForSeconds counts scaled time.
		static void Resume (Routine r)
		{
			try
			{
				if (!r.body.MoveNext ())
					coroutines.Remove (r);
				else
					r.resumeAt = clock + (r.body.Current is WaitForSeconds w ? (long)Math.Round (w.seconds * 1000) : 0);
			}
			catch (Exception e)
			{
				Console.WriteLine (e.GetType ().Name + ": " + e.Message);
				coroutines.Remove (r);
			}
		}

		static void Send (MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo method = b.GetType ().GetMethod (message, Methods);
			if (method != null)
				Invoke (b, method, args);
		}

		static bool Persistent (GameObject o)
		{
			return o.persistent || (o.transform.parent != null && Persistent (o.transform.parent.gameObject));
		}

		static void Flush ()
		{
			foreach (GameObject o in destroyQueue.ToArray ())
				Kill (o);
			destroyQueue.Clear ();
		}

		static void Kill (GameObject o)
		{
			if (o.destroyed)
				return;
			// Kill sends no OnDestroy, unlike Unity, which sends it to a destroyed object's awoken
			// scripts.
			o.destroyed = true;
			o.components.ForEach (c => c.destroyed = true);
			Refresh (o);
			foreach (Transform child in o.transform.children.ToArray ())
				Kill (child.gameObject);
			coroutines.RemoveAll (r => ReferenceEquals (r.owner.gameObject, o));
			o.transform.parent?.children.Remove (o.transform);
			objects.Remove (o);
		}
	}
}
