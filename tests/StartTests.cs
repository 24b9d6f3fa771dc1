/*
 * Boots the host against a fresh prefs file, then checks that the defaults were written, the
 * loading overlay is shown, and the menu scene loads with mainObj and LoadManager active. A second
 * boot on the edited file then checks how saved prefs are kept.
 */
using System.IO;
using Xunit;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void FirstLaunchWritesDefaultsAndLoadsTheMenuKeepingMainObjAndTheOverlay ()
		{
			// A random name in the temp folder points to a file that does not exist yet, so the
			// boot runs as a first launch.
			string file = Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ());
			string output = HostRun.Boot (file, "wait 0.1", "prefs", "find can_loading");
			// The trailing newline makes each match exact, so "MUSIC 1" cannot match a longer
			// value.
			foreach (string pref in new[] { "FIRSTTIME 1", "MUSIC 1", "startrecording 1", "FIRSTLAUNCHPERMISSION 0", "USERCHANGEDQUALITYSETTINGS 0", "winstreak 0" })
				Assert.Contains ("pref " + pref + "\n", output);
			Assert.Contains ("find can_loading: active True", output);

			output = HostRun.Then ("wait 1.5", "show", "find mainObj", "find LoadManager");
			Assert.Contains ("scene menuScene", output);
			Assert.Contains ("find mainObj: active True", output);
			Assert.Contains ("find LoadManager: active True", output);

			// Editing MUSIC before rebooting shows that stored values are read back rather than
			// reset to defaults.
			File.WriteAllText (file, File.ReadAllText (file).Replace ("MUSIC 1", "MUSIC 0"));
			output = HostRun.Boot (file, "wait 0.1", "prefs");
			Assert.Contains ("pref FIRSTLAUNCHPERMISSION 1\n", output);
			Assert.Contains ("pref MUSIC 0\n", output);
		}
	}
}
