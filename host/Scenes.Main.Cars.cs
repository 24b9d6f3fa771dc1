// mainScene's six cars (logicScript.carsObj): playercarScript, body, health bars, particles, magnet and wheels.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		// The cars' mass: the start force of 1200 a step adds 24 / mass to the speed, a steering impulse of 30 adds 30 / mass sideways.
		public const float MainCarMass = 10f;

		static void MainCars (logicScript logic, Transform canvas, GameObject star, GameObject points, GameObject red)
		{
			int[] bars = { 3, 4, 4, 5, 5, 6 }, boosterBars = { 4, 6, 6, 7, 7, 8 };
			GameObject popup = Build.Obj ("popupScoreObj", null, typeof (TextMesh));
			AudioSource[] sfx = new AudioSource[3];
			string[] sounds = { "sfx_collectstars", "sfx_crash", "sfx_finish" };
			for (int i = 0; i < sfx.Length; i++) {
				sfx[i] = Build.Obj (sounds[i], null, typeof (AudioSource)).GetComponent<AudioSource> ();
				sfx[i].clip = new AudioClip { name = sounds[i], length = 1f };
			}
			int selected = PlayerPrefs.GetInt ("carselected");
			logic.carsObj = new GameObject[6];
			for (int c = 0; c < 6; c++) {
				GameObject car = logic.carsObj[c] = Build.Obj ("playercar" + c, null, typeof (Rigidbody), typeof (BoxCollider), typeof (AudioSource), typeof (playercarScript));
				car.tag = "playercar";
				// The chosen car stands at the start of the road; logicScript destroys the others at the end of the first frame,
				// and until then they stand apart so that they do not push each other.
				car.transform.position = new Vector3 (c == selected ? 0f : 40f + 10f * c, 0.5f, 0f);
				car.GetComponent<BoxCollider> ().size = new Vector3 (2f, 1f, 4f);
				car.GetComponent<Rigidbody> ().mass = MainCarMass;
				Transform t = car.transform;
				Build.Obj ("shadow", t).transform.localPosition = new Vector3 (0f, -0.49f, 0f);
				foreach (string name in new[] { "blackSmoke", "deductscoreparticle", "stareffect", "boxdestroyparticle" })
					Build.Obj (name, t, typeof (ParticleSystem), typeof (CFX_ShurikenThreadFix)).SetActive (false);
				Transform health = Build.Obj ("playercar_health", t).transform;
				health.localPosition = new Vector3 (0f, 1.5f, 0f);
				foreach ((string bar, int count) in new[] { ("healthbar", bars[c]), ("healthbar_booster", boosterBars[c]) }) {
					Transform holder = Build.UI (bar, health).transform;
					for (int g = 1; g <= count; g++)
						Build.UI<Image> ("green" + g, holder).color = Color.green;
				}
				// The magnet's trigger reaches further than one physics step (3.06) beyond the body on every side but below,
				// so that a pickup always meets it first and is taken once.
				GameObject magnet = Build.Obj ("magnet", t, typeof (BoxCollider), typeof (magnetScript));
				magnet.GetComponent<BoxCollider> ().size = new Vector3 (8.4f, 2f, 10.4f);
				magnet.GetComponent<BoxCollider> ().center = new Vector3 (0f, 0.5f, 0f);
				magnet.GetComponent<BoxCollider> ().isTrigger = true;
				for (int w = 0; w < 4; w++)
					Build.Obj ("wheel" + w, t, typeof (wheelrotate)).transform.localPosition = new Vector3 (w % 2 == 0 ? -0.9f : 0.9f, -0.2f, w < 2 ? 1.3f : -1.3f);

				playercarScript script = car.GetComponent<playercarScript> ();
				script.logicRef = logic.gameObject;
				script.staronscreen = star;
				script.scoreonscreensingle = points;
				script.PanelRed = red;
				script.popupScoreObj = popup;
				script.sfx_collectstars = sfx[0];
				script.sfx_crash = sfx[1];
				script.sfx_finish = sfx[2];
				script.sfx_crash1 = new AudioClip { name = "crash1", length = 0.5f };
				script.sfx_crash2 = new AudioClip { name = "crash2", length = 0.5f };
				script.sfx_crash3 = new AudioClip { name = "crash3", length = 0.5f };
			}
			Prefabs.Follow (logic.carsObj[selected]);
		}
	}
}
