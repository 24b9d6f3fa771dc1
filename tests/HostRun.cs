// Drives the host in-process: boots the game and runs host commands, returning what they print.
using System;
using System.IO;
using Host;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace Tests
{
	public static class HostRun
	{
		// A prefs file with the given "key value" lines, for a precondition set before the start.
		public static string Prefs (params string[] lines)
		{
			string file = Path.GetTempFileName ();
			File.WriteAllLines (file, lines);
			return file;
		}

		public static string Boot (string prefsFile, params string[] commands)
		{
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter ();
			Console.SetOut (output);
			try {
				Game.Boot (prefsFile);
				foreach (string command in commands)
					Game.Run (command);
			} finally {
				Console.SetOut (console);
			}
			return output.ToString ();
		}

		public static string Run (params string[] commands) => Boot (null, commands);

		// Runs more commands in the game already booted.
		public static string Then (params string[] commands)
		{
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter ();
			Console.SetOut (output);
			try {
				foreach (string command in commands)
					Game.Run (command);
			} finally {
				Console.SetOut (console);
			}
			return output.ToString ();
		}
	}
}
