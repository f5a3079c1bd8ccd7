// Stand-in for the community script PlayerPrefsX: arrays and colours kept as PlayerPrefs strings,
// entries joined by '|'. A missing key gives an empty array.
using System;
using System.Globalization;
using UnityEngine;

public class PlayerPrefsX
{
	public static string[] GetStringArray (string key)
	{
		string value = PlayerPrefs.GetString (key);
		return value == string.Empty ? new string[0] : value.Split ('|');
	}

	public static void SetStringArray (string key, string[] stringArray)
	{
		PlayerPrefs.SetString (key, string.Join ("|", stringArray));
	}

	public static int[] GetIntArray (string key)
	{
		return Array.ConvertAll (GetStringArray (key), int.Parse);
	}

	public static void SetIntArray (string key, int[] intArray)
	{
		PlayerPrefs.SetString (key, string.Join ("|", intArray));
	}

	public static Color GetColor (string key)
	{
		float[] c = Array.ConvertAll (GetStringArray (key), s => float.Parse (s, CultureInfo.InvariantCulture));
		return c.Length == 4 ? new Color (c [0], c [1], c [2], c [3]) : default (Color);
	}

	public static void SetColor (string key, Color color)
	{
		SetStringArray (key, Array.ConvertAll (new[] { color.r, color.g, color.b, color.a }, f => f.ToString (CultureInfo.InvariantCulture)));
	}
}
