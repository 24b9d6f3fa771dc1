using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	// Two-player versus in maincoScene, reached from the menu (endless) or the map (level).
	public class CoopTests
	{
		static Vector3 Pos (string name) => GameObject.Find (name).transform.position;

		// Scenery without a Rigidbody touching car1 until it drives off.
		static void Wall () => new GameObject ("wall", typeof (BoxCollider)).transform.position = Pos ("car1") - new Vector3 (1.5f, 0f, 0f);

		static float Fill (string name) => GameObject.Find (name).GetComponent<Image> ().fillAmount;

		static float Health (string car) => GameObject.Find (car).transform.FindChild ("playercar_health").FindChild ("healthbar").FindChild ("green").GetComponent<Image> ().fillAmount;

		// The full segments of player 1's HUD health bar.
		static int Segments () => Array.FindAll (GameObject.Find ("healthbar1").GetComponentsInChildren<Image> (), bar => bar.fillAmount == 1f).Length;

		// Waits in steps of 0.1 s (at most the given time) until the condition holds; returns what the game printed.
		static string WaitFor (Func<bool> condition, float seconds)
		{
			string output = "";
			for (float t = 0f; t < seconds && !condition (); t += 0.1f)
				output += HostRun.Then ("wait 0.1");
			Assert.True (condition ());
			return output;
		}

		// Player 1 steers left off the road until the car is lost, and waits for it to come back or the match to end.
		static string DriveOffRoad ()
		{
			string output = HostRun.Then ("touch 100 300 0.3");
			output += WaitFor (() => GameObject.Find ("car1") == null, 5f);
			return output + HostRun.Then ("wait 1");
		}

		[Fact]
		public void EndlessVersusSteersBothHalvesSpawnsScoresAndEndsWhenALifeCountRunsOut ()
		{
			HostRun.Run ("wait 1.5", "click endlessversusclick");
			Wall ();
			string output = HostRun.Then ("wait 2.5", "show");
			Assert.Contains ("scene maincoScene", output);
			Assert.DoesNotContain ("Exception", output);
			Vector3 car1 = Pos ("car1"), car2 = Pos ("car2");
			GameObject life3 = GameObject.Find ("Red3");
			Assert.True (car1.z > 5f && car2.z > 5f);
			// Player 1: lower half, right steers right; player 2: upper half, mirrored.
			HostRun.Then ("touch 540 300 0.1");
			Assert.True (Pos ("car1").x > car1.x);
			HostRun.Then ("touch 180 1000 0.1");
			Assert.True (Pos ("car2").x > car2.x);
			HostRun.Then ("touch 100 300 0.1", "touch 540 1000 0.1");

			Text label = GameObject.Find ("car1").GetComponent<playercarScript> ().scoreonversus1.GetComponent<Text> ();
			WaitFor (() => label.text.StartsWith ("+ "), 3f);
			output = HostRun.Then ("show");
			Assert.Contains ("text scoreonversus1: + ", output);
			HostRun.Then ("wait 1.5");
			Assert.True (GameObject.FindGameObjectsWithTag ("levels").Length > 1);
			Assert.Matches ("text ui_score1: [1-9]", HostRun.Then ("show"));
			Assert.True (Health ("car1") < 1f);

			output = DriveOffRoad ();
			Assert.InRange (Pos ("car2").z - Pos ("car1").z, 9f, 11f);
			Assert.False (life3.activeSelf);
			output += DriveOffRoad () + DriveOffRoad () + HostRun.Then ("wait 1", "show");
			Assert.Contains ("PlayGameServices unlockAchievement achievement_7", output);
			Assert.Contains ("Analytics gameOverVersus", output);
			foreach (string text in new[] { "Player2wintext: Player 2 Wins!", "Player1losetext: Player 1 Loses", "resultui_score1: Score: ", "resultui_score2: Score: " })
				Assert.Contains ("text " + text, output);
			Assert.DoesNotContain ("Player1wintext", output);
			Assert.DoesNotContain ("Exception", output);

			// After a retry both cars fall off in the same frame three times: one result, with no winner.
			HostRun.Then ("click retrylevel", "wait 2.5");
			GameObject[] cars = { GameObject.Find ("car1"), GameObject.Find ("car2") };
			output = "";
			for (int i = 0; i < 3; i++) {
				foreach (GameObject car in cars)
					car.transform.position += Vector3.down * 20f;
				output += HostRun.Then ("wait 1");
			}
			output += HostRun.Then ("show");
			Assert.Single (Regex.Matches (output, "Analytics gameOverVersus"));
			Assert.Contains ("text resultui_score2: Score: ", output);
			Assert.DoesNotContain ("wintext", output);
		}

		[Fact]
		public void PointsTakenAfterAHitFillTheGaugeWhoseButtonRefillsHealthAndMissilesFlyAtTheOtherCar ()
		{
			HostRun.Run ("wait 1.5", "click endlessversusclick", "wait 2.5");
			Button power = GameObject.Find ("ButtonPowerup1").GetComponent<Button> ();
			Assert.False (power.interactable);
			WaitFor (() => power.interactable, 30f);
			Assert.Equal (1f, Fill ("refillHealth1"));
			int segments = Segments ();
			Assert.True (Health ("car1") < 1f && segments < 5);

			string output = HostRun.Then ("click increase_Health1 20");
			Assert.Equal (segments + 1, Segments ());
			Assert.Equal (0, playercarScript.collectedPts1);

			// The missile flies for 5 s to where car 2 was at the launch: half way after 2.5 s.
			Transform missile = GameObject.Find ("car1").transform.FindChild ("Capsule");
			Vector3 from = missile.position, target = Pos ("car2");
			output += HostRun.Then ("click launchMissile1", "wait 2.5");
			Assert.True (Vector3.Distance ((from + target) / 2f, missile.position) < 0.1f);

			// A refill while the car respawns is refused; after the next hit, one past full health
			// stops at full, so a second is refused too.
			output += HostRun.Then ("touch 100 300 0.3");
			WaitFor (() => GameObject.Find ("car1") == null, 5f);
			output += HostRun.Then ("click increase_Health1 20");
			WaitFor (() => GameObject.Find ("car1") != null && Health ("car1") < 1f, 10f);
			output += HostRun.Then ("click increase_Health1 40", "click increase_Health1 20");
			Assert.DoesNotContain ("Exception", output);
		}

		[Fact]
		public void LevelVersusLoadsTheChosenLevelPlaysToTheLastLifeAndRetriesOnAFreshLevel ()
		{
			HostRun.Run ("wait 1.5", "click singleversusclick", "wait 1", "click handleLevel 3");
			Wall ();
			string output = HostRun.Then ("wait 2.5");
			Assert.DoesNotContain ("Exception", output);
			Assert.Single (GameObject.FindGameObjectsWithTag ("levels"));
			output += DriveOffRoad () + DriveOffRoad () + DriveOffRoad () + HostRun.Then ("show", "prefs");
			Assert.Contains ("text Player2wintext: Player 2 Wins!", output);
			Assert.Contains ("pref currlevel 3\n", output);
			Assert.DoesNotContain ("Analytics", output);

			output += HostRun.Then ("click retrylevel", "show");
			Assert.Single (GameObject.FindGameObjectsWithTag ("levels"));
			Assert.Equal (0f, Vector3.Distance (new Vector3 (-3f, 0.5f, 0f), Pos ("car1")), 2);
			Assert.True (GameObject.Find ("Red3").activeSelf);
			Assert.Contains ("text ui_score1: 0\n", output);
			HostRun.Then ("wait 4");
			Assert.True (Pos ("car1").z > 200f);
			Assert.Contains ("scene mapScene", HostRun.Then ("click handlePlay", "show"));
			Assert.DoesNotContain ("Exception", output);
		}

		[Fact]
		public void EscapePausesAndResumesRetryStartsOverAndResetGameGoesToTheMenu ()
		{
			HostRun.Run ("wait 1.5", "click endlessversusclick", "wait 3", "key Escape");
			Vector3 paused = Pos ("car1");
			string output = HostRun.Then ("wait 1", "show");
			Assert.Equal (paused, Pos ("car1"));
			Assert.Contains ("text Text: Resume", output);
			Assert.DoesNotContain ("rusure", output);
			HostRun.Then ("key Escape", "wait 1");
			Assert.True (Pos ("car1").z > paused.z + 100f);

			GameObject indicator = GameObject.Find ("indicator1");
			HostRun.Then ("wait 2", "click retrylevel");
			Assert.All (GameObject.FindGameObjectsWithTag ("levels"), level => Assert.True (level.transform.position.z < Host.Prefabs.TargetZ));
			Assert.Equal (0f, Vector3.Distance (new Vector3 (3f, 0.5f, -0.5f), Pos ("car2")), 2);
			Assert.InRange (indicator.transform.localScale.x, 1f, 1.01f);
			Assert.Contains ("scene menuScene", HostRun.Then ("wait 5", "click resetGame", "show"));
		}
	}
}
