// mainScene: logicScript with its HUD, objective, booster, pause, result and rating canvases, the cameras and light, and the six cars (Scenes.Main.Cars.cs).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// The scene is built in code. Each name given to MainRef or MainButton with logic must be
		/// a public field of logicScript, because the field's type chooses the component and the
		/// object is stored in it. The cars come last, because they need the star, points and red
		/// panel made here.
		/// </summary>
		static void MainScene ()
		{
			Camera main = Build.Camera ("Main Camera", "MainCamera", null);
			main.transform.position = new Vector3 (0f, 2.5f, -4f);
			logicScript logic = Build.Obj ("logicScript", null, typeof (logicScript)).GetComponent<logicScript> ();
			logic.playercam = Build.Camera ("playercam", "Untagged", null);
			// The player camera starts where the main camera stands.
			logic.playercam.transform.position = main.transform.position;
			logic.mainLight = Build.Obj ("mainLight", null, typeof (Light)).GetComponent<Light> ();
			colorchangebg colours = Build.Obj ("ambColorRef", null, typeof (colorchangebg)).GetComponent<colorchangebg> ();
			colours.colors = new[] { new Color (0.24f, 0.2f, 0.6f), new Color (0.6f, 0.2f, 0.4f), new Color (0.2f, 0.5f, 0.5f) };
			logic.ambColorRef = colours.gameObject;
			// The ground sits as a child of groundObjs, the object logicScript holds.
			logic.groundObjs = Build.Obj ("groundObjs", null);
			Build.Obj ("ground", logic.groundObjs.transform);
			logic.audio_starcollect = Build.Obj ("audio_starcollect", null, typeof (AudioSource)).GetComponent<AudioSource> ();

			// One canvas holds the HUD and every panel.
			Transform canvas = Build.UI ("can_game", null, typeof (Canvas)).transform;
			// The in-game HUD, shown from GO: score, stars, buttons and the steering hints.
			Transform hud = MainRef (logic, "can_ingameUI", canvas).transform;
			// These fields get a Text if they are of type Text. If a field is a GameObject, it
			// gets the Text along with the object itself.
			foreach (string f in new[] { "ui_score", "ui_Scoreendless", "ui_star_text", "scoreObjective" })
				MainRef (logic, f, hud, typeof (Text));
			foreach (string f in new[] { "ui_star_img", "star_bg_ui", "ui_slider_level", "goldstarhud1", "goldstarhud2", "goldstarhud3" })
				MainRef (logic, f, hud, typeof (Image));
			MainButton (logic, "ui_pause", hud, "Pause");
			MainButton (logic, "ui_retry", hud, "Retry");
			MainButton (logic, "ui_play", hud, "Play");
			// The hint buttons under onscreenbtns are not stored in any field.
			Transform hints = MainRef (logic, "onscreenbtns", hud).transform;
			Build.UI ("leftbtn", hints, typeof (Button)).GetComponentInChildren<Text> ().text = "<";
			Build.UI ("rightbtn", hints, typeof (Button)).GetComponentInChildren<Text> ().text = ">";
			// The star and points labels start at their inactive positions, x 600, and slide in to
			// x 200. They are handed to each car below.
			GameObject star = Build.UI ("staronscreen", hud, typeof (Image), typeof (UITransformHandler));
			Build.Slide (star, new Vector3 (200f, 400f, 0f), new Vector3 (600f, 400f, 0f));
			GameObject points = Build.UI ("scoreonscreensingle", hud, typeof (Text), typeof (UITransformHandler));
			Build.Slide (points, new Vector3 (200f, 300f, 0f), new Vector3 (600f, 300f, 0f));
			// The red panel sits on the canvas rather than the HUD, so it is not hidden along with
			// the HUD.
			GameObject red = Build.UI ("PanelRed", canvas, typeof (Image));
			MainRef (logic, "countdowntext", canvas);

			// The objectives slide in at the start of a level.
			Transform objective = MainPanel (logic, "can_objective", canvas, new Vector3 (0f, 300f, 0f), new Vector3 (0f, 1400f, 0f)).transform;
			// Both objective objects live under the objective panel, which slides in from y 1400.
			MainRef (logic, "firstObjective", objective);
			MainRef (logic, "secondObjective", objective);

			// The booster offer, the applied and not-applied notes, and where the booster icon goes once applied.
			Transform boosters = MainPanel (logic, "can_boosters", canvas, Vector3.zero, new Vector3 (0f, -1400f, 0f)).transform;
			Build.UI<Text> ("boosterOffer", boosters).text = "Watch a video for a booster";
			foreach (string kind in new[] { "health", "magnet", "multiplier" }) {
				// The booster buttons and texts start hidden.
				MainButton (logic, "btn_" + kind + "booster", boosters, "Watch").SetActive (false);
				MainRef (logic, kind + "boostertext", boosters).SetActive (false);
			}
			// The text fields can be set here because MainRef stored them during the loop.
			logic.healthboostertext.text = "Health booster: less damage";
			logic.magnetboostertext.text = "Magnet booster: wider pickup";
			logic.multiplierboostertext.text = "Multiplier booster: more points";
			Build.UI<Text> ("FreeText", boosters).text = "FREE";
			Build.UI ("boosterNo", boosters, typeof (Button)).GetComponentInChildren<Text> ().text = "No thanks";
			// The icon's size is its Animator's (the offer panel's pop-in and pop-out leave it alone), so it still shows once moved into the game.
			GameObject icon = MainRef (logic, "BoosterInGame", boosters, typeof (Image), typeof (BoosterIcon), typeof (Animator));
			icon.tag = "DontScale";
			// Placeholder sprites named after the three boosters.
			BoosterIcon sprites = icon.GetComponent<BoosterIcon> ();
			sprites.MultiplierBooster = new Sprite { name = "MultiplierBooster" };
			sprites.HealthBooster = new Sprite { name = "HealthBooster" };
			sprites.MagnetBooster = new Sprite { name = "MagnetBooster" };
			icon.SetActive (false);
			// The applied and not-applied notes share the same slide positions.
			Build.UI<Text> ("appliedText", MainPanel (logic, "can_boostersapplied", canvas, new Vector3 (0f, 200f, 0f), new Vector3 (0f, 1400f, 0f)).transform).text = "Booster applied!";
			Build.UI<Text> ("unappliedText", MainPanel (logic, "can_boostersunapplied", canvas, new Vector3 (0f, 200f, 0f), new Vector3 (0f, 1400f, 0f)).transform).text = "Booster not applied";
			// Not stored in any field; it is placed toward the upper left.
			Build.UI ("can_boosterappliedAnimParent", canvas).transform.localPosition = new Vector3 (-280f, 560f, 0f);

			// The pause panel: resume, retry, menu (with its confirmation) and options; the options page with sound, quality and recording.
			Transform pause = MainPanel (logic, "can_pause", canvas, Vector3.zero, Vector3.zero).transform;
			// pausescript is its own object under the canvas. Its buttons are made with a null
			// script, so no logicScript field is set for them.
			pausescript ps = Build.UI<pausescript> ("pausescript", canvas);
			Transform page1 = MainRef (logic, "mainsettings", pause).transform;
			ps.unpause = MainButton (null, "unpause", page1, "Resume").GetComponent<Button> ();
			ps.retrybtn = MainButton (null, "retrybtn", page1, "Retry").GetComponent<Button> ();
			ps.mainmenu = MainButton (null, "mainmenu", page1, "Main Menu").GetComponent<Button> ();
			MainButton (null, "optionsbtn", page1, "Options");
			ps.rusure = Build.UI<Text> ("rusure", page1);
			ps.rusure.text = "Are you sure?";
			ps.yesbtn = MainButton (null, "yesbtn", page1, "Yes").GetComponent<Button> ();
			ps.nobtn = MainButton (null, "nobtn", page1, "No").GetComponent<Button> ();
			Transform page2 = MainRef (logic, "secondsettings", pause).transform;
			// Only these three settings buttons are logicScript fields; back is not.
			foreach (string f in new[] { "sound_btn", "quality_btn", "recording_btn" })
				MainButton (logic, f, page2, "");
			MainButton (null, "backbtn", page2, "Back");

			MainResult (logic, canvas);
			Transform rating = MainRef (logic, "can_rating", canvas).transform;
			Build.UI<Text> ("ratingText", rating).text = "Enjoying the game? Rate it!";
			MainButton (null, "rateNow", rating, "Rate now");
			MainButton (null, "rateLater", rating, "Later");
			MainButton (null, "rateNever", rating, "Never");

			// canvas, star, points and red are passed on to the six cars.
			MainCars (logic, canvas, star, points, red);
		}

		// The result canvas: level and score texts, the objectives with their ticks and crosses, the stars, the buttons.
		static void MainResult (logicScript logic, Transform canvas)
		{
			Transform result = MainRef (logic, "can_result", canvas).transform;
			MainRef (logic, "result_bgforsinglelevel", result);
			MainRef (logic, "result_bgforendless", result);
			foreach (string f in new[] { "levelText", "EndlessLevelText", "result_totalscore", "can_resultScoretextendless", "can_resultBestScoretextendless" })
				MainRef (logic, f, result);
			MainRef (logic, "result_highscore_text", result, typeof (Text)).GetComponent<Text> ().text = "New Best Score!";
			// The first objective line uses the score tick and cross, and the second uses the star
			// tick and cross, for example "starachvd" and "starfailachvd".
			for (int n = 1; n <= 2; n++) {
				string which = n == 1 ? "first" : "second", kind = n == 1 ? "score" : "star";
				Transform line = MainRef (logic, which + "ObjectiveObj", result).transform;
				MainRef (logic, "can_result_" + which + "objective", line);
				MainRef (logic, kind + "achvd", line).GetComponent<Image> ().color = Color.green;
				MainRef (logic, kind + "failachvd", line).GetComponent<Image> ().color = Color.red;
			}
			Transform stars = MainRef (logic, "starsonresult", result).transform;
			// Each of the three result stars has a grey image, a gold image and an effect object.
			for (int n = 1; n <= 3; n++) {
				MainRef (logic, "can_result_greystar" + n, stars, typeof (Image));
				MainRef (logic, "can_result_star" + n, stars, typeof (Image));
				MainRef (logic, "star" + n + "effect", stars);
			}
			// Every result button except the menu is stored in a logicScript field of the same
			// name.
			MainButton (logic, "result_nextButtonObj", result, "Next");
			MainButton (logic, "result_retryButtonObj", result, "Retry");
			MainButton (logic, "result_retryButtonObjlessthan2", result, "Retry");
			MainButton (logic, "result_watchAdButtonObj", result, "Watch a video to continue");
			MainButton (logic, "can_leaderboard", result, "Leaderboard");
			MainButton (null, "result_menu", result, "Menu");
			// The replay button slides up from y -1400 to -400.
			Build.Slide (MainButton (logic, "watchit_btn", result, "Watch replay"), new Vector3 (0f, -400f, 0f), new Vector3 (0f, -1400f, 0f));
		}

		// A UI object named after one of script's fields, under parent, with the given components and the field's own type; the field is set to it.
		static GameObject MainRef (Component script, string field, Transform parent, params Type[] components)
		{
			// The field's type picks the components. A Canvas field gets Canvas and CanvasGroup in
			// place of those given. Any other non-GameObject type not already listed replaces the
			// list with itself alone. A GameObject field keeps the list as given, so the Text in
			// ("ui_score", typeof(Text)) stays either way.
			System.Reflection.FieldInfo f = script.GetType ().GetField (field);
			Type type = f.FieldType;
			if (type == typeof (Canvas))
				components = new[] { typeof (Canvas), typeof (CanvasGroup) };
			else if (type != typeof (GameObject) && Array.IndexOf (components, type) < 0)
				components = new[] { type };
			// Build.UI adds a RectTransform, and a Button gets its Image and child Text.
			GameObject go = Build.UI (field, parent, components);
			// A GameObject field gets the object itself, and any other field gets the component
			// found by its type's name.
			f.SetValue (script, type == typeof (GameObject) ? (object)go : go.GetComponent (type.Name));
			return go;
		}

		// A button with its label; the field of that name is set to it when a script is given.
		static GameObject MainButton (Component script, string name, Transform parent, string label)
		{
			// Without a script, no field is set.
			if (script == null)
				return Build.Button (name, parent, label);
			// Whether the field holds the object or its Button, the Button is created, so the
			// child Text that Build.UI adds is there to take the label.
			GameObject go = MainRef (script, name, parent, typeof (Button));
			go.GetComponentInChildren<Text> ().text = label;
			return go;
		}

		static GameObject MainPanel (logicScript logic, string field, Transform parent, Vector3 active, Vector3 inactive)
		{
			// Slide reuses or adds a UITransformHandler and moves the panel to its inactive
			// position.
			GameObject go = MainRef (logic, field, parent);
			Build.Slide (go, active, inactive);
			return go;
		}
	}
}
