// Stand-in for the community script CSVReader: reads Resources/<file>.csv, a header row, then one
// dictionary a row; numbers are read as double, other cells as string.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public class CSVReader
{
	public static List<Dictionary<string, object>> Read (string file)
	{
		List<Dictionary<string, object>> list = new List<Dictionary<string, object>> ();
		string[] lines = File.ReadAllLines (Path.Combine (Resources.Folder, file + ".csv"));
		string[] header = lines [0].Split (',');
		for (int i = 1; i < lines.Length; i++)
		{
			string[] values = lines [i].Split (',');
			Dictionary<string, object> entry = new Dictionary<string, object> ();
			for (int j = 0; j < header.Length && j < values.Length; j++)
				entry [header [j]] = double.TryParse (values [j], NumberStyles.Float, CultureInfo.InvariantCulture, out double number) ? number : (object)values [j];
			list.Add (entry);
		}
		return list;
	}
}
