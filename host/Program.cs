// The console host: plays the game's scenes in place of the Unity player, taking typed commands in place of taps and keys.
using System;

namespace Host
{
	public static class Program
	{
		public static int Main (string[] args)
		{
			Game.Boot (args.Length > 0 ? args[0] : "playerprefs.txt");
			string line;
			while (!Game.quit && (line = Console.ReadLine ()) != null)
				Game.Run (line);
			return 0;
		}
	}
}
