using System;

public class LargeNumConverter
{
	static readonly string[] suffixes = { "", "K", "M", "B", "T" };

	/// <summary>
	/// Below 1000 the whole number; above, divided by the largest power of 1000 that fits, with at
	/// most two decimals and K, M, B or T.
	/// </summary>
	public static string setDmg (double dmg)
	{
		int power = 0;
		while (power < suffixes.Length - 1 && dmg >= Math.Pow (1000, power + 1))
		{
			power++;
		}
		if (power == 0)
		{
			return Math.Round (dmg).ToString ();
		}
		return (dmg / Math.Pow (1000, power)).ToString ("0.##") + suffixes [power];
	}
}
