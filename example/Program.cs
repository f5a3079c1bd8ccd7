// The start: plays the engine's part for the game's scripts. Loads the scenes, runs frames and
// delivers the player's clicks, read as commands from standard input, one a line.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Facebook.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Non-public too, so click can call a script's private handlers.
	/// </summary>
	const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	static void Main (string[] args)
	{
		Start (args.Length > 0 ? args [0] : "PlayerPrefs.txt");
		string line;
		while ((line = Console.ReadLine ()) != null)
			Execute (line);
	}

	public static void Start (string prefsFile)
	{
		Engine.Reset ();
		// Prefs load before the scene is built because LoadScene wakes active scripts at once, and
		// an Awake may read saved values, as MasterWeaponList's does.
		PlayerPrefs.Load (prefsFile);
		Scenes.Register ();
		Engine.LoadScene ("RunesMainScene");
		Engine.Frame ();
	}

	public static void Execute (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		string[] rest = words.Skip (1).ToArray ();
		try
		{
			switch (words [0])
			{
			case "load":
				Engine.LoadScene (rest [0]);
				Engine.Frame ();
				break;
			case "click":
				// The object name may span words; Find strips it and leaves the method name and
				// its arguments in rest.
				Click (Find (rest, out rest), rest);
				Engine.Frame ();
				break;
			case "set":
				// The value is the remaining words rejoined with single spaces, so a text can hold
				// several words.
				Set (Find (rest, out rest), rest [0], string.Join (" ", rest.Skip (1)));
				Engine.Frame ();
				break;
			case "wait":
				// Seconds become frames of Engine.step, rounded: wait 1 runs 50 frames, wait 0.5
				// runs 25.
				for (int i = (int)Math.Round (double.Parse (rest [0], CultureInfo.InvariantCulture) / Engine.step); i > 0; i--)
					Engine.Frame ();
				break;
			case "show":
				if (rest.Length == 0)
					ShowScene ();
				else
					ShowObject (Find (rest, out rest));
				break;
			case "hide":
			case "unhide":
				FB.SetGameShown (words [0] == "unhide");
				break;
			default:
				Console.WriteLine ("unknown command: " + words [0]);
				break;
			}
		}
		catch (Exception e)
		{
			// A missing word, unknown object or failed conversion prints only its message, and the
			// frame the command would have run afterwards is skipped.
			Console.WriteLine (e.Message);
		}
	}

	// The longest run of words that names an object (an active one first); rest is what follows it.
	static GameObject Find (string[] words, out string[] rest)
	{
		for (int n = words.Length; n > 0; n--)
		{
			string name = string.Join (" ", words.Take (n));
			// False sorts before true and OrderBy is stable, so the earliest active object of that
			// name wins, and a hidden one only when none is active.
			GameObject found = Engine.Objects.Where (o => o.name == name).OrderBy (o => !o.activeInHierarchy).FirstOrDefault ();
			if (!(found is null))
			{
				rest = words.Skip (n).ToArray ();
				return found;
			}
		}
		throw new ArgumentException ("no object named " + string.Join (" ", words));
	}

	static void Click (GameObject target, string[] rest)
	{
		foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour> ())
		{
			// A match needs the name and exactly as many parameters as argument words; scripts are
			// tried in component order.
			MethodInfo method = script.GetType ().GetMethods (Members).FirstOrDefault (m => m.Name == rest [0] && m.GetParameters ().Length == rest.Length - 1);
			if (method == null)
				continue;
			// Words convert with the invariant culture, so decimals use a dot.
			object[] args = method.GetParameters ().Select ((p, i) => Convert.ChangeType (rest [i + 1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray ();
			// Engine.Invoke prints an exception from the method and returns null, so a non-void
			// method then shows null.
			object result = Engine.Invoke (script, method, args);
			if (method.ReturnType != typeof (void))
				Console.WriteLine (Format (result));
			return;
		}
		throw new ArgumentException (target.name + " has no method " + rest [0]);
	}

	static void Set (GameObject target, string field, string value)
	{
		if (field == "active")
		{
			target.SetActive (bool.Parse (value));
			return;
		}
		foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour> ())
		{
			// GetField with only a name sees public fields, so private ones cannot be set this
			// way.
			FieldInfo info = script.GetType ().GetField (field);
			if (info == null)
				continue;
			info.SetValue (script, Convert.ChangeType (value, info.FieldType, CultureInfo.InvariantCulture));
			return;
		}
		throw new ArgumentException (target.name + " has no field " + field);
	}

	static void ShowScene ()
	{
		Console.WriteLine ("scene " + Engine.sceneName);
		foreach (GameObject o in Engine.Objects)
			Console.WriteLine (o.name + (o.activeInHierarchy ? "" : " (hidden)") + string.Concat (o.GetComponents<Component> ().Select (Describe)));
	}

	// What a component shows; a disabled one shows nothing.
	static string Describe (Component c)
	{
		switch (c)
		{
		// Checked first, so a disabled Image, Text or other Behaviour adds nothing whatever its
		// type.
		case Behaviour b when !b.enabled:
			return "";
		case TextMeshProUGUI t:
			return " text=\"" + t.text?.Replace ("\n", "\\n") + "\"";
		case Text t:
			return " text=\"" + t.text + "\"";
		case Image i:
			return " sprite=" + Format (i.sprite);
		// Before Renderer, which would otherwise catch a SpriteRenderer first and drop its sprite.
		case SpriteRenderer s:
			return " sprite=" + Format (s.sprite) + " order=" + s.sortingOrder + " layer=" + s.sortingLayerName;
		case Renderer r:
			return " order=" + r.sortingOrder + " layer=" + r.sortingLayerName;
		case ParticleSystem p:
			return p.isPlaying ? " playing" : "";
		case Rigidbody2D body:
			return " velocity=" + body.velocity;
		case ScrollRect scroll:
			return " content=" + Format (scroll.content);
		}
		return "";
	}

	static void ShowObject (GameObject target)
	{
		foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour> ())
		{
			Console.WriteLine (script.GetType ().Name);
			// Only public fields declared on the script's own class, not inherited ones.
			foreach (FieldInfo field in script.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				Console.WriteLine ("  " + field.Name + " = " + Format (field.GetValue (script)));
		}
	}

	static string Format (object value)
	{
		switch (value)
		{
		// A destroyed Unity object compares equal to null, so this case comes before the name
		// cases.
		case UnityEngine.Object o when o == null:
			return "null";
		case Component c:
			return c.gameObject.name;
		case UnityEngine.Object o:
			return o.name;
		case null:
			return "null";
		// Before IEnumerable, since a string would otherwise print as a list of characters.
		case string s:
			return s;
		case IEnumerable list:
			// Lists format item by item, so a sprite list prints as [Sword0, Sword1].
			return "[" + string.Join (", ", list.Cast<object> ().Select (Format)) + "]";
		}
		return Convert.ToString (value, CultureInfo.InvariantCulture);
	}
}
