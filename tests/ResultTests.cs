/*
 * Plays campaign levels through to the result screen. It checks where each result button leads,
 * retry, the rating and recommendation dialogs, pausing by Back, by leaving the app or through the
 * pause menu, the in-game settings pages, and recording a run. ToMap boots with the given prefs,
 * closes the permission popup if it appeared, and enters the map. Win then picks a level, declines
 * a booster offer when asked, and drives straight for 11.5 s to a three-star result. ToRating
 * chains three wins starting at level 6. Logic and Car read the single logicScript and its first
 * car between batches.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class ResultTests
	{
		// A user with the given stored prefs at the map, through the menu (its recording popup closed when it shows).
		static string ToMap (params string[] prefs)
		{
			string output = HostRun.Boot (HostRun.Prefs (prefs), "wait 1.6");
			// The popup is closed only if it is present, because whether it opens depends on the
			// prefs given.
			if (GameObject.Find ("can_permission") != null)
				output += HostRun.Then ("click closepopup");
			return output + HostRun.Then ("click singleplayerclick", "wait 1.5");
		}

		// Level n from the map, past the booster offer when one is made, driven straight to its result (a 3-star win).
		static string Win (int level, bool offer = false) =>
			HostRun.Then ("click handleLevel " + level, "wait 0.5") + (offer ? HostRun.Then ("click boosterno_btnclick") : "") + HostRun.Then ("wait 11.5");

		/// <summary>
		/// Single throws unless exactly one logicScript exists.
		/// </summary>
		static logicScript Logic => Object.FindObjectsOfType<logicScript> ().Single ();
		static Vector3 Car => Logic.carsObj[0].transform.position;

		[Theory]
		[InlineData ("click handleNext", "mapScene")]
		[InlineData ("click resetGame", "menuScene")]
		[InlineData ("key Escape", "menuScene")]
		public void AfterAWinNextGoesToTheMapWithTheNextLevelOpenAndMenuOrEscapeToTheMenu (string command, string scene)
		{
			ToMap ();
			string output = Win (1) + HostRun.Then ("show", command, "wait 1", "show");
			Assert.Contains ("text levelText: Level 1 Completed!\n", output);
			Assert.Contains ("scene " + scene + "\n", output);
			Assert.DoesNotContain ("Exception:", output);
			if (scene == "mapScene") {
				// After winning level 1 the map makes index 1 playable and keeps index 2 locked.
				GameObject[] buttons = Object.FindObjectsOfType<savegamedata> ().Single ().levelbtns;
				Assert.True (buttons[1].GetComponent<Button> ().interactable);
				Assert.False (buttons[2].GetComponent<Button> ().interactable);
			}
		}

		[Fact]
		public void RetryReplacesTheLevelZeroesScoreAndStarsCountsTheRetryAndPlaysAgain ()
		{
			ToMap ();
			HostRun.Then ("click handleLevel 1", "wait 1");
			// The played level is kept so the test can check that retry destroys it instead of
			// reusing it.
			GameObject played = GameObject.FindGameObjectWithTag ("levels");
			string output = HostRun.Then ("wait 11", "click retrylevel", "wait 0.6", "show", "prefs");
			Assert.True (played == null);
			// Exactly one level instance exists after the retry.
			Assert.Single (GameObject.FindGameObjectsWithTag ("levels"));
			Assert.Contains ("text countdowntext: 2\n", output);
			Assert.DoesNotContain ("text levelText", output);
			Assert.Equal ("0", Logic.ui_score.GetComponent<Text> ().text);
			Assert.Equal ("0", Logic.ui_star_text.GetComponent<Text> ().text);
			// The retry is counted and all three star flags are cleared.
			foreach (string pref in new[] { "totalretries 1", "star1collect 0", "star2collect 0", "star3collect 0" })
				Assert.Contains ("pref " + pref + "\n", output);

			output = HostRun.Then ("wait 11", "show");
			Assert.Contains ("text levelText: Level 1 Completed!\n", output);
			// The replay wins again with the same 3800.
			Assert.Contains ("text result_totalscore: Your Score: 3800\n", output);
			Assert.DoesNotContain ("Exception:", output);
		}

		// After level 6 (the launch's recommendation shown and closed), levels 7 and 8 are won: the third win in a row past level 5.
		static string ToRating (params string[] prefs)
		{
			ToMap (prefs);
			// Level 6 makes a booster offer. Its result is followed by the launch's
			// recommendation, which handleReNoOK closes.
			Win (6, true);
			HostRun.Then ("click handleNext", "wait 1", "click handleReNoOK");
			Win (7);
			HostRun.Then ("click handleNext", "wait 1");
			Win (8);
			return HostRun.Then ("click handleNext", "wait 1", "show", "prefs");
		}

		[Theory]
		[InlineData ("showRatingDialog", "neverrate 1")]
		[InlineData ("handlegameRatingno", "winstreak 0")]
		[InlineData ("handlegameRatingNever", "neverrate 1")]
		public void AThirdWinInARowPastLevel5AsksForARatingAndEachAnswerGoesOnToTheMap (string button, string pref)
		{
			// maxlevelbyuser 5 makes level 6 playable, so all three wins are past level 5.
			string output = ToRating ("maxlevelbyuser 5");
			Assert.Contains ("scene mainScene\n", output);
			Assert.Contains ("text ratingText: ", output);
			// The rating panel is fully shown at alpha 1, and RATEUSHOWN counts this first
			// showing.
			Assert.Equal (1f, Logic.can_rating.GetComponent<CanvasGroup> ().alpha);
			Assert.Contains ("pref RATEUSHOWN 1\n", output);

			// The store page opened by "rate now" sends the player to the map on coming back.
			output = HostRun.Then ("click " + button, "app pause", "app resume", "wait 1", "show", "prefs");
			Assert.Contains ("scene mapScene\n", output);
			Assert.Contains ("pref " + pref + "\n", output);
			// Only the rate-now button opens the store address.
			Assert.Equal (button == "showRatingDialog", output.Contains ("Application.OpenURL http://play.google.com/store/apps/details?id=com.studio.racer\n"));
			Assert.DoesNotContain ("Exception:", output);
		}

		[Fact]
		public void TheRatingIsAskedAtMostTwice ()
		{
			// With RATEUSHOWN already 2, the third win goes straight to the map and the counter
			// stays at 2.
			string output = ToRating ("maxlevelbyuser 5", "RATEUSHOWN 2");
			Assert.Contains ("scene mapScene\n", output);
			Assert.Contains ("pref RATEUSHOWN 2\n", output);
		}

		[Theory]
		[InlineData ("click handleNext", "key Escape", "mapScene")]
		[InlineData ("click resetGame", "click handleReNoOK", "menuScene")]
		[InlineData ("click resetGame", "key Escape", "menuScene")]
		public void PastLevel3TheFirstResultOfALaunchRecommendsAndTheDialogCloses (string leave, string close, string scene)
		{
			ToMap ("maxlevelbyuser 5");
			// Level 6 is the first result of this launch past level 3, so the recommendation
			// appears in the scene reached.
			string output = Win (6, true) + HostRun.Then (leave, "wait 1", "show", "find recommendation");
			Assert.Contains ("scene " + scene + "\n", output);
			Assert.Contains ("find recommendation: active True", output);
			Assert.True (mainScript.showingRecco);

			output = HostRun.Then (close, "show", "find recommendation");
			Assert.Contains ("scene " + scene + "\n", output);
			Assert.Contains ("find recommendation: active False", output);
			Assert.False (mainScript.showingRecco);
			// Closing the recommendation with Escape must not also open the quit menu.
			Assert.DoesNotContain ("in quit menu", output);
			Assert.DoesNotContain ("Exception:", output);
		}

		[Fact]
		public void EscapeOrLeavingTheAppPausesAndEscapeOrResumeCountsDownInRealTime ()
		{
			ToMap ();
			// Three seconds puts the car past the countdown before Back is pressed.
			HostRun.Then ("click handleLevel 1", "wait 3", "key Escape");
			Vector3 paused = Car;
			string output = HostRun.Then ("wait 1", "show");
			// A time scale of 0 holds the car where it was paused.
			Assert.Equal (0f, Time.timeScale);
			Assert.Equal (paused, Car);
			Assert.Contains ("text Text: Resume\n", output);

			// A second Back resumes through a countdown that runs while the time scale is still 0,
			// so it advances in real time: 1.2 s in, it reads 1 and the car has not moved.
			output = HostRun.Then ("key Escape", "wait 1.2", "show");
			Assert.Contains ("text countdowntext: 1\n", output);
			Assert.DoesNotContain ("text Text: Resume\n", output);
			Assert.Equal (paused, Car);
			HostRun.Then ("wait 1.5");
			// After another 1.5 s time runs again and the car is more than 50 further on.
			Assert.Equal (1f, Time.timeScale);
			Assert.True (Car.z > paused.z + 50f);

			// Leaving the app and returning opens the pause canvas instead of resuming.
			HostRun.Then ("app pause", "app resume");
			Assert.Equal (0f, Time.timeScale);
			Assert.True (Logic.can_pause.gameObject.activeInHierarchy);
			output = HostRun.Then ("click handleResume", "wait 2.2");
			Assert.Equal (1f, Time.timeScale);
			Assert.DoesNotContain ("Exception:", output);
		}

		[Fact]
		public void TheSettingsPagesFlipMusicQualityAndRecordingAndOpenTheLeaderboardAndTheReplay ()
		{
			// With the permission granted, recording shows as ON.
			ToMap ("PermState PERMISSION_GRANTED");
			string output = HostRun.Then ("click handleLevel 1", "wait 3", "key Escape", "click options", "show");
			foreach (string label in new[] { "Sound:ON", "Quality:Medium", "Recording:ON" })
				Assert.Contains ("text Text: " + label + "\n", output);
			Assert.DoesNotContain ("text Text: Resume\n", output);

			// Each settings click flips one setting: sound turns off, quality goes from Medium to
			// High (level 4), and recording turns off, with each change stored as a pref.
			output = HostRun.Then ("click handleSoundoptions", "click handleQuality", "click handleRecording", "show", "prefs");
			foreach (string label in new[] { "Sound:OFF", "Quality:High", "Recording:OFF" })
				Assert.Contains ("text Text: " + label + "\n", output);
			foreach (string pref in new[] { "MUSIC 0", "USERCHANGEDQUALITYSETTINGS 1", "startrecording 0" })
				Assert.Contains ("pref " + pref + "\n", output);
			Assert.True (GameObject.FindGameObjectWithTag ("mainObj").GetComponent<AudioSource> ().mute);
			Assert.Equal (4, QualitySettings.GetQualityLevel ());

			output = HostRun.Then ("click handleQuality", "click handleRanking", "click watchrecording_btnclick", "click secondoptions", "show");
			// A second quality click goes to level 0, which turns off the bloom and
			// colour-correction effects on the camera.
			Assert.Equal (0, QualitySettings.GetQualityLevel ());
			Assert.False (Camera.main.GetComponent<BloomOptimized> ().enabled || Camera.main.GetComponent<ColorCorrectionCurves> ().enabled);
			Assert.Contains ("PlayGameServices showLeaderboard leaderboard_endless\n", output);
			Assert.Contains ("Everyplay PlayLastRecording\n", output);
			// secondoptions returns to the first pause page with its Resume button.
			Assert.Contains ("text Text: Resume\n", output);
			Assert.DoesNotContain ("Exception:", output);
		}

		[Theory]
		[InlineData ("", "menuScene")]
		[InlineData ("click changelevel", "mapScene")]
		public void ThePauseMenuStopsTimeAsksBeforeLeavingAndGoesToTheMenuOrTheMap (string change, string scene)
		{
			ToMap ();
			// Opening the pause menu stops time and hides retry.
			HostRun.Then ("click handleLevel 1", "wait 3", "click handlePause", "click onpauseclick");
			pausescript menu = Object.FindObjectsOfType<pausescript> ().Single ();
			Assert.Equal (0f, Time.timeScale);
			Assert.False (menu.retrybtn.gameObject.activeSelf);

			string output = HostRun.Then ("click onmenuclick", "show");
			Assert.Contains ("text rusure: Are you sure?\n", output);
			Assert.True (menu.yesbtn.gameObject.activeInHierarchy && menu.nobtn.gameObject.activeInHierarchy);
			Assert.False (menu.unpause.gameObject.activeSelf || menu.mainmenu.gameObject.activeSelf);
			// No hides the confirmation and brings back the resume and menu buttons.
			HostRun.Then ("click nobtnclick");
			Assert.True (menu.unpause.gameObject.activeSelf && menu.mainmenu.gameObject.activeSelf);
			Assert.False (menu.rusure.gameObject.activeSelf || menu.yesbtn.gameObject.activeSelf || menu.nobtn.gameObject.activeSelf);
			HostRun.Then ("click unpauseclick");
			Assert.Equal (1f, Time.timeScale);
			// Unpausing restarts time and shows retry again in campaign mode.
			Assert.True (menu.retrybtn.gameObject.activeSelf);

			// The change level button calls changelevel, then opens the confirmation through onmenuclick.
			output = HostRun.Then ("click onpauseclick", change, "click onmenuclick", "click yesbtnclick", "wait 0.5", "show");
			Assert.Equal (1f, Time.timeScale);
			Assert.Contains ("scene " + scene + "\n", output);
			Assert.DoesNotContain ("Exception:", output);
			// In the level started again, the first Back pauses.
			HostRun.Then (scene == "menuScene" ? "click singleplayerclick" : "", "wait 1.5", "click handleLevel 1", "wait 3", "key Escape");
			Assert.Equal (0f, Time.timeScale);
		}

		[Fact]
		public void InVersusResumingThePauseMenuKeepsRetryHidden ()
		{
			// The same unpause in endless versus leaves retry hidden.
			HostRun.Run ("wait 1.5", "click endlessversusclick", "wait 3", "key Escape", "click onpauseclick", "click unpauseclick");
			Assert.Equal (1f, Time.timeScale);
			Assert.False (Object.FindObjectsOfType<pausescript> ().Single ().retrybtn.gameObject.activeSelf);
		}

		[Fact]
		public void WithRecordingOnARunIsRecordedAndStoppedAtTheResultWithItsScoreAndTheReplayButtonShows ()
		{
			ToMap ("PermState PERMISSION_GRANTED");
			// 4.4 s into the level, recording is running.
			HostRun.Then ("click handleLevel 1", "wait 4.4");
			Assert.True (Everyplay.IsRecording ());

			// Steering left past the third star: a two-star win, whose result shows the replay button.
			string output = HostRun.Then ("click onleftdown", "wait 0.1", "click onup", "wait 8", "show", "find watchit_btn");
			Assert.Contains ("text levelText: Level 1 Completed!\n", output);
			Assert.False (Everyplay.IsRecording ());
			Assert.True (Everyplay.metadata.ContainsKey ("Level no"));
			// The two-star run's 2500 points are stored with the recording, along with the level
			// number.
			Assert.Equal (2500f, Everyplay.metadata["Score"]);
			// The replay button shows at y -400 on the result screen, and clicking it plays the
			// last recording.
			Assert.Contains ("find watchit_btn: active True position (0.00, -400.00, 0.00)", output);
			Assert.Contains ("Everyplay PlayLastRecording\n", HostRun.Then ("click watchrecording_btnclick"));
			Assert.DoesNotContain ("Exception:", output);
		}
	}
}
