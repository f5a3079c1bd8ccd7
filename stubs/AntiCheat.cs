// Stand-in for the anti-cheat toolkit's time detector (CodeStage.AntiCheat.Detectors): no time server
// is contacted; the online time is this machine's UTC clock, in milliseconds since 1 Jan 1900.
using System;

namespace CodeStage.AntiCheat.Detectors
{
	public class TimeCheatingDetector
	{
		public static double GetOnlineTime (string server)
		{
			return (DateTime.UtcNow - new DateTime (1900, 1, 1)).TotalMilliseconds;
		}
	}
}
