using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Runs the example as a user would: a fresh start on a saved game, then commands; returns what it printed.
static class Play
{
	public static string Run (string prefs, params string[] commands)
	{
		string file = Path.GetTempFileName ();
		File.WriteAllText (file, prefs.Replace (';', '\n'));
		StringWriter output = new StringWriter ();
		TextWriter console = Console.Out;
		Console.SetOut (output);
		try
		{
			Program.Start (file);
			foreach (string command in commands)
				Program.Execute (command);
		}
		finally
		{
			Console.SetOut (console);
		}
		string saved = File.ReadAllText (file);
		File.Delete (file);
		return output.ToString () + "\nsaved:\n" + saved;
	}
}
