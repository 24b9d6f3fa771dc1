/*
 * Drives endless mode through scripted host commands and checks the scene, score text, stored
 * prefs and logged service calls that the returned output records. Every test starts with Endless,
 * which boots with a prefs file and clicks into a run. Later command batches go through
 * HostRun.Then, and their returned text is what the assertions search. Between batches the helpers
 * read live game state: tagged scene objects sorted by z, the health bar fills of the first car,
 * and the score label. SetScore writes the private static gameScore by reflection, so score
 * thresholds can be reached without long drives.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class EndlessTests
	{
		// From the menu into an endless run (gameMode 1); the scene loads on the frame after the click.
		static string Endless (string prefsFile, params string[] then)
		{
			HostRun.Boot (prefsFile, "wait 1.6", "click endlesssingleclick");
			return HostRun.Then (then);
		}

		/// <summary>
		/// Sorting by z makes index i the i-th segment along the road, which lets the loop in the
		/// first test pair levels[i] with checkpoints[i - 1].
		/// </summary>
		static GameObject[] Tagged (string tag) => Engine.sceneObjects.Where (go => go.tag == tag).OrderBy (go => go.transform.position.z).ToArray ();

		/// <summary>
		/// GameObject.Find only returns active objects, so Of on a hidden name throws a
		/// NullReferenceException instead of returning null. Tests that expect an object to be
		/// absent call GameObject.Find directly.
		/// </summary>
		static Transform Of (string name) => GameObject.Find (name).transform;

		/// <summary>
		/// Walks from the first car through playercar_health to the named bar (healthbar or
		/// healthbar_booster) and reads its greenN image. A fillAmount of 1 is a full segment and 0
		/// is an emptied one.
		/// </summary>
		static float Fill (string bar, int green) => Logic.carsObj[0].transform.FindChild ("playercar_health").FindChild (bar).FindChild ("green" + green).GetComponent<Image> ().fillAmount;

		/// <summary>
		/// Takes the first logicScript found, so an empty result throws on index 0.
		/// </summary>
		static logicScript Logic => Object.FindObjectsOfType<logicScript> ()[0];

		static string Score => Logic.ui_Scoreendless.GetComponent<Text> ().text;

		/// <summary>
		/// The target is null because the field is static. If the field is renamed or its binding
		/// changes, GetField returns null and SetValue throws, so the test fails at run time rather
		/// than at compile time.
		/// </summary>
		static void SetScore (float score) => typeof (logicScript).GetField ("gameScore", BindingFlags.Static | BindingFlags.NonPublic).SetValue (null, score);

		// Waits half a second at a time (at most max seconds) until the output holds the text; returns all of it.
		static string WaitFor (string text, float max)
		{
			string output = "";
			// With max 3 the loop runs at t = 0, 0.5 … 2.5, which is at most six half-second
			// waits. It stops early once the text appears anywhere in the output gathered so far.
			for (float t = 0f; t < max && !output.Contains (text); t += 0.5f)
				output += HostRun.Then ("wait 0.5");
			// Every batch is kept in the result, so callers can also assert on lines that came
			// before the match.
			return output;
		}

		[Fact]
		public void TheRunSpawnsSegmentsWithCheckpointsAheadHidesOldOnesAndUnlocksTheScoreAchievements ()
		{
			// Car 5 (350 points a box, magnet 40) steered into the free left lane, clear of the obstacles.
			string output = Endless (HostRun.Prefs ("carselected 5", "car5bought 1"), "wait 2.1", "touch 100 640 0.117", "wait 1", "prefs");
			// One endless start has been counted toward the permission popup.
			Assert.Contains ("pref ENDLESSCOUNTERFORPERM 1\n", output);
			// Only two segments exist at the start of a run.
			Assert.Equal (2, Tagged ("levels").Length);
			// The only checkpoint is 48.1 past the second segment: 500 + 48.1 = 548.1, compared to
			// two decimal places.
			Assert.Equal (548.1f, Tagged ("checkpoints").Single ().transform.position.z, 2);

			// Allows up to 25 s of driving for the first score achievement. Its banner and icon
			// are checked straight after it fires.
			output = WaitFor ("PlayGameServices unlockAchievement achievement_17\n", 25f);
			Assert.Contains ("PlayGameServices unlockAchievement achievement_17\n", output);
			Assert.True (Of ("banner").gameObject.activeInHierarchy);
			Assert.Equal ("achicons16", Of ("icon").GetComponent<Image> ().sprite.name);
			Assert.Contains ("pref achievement17achieved 1\n", HostRun.Then ("prefs"));
			GameObject[] levels = Tagged ("levels"), checkpoints = Tagged ("checkpoints");
			Assert.True (levels.Length >= 7);
			// Every segment except the first has exactly one checkpoint, so there is one fewer
			// checkpoint than segments.
			Assert.Equal (levels.Length - 1, checkpoints.Length);
			for (int i = 0; i < levels.Length; i++) {
				// Segments are 500 apart, so i = 3 sits at z 1500.
				Assert.Equal (500f * i, levels[i].transform.position.z);
				// Only the newest two segments stay active. Older ones are hidden but still exist,
				// which is why Tagged still returns them.
				Assert.Equal (i >= levels.Length - 2, levels[i].activeSelf);
				if (i > 0)
					Assert.Equal (500f * i + 48.1f, checkpoints[i - 1].transform.position.z, 2);
			}

			// 60000 and 150000 (some 200 s of driving) by the rule: the score is set just short, and the next box passes it.
			SetScore (59800f);
			// Three seconds gives at most six half-second waits for the next box to push the score
			// past the threshold.
			Assert.Contains ("PlayGameServices unlockAchievement achievement_18\n", WaitFor ("achievement_18", 3f));
			SetScore (149800f);
			output = WaitFor ("achievement_19", 3f) + HostRun.Then ("prefs");
			Assert.Contains ("PlayGameServices unlockAchievement achievement_19\n", output);
			// The icon follows the newest unlock: achicons18 after achievement_19, just as
			// achicons16 followed achievement_17.
			Assert.Equal ("achicons18", Of ("icon").GetComponent<Image> ().sprite.name);
			Assert.Contains ("pref achievement18achieved 1\npref achievement19achieved 1\n", output);
			// achievement_17 was already unlocked and must not be sent again in this output.
			Assert.DoesNotContain ("achievement_17", output);
		}

		[Fact]
		public void GameOverShowsTheScoreAndBestPostsItAndRetryAndBackWork ()
		{
			// Car 0 on the centre line takes three obstacle hits, one a segment.
			string output = Endless (null, "wait 16", "show", "prefs");
			// The run's 1600 points are posted to the endless leaderboard and also stored as the
			// best score.
			Assert.Contains ("PlayGameServices submitScore leaderboard_endless 1600\n", output);
			foreach (string text in new[] { "EndlessLevelText: Endless Craze!", "can_resultScoretextendless: Your Score:1600", "can_resultBestScoretextendless: Best Score: 1600", "result_highscore_text: New Best Score!", "Text: Leaderboard", "Text: Watch a video to continue" })
				Assert.Contains ("text " + text + "\n", output);
			Assert.Contains ("pref bestScore 1600\n", output);
			// The label is sampled twice, 0.2 s apart. The two values must differ and one must
			// exceed 1.05, which shows it is pulsing in scale and not just visible.
			float scale = Of ("result_highscore_text").localScale.x;
			HostRun.Then ("wait 0.2");
			Assert.NotEqual (scale, Of ("result_highscore_text").localScale.x);
			Assert.True (System.Math.Max (scale, Of ("result_highscore_text").localScale.x) > 1.05f);
			Assert.Contains ("PlayGameServices showLeaderboard leaderboard_endless\n", HostRun.Then ("click handleRanking"));

			// Retry restarts in place: the score returns to 0, a second endless start is counted,
			// the two starting segments are rebuilt and the car is active again.
			output = HostRun.Then ("click retrylevel", "wait 0.5", "prefs");
			Assert.Equal ("0", Score);
			Assert.Contains ("pref ENDLESSCOUNTERFORPERM 2\n", output);
			Assert.Equal (2, Tagged ("levels").Length);
			Assert.True (Logic.carsObj[0].activeSelf);

			// The same score again does not beat the best.
			output = HostRun.Then ("wait 16", "show", "prefs");
			Assert.Contains ("text can_resultBestScoretextendless: Best Score: 1600\n", output);
			Assert.DoesNotContain ("New Best Score!", output);
			// bestScore stays at 1600, because an equal score does not replace it.
			Assert.Contains ("pref bestScore 1600\n", output);
			// resetGame leaves the result screen for the menu scene.
			Assert.Contains ("scene menuScene\n", HostRun.Then ("click resetGame", "wait 0.5", "show"));
		}

		[Theory]
		[InlineData (0, "multiplier")]
		[InlineData (1, "health")]
		[InlineData (2, "magnet")]
		public void TheBoosterOfferedIsAppliedWhenItsAdIsWatched (int touse, string kind)
		{
			// maxlevelbyuser 4 is enough to get a booster offer at the start, and touse selects
			// which booster is offered. The prefs show the offer counted once.
			string output = Endless (HostRun.Prefs ("maxlevelbyuser 4", "boostertouse " + touse), "wait 1", "show", "prefs");
			Assert.Contains ("pref boostercount 1\n", output);
			foreach (string k in new[] { "multiplier", "health", "magnet" })
				Assert.Equal (k == kind, GameObject.Find ("btn_" + k + "booster") != null);
			// No countdown is running, because the start waits on the offer.
			Assert.DoesNotContain ("countdowntext: 3", output);
			// The sprite name is kind with a capital first letter plus Booster, so magnet gives
			// MagnetBooster.
			Assert.Equal (char.ToUpper (kind[0]) + kind.Substring (1) + "Booster", Of ("BoosterInGame").GetComponent<Image> ().sprite.name);
			HostRun.Then ("wait 1.2");
			// FreeText pulses: two readings 0.05 s apart must differ, and the first must lie
			// between 0.8 and 1.2.
			float free = Of ("FreeText").localScale.x;
			HostRun.Then ("wait 0.05");
			Assert.NotEqual (free, Of ("FreeText").localScale.x);
			Assert.InRange (free, 0.8f, 1.2f);

			output = HostRun.Then ("click watchAd" + kind + "_btnclick", "wait 0.6", "prefs");
			Assert.Contains ("UnityAdsSetup displayAd rewarded finished\n", output);
			// A watched offer raises boostercount to 2 and moves boostertouse on to the next
			// booster, touse + 1.
			Assert.Contains ("pref boostercount 2\npref boostertouse " + (touse + 1) + "\n", output);
			// The applied panel slides to y 200.
			Assert.Equal (new Vector3 (0f, 200f, 0f), Of ("can_boostersapplied").localPosition);
			// 4.8 s after the click the car has passed six boxes (magnet: it went left, off their line, at GO).
			HostRun.Then (kind == "magnet" ? new[] { "wait 1.4", "touch 100 640 0.117", "wait 2.7" } : new[] { "wait 4.2" });
			if (kind == "multiplier")
				// 110 points a box instead of 100.
				Assert.Equal ("660", Score);
			HostRun.Then ("wait 0.4");
			// Once the animation ends, the icon is reparented under the applied animation parent,
			// sits in its second state, and is back at unit scale.
			Assert.Equal ("can_boosterappliedAnimParent", Of ("BoosterInGame").parent.name);
			Assert.Equal ("BoosterAnim2", Of ("BoosterInGame").GetComponent<Animator> ().currentState);
			Assert.Equal (Vector3.one, Of ("BoosterInGame").localScale);
			if (kind == "health") {
				// A longer bar, 26.25 a hit instead of 35: car 0 lives through three hits.
				Assert.Null (GameObject.Find ("healthbar"));
				HostRun.Then ("wait 7.3");
				Assert.Equal (3, playercarScript.crashedTimes);
				Assert.True (Logic.carsObj[0].activeSelf);
				// The booster bar has four segments, and after three hits only the first is still
				// full.
				Assert.Equal (new[] { 1f, 0f, 0f, 0f }, Enumerable.Range (1, 4).Select (g => Fill ("healthbar_booster", g)));
				// The fourth hit ends the run; after a continue (the booster dropped) a hit empties a segment of the normal bar.
				HostRun.Then ("wait 4", "click watchAdendlessclick", "wait 6");
				// After the continue the normal three-segment bar is back, and one new hit has
				// emptied its third segment.
				Assert.Equal (new[] { 1f, 1f, 0f }, Enumerable.Range (1, 3).Select (g => Fill ("healthbar", g)));
			}
			if (kind == "magnet") {
				// At x about -6 the boxes on the centre line are within reach, 6.25 instead of 5.
				HostRun.Then ("wait 3");
				// Boxes keep being collected from off their line, so the score reaches at least
				// 1000.
				Assert.True (int.Parse (Score) >= 1000);
			}
		}

		[Fact]
		public void ABoosterAdNotWatchedShowsNotAppliedAndTheGameStartsWithout ()
		{
			Endless (HostRun.Prefs ("maxlevelbyuser 4"), "wait 1");
			// This static flag sets what the ad stub reports. It is set before the click so that
			// this ad ends unwatched.
			UnityAdsSetup.viewerFinishes = false;
			string output = HostRun.Then ("click watchAdmultiplier_btnclick", "wait 0.6", "prefs");
			Assert.Contains ("UnityAdsSetup displayAd rewarded not finished\n", output);
			// The offer is still counted and the next booster in turn is still selected, even
			// though the ad was not watched.
			Assert.Contains ("pref boostercount 2\npref boostertouse 1\n", output);
			// The not-applied panel is the one that slides to y 200.
			Assert.Equal (new Vector3 (0f, 200f, 0f), Of ("can_boostersunapplied").localPosition);
			HostRun.Then ("wait 4.2");
			// With no multiplier, six boxes at 100 points each gives 600.
			Assert.Equal ("600", Score);
			HostRun.Then ("wait 0.4");
			// The icon stays under can_boosters instead of moving to the applied animation parent.
			Assert.Equal ("can_boosters", Of ("BoosterInGame").parent.name);
		}

		[Fact]
		public void DecliningSkipsTheNextOfferAndThePlainAdShowsAtTheEndOfTheStartAfter ()
		{
			// Back declines the offer; each game then ends off the road to the left.
			string[] fall = { "wait 2.5", "touch 100 640 3", "wait 1" };
			// Escape goes first to decline the offer. The fall steps then end the first game.
			string output = Endless (HostRun.Prefs ("maxlevelbyuser 4"), new[] { "wait 1", "key Escape" }.Concat (fall).Concat (new[] { "show", "prefs" }).ToArray ());
			Assert.Contains ("text EndlessLevelText: Endless Craze!\n", output);
			// Declining starts the counter of games played without an ad.
			Assert.Contains ("pref NONBOOSTERADCOUNTER 0\npref NONBOOSTERADCOUNTERSTARTED 1\n", output);
			Assert.Contains ("pref boostercount 2\npref boostertouse 1\n", output);
			// Two retries show no ad, and after each fall NONBOOSTERADCOUNTER equals the retry
			// number.
			for (int start = 1; start <= 2; start++) {
				output = HostRun.Then ("click retrylevel", "wait 0.6", "show");
				Assert.DoesNotContain ("displayAd", output);
				// The countdown is already running, so no booster offer was made on these starts.
				Assert.Contains ("text countdowntext: 2\n", output);
				output = HostRun.Then (fall.Concat (new[] { "prefs" }).ToArray ());
				Assert.Contains ("pref NONBOOSTERADCOUNTER " + start + "\n", output);
			}
			// On the third retry the counter has reached 2: the plain ad shows, both counters
			// reset to 0, and the booster offer counter moves on to 3.
			output = HostRun.Then ("click retrylevel", "wait 0.6", "show", "prefs");
			Assert.Contains ("UnityAdsSetup displayAd plain\n", output);
			Assert.Contains ("pref NONBOOSTERADCOUNTER 0\npref NONBOOSTERADCOUNTERSTARTED 0\n", output);
			Assert.Contains ("text countdowntext: 2\n", output);
			Assert.Contains ("pref boostercount 3\n", output);
		}

		[Fact]
		public void RetryFromThePauseMenuBeforeAGameOverClearsTheRunAndStartsAgain ()
		{
			// The retry's start offers a booster, on the panel that the pause hid.
			Endless (HostRun.Prefs ("maxlevelbyuser 4", "boostercount 4"), "wait 5");
			// The first run's segments and checkpoints are collected before the retry so the test
			// can check that they are destroyed.
			GameObject[] old = Tagged ("levels").Concat (Tagged ("checkpoints")).ToArray ();
			string output = HostRun.Then ("key Escape", "click retrylevel", "wait 0.5");
			Assert.DoesNotContain ("Exception:", output);
			Assert.True (Logic.can_boosters.gameObject.activeInHierarchy);
			// Unity overloads == so that destroyed objects compare equal to null.
			Assert.All (old, go => Assert.True (go == null));
			Assert.Equal (2, Tagged ("levels").Length);
			Assert.Equal ("0", Score);
		}

		[Fact]
		public void AWatchedAdContinuesAtTheNewestSegmentAndAFailedOneHidesTheButton ()
		{
			// Sixteen seconds on the centre line is enough for three hits, which ends the run.
			string output = Endless (null, "wait 16", "show");
			Assert.Contains ("text Text: Watch a video to continue\n", output);
			// The continue should place the car 8 units before the furthest segment.
			float newest = Tagged ("levels").Last ().transform.position.z;
			Assert.Equal (new[] { 0f, 0f, 0f }, Enumerable.Range (1, 3).Select (g => Fill ("healthbar", g)));
			output = HostRun.Then ("click watchAdendlessclick", "show");
			Assert.Contains ("UnityAdsSetup displayAd rewarded finished\n", output);
			Transform car = Logic.carsObj[0].transform;
			Assert.True (car.gameObject.activeSelf);
			// Checked to one decimal place: newest - 8.
			Assert.Equal (newest - 8f, car.position.z, 1);
			// The continue refills all three segments and keeps the score.
			Assert.Equal (new[] { 1f, 1f, 1f }, Enumerable.Range (1, 3).Select (g => Fill ("healthbar", g)));
			Assert.Equal ("1600", Score);
			output = HostRun.Then ("wait 2.5", "show");
			// A visible point gain shows that boxes are being collected again.
			Assert.Matches ("text scoreonscreensingle: \\+ [1-9]", output);
			Assert.True (car.position.z > newest + 50f);
			// Leaving and returning to the app pauses the game. Resume then needs 3 s for its
			// countdown.
			HostRun.Then ("app pause", "app resume");
			Assert.Equal (0f, Time.timeScale);
			HostRun.Then ("click handleResume", "wait 3");

			output = HostRun.Then ("wait 12", "show");
			Assert.Contains ("text EndlessLevelText: Endless Craze!\n", output);
			UnityAdsSetup.viewerFinishes = false;
			// A failed ad hides the continue button and leaves the car inactive.
			Assert.Contains ("UnityAdsSetup displayAd rewarded not finished\n", HostRun.Then ("click watchAdendlessclick"));
			Assert.False (Logic.result_watchAdButtonObj.activeSelf);
			Assert.False (car.gameObject.activeSelf);
		}
	}
}
