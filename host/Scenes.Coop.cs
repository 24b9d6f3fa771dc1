// maincoScene: two-player versus (gameMode 2 endless, 3 level): logicforcoop, the cars car1 and car2, each player's camera and light, the HUD, result and pause canvases.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		static void MaincoScene ()
		{
			// The pause menu: the main page and the settings page, with pausescript's buttons.
			// Built first, active, so that pausescript's Start hides the confirmation before logicforcoop hides the menu.
			GameObject pause = Build.UI ("can_pause", null, typeof (Canvas), typeof (pausescript));
			Transform main = Build.UI ("mainsettings", pause.transform).transform, settings = Build.UI ("secondsettings", pause.transform).transform;
			pausescript menu = pause.GetComponent<pausescript> ();
			menu.unpause = Build.Button ("unpause", main, "Resume").GetComponent<Button> ();
			menu.mainmenu = Build.Button ("mainmenu", main, "Menu").GetComponent<Button> ();
			menu.retrybtn = Build.Button ("retrybtn", main, "Retry").GetComponent<Button> ();
			Build.Button ("options", main, "Options");
			menu.rusure = Build.UI<Text> ("rusure", main);
			menu.rusure.text = "Are you sure?";
			menu.yesbtn = Build.Button ("yesbtn", main, "Yes").GetComponent<Button> ();
			menu.nobtn = Build.Button ("nobtn", main, "No").GetComponent<Button> ();
			foreach (string button in new[] { "sound_btn", "quality_btn", "recording_btn", "back" })
				Build.Button (button, settings, button == "back" ? "Back" : "");

			logicforcoop logic = Build.Obj ("logicforcoop", null, typeof (logicforcoop)).GetComponent<logicforcoop> ();
			logic.can_pause = pause;
			logic.mainsettings = main.gameObject;
			logic.secondsettings = settings.gameObject;
			foreach (string button in new[] { "sound_btn", "quality_btn", "recording_btn" })
				Coop.Set (logic, button, settings.FindChild (button).GetComponent<Button> ());
			Transform hud = Build.UI ("can_others", null, typeof (Canvas)).transform;
			logic.can_others = hud.gameObject;
			GameObject ambient = Build.Obj ("ambColorRef", null, typeof (colorchangebgforcoop));
			colorchangebgforcoop colours = ambient.GetComponent<colorchangebgforcoop> ();
			colours.colors = new[] { new Color (0.24f, 0.2f, 0.6f), new Color (0.6f, 0.2f, 0.4f), new Color (0.2f, 0.5f, 0.5f) };
			logic.ambColorRef = ambient;

			GameObject[] labels = new GameObject[3], flashes = new GameObject[3];
			// Per player: car, camera (player 1's is the main one; player 2's is rolled half a turn by the script), light and HUD half.
			// Player 1 holds the phone's lower half, player 2 the upper half, so player 2's HUD is turned about.
			for (int p = 1; p <= 2; p++) {
				float x = p == 1 ? -3f : 3f;
				GameObject car = Build.Obj ("car" + p, null, typeof (Rigidbody), typeof (BoxCollider), typeof (AudioSource), typeof (playercarScript));
				car.tag = "playercar";
				// Player 2 starts a little behind, so that one car leads from the start.
				car.transform.position = new Vector3 (x, 0.5f, p == 1 ? 0f : -0.5f);
				car.GetComponent<BoxCollider> ().size = new Vector3 (2f, 1f, 2.5f);
				car.GetComponent<Rigidbody> ().mass = Coop.CarMass;
				foreach (string child in new[] { "blackSmoke", "deductscoreparticle", "stareffect", "boxdestroyparticle", "Capsule" })
					Build.Obj (child, car.transform);
				car.transform.FindChild ("Capsule").localPosition = new Vector3 (0f, 0.5f, 0f);
				Build.UI<Image> ("green", Build.Path (car.transform, "playercar_health", "healthbar"));
				Coop.Set (logic, "player" + p + "CarObj", car);
				if (p == 1)
					Prefabs.Follow (car);

				Camera cam = Build.Camera (p == 1 ? "Main Camera" : "player2cam", p == 1 ? "MainCamera" : "Untagged", null);
				cam.transform.position = new Vector3 (x, 3f, -8f);
				Coop.Set (logic, p == 1 ? "maincamchild" : "secondcamchild", Build.Camera (p == 1 ? "maincamchild" : "secondcamchild", "Untagged", cam.transform));
				if (p == 2)
					logic.player2cam = colours.player2cam = cam;
				Coop.Set (logic, "player" + p + "light", Build.Obj ("player" + p + "light", null, typeof (Light)).GetComponent<Light> ());

				Transform half = Build.UI ("player" + p + "HUD", hud).transform;
				half.localPosition = new Vector3 (0f, p == 1 ? -320f : 320f, 0f);
				half.localRotation = Quaternion.Euler (0f, 0f, p == 1 ? 0f : 180f);
				Coop.Set (logic, "ui_score" + p, Build.UI<Text> ("ui_score" + p, half));
				Coop.Set (logic, "countdowntext" + p, Build.UI<Text> ("countdowntext" + p, half));
				GameObject power = Build.UI ("ButtonPowerup" + p, half, typeof (Button));
				power.GetComponentInChildren<Text> ().text = "Repair";
				Coop.Set (logic, "ButtonPowerup" + p, power);
				Image refill = Build.UI<Image> ("refillHealth" + p, power.transform);
				refill.fillAmount = 0f;
				Coop.Set (logic, "refillHealth" + p, refill);
				Coop.Set (logic, "indicatorAnimRef" + p, Build.UI ("indicator" + p, power.transform, typeof (Image), typeof (indicatorAnim)));
				Image[] bars = new Image[5];
				Transform barHolder = Build.UI ("healthbar" + p, half).transform;
				for (int i = 0; i < bars.Length; i++)
					bars[i] = Build.UI<Image> ("healthbar" + p + "green" + (i + 1), barHolder);
				Coop.Set (logic, "PlayerHealthGreenBar" + p, bars);
				for (int i = 1; i <= 3; i++)
					Coop.Set (logic, (p == 1 ? "Red" : "Blue") + i, Build.UI (p == 1 ? "Red" + i : "Blue" + i, half, typeof (Image)));
				GameObject respawning = Build.UI ("respawningP" + p + "Show", half);
				Coop.Set (logic, "respawningP" + p + "Show", respawning);
				Coop.Set (logic, "respawningText" + p, Build.UI<Text> ("respawningText" + p, respawning.transform));
				respawning.SetActive (false);

				labels[p] = Build.UI ("scoreonversus" + p, half, typeof (Text), typeof (UITransformHandler));
				labels[p].GetComponent<UITransformHandler> ().inActivePosition = new Vector3 (-500f, 100f, 0f);
				labels[p].GetComponent<UITransformHandler> ().activePosition = new Vector3 (-250f, 100f, 0f);
				flashes[p] = Build.UI ("panelRed" + p, half, typeof (Image));
			}
			// Every car's script touches both players' "+ N" labels and red panels.
			foreach (GameObject car in new[] { logic.player1CarObj, logic.player2CarObj }) {
				playercarScript script = car.GetComponent<playercarScript> ();
				script.logiccoopRef = logic.gameObject;
				script.sfx_crash = car.GetComponent<AudioSource> ();
				script.scoreonversus1 = labels[1];
				script.scoreonversus2 = labels[2];
				script.panelRed1 = flashes[1];
				script.panelRed2 = flashes[2];
			}

			// The result: both players' win or lose text and score, and the buttons.
			logic.can_result = Build.UI ("can_result", null, typeof (Canvas), typeof (CanvasGroup)).GetComponent<Canvas> ();
			Transform result = logic.can_result.transform;
			foreach (string field in new[] { "Player1wintext", "Player1losetext", "Player2wintext", "Player2losetext", "resultui_score1", "resultui_score2" })
				Coop.Set (logic, field, Build.UI<Text> (field, result));
			logic.Player1wintext.text = "Player 1 Wins!";
			logic.Player1losetext.text = "Player 1 Loses";
			logic.Player2wintext.text = "Player 2 Wins!";
			logic.Player2losetext.text = "Player 2 Loses";
			logic.watchitbtn = Build.Button ("watchitbtn", result, "Watch replay");
			foreach (string button in new[] { "Retry", "Menu", "Levels" })
				Build.Button ("btn_" + button.ToLower (), result, button);

			// The rest (the debug label and fields the script never reads) as the reflection filler makes them.
			Build.Fill (logic, hud);
		}
	}

	// Helpers of the maincoScene builder.
	static class Coop
	{
		// The cars' mass: a steering impulse of 30 moves a car sideways by 30 / mass per physics step.
		public const float CarMass = 10f;

		public static void Set (Component script, string field, object value) => script.GetType ().GetField (field).SetValue (script, value);
	}
}
