// Stand-in for the Facebook SDK (Facebook.Unity): no service is contacted. Init keeps the callback
// that the game registers for being hidden or shown; the host reports that through SetGameShown.
using System;

namespace Facebook.Unity
{
	public static class FB
	{
		static Action<bool> onHideUnity;

		public static void Init (Action onInitComplete, Action<bool> onHideUnity)
		{
			FB.onHideUnity = onHideUnity;
			onInitComplete?.Invoke ();
		}

		public static void SetGameShown (bool isGameShown)
		{
			onHideUnity?.Invoke (isGameShown);
		}
	}
}
