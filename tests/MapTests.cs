/*
 * Checks the level map for a given stored maximum: which buttons are passed, playable or locked,
 * where the marker sits, how out-of-range maxima are handled, how a level is picked in each mode,
 * and what Back does. ToMap boots with only maxlevelbyuser set, clicks the campaign or versus
 * button, and returns output that includes whether can_loading is active. Save finds the one
 * savegamedata in the map scene, and its levelbtns, stars and marker are read directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class MapTests
	{
		// A new user with the given stored maximum, at the map through the menu's campaign or level-versus button.
		static string ToMap (int max, string modeClick = "singleplayerclick") =>
			HostRun.Boot (HostRun.Prefs ("maxlevelbyuser " + max), "wait 1.5", "click " + modeClick, "wait 1", "show", "find can_loading");

		static savegamedata Save => Object.FindObjectsOfType<savegamedata> ().Single ();

		[Fact]
		public void TheMapShowsTheReachedLevelsUnlocksTheNextAndLocksTheRest ()
		{
			string output = ToMap (3);
			Assert.Contains ("scene mapScene\n", output);
			Assert.Contains ("text LevelNos: 3/100\n", output);
			Assert.Contains ("find can_loading: active False", output);
			GameObject[] buttons = Save.levelbtns;
			// Levels below the maximum count as passed and turn green. With a maximum of 3 that is
			// indices 0 to 2.
			Assert.All (buttons.Take (3), b => Assert.Equal (Color.green, b.GetComponent<Button> ().image.color));
			Assert.NotEqual (Color.green, buttons[3].GetComponent<Button> ().image.color);
			// Index 3, the next level, is playable and shows its stars but is not green.
			Assert.True (buttons[3].GetComponent<Button> ().interactable && Save.stars[3].activeSelf);
			// Range(4, 97) covers indices 4 to 100, so the map has 101 buttons.
			Assert.All (Enumerable.Range (4, 97), j => Assert.False (buttons[j].GetComponent<Button> ().interactable || Save.stars[j].activeSelf));
			// The marker starts on the next level to play.
			Assert.Equal (buttons[3].transform.localPosition, Save.marker.transform.localPosition);
			Assert.NotEqual (buttons[2].transform.localPosition, Save.marker.transform.localPosition);

			// A passed level raises the maximum and the marker moves there in 3 s.
			HostRun.Boot (HostRun.Prefs ("maxlevelbyuser 3", "levelpassed 1", "currlevel 5"), "wait 1.5", "click singleplayerclick", "wait 4");
			Assert.True (Vector3.Distance (Save.levelbtns[5].transform.localPosition, Save.marker.transform.localPosition) < 0.01f);
		}

		[Fact]
		public void AStoredMaximumOutsideTheLevelsCountsAsTheNearestLevel ()
		{
			// A maximum of -2 is treated as index 0, with only that button playable.
			string output = ToMap (-2);
			Assert.DoesNotContain ("Exception:", output);
			Assert.Equal (Save.levelbtns[0].transform.localPosition, Save.marker.transform.localPosition);
			Assert.True (Save.levelbtns[0].GetComponent<Button> ().interactable);
			Assert.False (Save.levelbtns[1].GetComponent<Button> ().interactable);

			output = ToMap (101);
			Assert.DoesNotContain ("Exception:", output);
			// A maximum of 101 is treated as the last index, 100.
			Assert.Equal (Save.levelbtns[100].transform.localPosition, Save.marker.transform.localPosition);
		}

		[Fact]
		public void PickingALevelStoresItAndPlaysItInTheModeChosen ()
		{
			ToMap (3);
			string output = HostRun.Then ("click handleLevel 2", "wait 0.1", "show", "prefs");
			Assert.Contains ("scene mainScene\n", output);
			Assert.Contains ("pref currlevel 2\n", output);
			// Campaign stores gameMode 0 and loads mainScene. Versus stores 3 and loads
			// maincoScene.
			Assert.Contains ("pref gameMode 0\n", output);

			ToMap (3, "singleversusclick");
			output = HostRun.Then ("click handleLevel 2", "wait 0.1", "show", "prefs");
			Assert.Contains ("scene maincoScene\n", output);
			Assert.Contains ("pref currlevel 2\n", output);
			Assert.Contains ("pref gameMode 3\n", output);
		}

		[Fact]
		public void BackClosesTheRecommendationFirstThenReturnsToTheMenu ()
		{
			ToMap (3);
			// The first Escape only closes the recommendation and stays on the map.
			string output = HostRun.Then ("click showRecommendation", "key Escape", "show", "find recommendation");
			Assert.Contains ("scene mapScene\n", output);
			Assert.Contains ("find recommendation: active False", output);
			Assert.False (mainScript.showingRecco);

			// The second Escape goes back to the menu, as handleBack does.
			output = HostRun.Then ("key Escape", "wait 0.1", "show");
			Assert.Contains ("scene menuScene\n", output);

			ToMap (3);
			output = HostRun.Then ("click handleBack", "wait 0.1", "show");
			Assert.Contains ("scene menuScene\n", output);
		}
	}
}
