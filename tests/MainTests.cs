/*
 * Plays campaign level 1 for a new user, reached through the menu and the map. It checks the
 * countdown, the objectives, moving scenery, collisions, scoring, and the stored results of a win
 * and of two kinds of loss. ToLevel1 starts a fresh run and returns the output of any extra
 * commands, and each test continues from there with HostRun.Then batches.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class MainTests
	{
		// A new user at level 1 through the menu and the map; the countdown ends 2 s after the level loads.
		static string ToLevel1 (params string[] then)
		{
			HostRun.Run ("wait 1.6", "click singleplayerclick", "wait 1.5", "click handleLevel 1");
			return HostRun.Then (then);
		}

		static Transform Of (string name) => GameObject.Find (name).transform;

		[Fact]
		public void ACarGoingStraightTakesTheStarsAndPointsHitsTheObstacleAndWins ()
		{
			ToLevel1 ();
			// Scenery without a Rigidbody touches the car through the countdown.
			new GameObject ("wall", typeof (BoxCollider)).transform.position = Of ("playercar0").position - new Vector3 (1.5f, 0f, 0f);
			string output = HostRun.Then ("wait 1", "show");
			Assert.DoesNotContain ("Exception:", output);
			Assert.Contains ("scene mainScene\n", output);
			Assert.Contains ("text countdowntext: 2\n", output);
			Assert.Contains ("text firstObjective: Score 2000\n", output);
			Assert.Contains ("text secondObjective: Collect 2 stars\n", output);

			HostRun.Then ("wait 1.5");
			// Car, windmill and moving block are sampled at GO and compared after two more seconds
			// of driving.
			float z = Of ("playercar0").position.z, windmill = Of ("windmill").eulerAngles.y, moving = Of ("movingblock").position.x;
			output = HostRun.Then ("wait 2", "show");
			Vector3 car = Of ("playercar0").position, prop = Of ("lookatprop").position;
			Assert.True (car.z > z + 200f);
			Assert.NotEqual (windmill, Of ("windmill").eulerAngles.y);
			Assert.NotEqual (moving, Of ("movingblock").position.x);
			// Atan2(dx, dz), converted to degrees and wrapped into 0 to 360 by Mathf.Repeat, is
			// the yaw that faces the car. The prop's y rotation must match it within half a
			// degree.
			Assert.InRange (Mathf.Repeat ((float)System.Math.Atan2 (car.x - prop.x, car.z - prop.z) * 180f / Mathf.PI, 360f) - Of ("lookatprop").eulerAngles.y, -0.5f, 0.5f);
			Assert.Null (GameObject.Find ("star1"));
			Assert.Matches ("text ui_score: [1-9][0-9]*\n", output);
			Assert.Contains ("text ui_star_text: 1\n", output);
			// The single hit has emptied green3, the third of three segments.
			Assert.Equal (1, playercarScript.crashedTimes);
			Assert.Equal (0f, GameObject.Find ("green3").GetComponent<Image> ().fillAmount);
			Assert.Equal (1f, GameObject.Find ("green2").GetComponent<Image> ().fillAmount);

			output = HostRun.Then ("wait 6", "show", "prefs");
			Assert.DoesNotContain ("Exception:", output);
			Assert.Contains ("text levelText: Level 1 Completed!\n", output);
			// The straight drive wins with all three stars, giving the stored pass, the new
			// maximum and the star counts.
			Assert.Contains ("text result_totalscore: Your Score: 3800\n", output);
			Assert.True (GameObject.Find ("can_result_star3").activeInHierarchy);
			foreach (string pref in new[] { "maxlevelbyuser 1", "level1passed 1", "Level0starcollected 3", "Totalstarsingame 3", "star3collect 1" })
				Assert.Contains ("pref " + pref + "\n", output);
		}

		[Fact]
		public void SteeringOffTheRoadFallsAndFailsPassingNothing ()
		{
			// Holding a touch on the left for 3 s steers off the road.
			string output = ToLevel1 ("wait 2.6", "touch 100 640 3", "wait 2", "show", "prefs");
			// Falling below y -10 ends the level.
			Assert.True (Object.FindObjectsOfType<logicScript> ()[0].carsObj[0].transform.position.y <= -10f);
			Assert.Contains ("text levelText: Level 1 Failed!\n", output);
			Assert.Contains ("pref level1passed 0\n", output);
			// A failed level stores no new maximum and no star records.
			Assert.DoesNotContain ("pref maxlevelbyuser", output);
			Assert.DoesNotContain ("starcollected", output);
		}

		[Fact]
		public void SteeringIntoTheRightLaneHitsThreeObstaclesAndFails ()
		{
			// A 0.2 s hold steers into the right lane, past x 6.
			string output = ToLevel1 ("wait 2.2", "click onrightdown", "wait 0.2", "click onup", "wait 1");
			Assert.True (Of ("playercar0").position.x > 6f);
			output = HostRun.Then ("wait 5", "show", "prefs");
			Assert.Equal (3, playercarScript.crashedTimes);
			// The third hit stops the car before z 590.
			Assert.True (Object.FindObjectsOfType<logicScript> ()[0].carsObj[0].transform.position.z < 590f);
			Assert.Contains ("text levelText: Level 1 Failed!\n", output);
			Assert.Contains ("pref level1passed 0\n", output);
			Assert.DoesNotContain ("pref maxlevelbyuser", output);
		}
	}
}
