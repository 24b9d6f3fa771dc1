/*
 * Runs a two-player split-screen car race on one device. Update turns keys and half-screen touches
 * into a steering state per car, redraws life icons, aims both cameras, marks cars dead, starts
 * respawn countdowns and ends the match when a life count reaches zero. FixedUpdate pushes both
 * cars forward, applies sideways impulses and tilt, and advances the camera targets that Update
 * reads. PlayerPrefs "gameMode" picks the course: 3 loads one numbered level prefab, and 2 keeps
 * appending random level prefabs ahead of the leading car. Start calls triggerGameStart, which
 * sets gameStartStatus; until then Update stops early.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class logicforcoop : MonoBehaviour
{
	// forsettings
	public Text midline;
	//forsettings
	public GameObject mainsettings;
	/// <summary>
	/// Settings sub-panel. options shows it in place of mainsettings, secondoptions swaps back, and
	/// the Escape handling in Update follows the same flags.
	/// </summary>
	public GameObject secondsettings;
	public Button quality_btn;
	public Button sound_btn;
	public Button recording_btn;
	//for others
	public GameObject can_pause;
	/// <summary>
	/// The result canvas must carry a CanvasGroup, because triggerResult and hideResult fade it by
	/// tweening that group's alpha.
	/// </summary>
	public Canvas can_result;
	public GameObject can_others;
	/// <summary>
	/// Both lights take their yaw from their car's steering angle each Update: 303 degrees plus ten
	/// times carrotangle.
	/// </summary>
	public Light player1light;
	public Light player2light;
	public GameObject Blue;
	/// <summary>
	/// Blue1 to Blue3 show player 2's remaining lives and Red1 to Red3 show player 1's; Update
	/// switches them from lives2 and lives1.
	/// </summary>
	public GameObject Blue1;
	public GameObject Blue2;
	public GameObject Blue3;
	public GameObject Red;
	public GameObject Red1;
	public GameObject Red2;
	public GameObject Red3;
	public Text Player1wintext;
	public Text Player1losetext;
	public Text Player2wintext;
	public Text Player2losetext;
	public Text ui_score1;
	public Text ui_score2;
	public Text resultui_score1;
	public Text resultui_score2;
	/// <summary>
	/// Player 2's camera is rolled 180 degrees about its view axis in Start and again after every
	/// LookAt in Update.
	/// </summary>
	public Camera player2cam;
	public GameObject player1CarObj;
	public GameObject player2CarObj;

	/// <summary>
	/// Start positions of the cameras and cars, captured in Start. retrylevel puts everything back
	/// to them, and a joint respawn falls back to the car positions when no level has been
	/// appended.
	/// </summary>
	private Vector3 orig_camPos1;
	private Vector3 orig_camPos2;
	private Vector3 orig_carPos1;
	private Vector3 orig_carRot1;
	private Vector3 orig_carPos2;
	private Vector3 orig_carRot2;
	private Vector3 orig_topbarpos;

	private Vector3 screen_rot ;
	private Rigidbody[] GOS;
	private GameObject levelObj;

	// for checkpoint
	private Vector3 spawnpartnerpos ;
	private float newlevelpos ;
	private int currLevelNum ;
	private Vector3 oldlevelendpos ;
	private Vector3 previouslvlpos ;
	private Vector3 newlvlpos ;
	/// <summary>
	/// Static, so Start and retrylevel set both to 3. Each respawn countdown takes one life as it
	/// begins, and Update ends the match when either reaches 0.
	/// </summary>
	private static int lives1 ;
	private static int lives2 ;

	/// <summary>
	/// Number of the last level prefab drawn. A generator whose draw equals it redraws or falls
	/// through to another band, so the same prefab is not appended twice in a row.
	/// </summary>
	private int lastlvlno ; 
	private int newlvlno ;

	/// <summary>
	/// Set in Update when the other player's lives reach 0; triggerResult picks the win and lose
	/// texts from these.
	/// </summary>
	private bool Player1won ;
	private bool Player2won ;

	private GameObject[] starsnotwanted;
	private GameObject[] levelsdestroyonretry;

	Vector3[] safePos1;
	Vector3[] safePos2;
	Vector3 spawnPos1;
	Vector3 spawnPos2;
	private Vector3 deathPos1;
	private Vector3 deathPos2;
	/// <summary>
	/// Spot for a joint respawn, set by newlvlspawn to x 0, y 1 and ten units before the appended
	/// level; the two cars are placed one unit to either side of it.
	/// </summary>
	Vector3 spawnPos;
	Vector3 checkpointPos;

	/// <summary>
	/// Full health. Every health bar fill is cur_health divided by this, so 75 health shows a 0.75
	/// fill.
	/// </summary>
	private float max_health = 100.0f;
	/// <summary>
	/// Roll in degrees for player 2's camera. The top-half touch zones in Update are mirrored to
	/// match: for player 2 the left side sets +1 and the right side -1.
	/// </summary>
	private  float inversecam = 180.0f;
	/// <summary>
	/// Radius in world units within which objects tagged "boxdestroy" are pulled toward a car on
	/// each physics step.
	/// </summary>
	private float coinMagnetRangeoncar;

	/// <summary>
	/// Lowered by decrease_Health1 and raised by increase_Health1; Update treats 0 or less as
	/// death.
	/// </summary>
	float cur_health1;
	private Image Player1HealthGreenBar;

	float cur_health2;
	private Image Player2HealthGreenBar;

	/// <summary>
	/// Filled by retrylevel with everything tagged "checkpoints" just before destroycheckpoints
	/// walks it.
	/// </summary>
	private GameObject[] currentchkptsinendless;
	private string countdownstring;
	public Text countdowntext1;
	public Text countdowntext2;
	/// <summary>
	/// True while the start countdown runs; FixedUpdate adds no forward force while this or
	/// gamePaused is set.
	/// </summary>
	private  bool showcountdownon;

	/// <summary>
	/// Set by the start countdown and the pause menu; while true, FixedUpdate neither pushes nor
	/// steers the cars.
	/// </summary>
	private bool gamePaused;
	public GameObject ambColorRef;

	/// <summary>
	/// Set by carrotindeath when no ray below or ahead of the car hits anything; FixedUpdate then
	/// rolls the car instead of steering it.
	/// </summary>
	private bool fallingcar1;
	private bool fallingcar2;

	public GameObject watchitbtn;
	private GameObject mainObj;

	/// <summary>
	/// The child cameras copy their parent camera's position and field of view in Update, so each
	/// pair renders from the same spot.
	/// </summary>
	public Camera maincamchild;
	public Camera secondcamchild;

	/// <summary>
	/// How far behind the car in z the camera target sits. FixedUpdate eases it toward 4 on the
	/// ground or on a road and toward 0 when airborne off the road.
	/// </summary>
	float camposztight1;
	float camposztight2;

	/// <summary>
	/// True while the result screen is up: Escape or Space then calls resetGame, and resuming the
	/// app does not open the pause menu.
	/// </summary>
	private bool backkeyonres;

	/// <summary>
	/// Cached achievement flags from PlayerPrefs. 0 means not yet unlocked, and each is set to 1
	/// when its unlock fires, so the unlock is not repeated.
	/// </summary>
	int achvment7;
	int achvment8;
	int achvment9;

	public GameObject[] followcar1;
	public GameObject[] followcar2;

	/// <summary>
	/// When false, Start hides debugText.
	/// </summary>
	public bool OnscreenDebug ;

	/// <summary>
	/// Static segment counters. Each hit raises the count by one and each refill lowers it by one;
	/// the health segment touched is at index Length minus the count, so the start value 1 points
	/// at the last segment.
	/// </summary>
	private static int decreaseHealthCount1 = 1 ;
	private static	int decreaseHealthCount2 = 1 ;

	private int startCount ;

	/// <summary>
	/// Set when a life count hits 0. It stops deaths, respawns, level spawning and forward force
	/// until retrylevel clears it.
	/// </summary>
	private bool gameoverStatus ;

	/// <summary>
	/// Steering state per car: -1, 0 or 1. Keys and touches write it in Update, and FixedUpdate
	/// reads it.
	/// </summary>
	private int sideStatus1 ;
	private int sideStatus2 ;

	/// <summary>
	/// Static speed caps; FixedUpdate clamps each car's whole velocity vector to them.
	/// </summary>
	public static float maxspeed1=153 ;
	public static float maxspeed2=153 ;
	private bool touchStatus1 ;
	private bool touchStatus2 ;

	Vector3 camPos1;
	Vector3 camPos2;
	/// <summary>
	/// Set true by triggerGameStart and not cleared in this class. Update's input and camera work
	/// and FixedUpdate's forward push wait on it.
	/// </summary>
	private bool gameStartStatus ;
	private float accelInputFactor ;

	private Vector3 cutpowerPos;

	private Vector3 nextlevelPos;
	/// <summary>
	/// z of the leading car in mode 2; when both cars share the same z it keeps its previous value.
	/// </summary>
	private float highestpos ;
	/// <summary>
	/// True while both cars are down. The single-death countdowns check it at each step and stop,
	/// leaving the joint countdown to bring both cars back.
	/// </summary>
	private bool BothDied;

	/// <summary>
	/// Difficulty band flags. changeinlevelflow sets exactly one of them, and newlvlgen uses the
	/// first that is true.
	/// </summary>
	private bool veasylevelnow ;
	private  bool easylevelnow ;
	private bool vmedlevelnow ;
	private bool medlevelnow ;
	private bool hardlevelnow ;
	/// <summary>
	/// Static step counter for the difficulty bands, reset by triggerGameStart and retrylevel.
	/// </summary>
	private static int levelcounter;
	/// <summary>
	/// Mirrors OnApplicationPause; while true, camera shake is cancelled.
	/// </summary>
	bool isPaused;


	public Text respawningText1;
	public Text respawningText2;
	private bool showingrespawnCD1 ;
	private bool showingrespawnCD2 ;
	private bool showingrespawnCD3 ;
	/// <summary>
	/// Set by a single-death countdown once it has taken that player's life, so the joint countdown
	/// does not take it again. The respawn methods clear it.
	/// </summary>
	private bool comingfromcase1death ;
	private bool comingfromcase2death ;
	/// <summary>
	/// Guards that let the per-frame calls from Update start each respawn countdown only once; the
	/// countdowns clear them when they finish.
	/// </summary>
	private bool cdrespawngoinon1 ;
	private bool cdrespawngoinon2 ;
	private bool cdrespawngoinon3 ;

	/// <summary>
	/// Pause menu navigation state, read by the Escape handling in Update.
	/// </summary>
	private bool inPauseMenu;
	private bool inPauseMenusub1;
	private bool inPauseMenusub2;

	public GameObject ButtonPowerup1 ;
	public GameObject ButtonPowerup2 ;
	/// <summary>
	/// Refill progress images. increaseFillHealamt tweens them toward collected points over
	/// targetcollectpts, and the powerup button becomes usable at a fill of 1.
	/// </summary>
	public Image refillHealth1 ;
	public Image refillHealth2 ;

	public Text debugText;

	/// <summary>
	/// Overlays shown while a respawn countdown runs.
	/// </summary>
	public GameObject respawningP1Show;
	public GameObject respawningP2Show;

	private float scoreTimer1 = 0 ;
	private float scoreTimer2 = 0 ;
	/// <summary>
	/// Static scores. addScore raises them at once while the on-screen label counts up.
	/// </summary>
	private static float gameScore1 = 0 ;
	private static float gameScore2 = 0 ;
	/// <summary>
	/// False until mode 2 appends its first level; a joint respawn then uses spawnPos instead of
	/// the start positions.
	/// </summary>
	private bool lvlspawned ;

	/// <summary>
	/// Static refill counts for the achievements checked in Update: 5 refills unlock one and 15
	/// unlock the next.
	/// </summary>
	private static int healthCounter1 = 0 ;
	private static int healthCounter2 = 0 ;

	/// <summary>
	/// Health segment images per car. decrease_Health blanks them from the end and increase_Health
	/// refills them.
	/// </summary>
	public Image[] PlayerHealthGreenBar1 ;
	public Image[] PlayerHealthGreenBar2 ;

	/// <summary>
	/// Steering yaw in degrees, clamped to ±15 in FixedUpdate and written straight into the car's
	/// rotation.
	/// </summary>
	float carrotangle1;
	float carrotangle2;
	/// <summary>
	/// Roll in degrees. It is 0 while driving and, while falling, is taken from the car's current
	/// roll plus a step.
	/// </summary>
	float carrotangle1z;
	float carrotangle2z;
	float accel;
	float _speed1;
	float _speed2;
	float _sidespeed1;
	float _sidespeed2;
	/// <summary>
	/// Per-step amounts derived from fixedDeltaTime: with a 0.02 s step, the impulse that damps
	/// drift is 4 and the yaw eases back by 0.8 degrees.
	/// </summary>
	float limitsidespeed;
	float limitrot;
	float shakecam1;
	float shakecam2;
	/// <summary>
	/// Multiplier on the camera's z follow, clamped to 0.99..3. It grows while the car moves
	/// forward at 20 or more and snaps back below that.
	/// </summary>
	float lockcam1;
	float lockcam2;
	/// <summary>
	/// Field of view per camera, eased toward 80 in the air and toward 40 on the ground.
	/// </summary>
	float fovchange1;
	float fovchange2;

	/// <summary>
	/// Roll direction while falling, chosen by carrotindeath from the side of x = 0 that the car is
	/// on.
	/// </summary>
	bool carRotLeft;
	bool carRotRight;
	bool carRotLeft2;
	bool carRotRight2;

	/// <summary>
	/// Camera shake time left. Update jitters the camera by shakeAmount and counts this down at
	/// decreaseFactor per second, so a value of 1 lasts 0.25 s.
	/// </summary>
	public float shake1 = 0f;
	public float shake2 = 0f;

	/// <summary>
	/// Static flags latched once a car's forward velocity reaches its speed cap; triggerGameStart
	/// clears them.
	/// </summary>
	public static bool caraccelerated1 = false;
	public static bool caraccelerated2 = false;

	/// <summary>
	/// Their indicatorAnim components are reset by retrylevel.
	/// </summary>
	public GameObject indicatorAnimRef1 ;
	public GameObject indicatorAnimRef2 ;

	private bool showingreco;

	/// <summary>
	/// Set false once when a car dies and set true again by the respawn methods; Update reads the
	/// pair to choose which countdown to start.
	/// </summary>
	private bool Player1alive = true;
	private bool Player2alive = true;
	/// <summary>
	/// Points needed to fill the refill image: 15 collected points tween it to 0.5.
	/// </summary>
	private float targetcollectpts = 30f;
	private float decreaseFactor = 4f;
	private float shakeAmount = 0.3f;

	void Start()
	{

		// Static counters survive a scene load, so they are reset here.
		healthCounter1 = 0 ;
		healthCounter2 = 0;

		if(!OnscreenDebug){
			debugText.gameObject.SetActive(false);
		} else{
			debugText.gameObject.SetActive(true);
		}

		// The loading fade is skipped when no LoadManager instance exists.
		if (LoadManager.getInstance() != null) {
			LoadManager.getInstance ().fadeOffLoading ();
		}

		// Holder of mainScript, used here for achievements, music and recommendations.
		mainObj = GameObject.FindGameObjectWithTag ("mainObj");

		// Applies the saved sound, quality and recording settings to the buttons and cameras
		// before play begins.
		checkbuttons ();

		coinMagnetRangeoncar = 10f;  
		can_result.gameObject.SetActive (false);

		mainScript.moveobjects = true;

		lives1 = 3 ; 
		lives2 = 3;

		// Rolls player 2's view. Update repeats this after each LookAt because LookAt rebuilds the
		// rotation.
		player2cam.transform.rotation = player2cam.transform.rotation * Quaternion.Euler(0,0,inversecam);

		// A previous scene or a pause may have left the time scale changed.
		Time.timeScale = 1;

		PlayerPrefs.SetInt ("levelpassed",  0);
		can_others.gameObject.SetActive (true);
		Player1wintext.gameObject.SetActive (false);
		Player1losetext.gameObject.SetActive (false);
		Player2wintext.gameObject.SetActive (false);
		Player2losetext.gameObject.SetActive (false);
		// Follow targets: Update places the cameras at camPos1 and camPos2, and FixedUpdate moves
		// those targets.
		camPos1 = Camera.main.transform.position;
		camPos2 = player2cam.transform.position;

		orig_camPos1 = camPos1;
		orig_camPos2 = camPos2;

		Application.targetFrameRate = 60;
		// Starting pose of both cars, reused by retrylevel and by joint respawns before any level
		// is appended.
		orig_carPos1 = player1CarObj.transform.position;
		orig_carRot1 = player1CarObj.transform.rotation.eulerAngles;

		orig_carPos2 = player2CarObj.transform.position;
		orig_carRot2 = player2CarObj.transform.rotation.eulerAngles;

		gameScore1 = 0 ;
		gameScore2 = 0 ;

		GOS = Object.FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];

		// triggerGameStart loads the course and sets gameStartStatus, so the gate in Update is
		// open from the next frame.
		triggerGameStart ();
		triggerStartTweens ();

		// A fixed ambient light colour for the scene.
		RenderSettings.ambientLight = new Color (0x3e / 255.0f, 0x32 / 255.0f, 0x9a / 255.0f);

	}

	private void triggerStartTweens(){
	}

	public void watchrecording_btnclick(){
		Everyplay.PlayLastRecording ();
	}

	/// <summary>
	/// Gives every active "boxdestroy" object the mesh of a prefab loaded from Resources and a
	/// 7-unit cube collider. It runs at each game start and each level append, so objects already
	/// changed are changed again.
	/// </summary>
	private void  changeincollectpoints(){
		
		GameObject[] collectpts = GameObject.FindGameObjectsWithTag ("boxdestroy");
		GameObject newobj = Resources.Load("gameObjects/collectpointschng") as GameObject;

		for (int i = 0; i < collectpts.Length; i++) {
			collectpts [i].GetComponent<MeshFilter> ().sharedMesh = newobj.GetComponent<MeshFilter> ().sharedMesh;
			collectpts [i].GetComponent<BoxCollider> ().size = new Vector3 (7f, 7f, 7f);
		}
	}

	/// <summary>
	/// Tags every active box collider "road" unless it has one of the listed tags. Objects already
	/// tagged deductscore keep their tag, so hazards retagged by earlier passes survive later runs
	/// of this scan.
	/// </summary>
	private void changeroadmass(){

		BoxCollider[] boxColliders = Object.FindObjectsOfType<BoxCollider>();

		foreach (BoxCollider boxCollider in boxColliders) {
			if(!boxCollider.CompareTag("deductscore") && !boxCollider.CompareTag("boxdestroy") && !boxCollider.CompareTag("stars") && !boxCollider.CompareTag("playercar") && !boxCollider.CompareTag("pieces") && !boxCollider.CompareTag("ramp") && !boxCollider.CompareTag("FinishLine")){
				boxCollider.tag = "road";
			}
		}
	}

	private void  changeroadpos(){

		BoxCollider[] boxColliders = Object.FindObjectsOfType<BoxCollider>();
		foreach (BoxCollider boxCollider in boxColliders) {
			if(!boxCollider.CompareTag("deductscore") && !boxCollider.CompareTag("boxdestroy") && !boxCollider.CompareTag("stars")  )
			{
				if(boxCollider.transform.localPosition.y <= -515) 
				{
					if(boxCollider.transform.localPosition.y >= -518) 
					{
						if(boxCollider.transform.localScale.z > 50){
							boxCollider.transform.localPosition = new Vector3 (boxCollider.transform.localPosition.x, -517.8469f, boxCollider.transform.localPosition.z);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Retags colliders that carry a movingobject component as hazards ("deductscore"), except the
	/// one named "playarea 2 (4)", which becomes road.
	/// </summary>
	private void tagmovingobjs(){
		BoxCollider[] boxColliders = Object.FindObjectsOfType<BoxCollider>();

		for (int i = 0; i < boxColliders.Length; i = i + 1) {
			if (boxColliders [i].GetComponent<movingobject> () != null) {
				if (boxColliders [i].name != "playarea 2 (4)") {
					boxColliders [i].tag = "deductscore";
				} else {
					boxColliders [i].tag = "road";
				}
			}
		}
	}
	private void changemovinggrdpos(){
		BoxCollider[] boxColliders = Object.FindObjectsOfType<BoxCollider>();

		for (int i = 0; i < boxColliders.Length; i = i + 1) {
			if (boxColliders[i].name == "playarea 2 (4)" && boxColliders [i].GetComponent<movingobject> () != null) {
				boxColliders [i].gameObject.transform.parent.transform.localPosition = new  Vector3 (boxColliders [i].gameObject.transform.parent.transform.localPosition.x, -516.4f, boxColliders [i].gameObject.transform.parent.transform.localPosition.z);
				boxColliders[i].transform.localPosition = new Vector3 (boxColliders[i].transform.localPosition.x, -1.4469f, boxColliders[i].transform.localPosition.z);
			}
		}
	}

	public void triggerResult ()
	{
		// The first finished match unlocks this achievement: the flag achievement7achieved is
		// saved, and mainScript and the popup are given index 6.
		if(achvment7 == 0){
			PlayerPrefs.SetInt ("achievement7achieved", 1); 
			mainObj.GetComponent<mainScript> ().unlockAchievement (6); 
			mainObj.GetComponent<mainScript>().canvas_achunlocked.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<ingameAchunlockedScript>().achUnlocked(6);

			achvment7 = 1;
		}

		backkeyonres = true;

		// The watch button appears only when a recording was running and has just been stopped.
		if(Everyplay.IsRecording()){
			Everyplay.StopRecording ();
			watchitbtn.gameObject.SetActive (true);
		}else{
			watchitbtn.gameObject.SetActive (false);
		}
		PlayerPrefs.SetInt ("startrecording", 0);

		can_result.gameObject.SetActive (true);

		// The alpha fade runs alongside the scale tweens started below.
		LeanTween.value (can_result.gameObject, 0f, 1f, 1f).setOnUpdate ((float newVal) => {
			can_result.GetComponent<CanvasGroup> ().alpha = newVal;
		});



		float start = 0.1f;

		// GetComponentsInChildren also returns the canvas's own transform, so the root is scaled
		// up from zero too unless it is tagged DontScale.
		foreach (Transform child in can_result.gameObject.GetComponentsInChildren<Transform>()) {
			if (!child.CompareTag ("DontScale")) {
				UIEffects.scaleElement (child.gameObject, Vector3.zero, Vector3.one, 1.0f, start);
			}
		}

		can_others.gameObject.SetActive (false);
		// Mode 2 hides stars, sends the final scores to Unity Analytics as gameOverVersus and
		// writes the result scores.
		if (PlayerPrefs.GetInt ("gameMode") == 2) {
			destroystars ();

			if (gameoverStatus) {
				// Analytics gets whole numbers, while the result text below shows the float as it
				// is.
				int gameScoreans1 = (int)(gameScore1);
				int gameScoreans2 = (int)(gameScore2);

				string customEvent = "gameOverVersus";
				var parameters = new Dictionary<string, object>();

				parameters["score1"] = gameScoreans1;
				parameters["score2"] = gameScoreans2;
				UnityEngine.Analytics.Analytics.CustomEvent(customEvent, parameters);

				resultui_score1.text = "Score: " + gameScore1.ToString ();
				resultui_score2.text = "Score: " + gameScore2.ToString ();

				// When neither flag is set, as when both players lose their last life together,
				// none of the four texts is turned on.
				if (Player1won) {
					Player1wintext.gameObject.SetActive (true);
					Player1losetext.gameObject.SetActive (false);
					Player2wintext.gameObject.SetActive (false);
					Player2losetext.gameObject.SetActive (true);
				}
				if (Player2won) {
					Player2wintext.gameObject.SetActive (true);
					Player2losetext.gameObject.SetActive (false);
					Player1wintext.gameObject.SetActive (false);
					Player1losetext.gameObject.SetActive (true);
				}
			}
		}

		// Mode 3 removes its single level when the result screen appears.
		if (PlayerPrefs.GetInt ("gameMode") == 3 ) {
			Destroy (levelObj);

			if (gameoverStatus) {
				resultui_score1.text = "Score: " + gameScore1.ToString ();
				resultui_score2.text = "Score: " + gameScore2.ToString ();
				if (Player1won) {
					Player1wintext.gameObject.SetActive (true);
					Player1losetext.gameObject.SetActive (false);
					Player2wintext.gameObject.SetActive (false);
					Player2losetext.gameObject.SetActive (true);
				}
				if (Player2won) {
					Player2wintext.gameObject.SetActive (true);
					Player2losetext.gameObject.SetActive (false);
					Player1wintext.gameObject.SetActive (false);
					Player1losetext.gameObject.SetActive (true);
				}

			}
		}


		// The cars are hidden behind the result screen; triggerGameStart shows them again.
		player1CarObj.gameObject.SetActive (false);
		player2CarObj.gameObject.SetActive (false);

	}
	public void hideResult(){

		// Fades the result canvas out over 0.5 s and deactivates it only when the tween completes.
		LeanTween.value (can_result.gameObject, 1f, 0f, 0.5f).setEase(LeanTweenType.easeInOutQuad).setOnUpdate ((float newVal) => {
			can_result.GetComponent<CanvasGroup> ().alpha = newVal;
		}).setOnComplete ((()=> {
			can_result.gameObject.SetActive (false);
		}));

	}

	public void triggerGameStart ()
	{
		
		// Persistent count of match starts, retries included.
		PlayerPrefs.SetInt ("ENDLESSCOUNTERFORPERM", PlayerPrefs.GetInt ("ENDLESSCOUNTERFORPERM") +  1);

		// changeinlevelflow raises the counter before the first draw, so a fresh mode 2 run begins
		// in the very easy band at step 1.
		levelcounter = 0 ;

		can_pause.gameObject.SetActive (false);
		backkeyonres = false;

		// The countdown keeps gamePaused set for four 0.5 s steps, about 2 s of scaled time, so
		// the cars get no forward push or steering until GO clears.
		StartCoroutine (getReady());

		player1CarObj.gameObject.SetActive (true);
		// FindChild looks only at direct children by name; the effect children start hidden.
		player1CarObj.transform.FindChild ("blackSmoke").gameObject.SetActive (false);
		((MonoBehaviour)Camera.main.gameObject.GetComponent("BloomOptimized")).enabled = true;

		player1CarObj.transform.FindChild ("deductscoreparticle").gameObject.SetActive (false);
		player1CarObj.transform.FindChild ("stareffect").gameObject.SetActive (false);
		player1CarObj.transform.FindChild ("boxdestroyparticle").gameObject.SetActive (false);
		// Cached green fill of the health bar above the car, updated as cur_health changes.
		Player1HealthGreenBar = player1CarObj.transform.FindChild ("playercar_health").gameObject.transform.FindChild ("healthbar").gameObject.transform.FindChild ("green").gameObject.GetComponent<Image> ();


		caraccelerated1 = false;
		caraccelerated2 = false;

		player2CarObj.gameObject.SetActive (true);
		player2CarObj.transform.FindChild ("blackSmoke").gameObject.SetActive (false);
		((MonoBehaviour)player2cam.gameObject.GetComponent("BloomOptimized")).enabled = true;
		player2CarObj.transform.FindChild ("deductscoreparticle").gameObject.SetActive (false);
		player2CarObj.transform.FindChild ("stareffect").gameObject.SetActive (false);
		player2CarObj.transform.FindChild ("boxdestroyparticle").gameObject.SetActive (false);
		Player2HealthGreenBar = player2CarObj.transform.FindChild ("playercar_health").gameObject.transform.FindChild ("healthbar").gameObject.transform.FindChild ("green").gameObject.GetComponent<Image> ();


		Player1won = false;
		Player2won = false;

		ui_score1.text = 0.ToString ();
		ui_score2.text = 0.ToString ();

		player1CarObj.gameObject.SetActive (true);
		player2CarObj.gameObject.SetActive (true);
		cur_health1 = max_health;
		Player1HealthGreenBar.fillAmount = cur_health1 / max_health;

		cur_health2 = max_health;
		Player2HealthGreenBar.fillAmount = cur_health2 / max_health;

		// Achievement flags are reread from PlayerPrefs on every start.
		achvment7 = PlayerPrefs.GetInt ("achievement7achieved");
		achvment8 = PlayerPrefs.GetInt ("achievement8achieved");
		achvment9 = PlayerPrefs.GetInt ("achievement9achieved");

		ambColorRef.GetComponent<colorchangebgforcoop> ().colorchange2 ();

		// The powerup buttons stay locked until a refill image reaches 1.
		ButtonPowerup1.GetComponent<Button> ().interactable = false;
		ButtonPowerup2.GetComponent<Button> ().interactable = false;

		if (PlayerPrefs.GetInt ("gameMode") == 3) {

			// PlayerPrefs currlevel is 1-based: currlevel 5 gives currLevelNum 4 and loads
			// levels/level5Obj. Values past 101 fall back to level1Obj, and currlevel 0 or below
			// loads nothing, leaving levelObj unchanged.
			currLevelNum = PlayerPrefs.GetInt ("currlevel") - 1;

			for (int i = 0; i <= 100; i = i + 1) {
				if (currLevelNum == i) {
					levelObj = (GameObject)Instantiate ((GameObject)Resources.Load ("levels/level" + (i + 1) + "Obj", typeof(GameObject)));
				}
			}
			if (currLevelNum > 100) {
				levelObj = (GameObject)Instantiate ((GameObject)Resources.Load ("levels/" + "level1Obj", typeof(GameObject)));
			}
		}

		// Mode 2 places a first random level at its prefab position and hides its stars.
		if (PlayerPrefs.GetInt ("gameMode") == 2) {
			changeinlevelflow ();
			lastlvlno = newlvlgen ();
			levelObj = (GameObject)Instantiate ((GameObject)Resources.Load ("levels/" + "level" + (lastlvlno) + "Obj", typeof(GameObject)));
			previouslvlpos = levelObj.transform.position;
			destroystars ();
		}

		// The tagging passes scan every active box collider in the scene, so they run after the
		// level is instantiated. Here taglayerroad runs before tagmovingobjs and
		// changeinfallobject, so hazards first tagged road keep the road layer.
		changeincollectpoints ();
		changeroadmass ();


		// Opens the gate in Update and FixedUpdate.
		gameStartStatus = true;
		StartCoroutine (getReady());
		taglayer();
		taglayerroad ();
		tagmovingobjs ();
		changeinfallobject ();

		// Recording starts only when the player turned it on in the pause menu, and it is limited
		// to 10 minutes.
		if (PlayerPrefs.GetInt ("startrecording") == 1) {
			Everyplay.StartRecording ();
			Everyplay.SetLowMemoryDevice (true); 
			Everyplay.SetMaxRecordingMinutesLength (10);
		}
	}

	/// <summary>
	/// Moves every box collider except player cars and objects already on the Player layer to the
	/// ramp layer; taglayerroad then moves road-tagged ones to the road layer.
	/// </summary>
	private void taglayer(){

		BoxCollider[] boxColliders = Object.FindObjectsOfType<BoxCollider>();

		for(int i=0 ; i < boxColliders.Length ; i=i+1) {
			if (!boxColliders [i].CompareTag ("playercar")) {
				if (boxColliders [i].gameObject.layer != LayerMask.NameToLayer ("Player")) {
					boxColliders [i].gameObject.layer = LayerMask.NameToLayer ("ramp");
				}
			}
		}
	}

	private void taglayerroad(){
		BoxCollider[] boxColliders = Object.FindObjectsOfType<BoxCollider> ();

		for (int i = 0; i < boxColliders.Length; i = i + 1) {
			if (boxColliders[i].CompareTag ("road")) {
				boxColliders [i].gameObject.layer = LayerMask.NameToLayer ("road");
			}	
		}
	}

	/// <summary>
	/// Stars are deactivated, not destroyed. FindGameObjectsWithTag returns only active objects, so
	/// hidden stars are not visited again.
	/// </summary>
	private void destroystars(){
		starsnotwanted = GameObject.FindGameObjectsWithTag ("stars");

		for (int i = 0; i < starsnotwanted.Length; i++) {
            starsnotwanted[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, so when a retry calls triggerGameStart right
	/// after this, that frame's scene scans still see these objects.
	/// </summary>
	private void destroylevels(){
		levelsdestroyonretry = GameObject.FindGameObjectsWithTag ("levels");

		for (int i = 0; i < levelsdestroyonretry.Length; i++) {
			Destroy (levelsdestroyonretry [i]);
		}
	}



	/// <summary>
	/// Picks a level number for the current band. With no band set it uses the easy range.
	/// </summary>
	private int newlvlgen ()
	{
		if (veasylevelnow) {
			return veasylvlgen ();
		}
		if (easylevelnow) {
			return easylvlgen ();
		}
		if (vmedlevelnow) {
			return vmediumlvlgen ();
		}
		if (medlevelnow) {
			return mediumlvlgen ();
		}
		if (hardlevelnow) {
			return hardlvlgen ();
		}
		return easylvlgen ();
	}


	private int veasylvlgen ()
	{
		// Random.Range with ints excludes its upper bound, so this draws 1 to 10. A draw equal to
		// lastlvlno falls through to the easy range, 11 to 40.
		int rand = Random.Range (1, 11);
		if (rand != lastlvlno) {
			lastlvlno = rand;
			return rand;
		}
		return easylvlgen ();
	}

	private int easylvlgen ()
	{
		// Draws 11 to 40 and redraws on a repeat.
		int rand = Random.Range (11, 41);
		if (rand != lastlvlno) {
			lastlvlno = rand;
			return rand;
		}
		return easylvlgen ();
	}

	private int vmediumlvlgen(){
		// Draws 40 to 60; a repeat falls through to the medium range, 60 to 80.
		int rand = Random.Range (40, 61);
		if (rand != lastlvlno) {
			lastlvlno = rand;
			return rand;
		}
		return mediumlvlgen ();
	}

	private int mediumlvlgen ()
	{
		// Draws 60 to 80 and redraws on a repeat.
		int rand = Random.Range (60, 81);
		if (rand != lastlvlno) {
			lastlvlno = rand;
			return rand;
		}
		return mediumlvlgen ();
	}

	private int hardlvlgen ()
	{
		// Draws 80 to 100 and redraws on a repeat.
		int rand = Random.Range (80, 101);
		if (rand != lastlvlno) {
			if (levelcounter >= 18) {
				levelcounter = 0;
			}
			lastlvlno = rand;
			return rand;
		}
		return hardlvlgen ();
	}
		


	void OnApplicationPause(bool pauseStatus) {
		// pauseStatus is false when the app comes back to the foreground; the pause menu then
		// opens unless loading is unfinished or the result screen is up.
		isPaused = pauseStatus;
		if (!isPaused && LoadManager.LoadingCompleted && !backkeyonres) {
			handlePause ();
		}
	}

	IEnumerator getReady ()
	{
		gamePaused = true;

		// The empty string first clears any text left from an earlier countdown.
		countdownstring = string.Empty;
		countdowntext1.text = countdownstring;
		countdowntext2.text = countdownstring;

		UIEffects.scaleElementUp (countdowntext1.gameObject, countdowntext1.transform.localScale, 1.5f, 0.7f, 0f);
		UIEffects.scaleElementUp (countdowntext2.gameObject, countdowntext2.transform.localScale, 1.5f, 0.7f, 0f);
		showcountdownon = true;

		countdownstring = "3";
		countdowntext1.text = countdownstring;
		countdowntext2.text = countdownstring;
		UIEffects.scaleElementUp (countdowntext1.gameObject, countdowntext1.transform.localScale, 1.5f, 0.7f, 0f);
		UIEffects.scaleElementUp (countdowntext2.gameObject, countdowntext2.transform.localScale, 1.5f, 0.7f, 0f);
		// WaitForSeconds runs on scaled time, so a pause at timeScale 0 holds the countdown where
		// it is.
		yield return new WaitForSeconds (0.5f);

		countdownstring = "2";
		countdowntext1.text = countdownstring;
		countdowntext2.text = countdownstring;
		UIEffects.scaleElementUp (countdowntext1.gameObject, countdowntext1.transform.localScale, 1.5f, 0.7f, 0f);
		UIEffects.scaleElementUp (countdowntext2.gameObject, countdowntext2.transform.localScale, 1.5f, 0.7f, 0f);
		yield return new WaitForSeconds (0.5f);

		countdownstring = "1";
		countdowntext1.text = countdownstring;
		countdowntext2.text = countdownstring;
		UIEffects.scaleElementUp (countdowntext1.gameObject, countdowntext1.transform.localScale, 1.5f, 0.7f, 0f);
		UIEffects.scaleElementUp (countdowntext2.gameObject, countdowntext2.transform.localScale, 1.5f, 0.7f, 0f);
		yield return new WaitForSeconds (0.5f);

		countdownstring = "GO";
		countdowntext1.text = countdownstring;
		countdowntext2.text = countdownstring;
		UIEffects.scaleElementUp (countdowntext1.gameObject, countdowntext1.transform.localScale, 1.5f, 0.7f, 0f);
		UIEffects.scaleElementUp (countdowntext2.gameObject, countdowntext2.transform.localScale, 1.5f, 0.7f, 0f);
		yield return new WaitForSeconds (0.5f);

		countdownstring = string.Empty;
		countdowntext1.text = countdownstring;
		countdowntext2.text = countdownstring;

		// Forward force and steering resume from the next physics step.
		gamePaused = false;
		showcountdownon = false;
	}

	IEnumerator getReadyafterRespawn1 ()
	{
		// Marks this life as taken, so a joint countdown started during this one does not take it
		// again.
		comingfromcase1death = true;

		// The life goes as the countdown starts: the coroutine runs to its first wait inside the
		// StartCoroutine call, so at lives1 0 the game-over check later in the same Update fires.
		lives1-- ;
		decreaseHealthCount1 = 1 ;

		player1CarObj.transform.FindChild ("blackSmoke").gameObject.SetActive (false);

		// Refills all health segments for the new life.
		resetfillHealth1 ();

		// Each step checks BothDied. If the other car dies meanwhile, the remaining steps and the
		// respawn are skipped and getReadyafterRespawn3 brings both back. Four 0.15 s steps take
		// 0.6 s.
		if (!BothDied) {
			showingrespawnCD1 = true;
			respawningP1Show.gameObject.SetActive(true);
			respawningText1.text = " ";
			UIEffects.scaleElementUp (respawningText1.gameObject, countdowntext1.transform.localScale, 1.5f, 0.7f, 0f);
			respawningText1.text = "3";
			UIEffects.scaleElementUp (respawningText1.gameObject, Vector3.one, 1.15f, 0.7f, 0f);
			yield return new WaitForSeconds (0.15f);
		}
		if (!BothDied) {
			respawningText1.text = "2";
			UIEffects.scaleElementUp (respawningText1.gameObject, Vector3.one, 1.15f, 0.7f, 0f);
			yield return new WaitForSeconds (0.15f);
		}
		if (!BothDied) {
			respawningText1.text = "1";
			UIEffects.scaleElementUp (respawningText1.gameObject, Vector3.one, 1.15f, 0.7f, 0f);
			yield return new WaitForSeconds (0.15f);
		}
		if (!BothDied) {
			respawningText1.text = "GO";
			UIEffects.scaleElementUp (respawningText1.gameObject, Vector3.one, 1.15f, 0.7f, 0f);
			yield return new WaitForSeconds (0.15f);
			respawningText1.text = " ";

			respawningP1Show.gameObject.SetActive(false);

			showingrespawnCD1 = false;
			cdrespawngoinon1 = false;
			// Places player 1 ten units behind player 2, moving at player 2's speed.
			p2Alivep1Dead ();
		}
	}

	IEnumerator getReadyafterRespawn2 ()
	{
		
		comingfromcase2death = true;
		lives2-- ;
		decreaseHealthCount2 = 1 ;
		player2CarObj.transform.FindChild ("blackSmoke").gameObject.SetActive (false);
		resetfillHealth2 ();

		if (!BothDied) {
			showingrespawnCD2 = true;
			respawningP2Show.gameObject.SetActive(true);
			respawningText2.text = " ";
			UIEffects.scaleElementUp (respawningText2.gameObject, Vector3.one, 1.15f, 0.7f, 0f);
			respawningText2.text = "3";
			UIEffects.scaleElementUp (respawningText2.gameObject, Vector3.one, 1.15f, 0.7f, 0f);
			yield return new WaitForSeconds (0.15f);
		} else {
			respawningP2Show.gameObject.SetActive(false);
			showingrespawnCD2 = false;
			cdrespawngoinon2 = false;
		}
		if (!BothDied) {
			respawningText2.text = "2";
			UIEffects.scaleElementUp (respawningText2.gameObject, Vector3.one, 1.15f, 0.7f, 0f);
			yield return new WaitForSeconds (0.15f);
		}
		if (!BothDied) {
			respawningText2.text = "1";
			UIEffects.scaleElementUp (respawningText2.gameObject, Vector3.one, 1.15f, 0.7f, 0f);
			yield return new WaitForSeconds (0.15f);
		}
		if (!BothDied) {
			respawningText2.text = "GO";
			UIEffects.scaleElementUp (respawningText2.gameObject, Vector3.one, 1.1f, 0.7f, 0f);
			yield return new WaitForSeconds (0.15f);
			respawningText2.text = " ";
			respawningP2Show.gameObject.SetActive(false);
			showingrespawnCD2 = false;
			cdrespawngoinon2 = false;
			// Places player 2 ten units behind player 1, moving at player 1's speed.
			p2Deadp1Alive ();
		}
	}

	private void resetfillHealth1(){
		for (int i = 0; i < PlayerHealthGreenBar1.Length; i = i + 1) {
			PlayerHealthGreenBar1 [i].fillAmount = 1;
		}
	}

	private void resetfillHealth2(){
		for (int i = 0; i < PlayerHealthGreenBar2.Length; i = i + 1) {
			PlayerHealthGreenBar2 [i].fillAmount = 1;
		}
	}

	IEnumerator getReadyafterRespawn3 ()
	{
		// Takes a life only from players whose single-death countdown has not already done so.
		if (!comingfromcase2death) {
			lives2-- ;
			decreaseHealthCount2 = 1 ;
			resetfillHealth2 ();
			player2CarObj.transform.FindChild ("blackSmoke").gameObject.SetActive (false);
		}
		if (!comingfromcase1death) {
			lives1-- ;
			decreaseHealthCount1 = 1 ;
			resetfillHealth1 ();
			player1CarObj.transform.FindChild ("blackSmoke").gameObject.SetActive (false);
		}

		showingrespawnCD3 = true;

		respawningP2Show.gameObject.SetActive(true);
		respawningP1Show.gameObject.SetActive(true);

		respawningText2.text = " ";
		respawningText1.text = " ";

		UIEffects.scaleElementUp (respawningText2.gameObject, Vector3.one, 1.15f, 0.7f, 0f);
		UIEffects.scaleElementUp (respawningText1.gameObject, Vector3.one, 1.15f, 0.7f, 0f);
		respawningText2.text = "3";
		respawningText1.text = "3";
		UIEffects.scaleElementUp (respawningText2.gameObject, Vector3.one, 1.15f, 0.7f, 0f);
		UIEffects.scaleElementUp (respawningText1.gameObject, Vector3.one, 1.15f, 0.7f, 0f);
		yield return new WaitForSeconds (0.15f);


		respawningText2.text = "2";
		respawningText1.text = "2";
		UIEffects.scaleElementUp (respawningText2.gameObject, Vector3.one, 1.15f, 0.7f, 0f);
		UIEffects.scaleElementUp (respawningText1.gameObject, Vector3.one, 1.15f, 0.7f, 0f);
		yield return new WaitForSeconds (0.15f);


		respawningText2.text = "1";
		respawningText1.text = "1";
		UIEffects.scaleElementUp (respawningText2.gameObject, Vector3.one, 1.15f, 0.7f, 0f);
		UIEffects.scaleElementUp (respawningText1.gameObject, Vector3.one, 1.15f, 0.7f, 0f);
		yield return new WaitForSeconds (0.15f);


		respawningText2.text = "GO";
		respawningText1.text = "GO";
		UIEffects.scaleElementUp (respawningText2.gameObject, Vector3.one, 1.1f, 0.7f, 0f);
		UIEffects.scaleElementUp (respawningText1.gameObject, Vector3.one, 1.1f, 0.7f, 0f);
		yield return new WaitForSeconds (0.15f);

		respawningText2.text = " ";
		respawningText1.text = " ";

		respawningP2Show.gameObject.SetActive(false);
		respawningP1Show.gameObject.SetActive(false);

		// All three guards clear together, so Update can start new countdowns after the joint
		// respawn.
		showingrespawnCD3 = false;
		cdrespawngoinon3 = false;

		cdrespawngoinon2 = false;
		cdrespawngoinon1 = false;
		p2Deadp1Dead ();
		// BothDied is cleared only after both cars are back in place.
		BothDied = false;
	}


	private void checkrangesphereCollisiondetect1(){
		// On each physics step, every hazard collider within 1.4 units of car 1 is handed to its
		// playercarScript, so one overlapping hazard is reported on every step the overlap lasts.
		Collider[] hitColliders = Physics.OverlapSphere (player1CarObj.transform.position, 1.4f);
		for(int i = 0; i < hitColliders.Length; i = i + 1){
			if (hitColliders [i].CompareTag ("deductscore")) {
				player1CarObj.GetComponent<playercarScript> ().oncollisioncar1 (hitColliders [i].gameObject);
			}
		}
	}

	public void btnscaleupAuto(BaseEventData obj){
		// Event-trigger handler that grows the selected UI object to 1.2 over 0.15 s. The lambda
		// reads selectedObject again on each tick and skips the tick when nothing is selected.
		if (obj.selectedObject != null) {
			LeanTween.value (obj.selectedObject.gameObject,Vector3.one,new Vector3 (1.2f, 1.2f, 1.2f), 0.15f).setOnUpdate ((Vector3 newVal) => {
				if (obj.selectedObject != null) {
					obj.selectedObject.transform.localScale = newVal;
				}
			});
		}

	}


	public void btnscaledownAuto(BaseEventData obj){
		// Reverse of btnscaleupAuto: shrinks the selected object from 1.2 back to 1 over 0.15 s.
		if (obj.selectedObject != null) {
			LeanTween.value (obj.selectedObject.gameObject,new Vector3(1.2f,1.2f,1.2f) , Vector3.one, 0.15f).setOnUpdate ((Vector3 newVal) => {
				if (obj.selectedObject != null) {
					obj.selectedObject.transform.localScale = newVal;
				}
			});
		}
	}


	private void checkrangesphereCollisiondetect2(){
		Collider[] hitColliders = Physics.OverlapSphere (player2CarObj.transform.position, 1.4f);
		for(int i = 0; i < hitColliders.Length; i = i + 1){
			if (hitColliders [i].CompareTag ("deductscore")) {
				player2CarObj.GetComponent<playercarScript> ().oncollisioncar2 (hitColliders [i].gameObject);

			}
		}
	}


	private void checkRange1(){
		RaycastHit hit;
		Ray upPlayer1 = new Ray (player1CarObj.transform.position, new Vector3 (0, 0, 1));
		Ray leftups = new Ray (player1CarObj.transform.position, new Vector3 (0.5f, 0, 1));
		Ray leftdowns = new Ray (player1CarObj.transform.position, new Vector3 (-0.5f, 0, 1));
		Ray wideLeftp = new Ray (player1CarObj.transform.position, new Vector3 (1f, 0, 1));
		Ray wideRightp = new Ray (player1CarObj.transform.position, new Vector3 (-1f, 0, 1));


		if (Physics.SphereCast(upPlayer1,0.5f ,out hit , coinMagnetRangeoncar)  || Physics.SphereCast (leftups, 1.5f, out hit, coinMagnetRangeoncar) || Physics.SphereCast (leftdowns, 1.5f, out hit, coinMagnetRangeoncar) || Physics.SphereCast (wideLeftp, 1.5f, out hit, coinMagnetRangeoncar) || Physics.SphereCast (wideRightp, 1.5f, out hit, coinMagnetRangeoncar)) {

			if ( hit.collider.tag == "boxdestroy") {
				hit.collider.transform.position = Vector3.Lerp (hit.transform.position, player1CarObj.transform.position, Time.deltaTime * 10.5f);

			}
		}

	}

	private void checkRange2(){
		RaycastHit hit;
		Ray upPlayer2 = new Ray (player2CarObj.transform.position, new Vector3 (0, 0, 1));
		Ray leftups = new Ray (player2CarObj.transform.position, new Vector3 (0.5f, 0, 1));
		Ray leftdowns = new Ray (player2CarObj.transform.position, new Vector3 (-0.5f, 0, 1));
		Ray wideLeftp = new Ray (player1CarObj.transform.position, new Vector3 (1f, 0, 1));
		Ray wideRightp = new Ray (player1CarObj.transform.position, new Vector3 (-1f, 0, 1));


		if (Physics.SphereCast(upPlayer2,0.5f ,out hit , coinMagnetRangeoncar) || Physics.SphereCast (leftups, 1.5f, out hit, coinMagnetRangeoncar) || Physics.SphereCast (leftdowns, 1.5f, out hit, coinMagnetRangeoncar) || Physics.SphereCast (wideLeftp, 1.5f, out hit, coinMagnetRangeoncar) || Physics.SphereCast (wideRightp, 1.5f, out hit, coinMagnetRangeoncar)) {
			if ( hit.collider.tag == "boxdestroy") {
				hit.collider.transform.position = Vector3.Lerp (hit.transform.position, player2CarObj.transform.position, Time.deltaTime * 10.5f);
			}
		}

	}


	private void startCoroutineRespawn1 ()
	{
		// StartCoroutine runs this countdown up to its first wait before returning, and then the
		// guard is set; the countdown clears the guard only after its last wait, so the flag holds
		// for the whole run.
		if (!cdrespawngoinon1) {
			StartCoroutine (getReadyafterRespawn1 ());
			cdrespawngoinon1 = true;
		}
	}

	private void startCoroutineRespawn2 ()
	{
		if (!cdrespawngoinon2) {
			StartCoroutine (getReadyafterRespawn2 ());
			cdrespawngoinon2 = true;
		}
	}

	private void startCoroutineRespawn3 ()
	{
		if (!cdrespawngoinon3) {
			StartCoroutine (getReadyafterRespawn3 ());
			cdrespawngoinon3 = true;
		}
	}

	private void carrotindeath ()
	{
		RaycastHit hit;
		float maxDistance = 10;
		float widthSides = 1.5f;
		Ray rayRightBottom = new Ray (player1CarObj.transform.position, new Vector3 (-1, -1, 1));
		Ray rayLeftBottom = new Ray (player1CarObj.transform.position, new Vector3 (1, -1, 1));

		// Four 50-unit rays from the car: straight down, straight ahead, ahead and down toward +x,
		// and ahead toward -x. Any hit means ground is still near and the car steers normally; no
		// hit marks it as falling.
		if ((Physics.Raycast (player1CarObj.transform.position, new Vector3 (0, -1, 0), out hit, 50)) || (Physics.Raycast (player1CarObj.transform.position, new Vector3 (0, 0, 1), out hit, 50)) || (Physics.Raycast (player1CarObj.transform.position, new Vector3 (0.5f, -1, 1), out hit, 50)) || (Physics.Raycast (player1CarObj.transform.position, new Vector3 (-0.5f, 0, 1), out hit, 50))) {
			fallingcar1 = false;
			carRotLeft = false;
			carRotRight = false;
		} else {
			fallingcar1 = true;
			// At x above 0 the roll angle decreases each step; at x at or below 0 it increases.
			if (player1CarObj.transform.position.x > 0) {
				carRotRight = true;
			}
			if (player1CarObj.transform.position.x <= 0) {
				carRotLeft = true;
			}

		}
	}

	private void carrotindeath2 ()
	{

		RaycastHit hit;
		float maxDistance = 10;
		float widthSides = 1.5f;
		Ray rayRightBottom = new Ray (player2CarObj.transform.position, new Vector3 (-1, -1, 1));
		Ray rayLeftBottom = new Ray (player2CarObj.transform.position, new Vector3 (1, -1, 1));

		if ((Physics.Raycast (player2CarObj.transform.position, new Vector3 (0, -1, 0), out hit, 50)) || (Physics.Raycast (player2CarObj.transform.position, new Vector3 (0, 0, 1), out hit, 50)) || (Physics.Raycast (player2CarObj.transform.position, new Vector3 (0.5f, -1, 1), out hit, 50)) || (Physics.Raycast (player2CarObj.transform.position, new Vector3 (-0.5f, 0, 1), out hit, 50))) {
			fallingcar2 = false;
			carRotLeft2 = false;
			carRotRight2 = false;
		} else {
			fallingcar2 = true;
			if (player2CarObj.transform.position.x > 0) {
				carRotRight2 = true;
			}
			if (player2CarObj.transform.position.x <= 0) {
				carRotLeft2 = true;
			}

		}
	}

	void onbuttons(){

		// Player 1's keyboard steering reads only press and release edges: A sets -1, D sets 1,
		// and releasing either sets 0, so releasing one key while the other is held leaves the car
		// straight until a key is pressed again.
		if(Input.GetKeyDown(KeyCode.A)){
			sideStatus1 = -1 ;
		}

		if(Input.GetKeyDown(KeyCode.D)){
			sideStatus1 = 1 ;
		}

		if(Input.GetKeyUp(KeyCode.D)){
			sideStatus1 = 0 ;
		}

		if(Input.GetKeyUp(KeyCode.A)){
			sideStatus1 = 0 ;
		}

		// A release and a press in the same frame keep the newly pressed direction.
		if(Input.GetKeyUp(KeyCode.A) && Input.GetKeyDown(KeyCode.D)){
			sideStatus1 = 1 ;
		}

		if(Input.GetKeyUp(KeyCode.D) && Input.GetKeyDown(KeyCode.A)){
			sideStatus1 = -1 ;
		}

	}

	void checkCollectedPTs(){

		if (refillHealth1.fillAmount == 1) {
			ButtonPowerup1.gameObject.GetComponent<Button> ().interactable = true;
		} else {
			ButtonPowerup1.gameObject.GetComponent<Button> ().interactable = false;
		}

		if(refillHealth2.fillAmount == 1){
			ButtonPowerup2.gameObject.GetComponent<Button> ().interactable = true;
		} else{
			ButtonPowerup2.gameObject.GetComponent<Button> ().interactable = false;
		}

	}

	void followcars(){

		for (int i = 0; i < followcar1.Length; i++) {
			followcar1 [i].transform.position = player1CarObj.transform.position;
		}

		for (int i = 0; i < followcar2.Length; i++) {
			followcar2 [i].transform.position = player2CarObj.transform.position;
		}

	}

	private void p2Alivep1Dead(){
		player1CarObj.gameObject.SetActive (true);
		// Respawns player 1 upright at full health with its refill progress dropped, copying
		// player 2's linear and angular velocity so it keeps pace.
		player1CarObj.transform.GetComponent<Rigidbody>().velocity = player2CarObj.transform.GetComponent<Rigidbody>().velocity;
		player1CarObj.transform.GetComponent<Rigidbody>().angularVelocity = player2CarObj.transform.GetComponent<Rigidbody>().angularVelocity;
		player1CarObj.transform.rotation = Quaternion.Euler (Vector3.zero);
		player1CarObj.transform.position = new Vector3 (player2CarObj.transform.position.x, player2CarObj.transform.position.y, player2CarObj.transform.position.z - 10);

		cur_health1 = max_health;
		Player1HealthGreenBar.fillAmount = cur_health1 / max_health;
		Player1alive = true;
		carrotangle1z = 0f;
		fallingcar1 = false;
		playercarScript.collectedPts1 = 0;
		refillHealth1.fillAmount = 0;
		comingfromcase1death = false;
		comingfromcase2death = false;
	}
	private void p2Deadp1Alive(){
		player2CarObj.gameObject.SetActive (true);

		player2CarObj.transform.GetComponent<Rigidbody>().velocity = player1CarObj.transform.GetComponent<Rigidbody>().velocity;
		player2CarObj.transform.GetComponent<Rigidbody>().angularVelocity = player1CarObj.transform.GetComponent<Rigidbody>().angularVelocity;
		player2CarObj.transform.rotation = Quaternion.Euler (Vector3.zero);
		cur_health2 = max_health;
		Player2HealthGreenBar.fillAmount = cur_health2 / max_health;
		player2CarObj.transform.position = new Vector3 (player1CarObj.transform.position.x, player1CarObj.transform.position.y, player1CarObj.transform.position.z - 10);
		Player2alive = true;
		carrotangle2z = 0f;
		fallingcar2 = false;
		playercarScript.collectedPts2 = 0;
		refillHealth2.fillAmount = 0;
		comingfromcase1death = false;
		comingfromcase2death = false;
	}

	private void beforep2Deadp1Dead(){
		// Brings both cars back upright at full health. After a level has been appended they stand
		// at spawnPos, one unit to the left and one to the right; otherwise they stand at their
		// start positions. Velocity is left to the caller.
		player1CarObj.gameObject.SetActive (true);
		Player1alive = true;
		cur_health1 = max_health;
		Player1HealthGreenBar.fillAmount = cur_health1 / max_health;
		player1CarObj.transform.rotation = Quaternion.Euler (Vector3.zero);
		playercarScript.collectedPts1 = 0;
		refillHealth1.fillAmount = 0;
		if (lvlspawned) {
			player1CarObj.transform.position = new Vector3 (spawnPos.x - 1.0f,spawnPos.y,spawnPos.z);
		} else {
			player1CarObj.transform.position = orig_carPos1;
		}


		player2CarObj.gameObject.SetActive (true);
		cur_health2 = max_health;
		Player2HealthGreenBar.fillAmount = cur_health2 / max_health;
		Player2alive = true;
		player2CarObj.transform.rotation = Quaternion.Euler (Vector3.zero);
		carrotangle1z = 0f;
		carrotangle2z = 0f;
		fallingcar1 = false;
		fallingcar2 = false;
		playercarScript.collectedPts2 = 0;
		refillHealth2.fillAmount	 = 0;
		if (lvlspawned) {
			player2CarObj.transform.position = new Vector3 (spawnPos.x + 1.0f, spawnPos.y, spawnPos.z);
		} else {
			player2CarObj.transform.position = orig_carPos2;
		}
	}
	private void p2Deadp1Dead(){
		beforep2Deadp1Dead ();
		// Gives both cars a forward velocity of _speed1 and _speed2, the forward force from the
		// last physics step: 1200 with a 0.02 s step, which the next FixedUpdate clamps to 153.
		player1CarObj.transform.GetComponent<Rigidbody>().velocity = new Vector3 (0f, 0f,_speed1);
		player2CarObj.transform.GetComponent<Rigidbody>().velocity = new Vector3 (0f, 0f,_speed2);
		comingfromcase1death = false;
		comingfromcase2death = false;
	}

	void checkrangesphere1(){
		// Pulls each "boxdestroy" collider within coinMagnetRangeoncar toward car 1 by a fraction
		// of the gap. Inside FixedUpdate, Time.deltaTime is the fixed step, so 0.02 × 10.15 moves
		// it about 20% closer on each step.
		Collider[] hitColliders = Physics.OverlapSphere (player1CarObj.transform.position, coinMagnetRangeoncar);
		for(int i = 0; i < hitColliders.Length; i = i + 1){
			if (hitColliders [i].CompareTag ("boxdestroy")) {
				hitColliders [i].transform.position = Vector3.Lerp (hitColliders [i].transform.position, player1CarObj.transform.position, Time.deltaTime * 10.15f);
			}
		}
	}

	void checkrangesphere2(){
		Collider[] hitColliders = Physics.OverlapSphere (player2CarObj.transform.position, coinMagnetRangeoncar);
		for(int i = 0; i < hitColliders.Length; i = i + 1){
			if (hitColliders [i].CompareTag ("boxdestroy")) {
				hitColliders [i].transform.position = Vector3.Lerp (hitColliders [i].transform.position, player2CarObj.transform.position, Time.deltaTime * 10.15f);
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{	

		// Keys are read first; the touch loops below overwrite sideStatus1 when a bottom-half
		// touch is down or any touch ends.
		onbuttons ();

		// Life icons: at 1 life only the middle icon stays on, not the first.
		if (lives2 == 3) {
			Blue1.gameObject.SetActive (true);
			Blue2.gameObject.SetActive (true);
			Blue3.gameObject.SetActive (true);
		}

		if (lives2 == 2) {
			Blue1.gameObject.SetActive (true);
			Blue2.gameObject.SetActive (true);
			Blue3.gameObject.SetActive (false);
		}

		if (lives2 == 1) {
			Blue1.gameObject.SetActive (false);
			Blue2.gameObject.SetActive (true);
			Blue3.gameObject.SetActive (false);
		}

		if (lives2 == 0) {
			Blue1.gameObject.SetActive (false);
			Blue2.gameObject.SetActive (false);
			Blue3.gameObject.SetActive (false);
		}


		if (lives1 == 3) {
			Red1.gameObject.SetActive (true);
			Red2.gameObject.SetActive (true);
			Red3.gameObject.SetActive (true);
		}

		if (lives1 == 2) {
			Red1.gameObject.SetActive (true);
			Red2.gameObject.SetActive (true);
			Red3.gameObject.SetActive (false);
		}

		if (lives1 == 1) {
			Red1.gameObject.SetActive (false);
			Red2.gameObject.SetActive (true);
			Red3.gameObject.SetActive (false);
		}

		if (lives1 == 0) {
			Red1.gameObject.SetActive (false);
			Red2.gameObject.SetActive (false);
			Red3.gameObject.SetActive (false);
		}

		// The refill achievements go to whichever player gets there first.
		if (achvment8 == 0) {
			if (healthCounter1 >= 5 || healthCounter2 >= 5) {
				PlayerPrefs.SetInt ("achievement8achieved", 1);
				mainObj.GetComponent<mainScript> ().unlockAchievement (7); 
				mainObj.GetComponent<mainScript>().canvas_achunlocked.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<ingameAchunlockedScript>().achUnlocked(7);

				achvment8 = 1;
			}
		}

		if (achvment9 == 0) {
			if (healthCounter1 >= 15 || healthCounter2 >= 15) {
				PlayerPrefs.SetInt ("achievement9achieved", 1); 
				mainObj.GetComponent<mainScript> ().unlockAchievement (8); 
				mainObj.GetComponent<mainScript>().canvas_achunlocked.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<ingameAchunlockedScript>().achUnlocked(8);

				achvment9 = 1;
			}
		}

		// Everything below needs the course and cars set up by triggerGameStart.
		if (!gameStartStatus) {
			return;
		}

		// Touch y is measured from the bottom of the screen, so the bottom half belongs to player
		// 1 and the top half to player 2. Touches exactly on a centre line are ignored.
		int halfScreenPointheight = Screen.height / 2;
		int halfScreenPointwidth = Screen.width / 2;

		for (int i = 0; i < Input.touchCount; i++) {
			Touch ontouch = Input.GetTouch (i);

			// Player 1: right of centre steers +1 and left steers -1. With several bottom touches
			// down, the last one in the list wins.
			if (ontouch.position.y < halfScreenPointheight) {
				if (ontouch.position.x > halfScreenPointwidth) {
					sideStatus1 = 1;
					if (ontouch.phase == TouchPhase.Stationary) {
						sideStatus1 = 1;
					}

				}
			}

			if (ontouch.position.y < halfScreenPointheight) {
				if (ontouch.position.x < halfScreenPointwidth) {
					sideStatus1 = -1;
					if (ontouch.phase == TouchPhase.Stationary) {
						sideStatus1 = -1;
					}

				}
			}
		

			// A touch ending anywhere, in either half, clears player 1's steering for this frame;
			// touches still held set it again on the next frame.
			if (ontouch.phase == TouchPhase.Ended) {
				touchStatus1 = false;
				sideStatus1 = 0;
			}
		}

		for (int i = 0; i < Input.touchCount; i++) {
			Touch ontouch = Input.GetTouch (i);

			// Player 2's zones are mirrored for the rolled camera: left of centre is +1 and right
			// is -1.
			if (ontouch.position.y > halfScreenPointheight) {
				if (ontouch.position.x < halfScreenPointwidth) {
					sideStatus2 = 1;
					if (ontouch.phase == TouchPhase.Stationary) {
						sideStatus2 = 1;
					}

				}
			}

			if (ontouch.position.y > halfScreenPointheight) {
				if (ontouch.position.x > halfScreenPointwidth) {
					sideStatus2 = -1;
					if (ontouch.phase == TouchPhase.Stationary) {
						sideStatus2 = -1;
					}

				}
			}


			if (ontouch.phase == TouchPhase.Ended) {
				touchStatus2 = false;
				sideStatus2 = 0;
			}
		}
		updateScore ();
		// While shake remains, the camera jitters within a sphere of shakeAmount around its
		// target; when the app is paused or the shake runs out, it snaps back to the target.
		if (shake1 > 0) {

			if (!isPaused) {
				Camera.main.transform.position = (camPos1 + Random.insideUnitSphere * shakeAmount);
				shake1 -= Time.deltaTime * decreaseFactor;
			} else {
				shake1 = 0;
				Camera.main.transform.position = camPos1;
				maincamchild.transform.position = camPos1;
			}
		} else {
			shake1 = 0f;
			Camera.main.transform.position = camPos1;
			maincamchild.transform.position = camPos1;
		}

		if (shake2 > 0) {

			if (!isPaused) {
				player2cam.transform.position = (camPos2 + Random.insideUnitSphere * shakeAmount);
				shake2 -= Time.deltaTime * decreaseFactor;
			} else {
				shake2 = 0;
				player2cam.transform.position = camPos2;
				secondcamchild.transform.position = camPos2;
			}
		} else {
			shake2 = 0f;
			player2cam.transform.position = camPos2;
			secondcamchild.transform.position = camPos2;
		}

		// The cameras look at a point 1 unit above and 3 units ahead of their car.
		Camera.main.fieldOfView = fovchange1;
		maincamchild.fieldOfView = fovchange1;
		Camera.main.transform.LookAt (new Vector3 (player1CarObj.transform.position.x, player1CarObj.transform.position.y + 1, player1CarObj.transform.position.z + 3));

		player2cam.fieldOfView = fovchange2;
		secondcamchild.fieldOfView = fovchange2;
		player2cam.transform.LookAt (new Vector3 (player2CarObj.transform.position.x, player2CarObj.transform.position.y + 1, player2CarObj.transform.position.z + 3));
		// LookAt rebuilds player 2's rotation every frame, so the roll is applied again after it.
		player2cam.transform.rotation = player2cam.transform.rotation * Quaternion.Euler(0,0,inversecam); 

		// Mode 2 appends a level when the leading car comes within 800 units of the end marker:
		// with the marker at z 1500 and the leader at 710, the gap is 790, so a level spawns.
		// GameObject.Find returns only active objects.
		if (!gameoverStatus && PlayerPrefs.GetInt ("gameMode") == 2) {
			if (player1CarObj.transform.position.z > player2CarObj.transform.position.z) {
				highestpos = player1CarObj.transform.position.z;
			}

			if (player1CarObj.transform.position.z < player2CarObj.transform.position.z) {
				highestpos = player2CarObj.transform.position.z;
			}

			oldlevelendpos = GameObject.Find ("targetSphere").transform.position;

			if ((oldlevelendpos.z - highestpos) < 800) {
				newlvlspawn ();
				ambColorRef.GetComponent<colorchangebgforcoop> ().colorchange2 ();
			}

		}

		// Light yaw follows steering: a carrotangle of 15 gives 303 + 150 = 453, the same heading
		// as 93 degrees.
		player1light.transform.eulerAngles = new Vector3 (30, 303 + (carrotangle1 * 10), -3);
		player2light.transform.eulerAngles = new Vector3 (30, 303 + (carrotangle2 * 10), -3);

		// Below y -0.35 the car may be leaving the road, so rays decide whether it is falling.
		if (!gameoverStatus) {
			if (player1CarObj.transform.position.y <= -0.35f) {
				carrotindeath ();
			}
		}
		if (!gameoverStatus) {
			if (player2CarObj.transform.position.y <= -0.35f) {		
				carrotindeath2 ();
			}
		}

		// A car dies when it drops to y -10 or loses all its health; the Player1alive check
		// deactivates it only once.
		if (!gameoverStatus) {
			if (player1CarObj.transform.position.y <= -10 || cur_health1 <= 0) {
				if (Player1alive) {
					Player1alive = false;
					player1CarObj.gameObject.SetActive (false);
				}
			}
		}

		if (!gameoverStatus) {
			if (player2CarObj.transform.position.y <= -10 || cur_health2 <= 0) {
				if (Player2alive) {
					Player2alive = false; 
					player2CarObj.gameObject.SetActive (false);
				}
			}
		}

		// Runs every frame while a car is down; the start helpers keep each countdown to one run.
		if (!gameoverStatus) {
			
			if (Player1alive && !Player2alive) {
				BothDied = false;
				startCoroutineRespawn2 ();
			}

			if (Player2alive && !Player1alive) {
				BothDied = false;
				startCoroutineRespawn1 ();
			}

			// Both cars down at once takes over from any single-death countdown.
			if (!Player1alive && !Player2alive) {
				BothDied = true;
				startCoroutineRespawn3 ();
			}
		}

		// A life count of 0 for player 1 means player 2 wins, and the reverse. When a joint
		// respawn takes both last lives in the same frame, neither wins. gameoverStatus and the
		// else make this fire once.
		if (gameStartStatus && !gameoverStatus) {
			if (lives1 == 0) {
				Player2won = lives2 != 0;
				gameoverStatus = true; 
				triggerResult ();
			} else if (lives2 == 0) {
				Player1won = true;
				gameoverStatus = true; 
				triggerResult ();
			}
		}

		// Escape or Space: outside the result screen it opens the pause menu, closes it, or
		// returns from the settings panel; on the result screen it leaves for the menu. Nothing
		// happens until loading completes.
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Space)) {
			if (LoadManager.LoadingCompleted) {
				if (!backkeyonres) {
					if (!inPauseMenu) {
						handlePause ();
					} else {
						if ((inPauseMenu && !inPauseMenusub2) || (inPauseMenu && inPauseMenusub1)) {
							handleResume ();
						} else {
							if (inPauseMenusub2) {
								secondoptions ();
							}
						}
					}
				} else {
					resetGame ();

				}
			}
		}
	}

	private void changeinfallobject(){
		// Makes every active box collider on an object named "object" a hazard.
		BoxCollider[] boxColliders = Object.FindObjectsOfType<BoxCollider>();
		foreach (BoxCollider boxCollider in boxColliders) {
			if (boxCollider.gameObject.name == "object") {
				boxCollider.gameObject.tag = "deductscore";
			}
		}
	}

	private void destroypieces(){
		// Removes every active object tagged "pieces".
		GameObject[] pieces = GameObject.FindGameObjectsWithTag ("pieces");

		for (int i = 0; i < pieces.Length; i = i + 1) {
			Destroy (pieces [i]);
		}


	}

	private void newlvlspawn ()
	{
		// Loads a level for the current band, plus a checkpoint prefab.
		GameObject spawnedlevel = (GameObject)Instantiate ((GameObject)Resources.Load ("levels/" + "level" + newlvlgen () + "Obj", typeof(GameObject)));

		GameObject colliderchkpt = (GameObject)Instantiate ((GameObject)Resources.Load ("gameObjects/checkpoint", typeof(GameObject)));
		newlvlpos = spawnedlevel.transform.position;
		// Only z is offset by the old end marker: after the subtractions, the level sits at the
		// prefab's own x and y and at z = marker z + prefab z - 100. A marker at 1500 and a prefab
		// at z 0 put the level at 1400.
		newlvlpos = oldlevelendpos + newlvlpos;


		newlvlpos.z = newlvlpos.z - 100;
		newlvlpos.y = newlvlpos.y - oldlevelendpos.y;
		newlvlpos.x = newlvlpos.x - oldlevelendpos.x;
		spawnedlevel.transform.position = newlvlpos;

		// Deactivates one active object named targetSphere and one named stopCube, as
		// GameObject.Find returns them.
		if (GameObject.Find ("targetSphere") != null) {
			GameObject.Find ("targetSphere").SetActive (false);
		}

		if (GameObject.Find ("stopCube") != null) {
			GameObject.Find ("stopCube").SetActive (false);
		}

		// With the level at z 1400, the joint respawn point is (0, 1, 1390) and the checkpoint is
		// (1, 1, 1448.1).
		lvlspawned = true;
		spawnPos = newlvlpos;
		spawnPos.x = 0;
		spawnPos.y = 1;
		spawnPos.z = spawnPos.z-10;

		checkpointPos = newlvlpos;
		//just for safety checkpoint should be a bit far form the player
		checkpointPos.x = 1;
		checkpointPos.y = 1;
		checkpointPos.z = checkpointPos.z + 48.1f;

		colliderchkpt.transform.position = checkpointPos;

		// Advances the band for the next draw, after this level's number was drawn.
		changeinlevelflow ();

		// These are the same passes as at game start, but here tagmovingobjs and
		// changeinfallobject run before taglayer and taglayerroad, so hazard colliders end up on
		// the ramp layer.
		changeincollectpoints ();
		changeroadmass ();
		tagmovingobjs ();
		changeinfallobject ();
		destroystars ();
		taglayer ();
		taglayerroad ();
	}


	/// <summary>
	///very easy easy medium visibla meduim hard
	/// </summary>
	private void  changeinlevelflow(){
		// The counter runs from 1 to 16 and wraps to 0 on reaching 17, a 17-step cycle: steps 0–4
		// set veasylevelnow, 5–7 easylevelnow, 8–9 vmedlevelnow, 10–14 medlevelnow and 15–16
		// hardlevelnow.
		levelcounter = levelcounter + 1;
		if (levelcounter >= 17) {
			levelcounter = 0 ;
		}

		if (levelcounter < 5) {
			veasylevelnow = true;
			easylevelnow = false;
			vmedlevelnow = false;
			medlevelnow = false;
			hardlevelnow = false;
		} 
		else if (levelcounter >= 5 && levelcounter < 8) {
			veasylevelnow = false;
			easylevelnow = true;
			vmedlevelnow = false;
			medlevelnow = false;
			hardlevelnow = false;
		} 
		else if (levelcounter >= 8 && levelcounter < 10) {
			veasylevelnow = false;
			easylevelnow = false;
			vmedlevelnow = true;
			medlevelnow = false;
			hardlevelnow = false;
		}
		else if (levelcounter >= 10  && levelcounter < 15) {
			veasylevelnow = false;
			easylevelnow = false;
			vmedlevelnow = false;
			medlevelnow = true;
			hardlevelnow = false;
		}

		else if (levelcounter >= 15 && levelcounter < 17) {
			veasylevelnow = false;
			easylevelnow = false;
			vmedlevelnow = false;
			medlevelnow = false;
			hardlevelnow = true;
		}
	}

	private void updateScore(){
			if (scoreTimer1 >= 0.1f) {
				scoreTimer1 = 0;
			} else {
				scoreTimer1 = scoreTimer1 + Time.deltaTime;
			}

			if (scoreTimer2 >= 0.1f) {
				scoreTimer2 = 0;
			} else {
				scoreTimer2 = scoreTimer2 + Time.deltaTime;
			}
	}
	public void addScore1 (float _val)
	{
		// Arguments evaluate left to right, so the tween starts from the old score while the field
		// already holds the new one: at 40 plus 10, gameScore1 is 50 at once and the label counts
		// from 40 to 50 over 0.2 s, pulsing on each tick.
		LeanTween.value (this.gameObject, gameScore1 , gameScore1 = gameScore1 + _val , 0.2f).setOnUpdate ((float newVal) => {
			ui_score1.text = ((int)newVal).ToString();
			UIEffects.scaleElementUp (ui_score1.gameObject, Vector3.one, 1.25f, 0.5f, 0f);
		});
	}
	public void addScore2(float _val){
		LeanTween.value (this.gameObject, gameScore2 , gameScore2 = gameScore2 + _val , 0.2f).setOnUpdate ((float newVal) => {
			ui_score2.text = ((int)newVal).ToString();
			UIEffects.scaleElementUp (ui_score2.gameObject, Vector3.one, 1.25f, 0.5f, 0f);
		});
	}

	public void increaseFillHealamt1(){
		// Below full health, the refill image tweens to collectedPts1 / 30 over 0.5 s. The button
		// check below reads fillAmount as it stands now, before the tween moves it.
		if (cur_health1 != max_health) {
			LeanTween.value (refillHealth1.gameObject, refillHealth1.fillAmount, playercarScript.collectedPts1/ targetcollectpts, 0.5f).setOnUpdate((float newVal)=>{
				refillHealth1.fillAmount = newVal;
			});

			if (refillHealth1.fillAmount == 1) {
				ButtonPowerup1.gameObject.GetComponent<Button> ().interactable = true;
			} else {
				ButtonPowerup1.gameObject.GetComponent<Button> ().interactable = false;
			}
		} else {
			// At full health, collected points are discarded.
			playercarScript.collectedPts1 = 0;
			refillHealth1.fillAmount = 0;			
		}


	}

	public void increaseFillHealamt2(){
		// Same as increaseFillHealamt1, for car 2.
		if (cur_health2 != max_health) {
			LeanTween.value (refillHealth2.gameObject, refillHealth2.fillAmount, playercarScript.collectedPts2/ targetcollectpts, 0.5f).setOnUpdate((float newVal)=>{
				refillHealth2.fillAmount = newVal;
			});

			if (refillHealth2.fillAmount == 1) {
				ButtonPowerup2.gameObject.GetComponent<Button> ().interactable = true;
			} else {
				ButtonPowerup2.gameObject.GetComponent<Button> ().interactable = false;
			}
		} else {
			playercarScript.collectedPts2 = 0;
			refillHealth2.fillAmount = 0;			
		}
	}

	public void launchMissile1(){
		// Moves car 1's Capsule child toward where car 2 is at call time, over 5 s; the target
		// does not follow car 2 afterwards.
		LeanTween.value (player1CarObj.transform.FindChild ("Capsule").gameObject, player1CarObj.transform.FindChild ("Capsule").gameObject.transform.position, player2CarObj.transform.position, 5).setOnUpdate ((Vector3 newVal) => {
			player1CarObj.transform.FindChild("Capsule").gameObject.transform.position = newVal;
		});
	}

	public void launchMissile2(){
		LeanTween.value (player2CarObj.transform.FindChild ("Capsule").gameObject, player2CarObj.transform.FindChild ("Capsule").gameObject.transform.position, player1CarObj.transform.position, 5).setOnUpdate ((Vector3 newVal) => {
			player2CarObj.transform.FindChild("Capsule").gameObject.transform.position = newVal;
		});
	}

	public void increase_Health1(float val){
		// A refill is ignored at exactly full health and while the car respawns (the respawn has
		// already reset the count). Health is clamped to max_health, so a later refill cannot
		// lower the count below 1.
		if (cur_health1 != max_health && Player1alive) {
			cur_health1 = Mathf.Min (cur_health1 + val, max_health);
			playercarScript.collectedPts1 = 0;
			refillHealth1.fillAmount = 0;

			// Example: with 4 segments and two hits the count is 3; a refill brings it to 2 and
			// refills index 2.
			decreaseHealthCount1 = decreaseHealthCount1 - 1;
			PlayerHealthGreenBar1 [PlayerHealthGreenBar1.Length - decreaseHealthCount1].fillAmount = 1;
			// Counts refills for the achievements checked in Update.
			healthCounter1 = healthCounter1 + 1;

			debugText.text = "decreasehealthcount1"+decreaseHealthCount1;

			// Smoke shows at 50 health or less and is hidden once a refill takes health above 50.
			if (cur_health1 > 50) {
				player1CarObj.transform.FindChild ("blackSmoke").gameObject.SetActive (false);
			}
		} 
	}

	public void increase_Health2(float val){
		// Same as increase_Health1, for car 2.
		if (cur_health2 != max_health && Player2alive) {
			cur_health2 = Mathf.Min (cur_health2 + val, max_health);
			playercarScript.collectedPts2 = 0;
			refillHealth2.fillAmount = 0;
			decreaseHealthCount2 = decreaseHealthCount2 - 1;
			PlayerHealthGreenBar2 [PlayerHealthGreenBar2.Length - decreaseHealthCount2].fillAmount = 1;
			healthCounter2 = healthCounter2 + 1;

			if (cur_health2 > 50) {
				player2CarObj.transform.FindChild ("blackSmoke").gameObject.SetActive (false);
			}

		}
	}

	public void resetCarhealth(){
		// Restores all segments and points both counts at the last segment again.
		decreaseHealthCount1 = 1;
		decreaseHealthCount2 = 1;

		for (int i = 0; i < PlayerHealthGreenBar1.Length; i = i + 1) {
			PlayerHealthGreenBar1 [i].fillAmount = 1;
		}

		for (int i = 0; i < PlayerHealthGreenBar2.Length; i = i + 1) {
			PlayerHealthGreenBar2 [i].fillAmount = 1;
		}
	}

	public void decrease_Health1(float val){
		if (cur_health1 != 0) {
			// Blanks the segment at Length minus the count, then advances the count: with 4
			// segments, the first hit blanks index 3 and the second index 2. Health can go below
			// 0, which Update treats as death.
			PlayerHealthGreenBar1[PlayerHealthGreenBar1.Length-decreaseHealthCount1].fillAmount = 0;
			cur_health1 = cur_health1 - val;
			decreaseHealthCount1 = decreaseHealthCount1 + 1;
			Player1HealthGreenBar.fillAmount = cur_health1 / max_health;
			if (cur_health1 <= 50) {
				player1CarObj.transform.FindChild ("blackSmoke").gameObject.SetActive (true);
			}
		}
	}

	public void decrease_Health2(float val){
		if (cur_health2 != 0) {
			// Same as decrease_Health1, for car 2.
			PlayerHealthGreenBar2[PlayerHealthGreenBar2.Length-decreaseHealthCount2].fillAmount = 0;
			cur_health2 = cur_health2 - val;
			decreaseHealthCount2 = decreaseHealthCount2 + 1;
			Player2HealthGreenBar.fillAmount = cur_health2 / max_health;
			if (cur_health2 <= 50) {
				player2CarObj.transform.FindChild ("blackSmoke").gameObject.SetActive (true);
			}
		} 
	}

	void FixedUpdate ()
	{	
		// With a 0.02 s step, the yaw eases back 0.8 degrees and the drift-damping impulse is 4
		// per step.
		limitrot = Time.fixedDeltaTime * 40;
		limitsidespeed = Time.fixedDeltaTime * 200;

		// Forward force per step: 1200 with a 0.02 s step.
		_speed1 = Time.fixedDeltaTime * 2000f * 10 * 3;
		_speed2 = Time.fixedDeltaTime * 2000f * 10 * 3;

		// The side impulse is rebuilt from zero on each step.
		_sidespeed1 = 0;
		_sidespeed2 = 0;

		carrotangle1 = Mathf.Clamp (carrotangle1, -15, 15);
		carrotangle2 = Mathf.Clamp (carrotangle2, -15, 15);

		lockcam1 = Mathf.Clamp (lockcam1, 0.99f, 3f);
		lockcam2 = Mathf.Clamp (lockcam2, 0.99f, 3f);



		// Speed is capped at maxspeed1 (153 by default) in every direction. The caraccelerated
		// flags below test z against the same caps.
		player1CarObj.transform.GetComponent<Rigidbody> ().velocity = Vector3.ClampMagnitude (player1CarObj.transform.GetComponent<Rigidbody> ().velocity, maxspeed1);

		player2CarObj.transform.GetComponent<Rigidbody> ().velocity = Vector3.ClampMagnitude (player2CarObj.transform.GetComponent<Rigidbody> ().velocity, maxspeed2);



		// The magnet and hazard checks run as soon as the match starts, even during the countdown;
		// the forward push waits for the countdown to end.
		if (gameStartStatus && !gameoverStatus) {
			checkrangesphere1 ();
			checkrangesphere2 ();
			checkrangesphereCollisiondetect1 ();
			checkrangesphereCollisiondetect2 ();

			if (!gamePaused && !showcountdownon) {

				player1CarObj.transform.GetComponent<Rigidbody> ().AddForce (new Vector3 (0f, 0f, _speed1));

				if (!caraccelerated1) {
					if (player1CarObj.transform.GetComponent<Rigidbody> ().velocity.z >= maxspeed1) {
						caraccelerated1 = true;
					}
				}
				player2CarObj.transform.GetComponent<Rigidbody> ().AddForce (new Vector3 (0f, 0f, _speed2));
				if (!caraccelerated2) {
					if (player2CarObj.transform.GetComponent<Rigidbody> ().velocity.z >= maxspeed2) {
						caraccelerated2 = true;
					}
				}
		
			}
		}



		// Steering: with no input, an impulse of limitsidespeed opposes sideways drift and the yaw
		// eases toward 0. With input, a 0.02 s step gives an impulse of 30 toward that side and
		// moves the yaw 0.7 degrees.
		if (!gamePaused) {
			if (!fallingcar1) {
				carrotangle1z = 0f;
				if (sideStatus1 == 0) {
					if (player1CarObj.transform.GetComponent<Rigidbody> ().velocity.x > 0) {
						_sidespeed1 = _sidespeed1 - limitsidespeed;
					}
					if (player1CarObj.transform.GetComponent<Rigidbody> ().velocity.x < 0) {
						_sidespeed1 = _sidespeed1 + limitsidespeed;
					}

					if (carrotangle1 > 0) {
						carrotangle1 -= limitrot;
					}
					if (carrotangle1 < 0) {
						carrotangle1 += limitrot;	
					}
				}

				if (sideStatus1 == 1) {
					_sidespeed1 = _sidespeed1 + Time.fixedDeltaTime * 1500f * 1 * 1;
					carrotangle1 += Time.fixedDeltaTime * 35f;
				}
				if (sideStatus1 == -1) {
					_sidespeed1 = _sidespeed1 - Time.fixedDeltaTime * 1500f * 1 * 1;
					carrotangle1 -= Time.fixedDeltaTime * 35f;
				}
			}

			// While falling, the roll starts from the car's present z angle and turns 1 degree per
			// 0.02 s step.
			if (fallingcar1) {

				carrotangle1z = player1CarObj.transform.rotation.eulerAngles.z;
				if (carRotLeft) {
					carrotangle1z += Time.fixedDeltaTime * 50f;
				}
				if (carRotRight) {
					carrotangle1z -= Time.fixedDeltaTime * 50f;
				}
			}

			if (!fallingcar2) {

				carrotangle2z = 0f;
				if (sideStatus2 == 0) {
					if (player2CarObj.transform.GetComponent<Rigidbody> ().velocity.x > 0) {
						_sidespeed2 = _sidespeed2 - limitsidespeed;
					}
					if (player2CarObj.transform.GetComponent<Rigidbody> ().velocity.x < 0) {
						_sidespeed2 = _sidespeed2 + limitsidespeed;
					}

					if (carrotangle2 > 0) {
						carrotangle2 -= limitrot;
					}
					if (carrotangle2 < 0) {
						carrotangle2 += limitrot;	
					}
				}

				if (sideStatus2 == 1) {
					_sidespeed2 = _sidespeed2 + Time.fixedDeltaTime * 1500f * 1 * 1;
					carrotangle2 += Time.fixedDeltaTime * 35f;
				}
				if (sideStatus2 == -1) {
					_sidespeed2 = _sidespeed2 - Time.fixedDeltaTime * 1500f * 1 * 1;
					carrotangle2 -= Time.fixedDeltaTime * 35f;
				}

			}

			if (fallingcar2) {

				carrotangle2z = player2CarObj.transform.rotation.eulerAngles.z;
				if (carRotLeft2) {
					carrotangle2z += Time.fixedDeltaTime * 50f;
				}
				if (carRotRight2) {
					carrotangle2z -= Time.fixedDeltaTime * 50f;
				}
			}

		}

		// Below a forward speed of 20 the camera lock resets to 0.99. At 20 or more it grows by
		// the step divided by 5, which is 0.004 per 0.02 s step, up to the clamp of 3.
		if (player1CarObj.transform.GetComponent<Rigidbody> ().velocity.z < 20) {
			lockcam1 = 0.99f;
		}

		if (player2CarObj.transform.GetComponent<Rigidbody> ().velocity.z < 20) {
			lockcam2 = 0.99f;
		}


		if (player1CarObj.transform.GetComponent<Rigidbody> ().velocity.z >= 20) {
			lockcam1 = lockcam1 + Time.deltaTime / 5;
		}

		if (player2CarObj.transform.GetComponent<Rigidbody> ().velocity.z >= 20) {
			lockcam2 = lockcam2 + Time.deltaTime / 5;
		}

		// Time.timeScale is global, and the last write in this method wins. Player 2's checks come
		// later, so the 0.75 slow motion holds only when both cars are at y 5 or above and car 2
		// is off the road.
		if (player1CarObj.transform.position.y >= 5) {
			if (!player1CarObj.GetComponent<playercarScript> ().onRoad1) {
				Time.timeScale = 0.75f;
				fovchange1 = Mathf.Lerp (fovchange1, 80f, Time.deltaTime * 5);
				camposztight1 = Mathf.Lerp (camposztight1, 0f, Time.deltaTime * 10);
			} else {
				Time.timeScale = 1;
				fovchange1 = Mathf.Lerp (fovchange1, 40f, Time.deltaTime * 2);
				camposztight1 = Mathf.Lerp (camposztight1, 4f, Time.deltaTime * 2);
			}



		}

		if (player2CarObj.transform.position.y >= 5) {
			if (!player2CarObj.GetComponent<playercarScript> ().onRoad2) {
				Time.timeScale = 0.75f;
				// Car 2's field of view gets an extra 30 per second before the same ease toward
				// 80.
				fovchange2 = fovchange2 + Time.deltaTime * 30;
				fovchange2 = Mathf.Lerp (fovchange2, 80f, Time.deltaTime * 5);
				camposztight2 = Mathf.Lerp (camposztight2, 0f, Time.deltaTime * 10);
			} else {
				Time.timeScale = 1;
				fovchange2 = Mathf.Lerp (fovchange2, 40f, Time.deltaTime * 2);
				camposztight2 = Mathf.Lerp (camposztight2, 4f, Time.deltaTime * 2);
			}
		}

		if (player1CarObj.transform.position.y < 5) {
			Time.timeScale = 1;
			fovchange1 = Mathf.Lerp (fovchange1, 40f, Time.deltaTime * 2);
			camposztight1 = Mathf.Lerp (camposztight1, 4f, Time.deltaTime * 2);
		}

		if (player2CarObj.transform.position.y < 5) {
			Time.timeScale = 1;
			fovchange2 = Mathf.Lerp (fovchange2, 40f, Time.deltaTime * 2);
			camposztight2 = Mathf.Lerp (camposztight2, 4f, Time.deltaTime * 2);
		}

		// Physics yaw spin is removed; yaw comes only from carrotangle, written below.
		player1CarObj.transform.GetComponent<Rigidbody> ().angularVelocity = new Vector3 (player1CarObj.transform.GetComponent<Rigidbody> ().angularVelocity.x, 0, player1CarObj.transform.GetComponent<Rigidbody> ().angularVelocity.z);
		player2CarObj.transform.GetComponent<Rigidbody> ().angularVelocity = new Vector3 (player2CarObj.transform.GetComponent<Rigidbody> ().angularVelocity.x, 0, player2CarObj.transform.GetComponent<Rigidbody> ().angularVelocity.z);

		// Camera targets chase the car by a fraction of the gap on each 0.02 s step: x by about
		// 0.2, y toward 2 units above the car by about 0.3, and z toward camposztight behind the
		// car by 0.3 times lockcam.
		camPos1.x = camPos1.x + ((player1CarObj.transform.position.x + -camPos1.x) * 0.99f) * Time.deltaTime * 10;
		camPos1.y = camPos1.y + ((player1CarObj.transform.position.y + 2 - camPos1.y) * 0.99f) * Time.deltaTime * 15;
		camPos1.z = camPos1.z + (((player1CarObj.transform.position.z - camposztight1) - camPos1.z) * lockcam1) * Time.deltaTime * 15;

		camPos2.x = camPos2.x + ((player2CarObj.transform.position.x - camPos2.x) * 0.99f) * Time.deltaTime * 10;
		camPos2.y = camPos2.y + (((player2CarObj.transform.position.y + 2) - camPos2.y) * 0.99f) * Time.deltaTime * 15;
		camPos2.z = camPos2.z + (((player2CarObj.transform.position.z - camposztight2) - camPos2.z) * lockcam2) * Time.deltaTime * 15;

		// Rotation is set outright on each step, replacing any tilt from collisions; only the roll
		// carries over while falling.
		player1CarObj.transform.GetComponent<Rigidbody> ().AddForce (new Vector3 (_sidespeed1, 0f, 0f), ForceMode.Impulse);
		player1CarObj.transform.rotation = Quaternion.Euler (0, carrotangle1 , carrotangle1z);
		player2CarObj.transform.GetComponent<Rigidbody> ().AddForce (new Vector3 (_sidespeed2, 0f, 0f), ForceMode.Impulse);
		player2CarObj.transform.rotation = Quaternion.Euler (0, carrotangle2 , carrotangle2z);
	}


	public void setLevelNum (int _val)
	{
		// In mode 3, triggerGameStart overwrites this from PlayerPrefs.
		currLevelNum = _val;
	}


	private void destroycheckpoints(){
		// Needs currentchkptsinendless to be filled first; retrylevel does that.
		for (int i = 0; i < currentchkptsinendless.Length; i++) {
			Destroy (currentchkptsinendless [i]);
		}
	}

	private void resetdeathbools(){
		// Clears the respawn flags and hides both overlays.
		BothDied = false;
		comingfromcase1death = false;
		comingfromcase2death = false;

		respawningP1Show.gameObject.SetActive(false);
		respawningP2Show.gameObject.SetActive(false);
		cdrespawngoinon1 = false;
		cdrespawngoinon2 = false;
		cdrespawngoinon3 = false;

	}

	public void retrylevel ()
	{
		levelcounter = 0;

		healthCounter1 = 0 ;
		healthCounter2 = 0;
		Time.timeScale = 1;
		fallingcar1 = false;
		fallingcar2 = false;
		carrotangle1z = 0f;
		carrotangle2z = 0f;
		refillHealth1.fillAmount = 0;
		refillHealth2.fillAmount = 0;
		playercarScript.collectedPts1 = 0 ;
		playercarScript.collectedPts2 = 0;
		indicatorAnimRef1.GetComponent<indicatorAnim> ().reset ();
		indicatorAnimRef2.GetComponent<indicatorAnim> ().reset ();
		// Collected before the mode branches; only mode 2 destroys them.
		currentchkptsinendless = GameObject.FindGameObjectsWithTag ("checkpoints");
		resetdeathbools();
		resetCarhealth();
		decreaseHealthCount1 = 1;
		decreaseHealthCount2 = 1;

		Debug.Log ("In here");

		// Mode 2 clears the endless course, stars, checkpoints and pieces, puts the cars and
		// cameras back, then rebuilds the course through triggerGameStart.
		if (PlayerPrefs.GetInt ("gameMode") == 2) {
			hideResult ();

			destroystars ();
			destroylevels ();
			destroycheckpoints ();
			destroypieces ();
			// The new run has appended no level yet, so a joint respawn uses the start positions.
			lvlspawned = false;

			gameoverStatus = false;

			lives1 = 3 ;
			lives2 = 3;

			gameScore1 = 0f ;
			gameScore2 = 0f;

			camPos1 = orig_camPos1;
			camPos2 = orig_camPos2;
			Camera.main.transform.position = camPos1;
			player2cam.transform.position = camPos2;


			player1CarObj.transform.position = orig_carPos1;
			player1CarObj.transform.rotation = Quaternion.Euler (orig_carRot1);
			player2CarObj.transform.position = orig_carPos2;
			player2CarObj.transform.rotation = Quaternion.Euler (orig_carRot2);


			sideStatus1 = 0;
			sideStatus2 = 0;

			// The cars are stopped, so the start countdown begins from rest.
			player1CarObj.transform.GetComponent<Rigidbody> ().velocity = Vector3.zero;
			player1CarObj.transform.GetComponent<Rigidbody> ().angularVelocity = Vector3.zero;
			player2CarObj.transform.GetComponent<Rigidbody> ().velocity = Vector3.zero;
			player2CarObj.transform.GetComponent<Rigidbody> ().angularVelocity = Vector3.zero;

			// triggerGameStart resets levelcounter and loads a fresh first level.
			triggerGameStart ();
			triggerStartTweens ();

			Player1wintext.gameObject.SetActive (false);
			Player1losetext.gameObject.SetActive (false);
			Player2wintext.gameObject.SetActive (false);
			Player2losetext.gameObject.SetActive (false);

			Player2alive = true; 
			Player1alive = true;

			Player1won = false;
			Player2won = false;
			can_others.gameObject.SetActive (true);
		}

		// Mode 3 resets the same state and reloads its numbered level.
		if (PlayerPrefs.GetInt ("gameMode") == 3) {
			hideResult ();
			// The old level goes before triggerGameStart loads the fresh one into levelObj.
			Destroy (levelObj);

			gameoverStatus = false;

			lives1 = 3 ;
			lives2 = 3;

			gameScore1 = 0f ;
			gameScore2 = 0f;

			camPos1 = orig_camPos1;
			camPos2 = orig_camPos2;
			Camera.main.transform.position = camPos1;
			player2cam.transform.position = camPos2;


			player1CarObj.transform.position = orig_carPos1;
			player1CarObj.transform.rotation = Quaternion.Euler (orig_carRot1);
			player2CarObj.transform.position = orig_carPos2;
			player2CarObj.transform.rotation = Quaternion.Euler (orig_carRot2);

			sideStatus1 = 0;
			sideStatus2 = 0;

			player1CarObj.transform.GetComponent<Rigidbody> ().velocity = Vector3.zero;
			player1CarObj.transform.GetComponent<Rigidbody> ().angularVelocity = Vector3.zero;
			player2CarObj.transform.GetComponent<Rigidbody> ().velocity = Vector3.zero;
			player2CarObj.transform.GetComponent<Rigidbody> ().angularVelocity = Vector3.zero;

			triggerGameStart ();
			triggerStartTweens ();

			Player1wintext.gameObject.SetActive (false);
			Player1losetext.gameObject.SetActive (false);
			Player2wintext.gameObject.SetActive (false);
			Player2losetext.gameObject.SetActive (false);

			Player2alive = true; 
			Player1alive = true;

			Player1won = false;
			Player2won = false;
			can_others.gameObject.SetActive (true);
		}

	}

	public void resetGame ()
	{
		Time.timeScale = 1;
		resetCarhealth ();
		healthCounter1 = 0 ;
		healthCounter2 = 0;
		// Loading the menu scene does not end this method, so the recommendation check below still
		// runs.
		LoadManager.getInstance().resetLoadingDirect ();
		Application.LoadLevel ("menuScene");
		// The recommendation is checked only once the saved highest level is above 3.
		if (PlayerPrefs.GetInt ("maxlevelbyuser") > 3) {
			Debug.Log ("level greater than or equals four show checking reco");
			if(mainScript.checkForRecommendation ()){
				Debug.Log ("reset game show recco");
				showingreco = true;
				mainObj.GetComponent<mainScript> ().showRecommendation ();
			}
		}
	}

	public void handlePlay ()
	{
		Application.LoadLevel ("mapScene");
	}

	public void handleRecording ()
	{
		// Toggles the saved flag that triggerGameStart reads when the next match starts; without
		// recording support it is forced to 0.
		if (PlayerPrefs.GetInt ("recordingsupported") == 1) {
			if (PlayerPrefs.GetInt ("startrecording") == 0) {
				recording_btn.gameObject.GetComponentInChildren<Text> ().text = "Recording:ON";
				PlayerPrefs.SetInt ("startrecording", 1);
			} else {
				recording_btn.gameObject.GetComponentInChildren<Text> ().text = "Recording:OFF";
				PlayerPrefs.SetInt ("startrecording", 0);
			}
		} else {
			recording_btn.gameObject.GetComponentInChildren<Text> ().text = "Recording not supported";
			recording_btn.gameObject.GetComponentInChildren<Text> ().fontSize = 35;
			PlayerPrefs.SetInt ("recordingsupported", 0);
			PlayerPrefs.SetInt ("startrecording", 0);
		}
	}

	public void handleResume ()
	{

		// Restores the time scale and the red panels hidden by handlePause; the settings sub-state
		// flags are left as they are.
		gamePaused = false;
		player1CarObj.GetComponent<playercarScript> ().panelRed1.gameObject.SetActive (true);
		player2CarObj.GetComponent<playercarScript> ().panelRed2.gameObject.SetActive (true);


		can_pause.gameObject.SetActive (false);

		Time.timeScale = 1;
		inPauseMenu = false;
	}

	private void handlePause ()
	{
		gamePaused = true;
		can_pause.gameObject.SetActive (true);
		// At timeScale 0, FixedUpdate stops and the countdown waits hold, so the match is frozen
		// until handleResume.
		Time.timeScale = 0;
		mainsettings.gameObject.SetActive (true);
		secondsettings.gameObject.SetActive (false);
		inPauseMenu = true;
		player1CarObj.GetComponent<playercarScript> ().panelRed1.gameObject.SetActive (false);
		player2CarObj.GetComponent<playercarScript> ().panelRed2.gameObject.SetActive (false);
	}

	public void options ()
	{
		mainsettings.gameObject.SetActive (false);
		secondsettings.gameObject.SetActive (true);
		// The Escape handling in Update then returns to the main panel through secondoptions.
		inPauseMenusub2 = true;
		inPauseMenusub1 = false;
	}

	public void secondoptions ()
	{
		mainsettings.gameObject.SetActive (true);
		secondsettings.gameObject.SetActive (false);
		inPauseMenusub1 = true;
		inPauseMenusub2 = false;
	}

	public void handleSoundoptions ()
	{
		// Toggles the saved MUSIC flag, where 0 means off, and tells mainScript.
		if (PlayerPrefs.GetInt ("MUSIC") == 0) {
			PlayerPrefs.SetInt ("MUSIC", 1);
			sound_btn.gameObject.GetComponentInChildren<Text> ().text = "Sound:ON";
			mainObj.GetComponent<mainScript> ().setMusicONStatus (true);

		} else {
			PlayerPrefs.SetInt ("MUSIC", 0);
			sound_btn.gameObject.GetComponentInChildren<Text> ().text = "Sound:OFF";
			mainObj.GetComponent<mainScript> ().setMusicONStatus (false);
		}
	}

	public void handleQuality ()
	{
		// Marks the choice as the player's own, so checkbuttons stops applying the device preset
		// in later scenes.
		PlayerPrefs.SetInt ("USERCHANGEDQUALITYSETTINGS", 1);
		// Cycles the quality level 0, 2, 4 and back to 0; any other level goes to 0. Bloom and
		// colour correction are on for 2 and 4 and off for 0.
		if (QualitySettings.GetQualityLevel () == 0) {
			QualitySettings.SetQualityLevel (2, false);

			((MonoBehaviour)Camera.main.GetComponent ("BloomOptimized")).enabled = true;
			((MonoBehaviour)Camera.main.GetComponent ("ColorCorrectionCurves")).enabled = true;
			((MonoBehaviour)player2cam.GetComponent ("BloomOptimized")).enabled = true;
			((MonoBehaviour)player2cam.GetComponent ("ColorCorrectionCurves")).enabled = true;

			quality_btn.gameObject.GetComponentInChildren<Text> ().text = "Quality:Medium";
		} else if (QualitySettings.GetQualityLevel () == 2) {
			QualitySettings.SetQualityLevel (4, false);

			((MonoBehaviour)Camera.main.GetComponent ("BloomOptimized")).enabled = true;
			((MonoBehaviour)Camera.main.GetComponent ("ColorCorrectionCurves")).enabled = true;
			((MonoBehaviour)player2cam.GetComponent ("BloomOptimized")).enabled = true;
			((MonoBehaviour)player2cam.GetComponent ("ColorCorrectionCurves")).enabled = true;

			quality_btn.gameObject.GetComponentInChildren<Text> ().text = "Quality:High";
		} else {
			QualitySettings.SetQualityLevel (0, false);

			((MonoBehaviour)Camera.main.GetComponent ("BloomOptimized")).enabled = false;
			((MonoBehaviour)Camera.main.GetComponent ("ColorCorrectionCurves")).enabled = false;
			((MonoBehaviour)player2cam.GetComponent ("BloomOptimized")).enabled = false;
			((MonoBehaviour)player2cam.GetComponent ("ColorCorrectionCurves")).enabled = false;

			quality_btn.gameObject.GetComponentInChildren<Text> ().text = "Quality:Low";
		}

	}

	public void checkbuttons ()
	{
		if (PlayerPrefs.GetInt ("MUSIC") == 0) {
			Debug.Log ("music off");
			sound_btn.gameObject.GetComponentInChildren<Text> ().text = "Sound:OFF";
		} else {
			Debug.Log ("music on");
			sound_btn.gameObject.GetComponentInChildren<Text> ().text = "Sound:ON";
		}

		// Device presets apply only until the player picks a quality. If several preset flags are
		// 1, the later blocks win, with high applied last.
		if (PlayerPrefs.GetInt ("USERCHANGEDQUALITYSETTINGS") == 0) {
			if (PlayerPrefs.GetInt ("SETTINGLOWEND") == 1) {
				((MonoBehaviour)Camera.main.GetComponent ("BloomOptimized")).enabled = false;
				((MonoBehaviour)Camera.main.GetComponent ("ColorCorrectionCurves")).enabled = false;
				((MonoBehaviour)player2cam.GetComponent ("BloomOptimized")).enabled = false;
				((MonoBehaviour)player2cam.GetComponent ("ColorCorrectionCurves")).enabled = false;


				quality_btn.gameObject.GetComponentInChildren<Text> ().text = "Quality:Low";
				QualitySettings.SetQualityLevel (0, false);
			}

			if (PlayerPrefs.GetInt ("SETTINGMEDEND") == 1) {
				((MonoBehaviour)Camera.main.GetComponent ("BloomOptimized")).enabled = true;
				((MonoBehaviour)Camera.main.GetComponent ("ColorCorrectionCurves")).enabled = true;
				((MonoBehaviour)player2cam.GetComponent ("BloomOptimized")).enabled = true;
				((MonoBehaviour)player2cam.GetComponent ("ColorCorrectionCurves")).enabled = true;
				quality_btn.gameObject.GetComponentInChildren<Text> ().text = "Quality:Medium";
				QualitySettings.SetQualityLevel (2, false);
			}

			if (PlayerPrefs.GetInt ("SETTINGHIGHEND") == 1) {
				((MonoBehaviour)Camera.main.GetComponent ("BloomOptimized")).enabled = true;
				((MonoBehaviour)Camera.main.GetComponent ("ColorCorrectionCurves")).enabled = true;
				((MonoBehaviour)player2cam.GetComponent ("BloomOptimized")).enabled = true;
				((MonoBehaviour)player2cam.GetComponent ("ColorCorrectionCurves")).enabled = true;
				quality_btn.gameObject.GetComponentInChildren<Text> ().text = "Quality:High";
				QualitySettings.SetQualityLevel (4, false);
			}
		}

		// Without recording support, the saved recording flag is forced off.
		if (PlayerPrefs.GetInt ("recordingsupported") == 1) {
			if (PlayerPrefs.GetInt ("startrecording") == 0) {
				recording_btn.gameObject.GetComponentInChildren<Text> ().text = "Recording:OFF";
			} else {
				recording_btn.gameObject.GetComponentInChildren<Text> ().text = "Recording:ON";
			}
		} else {
			recording_btn.gameObject.GetComponentInChildren<Text> ().fontSize = 30;
			recording_btn.gameObject.GetComponentInChildren<Text> ().text = "Recording not supported";
			PlayerPrefs.SetInt ("startrecording",0);
		}

		// The pause menu opens on its main panel.
		secondsettings.gameObject.SetActive (false);

	}
}
