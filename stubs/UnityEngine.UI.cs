// Stand-in for the Unity engine's UI parts that the game's scripts call: UnityEngine.UI, TextMesh Pro
// (TMPro) and Unity Analytics, whose events are printed instead of sent.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color (1f, 1f, 1f, 1f);
	}

	public class RawImage : Behaviour
	{
	}

	public class Text : Behaviour
	{
		public string text;
	}

	public class ScrollRect : Behaviour
	{
		public RectTransform content;
	}

	public class Button : Behaviour
	{
	}
}

namespace TMPro
{
	public class TextMeshProUGUI : Behaviour
	{
		public string text;
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent (string customEventName, IDictionary<string, object> eventData)
		{
			Console.WriteLine ("analytics: " + customEventName + " " + string.Join (", ", eventData.Select (p => p.Key + "=" + p.Value)));
		}
	}
}
