/*
 * Runs one play session of a car game in either a level mode or an endless mode, chosen from the
 * stored "gameMode" preference. Start loads the per-level objective tables and the selected car,
 * then triggerGameStart builds the level from Resources, retags its colliders and starts a
 * countdown, sometimes after offering a booster paid for by an ad. FixedUpdate drives and steers
 * the car from sideStatus, which Update and the on-screen button handlers write, follows it with
 * the camera and, in endless mode, spawns segments ahead. Falling or losing all health calls
 * triggerResult, which records progress in PlayerPrefs and shows the result canvas, whose buttons
 * restart the run or leave the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Analytics;
using Prime31;

public class logicScript : MonoBehaviour
{
		public	AudioSource audio_crash;
		public	AudioSource audio_skid1;
		public	AudioSource audio_skid2;
		public	AudioSource audio_starcollect;
		public	AudioSource audio_launch;
		public	AudioSource audio_steer;
		public	Light mainLight;
		public Image result_bgforsinglelevel;
		public	Canvas can_loading;
		public	GameObject groundObjs;
		public	UITransformHandler can_objective;
		public	UITransformHandler can_boosters;
		public	UITransformHandler can_boostersapplied;
		public	UITransformHandler can_boostersunapplied;
		public	UITransformHandler can_pause;
		public	GameObject can_checkpoint;
		public	GameObject result_nextButtonObj;
		public	GameObject result_retryButtonObj;
		public	GameObject result_retryButtonObjlessthan2;
		public	Canvas can_result;
		public	Canvas can_rating;
		public	GameObject can_result_star1;
		public	GameObject can_result_star2;
		public	GameObject can_result_star3;
		public	GameObject can_result_greystar1;
		public	GameObject can_result_greystar2;
		public	GameObject can_result_greystar3;
		public	ParticleSystem star1effect;
		public	ParticleSystem star2effect;
		public	ParticleSystem star3effect;
		public	GameObject can_topbar;
		public	GameObject can_topbarforendless;
		public	GameObject ui_levelnum;
		public	GameObject ui_slider_level;
		public	GameObject targetObj;
		public	GameObject ui_retry;
		public	GameObject ui_play;
		public	GameObject ui_pause;
		public  Text can_resultScoretextendless;
		public  Text can_resultBestScoretextendless;
		public	GameObject ui_score;
		public	GameObject ui_star_img;
		public	GameObject ui_star_text;
		public	GameObject result_highscore_text;
		public GameObject ui_Scoreendless;
		public	GameObject[] carsObj;
		public	GameObject starsholder;
		public	GameObject ambColorRef;
		public	GameObject onscreenbtns;
		/// <summary>
		/// Set to true once newlvlspawn has added an endless segment, and cleared by an endless
		/// retry in normalRetry. While it is true, the endless result screen may offer the watch-ad
		/// continue button, and getReady restarts the car at a z speed of 145 instead of letting
		/// force build it up from rest.
		/// </summary>
		bool keepPlaying;
		/// <summary>
		/// The one car kept from carsObj, picked by the "carselected" index in setPlayerCarObj. The
		/// other entries are destroyed, so every method that moves, resets or inspects the car must
		/// go through this reference.
		/// </summary>
		GameObject playerCarObj;
		/// <summary>
		/// Camera position captured in Start. normalRetry and normalNext put camPos back to it, so
		/// the follow smoothing in FixedUpdate restarts from the scene's opening view instead of
		/// from where the last run ended.
		/// </summary>
		Vector3 orig_camPos;
		/// <summary>
		/// Car start position and rotation, captured in Start before any physics step has run.
		/// Retries put the car back here, and percentcalculate measures progress as distance from
		/// this point.
		/// </summary>
		Vector3 orig_carPos;
		Vector3 orig_carRot;
		Vector3 orig_topbarpos;
		Vector3 orig_topbarposendless;
		private Rigidbody[] GOS;
		GameObject levelObj;
		int currLevelNum;
		public Text percenttext;

		public Text timertextendless;
		//result hud shown in the canvas overHUDCanvas

		public	GameObject goldstarhud1, goldstarhud2, goldstarhud3;
		/// <summary>
		/// Progress figures written by percentcalculate: car distance from the start, finish
		/// distance from the start, and their ratio as a float percentage and as a truncated int.
		/// </summary>
		float carpos, targetpos;
		float percentDist;
		int dist;
		/// <summary>
		/// Seconds of endless play, counted up by timershow. It stops counting once
		/// gameoverStatusEndless is set and is zeroed by an endless retry.
		/// </summary>
		float timer;
		Vector3 endpos;
		/// <summary>
		/// Position of the "targetSphere" that FixedUpdate looks up on every endless step. The next
		/// segment is placed relative to it, and spawning starts once the car is less than 650
		/// units short of it on z.
		/// </summary>
		Vector3 oldlevelendpos;
		Vector3 previouslvlpos, newlvlpos;
		int newlvlno, lastlvlno;
		GameObject prevlvlobj, tempprevlvlobj;
		public Text firstObjective, scoreObjective;
		public Text secondObjective;
		public Text can_result_firstobjective;
		public Text can_result_secondobjective;
		public Text levelText;
		public Text EndlessLevelText;
		/// <summary>
		/// Objective thresholds for the current level, parsed from the Scores and Stars text lines
		/// in triggerGameStart. triggerResult compares gameScore and objectivstar against them.
		/// </summary>
		int scorereqd, starreqd;
		public Image scoreachvd, starachvd;
		public Image scorefailachvd, starfailachvd;
		public	GameObject firstObjectiveObj;
		public	GameObject secondObjectiveObj;
		bool scorecompleted, starcompleted;
		string scoretxtcontent, startxtcontent;
		/// <summary>
		/// One string per line of the Scores and Stars text assets, split on the newline character.
		/// The list index is the zero-based level number.
		/// </summary>
		List<string> eachLineScore;
		List<string> eachLineStar;

		public GameObject starsonresult;
		Color orig_result_bgcolor;
		public Text result_totalscore;
		public	Image result_bgforendless;
		GameObject[] notplayarea;
		/// <summary>
		/// Health on a 0 to max_health scale. Each decrease_Health call subtracts the car's per-hit
		/// value, and FixedUpdate ends the run once health is 0 or less.
		/// </summary>
		float cur_health;
		Image PlayerHealthGreenBar1;
		Image PlayerHealthGreenBar2;
		Image PlayerHealthGreenBar3;
		Image PlayerHealthGreenBar4;
		Image PlayerHealthGreenBar5;
		Image PlayerHealthGreenBar6;
		Image PlayerHealthGreenBar7;
		Image PlayerHealthGreenBar8;
		/// <summary>
		/// Health segment images in display order. decrease_Health empties them from the last
		/// element backwards, and the array's length depends on the car and on whether the booster
		/// bar is in use.
		/// </summary>
		Image[] PlayerHealthGreenBar;
		int totalstars;
		int totalstarsforachvments;
		/// <summary>
		/// Best star count already stored for this level before the run. triggerResult adds only
		/// the improvement over it to the running star totals, so replaying a level cannot count
		/// its stars twice.
		/// </summary>
		int prevcurrentlvlstars;
		Vector3[] safePos;
		Vector3 deathPos;
		Vector3 spawnPos;
		Vector3 finishLinePos;
		Vector3 checkpointPos;
		GameObject finishline;
		public	GameObject result_watchAdButtonObj;
		/// <summary>
		/// Level and checkpoint objects gathered by tag when the result screen appears, for the
		/// destroy, hide and show helpers. starsnotwanted holds the star objects hidden in endless
		/// mode.
		/// </summary>
		GameObject[] currentlevlsinendless , starsnotwanted , currentchkptsinendless;
		Vector3 bot;
		int bestScore;
		/// <summary>
		/// Which booster the player paid for with an ad. The watchAd*_btnclick handlers set it,
		/// boosterappliedSuccess reads it, and a failed ad or a new run start clears all three.
		/// </summary>
		bool usinghealthbooster, usingmagnetbooster, usingmultiplierbooster;
		public	GameObject btn_healthbooster;
		public	GameObject btn_magnetbooster;
		public	GameObject btn_multiplierbooster;
		public	Text healthboostertext;
		public	Text magnetboostertext;
		public	Text multiplierboostertext;
		/// <summary>
		/// Persisted counter that checkboosterready reads to decide whether this start offers a
		/// booster. Accepting or declining a booster also advances it.
		/// </summary>
		int boostercount;
		bool boosterready, boosterused;
		/// <summary>
		/// Persisted counter that picks which booster callBooster offers. It advances when an offer
		/// is accepted, declined or left through normalReset, so successive offers rotate through
		/// the three boosters.
		/// </summary>
		int boostertouse;
		//0.2,0.25 no of resets

		float[] decreaseHealthval;
		/// <summary>
		/// Together with decreaseHealthval above, these are per-car tables indexed by currentcar
		/// from 0 to 5: health lost per hit, score multiplier and magnet radius. triggerGameStart
		/// copies the selected car's entries into the *oncar fields below, which boosters then
		/// raise or lower for the run.
		/// </summary>
		float[] coinmultiplier;
		float[] coinMagnetRange;
		float decreaseHealthvaloncar;
		float coinMultiplieroncar;
		float coinMagnetRangeoncar;
		int currentcar;
		public	Text countdowntext;
		/// <summary>
		/// Position, counted from the end of PlayerHealthGreenBar, of the next segment to empty; 1
		/// means the last element. The field is static and would otherwise carry over between runs,
		/// so every path that starts a run sets it back to 1.
		/// </summary>
		static int decreaseHealthCount = 1;
		bool showcountdownon;
		bool gamePaused;
		bool fallingCar;
		bool adCompleted;
		string countdownstring;
		bool watchadendless, watchadboosterendless;
		public	GameObject can_leaderboard;
		public Canvas can_ingameUI;
		public 	GameObject star_bg_ui;
		/// <summary>
		/// Level-mode and endless-mode flags, set from "gameMode" in Start. A stored 0 or 1 makes
		/// exactly one of them true; any other stored value leaves both false, and then neither
		/// mode's branches run.
		/// </summary>
		bool GameMode0, GameMode1;
		Vector3 orig_shadowPos;
		public	GameObject mainsettings;
		public	GameObject secondsettings;
		bool backkeyonresult;
		public	Camera playercam;
		public GameObject watchit_btn;
		public Button sound_btn, quality_btn, recording_btn;
		public	static	bool inPauseMenu;
		public bool testratings=true;
		bool inPauseMenusub1, inPauseMenusub2;
		/// <summary>
		/// Cached "achievementNachieved" flags, reloaded in triggerGameStart. A value of 0 means
		/// the achievement is still being counted; 1 means it is already unlocked and its block is
		/// skipped.
		/// </summary>
		int achvment1, achvment2, achvment3, achvment12, achvment13, achvment14, achvment15, achvment16, achvment17, achvment18, achvment19, achvment20, achvment21, achvment22;
		/// <summary>
		/// Collectables tagged "boxdestroy", gathered when a level is prepared. collectpteffect and
		/// resetcollectpteffect walk this array.
		/// </summary>
		GameObject[] collectpts;
		public	Button pause_btn;
		/// <summary>
		/// Endless segments in spawn order. addLeveltothelist keeps only the two newest active, and
		/// destroylevelsthrulist destroys all of them on an endless retry.
		/// </summary>
		List<GameObject> PrevLevel;
		int starCount;
		/// <summary>
		/// Stars collected in this run, as read from the star1collect to star3collect preferences
		/// in triggerResult. It is compared with starreqd.
		/// </summary>
		float objectivstar;
		/// <summary>
		/// Run-over flags for level mode and endless mode. While the flag for the current mode is
		/// set, FixedUpdate stops driving the car, pulling in collectables and checking for death.
		/// </summary>
		bool gameoverStatus, gameoverStatusEndless;
		bool onresultScreen;
		float delayObjectiveTime;
		bool gamestartGetReady;
		bool showingbooster;
		bool comingfromAd;
		bool comingfromBoosterAd;
		public	GameObject BoosterInGame;
		GameObject AnimatedBoostericon;
		bool touchStatus;
		private Vector3 camPos;
		/// <summary>
		/// Steering input: -1 is left, 0 is none and 1 is right. Keyboard, mouse, touch and the
		/// on-screen button handlers all write it, and FixedUpdate turns it into a sideways impulse
		/// and a yaw angle.
		/// </summary>
		int sideStatus;
		bool gameStartStatus;
		float accelInputFactor;
		Vector3 cutpowerPos;
		Vector3 nextlevelPos;
		/// <summary>
		/// Number of levels stored with three stars, recounted in triggerResult after a win. The
		/// field is static, so Start, normalRetry and normalNext zero it before each recount.
		/// </summary>
		static int threestarcollectedlevel;
		bool carstart;
		public	static bool carAccelerated;
		public	static bool carStarted;
		/// <summary>
		/// Points for one collectable: 100 times the car's multiplier, truncated. For example, car
		/// 1 gives 100 × 1.5 = 150.
		/// </summary>
		public float coinaddup;
		/// <summary>
		/// Length in seconds of each countdown step in getReady. Four steps at 0.5 s give a 2 s
		/// countdown.
		/// </summary>
		float getreadyTime = 0.5f;
		bool isPaused;
		/// <summary>
		/// Flags set by checkNonBoosterAdReady. checkNonBoosterAdBool and StopCountforBooster make
		/// triggerGameStart skip the booster offer, and showAdAtend makes the next retry, next or
		/// reset button show a plain ad first.
		/// </summary>
		bool checkNonBoosterAdBool;
		bool StopCountforBooster;
		bool showAdAtend;
		/// <summary>
		/// Difficulty band for the next endless segment. changeinlevelflow sets exactly one of
		/// these flags from levelcounter, and newlvlgen tests them in this order.
		/// </summary>
		bool veasylevelnow, easylevelnow, vmedlevelnow, medlevelnow, hardlevelnow;
		/// <summary>
		/// Position in the endless difficulty cycle, advanced once per segment. changeinlevelflow
		/// wraps it to 0 at 17.
		/// </summary>
		static int levelcounter;
		bool beepingObj;
		bool insideRatings;
		bool insideRatingCanvas;

		float camstartTimer;
		private Vector3 camRot;
		bool insideGetreadyUnpause;
		bool startFillHealth;
		GameObject mainObj;
		bool carRotLeft, carRotRight;
		public float shake = 0f;
		// Amount of screenshake
		float shakeAmount = 0.3f;
		//The max amount the camera can shake in any direction
		float decreaseFactor = 4.0f;
		//How quickly the shake will stop
		bool inpausebackkey;
		static int screenshotcounter;
		bool gameLostStatus;
		bool playerDeathendless;
		/// <summary>
		/// Number of game starts, counted after a declined booster, at which a plain ad is
		/// scheduled. See checkNonBoosterAdReady.
		/// </summary>
		int targetSessionforAdNotBooster = 2;
		bool camAtStartStatus = true;
		int camState = -1;
		float scoreTimer;
		float camposytight;
		/// <summary>
		/// Score of the current run. It is static, so the run-start and retry paths zero it
		/// explicitly. addScore and addStarScore raise it at once and only animate the label.
		/// </summary>
		static float gameScore;
		/// <summary>
		/// Star count shown in the HUD. addStar raises it, and the run-start paths zero it.
		/// </summary>
		static int intstarCollect;
		/// <summary>
		/// Height at or below which FixedUpdate calls carrotindeath to check whether there is still
		/// ground under or ahead of the car.
		/// </summary>
		float carposy = -0.35f;
		bool jumpinair;
		static System.Action bt;
		GameObject HealthBar;
		GameObject HealthBarBooster;
		float carrotangle;
		float carrotanglez;
		float accel;
		/// <summary>
		/// Forward force applied on each physics step while the car is accelerating, recomputed in
		/// every FixedUpdate from the fixed step. At a 0.02 s step it is 0.02 × 2000 × 10 × 3 =
		/// 1200.
		/// </summary>
		float _speed, _resumeSpeed;
		float _sidespeed;
		/// <summary>
		/// Per-step limits derived in FixedUpdate. At a 0.02 s step, limitsidespeed is 4, the
		/// counter-impulse that damps sideways drift when no steering is held, and limitrot is 0.8
		/// degrees, the amount yaw eases back toward straight.
		/// </summary>
		float limitsidespeed, limitrot;
		float shakecam;
		/// <summary>
		/// Multiplier on how fast the camera closes the z gap to the car, clamped to 0.99–2.5. It
		/// falls while the car's z speed is under 20 and rises above it.
		/// </summary>
		float lockcam;
		/// <summary>
		/// Distance the camera sits behind the car on z. shadowdrop eases it toward 4 on the ground
		/// and toward 0 while the car is airborne off the road.
		/// </summary>
		float camposztight;
		/// <summary>
		/// Field of view written to both cameras every frame. shadowdrop eases it toward 40 on the
		/// ground and toward 80 while the car is airborne off the road.
		/// </summary>
		float fovchange;
		Vector3 shadowPos;
		bool ratings;
		BaseEventData buttonEventData;
		public Button[] allbtns;
		/// <summary>
		/// Retries counted within this run. See normalRetry.
		/// </summary>
		int retrytimes;
		int totalretries;
		bool showingreco;
		bool boosteradSuccess;
		int nonBoosterAdcounter;
		bool startBoostercounter;
		bool bounceup = true;
		/// <summary>
		/// Full health. Health segments are sized against it through the per-car loss tables.
		/// </summary>
		const float max_health = 100.0f;

		/// <summary>
		/// Top speed. FixedUpdate limits the car's whole velocity vector to this length and, once
		/// the car has accelerated, pins its z velocity to this value.
		/// </summary>
		public static float maxspeed = 153f;

		void Start ()
		{
				// decreaseHealthCount is static and may still hold the value from the previous
				// scene, so it is reset before any health logic runs.
				decreaseHealthCount = 1;
				PrevLevel = new List<GameObject> ();
				// The ad helper's delegate list is cleared before this instance subscribes
				// adSuccess and adFailure. Both handlers branch on the mode flags set just below.
				UnityAdsSetup.clearDelegates ();
				UnityAdsSetup.adCompleted += adSuccess;
				UnityAdsSetup.adFailed += adFailure;
				// Only the values 0 and 1 set a mode. The second check runs independently, so a
				// stored 1 leaves GameMode0 false.
				if (PlayerPrefs.GetInt ("gameMode") == 0) {
						GameMode0 = true;
						GameMode1 = false;
				}
				if (PlayerPrefs.GetInt ("gameMode") == 1) {
						GameMode1 = true;
						GameMode0 = false;
				}
				// mainObj is found by tag and may be null. The volume methods check for null, but
				// the achievement, score and settings calls use it directly.
				mainObj = GameObject.FindGameObjectWithTag ("mainObj");
				if (LoadManager.getInstance () != null) {
						LoadManager.getInstance ().fadeOffLoading ();
				}
				// Both booster counters are read from PlayerPrefs here and written back by every
				// method that changes them, so they persist across scenes.
				boostercount = PlayerPrefs.GetInt ("boostercount");
				boostertouse = PlayerPrefs.GetInt ("boostertouse");
				can_result.gameObject.SetActive (false);
				can_rating.gameObject.SetActive (false);
				// Objective tables come from two text assets holding one number per line. Line n
				// holds the score target and star target for zero-based level n.
				TextAsset file1 = (TextAsset)Resources.Load ("Objectives/Scores", typeof(TextAsset));
				scoretxtcontent = file1.text;
				TextAsset file2 = (TextAsset)Resources.Load ("Objectives/Stars", typeof(TextAsset));
				startxtcontent = file2.text;
				eachLineScore = new List<string> ();
				eachLineStar = new List<string> ();
				eachLineScore.AddRange (scoretxtcontent.Split ("\n" [0]));
				eachLineStar.AddRange (startxtcontent.Split ("\n" [0]));
				// currentcar must be known before checkbuttons and setPlayerCarObj run, since the
				// car choice drives the health bars, stats and ambient colour.
				currentcar = PlayerPrefs.GetInt ("carselected");
				checkbuttons ();
				threestarcollectedlevel = 0;
				// Time scale persists across scene loads, and a pause (0) or the airborne
				// slow-down (0.7) could carry over from the previous scene, so it is set back to
				// 1.
				Time.timeScale = 1;
				// setPlayerCarObj must run before the car's shadow, position and rotation are read
				// below, because it picks the car and destroys the others.
				setPlayerCarObj ();
				camPos = Camera.main.transform.position;
				orig_camPos = camPos;
				orig_shadowPos = playerCarObj.transform.FindChild ("shadow").transform.position;
				// Frame rate is capped at 60. Update's input and camera presentation run at that
				// rate; driving runs in FixedUpdate.
				Application.targetFrameRate = 60;
				orig_carPos = playerCarObj.transform.position;
				orig_carRot = playerCarObj.transform.rotation.eulerAngles;
				ui_score.GetComponent<Text> ().text = gameScore.ToString ("F0");
				ui_Scoreendless.GetComponent<Text> ().text = gameScore.ToString ("F0");
				ui_star_text.GetComponent<Text> ().text = "0";
				gameScore = 0;
				GOS = FindObjectsOfType (typeof(Rigidbody)) as Rigidbody[];
				ui_score.SetActive (false);
				ui_Scoreendless.SetActive (false);
				ui_retry.SetActive (false);
				ui_pause.SetActive (false);
				// Stored starting colour of the level-mode result background.
				orig_result_bgcolor = result_bgforsinglelevel.GetComponent <Image> ().color;

				// triggerGameStart builds the level and starts the countdown. The three star flags
				// are cleared after it, so the run begins with no stars recorded.
				triggerGameStart ();
				PlayerPrefs.SetInt ("star1collect", 0);
				PlayerPrefs.SetInt ("star2collect", 0);
				PlayerPrefs.SetInt ("star3collect", 0);
		}

		/// <summary>
		/// Removes the Animator component from every object in the scene except BoosterInGame.
		/// Freshly instantiated level pieces stop animating while the booster icon keeps its own
		/// animations. It runs after every level or endless segment is created.
		/// </summary>
		void inlevelanimator ()
		{
				Animator[] animators = FindObjectsOfType<Animator> ();
				for (int i = 0; i < animators.Length; i++) {
						if (animators [i].gameObject != BoosterInGame) {
								Destroy (animators [i].GetComponent<Animator> ());
						}
				}
		}

		/// <summary>
		/// Slides the booster offer panel from its inactive to its active position after 0.8 s and
		/// pops its children in one after another. GetComponentsInChildren includes the panel
		/// itself, so the root takes the first delay slot; with three scaled entries the delays are
		/// 0.8, 0.85 and 0.9 s.
		/// </summary>
		void triggerStartBoosterTweens ()
		{
				float newDelay = 0.8f;
				can_boosters.transform.localPosition = can_boosters.inActivePosition;
				LeanTween.moveLocal (can_boosters.gameObject, can_boosters.activePosition, 0.5f).setDelay (newDelay).setEase (LeanTweenType.easeOutBack);
				UIEffects.scaleElement (can_boosters.gameObject, can_boosters.inActiveScale, can_boosters.activeScale, .5f, 0);

				foreach (Transform child in can_boosters.gameObject.GetComponentsInChildren<Transform>()) {
						if (!child.CompareTag ("DontScale")) {
								UIEffects.scaleElement (child.gameObject, Vector3.zero, Vector3.one, 1f, newDelay);
								newDelay = newDelay + .05f;
						}
				}
				newDelay = 0;
		}

		/// <summary>
		/// In level mode, shows the objective panel for a few seconds. The slide-in is queued at
		/// 0.8 s and the slide-out at 5 s in the same call, and the staggered delays keep each
		/// child's grow ahead of its shrink. In endless mode the panel is hidden. Every countdown
		/// start calls this, with or without a booster.
		/// </summary>
		void triggerStartTweens ()
		{
				if (GameMode0) {
						can_objective.gameObject.SetActive (true);

						float newDelay = 0.8f;
						can_objective.transform.localPosition = can_objective.inActivePosition;
						LeanTween.moveLocal (can_objective.gameObject, can_objective.activePosition, 0.5f).setDelay (newDelay).setEase (LeanTweenType.easeOutBack);
						UIEffects.scaleElement (can_objective.gameObject, can_objective.inActiveScale, can_objective.activeScale, .5f, 0);

						foreach (Transform child in can_objective.gameObject.GetComponentsInChildren<Transform>()) {
								if (!child.CompareTag ("DontScale")) {
										UIEffects.scaleElement (child.gameObject, Vector3.zero, Vector3.one, 1f, newDelay);
										newDelay = newDelay + .05f;
								}
						}
						newDelay = 0;
						newDelay = 5f;
						can_objective.transform.localPosition = can_objective.inActivePosition;
						LeanTween.moveLocal (can_objective.gameObject, can_objective.inActivePosition, 0.5f).setDelay (newDelay).setEase (LeanTweenType.easeOutBack);
						UIEffects.scaleElement (can_objective.gameObject, can_objective.activeScale, can_objective.inActiveScale, .5f, 0);
            
						foreach (Transform child in can_objective.gameObject.GetComponentsInChildren<Transform>()) {
								if (!child.CompareTag ("DontScale")) {
										UIEffects.scaleElement (child.gameObject, Vector3.one, Vector3.zero, 1f, newDelay);
										newDelay = newDelay + .05f;
								}
						}
						newDelay = 0;
				}
				if (GameMode1) {
						can_objective.gameObject.SetActive (false);
				}
		}

		/// <summary>
		/// Ends the current run and fills the result canvas. FixedUpdate calls it on death, and it
		/// is public for other callers. It freezes world motion, marks the game paused, returns the
		/// booster icon to its panel and stops any recording. Level mode then judges the objectives
		/// and saves stars, streaks, passes and achievement progress. Endless mode posts the score
		/// and decides whether to offer a continue. Both modes end by fading the canvas in.
		/// </summary>
		public void triggerResult ()
		{
				
				// onresultScreen makes OnApplicationPause skip the pause menu, and backkeyonresult
				// turns Escape or Space into resetGame while the result is up.
				onresultScreen = true;
				onscreenbtns.gameObject.SetActive (false);
				can_ingameUI.gameObject.SetActive (false);
				//equalising rotation back to 0
				carrotanglez = 0f;
				mainScript.moveobjects = false;
				gamePaused = true;
				backkeyonresult = true;
				resetcollectpteffect ();
				BoosterInGame.gameObject.SetActive (false);
				BoosterInGame.gameObject.transform.SetParent (can_boostersapplied.gameObject.transform, false);
				BoosterInGame.GetComponent<Animator> ().Play ("BoosterAnimStay");
				// Levels and checkpoints are gathered here, while they still exist, for
				// destroylevels, hidelevels and showlevels.
				currentlevlsinendless = GameObject.FindGameObjectsWithTag ("levels");
				currentchkptsinendless = GameObject.FindGameObjectsWithTag ("checkpoints");

				// An active recording gets the score (plus the level number in level mode) as
				// metadata before it stops. The watch button appears only when there was a
				// recording to replay.
				if (Everyplay.IsRecording ()) {
                        if (GameMode0)
						{
                            Everyplay.SetMetadata("Level no", currLevelNum);
                            Everyplay.SetMetadata("Score", gameScore);
						}
						if (GameMode1) {
                            Everyplay.SetMetadata("Score", gameScore);
						}
                        Everyplay.StopRecording();
					watchit_btn.gameObject.SetActive (true);
				} else {
					watchit_btn.gameObject.SetActive (false);
				}

				if (GameMode0) {
						result_highscore_text.gameObject.SetActive (false);
						result_watchAdButtonObj.gameObject.SetActive (false);
						// The finish line and level are destroyed and the car and ground hidden,
						// so the result panel sits over an empty scene. Bloom is found by
						// component name and switched off through reflection on its "enabled"
						// property.
						Destroy (finishline);
						bounceup = false;
						gameoverStatus = true;
						firstObjectiveObj.gameObject.SetActive (true);
						secondObjectiveObj.gameObject.SetActive (true);
						can_leaderboard.gameObject.SetActive (false);
						EndlessLevelText.gameObject.SetActive (false);
						levelText.gameObject.SetActive (true);
						result_bgforsinglelevel.gameObject.SetActive (true);
						result_bgforendless.gameObject.SetActive (false);
                        groundObjs.gameObject.SetActive(false);
                        playerCarObj.gameObject.SetActive(false);
                        Camera.main.gameObject.GetComponent("BloomOptimized").GetType().GetProperty("enabled").SetValue(Camera.main.gameObject.GetComponent("BloomOptimized"), false, null);

						// Each of the three star flags set to 1 during the run adds one to
						// starCount, which drives the result stars, and one to objectivstar, which
						// is checked against starreqd.
						if (PlayerPrefs.GetInt ("star1collect") == 1) {
								starCount = starCount + 1;
								objectivstar = objectivstar + 1;
						}
						if (PlayerPrefs.GetInt ("star2collect") == 1) {
								starCount = starCount + 1;
								objectivstar = objectivstar + 1;
						}
						if (PlayerPrefs.GetInt ("star3collect") == 1) {
								starCount = starCount + 1;
								objectivstar = objectivstar + 1;
						}
						Destroy (levelObj);
						// The score objective is met at exactly scorereqd; for example, 1500
						// against a target of 1500 passes.
						if (gameScore < scorereqd) {
								scorecompleted = false;
								scoreachvd.gameObject.SetActive (false);
								scorefailachvd.gameObject.SetActive (true);
						}
						if (gameScore >= scorereqd) {
								scorecompleted = true;
								scoreachvd.gameObject.SetActive (true);
								scorefailachvd.gameObject.SetActive (false);
						}
						if (objectivstar >= starreqd) {
								starcompleted = true;
								starachvd.gameObject.SetActive (true);
								starfailachvd.gameObject.SetActive (false);
						}
						if (objectivstar < starreqd) {
								starcompleted = false;
								starachvd.gameObject.SetActive (false);
								starfailachvd.gameObject.SetActive (true);
						}
						// The run is a loss unless both objectives are met. If FixedUpdate already
						// set gameLostStatus because the car fell or ran out of health, the run
						// stays a loss even with both objectives met, and the next block still
						// shows both ticks.
						if (!scorecompleted && !starcompleted || scorecompleted && !starcompleted || !scorecompleted && starcompleted) {
								gameLostStatus = true;

						}
					
						if (scorecompleted && starcompleted && gameLostStatus) {
								starachvd.gameObject.SetActive (true);
								scoreachvd.gameObject.SetActive (true);
			
						}

						// A custom analytics event records the truncated score, the star count and
						// the zero-based level number.
						int finalScoreResult = (int)gameScore;
						int starsCollected = starCount;
						int levelNo = currLevelNum;
						var dict0 = new Dictionary<string, object>();
						dict0.Add("score", finalScoreResult);
						dict0.Add("stars", starsCollected);
						dict0.Add("level", levelNo);
						Analytics.CustomEvent("gameOverCampaign", dict0);

						//setting text of gameover
						can_resultScoretextendless.gameObject.SetActive(false);
						can_resultScoretextendless.gameObject.SetActive(false);
						result_totalscore.gameObject.SetActive (true);
						// On a loss, both win-streak counters drop to 0, the stars earned are
						// discarded, and only the retry button is offered.
						if (gameLostStatus) {

								//to make permanent winning streak count for ratings
								PlayerPrefs.SetInt ("PERMWINSTREAK", 0);
								PlayerPrefs.SetInt ("winstreak", 0);
								Debug.Log ("winstreak" + PlayerPrefs.GetInt ("winstreak"));
								levelText.text = "Level " + PlayerPrefs.GetInt ("currlevel").ToString () + " Failed!";
								starCount = 0;
								result_nextButtonObj.SetActive (false);
								result_retryButtonObj.SetActive (true);
								result_retryButtonObjlessthan2.SetActive (false);
								watchit_btn.gameObject.SetActive (false);
								// The "passed" key is written as 0 only when the level was not
								// passed before, so failing a replay of a cleared level keeps it
								// unlocked. This key uses the one-based "currlevel", unlike the
								// star key.
								if (PlayerPrefs.GetInt ("level" + PlayerPrefs.GetInt ("currlevel") + "passed") != 1) {
										PlayerPrefs.SetInt ("level" + PlayerPrefs.GetInt ("currlevel") + "passed", 0);
								}
						}
						// On a win, the permanent streak counts only after first-launch permission
						// has been stored. "winstreak" feeds the rating prompt in checkRatings.
						if (!gameLostStatus) {
								//to make permanent winning streak count for ratings
								if (PlayerPrefs.GetInt ("FIRSTLAUNCHPERMISSION") == 1) {
										PlayerPrefs.SetInt ("PERMWINSTREAK", PlayerPrefs.GetInt ("PERMWINSTREAK") + 1);
								}
								PlayerPrefs.SetInt ("winstreak", (PlayerPrefs.GetInt ("winstreak") + 1));
								levelText.text = "Level " + PlayerPrefs.GetInt ("currlevel").ToString () + " Completed!";
								scoreachvd.gameObject.SetActive (true);
								starachvd.gameObject.SetActive (true);
								starfailachvd.gameObject.SetActive (false);
								scorefailachvd.gameObject.SetActive (false);
								// With two stars or fewer, both the next button and a smaller
								// retry button appear, and the recording button moves to its
								// active slot. With all three stars only next remains and the
								// recording button is moved out.
								if (starCount <= 2) {
										result_nextButtonObj.SetActive (true);
										result_retryButtonObj.SetActive (false);
										result_retryButtonObjlessthan2.SetActive (true);

										watchit_btn.transform.localPosition = watchit_btn.gameObject.GetComponent<UITransformHandler> ().activePosition;
								}
								if (starCount > 2) {
										result_nextButtonObj.SetActive (true);
										result_retryButtonObj.SetActive (false);
										result_retryButtonObjlessthan2.SetActive (false);
										watchit_btn.transform.localPosition = watchit_btn.gameObject.GetComponent<UITransformHandler> ().inActivePosition;
								}
								// Totals grow only by the improvement over the stored best. With 1
								// stored and 3 now, it adds 2 and stores 3. With 2 stored and 1
								// now, it adds nothing and keeps 2.
								if (prevcurrentlvlstars < starCount) {
										totalstarsforachvments = totalstarsforachvments + (starCount - prevcurrentlvlstars);
										totalstars = totalstars + (starCount - prevcurrentlvlstars);
										PlayerPrefs.SetInt ("Level" + currLevelNum + "starcollected", starCount);
										Debug.Log ("Called here");
								}
								if (prevcurrentlvlstars >= starCount) {
										totalstarsforachvments = totalstarsforachvments;
										totalstars = totalstars;
										PlayerPrefs.SetInt ("Level" + currLevelNum + "starcollected", prevcurrentlvlstars);
										Debug.Log ("Called here too");
								}

								PlayerPrefs.SetInt ("Totalstarsingame", totalstars);
								PlayerPrefs.SetInt ("Totalstarsforachievements", totalstarsforachvments);
								PlayerPrefs.SetInt ("level" + PlayerPrefs.GetInt ("currlevel") + "passed", 1);
								// maxlevelbyuser only ever rises. It drives the level-count
								// achievements, the booster offers and the recommendation checks.
								if (PlayerPrefs.GetInt ("currlevel") > PlayerPrefs.GetInt ("maxlevelbyuser")) {
										PlayerPrefs.SetInt ("maxlevelbyuser", PlayerPrefs.GetInt ("currlevel"));
								}

								//for threestarcollected
								for (int l = 0; l <= 100; l++) {
										// Recounts levels 0 to 100 whose stored star count is
										// exactly 3, adding to threestarcollectedlevel, which the
										// callers zero before a run.
										if (PlayerPrefs.GetInt ("Level" + l + "starcollected") == 3) {
												threestarcollectedlevel++;
										}
								}
								PlayerPrefs.SetInt ("Threestarcollectedlevel", threestarcollectedlevel);

					
								// Each incremental achievement sends only the change since the
								// value it last reported, which is kept under its own "last..."
								// key, then stores the new value. For example, maxlevelbyuser 12
								// with lastmaxlevelbyuser1 at 9 sends 3 and stores 12; reaching 10
								// marks the achievement unlocked and shows the in-game popup.
								if (achvment1 == 0) {
										mainObj.GetComponent<mainScript> ().incrementAchievement (0, (PlayerPrefs.GetInt ("maxlevelbyuser") - PlayerPrefs.GetInt ("lastmaxlevelbyuser1", 0)));
										PlayerPrefs.SetInt ("lastmaxlevelbyuser1", PlayerPrefs.GetInt ("maxlevelbyuser"));
										if (PlayerPrefs.GetInt ("maxlevelbyuser") >= 10) {
												PlayerPrefs.SetInt ("achievement1achieved", 1);
												mainObj.GetComponent<mainScript> ().canvas_achunlocked.transform.GetChild (0).gameObject.gameObject.transform.GetChild (0).GetComponent<ingameAchunlockedScript> ().achUnlocked (0);
												achvment1 = 1;
										}
								}
								// Same difference pattern with its own stored last value and a
								// threshold of 40 levels; the next block uses 80.
								if (achvment2 == 0) {
										Debug.Log ("maxlevelbyuser" + PlayerPrefs.GetInt ("maxlevelbyuser"));
										mainObj.GetComponent<mainScript> ().incrementAchievement (1, (PlayerPrefs.GetInt ("maxlevelbyuser") - PlayerPrefs.GetInt ("lastmaxlevelbyuser2", 0)));
										PlayerPrefs.SetInt ("lastmaxlevelbyuser2", PlayerPrefs.GetInt ("maxlevelbyuser"));
										if (PlayerPrefs.GetInt ("maxlevelbyuser") >= 40) {
												PlayerPrefs.SetInt ("achievement2achieved", 1);
												mainObj.GetComponent<mainScript> ().canvas_achunlocked.transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<ingameAchunlockedScript> ().achUnlocked (1);
												achvment2 = 1;
										}
								}
								if (achvment3 == 0) {
										mainObj.GetComponent<mainScript> ().incrementAchievement (2, (PlayerPrefs.GetInt ("maxlevelbyuser") - PlayerPrefs.GetInt ("lastmaxlevelbyuser3", 0)));
										PlayerPrefs.SetInt ("lastmaxlevelbyuser3", PlayerPrefs.GetInt ("maxlevelbyuser"));
										if (PlayerPrefs.GetInt ("maxlevelbyuser") >= 80) {
												PlayerPrefs.SetInt ("achievement3achieved", 1);
												mainObj.GetComponent<mainScript> ().canvas_achunlocked.transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<ingameAchunlockedScript> ().achUnlocked (2);
												achvment3 = 1;
										}
								}
								// The star-count achievements follow the same pattern on
								// totalstarsforachvments, with thresholds 50, 100 and 200. Each
								// keeps a separate last-reported key, so each one receives the
								// full difference even though they share one total.
								if (achvment12 == 0) {
										Debug.Log ("totalstarsforachvments" + totalstarsforachvments);
										mainObj.GetComponent<mainScript> ().incrementAchievement (11, (totalstarsforachvments - PlayerPrefs.GetInt ("laststarsforachvments", 0)));
										PlayerPrefs.SetInt ("laststarsforachvments", totalstarsforachvments);
										if (totalstarsforachvments >= 50) {
												PlayerPrefs.SetInt ("achievement12achieved", 1);
												mainObj.GetComponent<mainScript> ().canvas_achunlocked.transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<ingameAchunlockedScript> ().achUnlocked (11);
												achvment12 = 1;
										}
								}
								if (achvment13 == 0) {
										mainObj.GetComponent<mainScript> ().incrementAchievement (12, (totalstarsforachvments - PlayerPrefs.GetInt ("laststarsforachvments1", 0)));
										PlayerPrefs.SetInt ("laststarsforachvments1", totalstarsforachvments);
										if (totalstarsforachvments >= 100) {
												PlayerPrefs.SetInt ("achievement13achieved", 1);
												mainObj.GetComponent<mainScript> ().canvas_achunlocked.transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<ingameAchunlockedScript> ().achUnlocked (12);
												achvment13 = 1;
										}
								}
								if (achvment14 == 0) {
										mainObj.GetComponent<mainScript> ().incrementAchievement (13, (totalstarsforachvments - PlayerPrefs.GetInt ("laststarsforachvments2", 0)));
										PlayerPrefs.SetInt ("laststarsforachvments2", totalstarsforachvments);
										if (totalstarsforachvments >= 200) {
												PlayerPrefs.SetInt ("achievement14achieved", 1);
												mainObj.GetComponent<mainScript> ().canvas_achunlocked.transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<ingameAchunlockedScript> ().achUnlocked (13);
												achvment14 = 1;
										}
								}
								// This one is unlocked outright, with no incremental progress, as
								// soon as any level holds three stars.
								if (achvment15 == 0 && threestarcollectedlevel >= 1) {
										PlayerPrefs.SetInt ("achievement15achieved", 1);
										mainObj.GetComponent<mainScript> ().unlockAchievement (14);
										mainObj.GetComponent<mainScript> ().canvas_achunlocked.transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<ingameAchunlockedScript> ().achUnlocked (14);
										achvment15 = 1;
								}
								// Three-star levels also feed incremental achievements by
								// difference; this one unlocks at 5 levels.
								if (achvment16 == 0) {
										mainObj.GetComponent<mainScript> ().incrementAchievement (15, (threestarcollectedlevel - PlayerPrefs.GetInt ("laststarsforachvments3", 0)));
										PlayerPrefs.SetInt ("laststarsforachvments3", threestarcollectedlevel);
										if (threestarcollectedlevel >= 5) {
												PlayerPrefs.SetInt ("achievement16achieved", 1);
												mainObj.GetComponent<mainScript> ().canvas_achunlocked.transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<ingameAchunlockedScript> ().achUnlocked (15);
												achvment16 = 1;
										}
								}
								if (achvment20 == 0) {
										mainObj.GetComponent<mainScript> ().incrementAchievement (19, (threestarcollectedlevel - PlayerPrefs.GetInt ("laststarsforachvments4", 0)));
										PlayerPrefs.SetInt ("laststarsforachvments4", threestarcollectedlevel);
										achvment20 = 1;

										if (threestarcollectedlevel >= 100) {
												PlayerPrefs.SetInt ("achievement20achieved", 1);
												mainObj.GetComponent<mainScript> ().canvas_achunlocked.transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<ingameAchunlockedScript> ().achUnlocked (19);
												achvment20 = 1;
										}
								}
						}
						// starcollect animates the result stars from the starCount decided above;
						// a loss has already set it to 0.
						starcollect ();

				}
				// Endless mode: the car is straightened and stopped so triggerGameResumeEndless
				// can reuse it, the score is posted through mainScript, and checkScore updates the
				// best score and its labels.
				if (GameMode1) {
						playerCarObj.transform.localRotation = Quaternion.Euler (Vector3.zero);
						playerCarObj.transform.rotation = Quaternion.Euler (Vector3.zero);
						playerCarObj.GetComponent<Rigidbody>().velocity = Vector3.zero;
						playerCarObj.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
						if (mainObj != null) {
								mainObj.GetComponent<mainScript> ().postScore ((int)gameScore);
						}
						checkScore ();
						can_leaderboard.gameObject.SetActive (true);
						playerCarObj.gameObject.SetActive (false);
                        Camera.main.gameObject.GetComponent("BloomOptimized").GetType().GetProperty("enabled").SetValue(Camera.main.gameObject.GetComponent("BloomOptimized"), false, null);
						EndlessLevelText.gameObject.SetActive (true);
                        levelText.gameObject.SetActive(false);
                        EndlessLevelText.text = "Endless Craze!";
                        starsonresult.gameObject.SetActive(false);
                        result_totalscore.text=" ";
						result_retryButtonObj.SetActive (true);
						result_nextButtonObj.SetActive (false);
						firstObjectiveObj.gameObject.SetActive (false);
						secondObjectiveObj.gameObject.SetActive (false);
						result_bgforsinglelevel.gameObject.SetActive (false);
						result_bgforendless.gameObject.SetActive (true);

						// The endless analytics event records the truncated score and the selected
						// car index.
						int finalScoreResultEndless = (int)gameScore;
						int cartype = currentcar;
						var dict1 = new Dictionary<string, object>();
                        dict1.Add("score", finalScoreResultEndless);
					    dict1.Add("car", cartype);
						Analytics.CustomEvent("gameOverSurvival", dict1);

                        //show the ad
						if (UnityAdsSetup.checkForAd (true)) {
								Debug.Log ("ads available");
								// The continue button appears only when an ad is available and
								// keepPlaying is true, meaning at least one segment has spawned
								// since the last endless retry.
								if (keepPlaying) {
										Debug.Log ("button active");
										getreadyTime = 0.5f;
										result_watchAdButtonObj.gameObject.SetActive (true);
										watchit_btn.gameObject.transform.localPosition = watchit_btn.gameObject.GetComponent<UITransformHandler> ().activePosition;
								} else {
										Debug.Log ("button deactive");
										result_watchAdButtonObj.gameObject.SetActive (false);
										watchit_btn.gameObject.transform.localPosition = watchit_btn.gameObject.GetComponent<UITransformHandler> ().inActivePosition;
								}
						} else {
								Debug.Log ("no ads available");
								result_watchAdButtonObj.gameObject.SetActive (false);
								watchit_btn.gameObject.transform.localPosition = watchit_btn.gameObject.GetComponent<UITransformHandler> ().inActivePosition;
						}
						can_result_firstobjective.gameObject.SetActive(false);
                        can_result_secondobjective.gameObject.SetActive(false);
                        result_totalscore.gameObject.SetActive(false);
                        can_resultScoretextendless.gameObject.SetActive(true);
                        can_resultScoretextendless.gameObject.SetActive(true);
				}
				// The canvas fades in from alpha 0 over 0.5 s through its CanvasGroup, while every
				// child not tagged "DontScale" grows from zero after 0.1 s.
				can_result.gameObject.SetActive (true);
				float newDelay1 = .1f;
				LeanTween.moveLocal (can_result.gameObject, can_result.transform.localPosition, 0f).setDelay (0f).setEase (LeanTweenType.easeOutQuad);
				foreach (Transform child in can_result.gameObject.GetComponentsInChildren<Transform>()) {
						if (!child.CompareTag ("DontScale")) {
								UIEffects.scaleElement (child.gameObject, Vector3.zero, Vector3.one, 1f, newDelay1);
								newDelay1 = newDelay1 + 0;

								// A score count-up from 0 to gameScore over 2 s is started for
								// each scaled child. Each writes the same text field for the
								// active mode, showing the value truncated to an int.
								LeanTween.value (result_totalscore.gameObject, 0f, gameScore, 2.0f).setOnUpdate ((float newVal) => {
										if (GameMode0) {
												result_totalscore.text = "Your Score: " + ((int)newVal).ToString();
										} else if (GameMode1) {
												can_resultScoretextendless.text = "Your Score:" + ((int)newVal).ToString();
										}
								});
						}
				}
				newDelay1 = 0f;
				LeanTween.value (can_result.gameObject, 0, 1, 0.5f).setEase (LeanTweenType.easeInOutQuad).setOnUpdate ((float newVal) => {
						can_result.GetComponent <CanvasGroup> ().alpha = newVal;
				});
		}

		/// <summary>
		/// Three-two-one-GO countdown before the car may move: four steps of getreadyTime seconds,
		/// waited in scaled time. gamePaused and carstart hold FixedUpdate's drive branches off
		/// until the end. Afterwards the in-game UI returns, and the on-screen steering buttons
		/// appear in level mode for zero-based levels below 5, and in endless mode only on the
		/// first endless run ever.
		/// </summary>
		IEnumerator getReady ()
		{
				gamestartGetReady = true;
				carstart = false;
				mainScript.moveobjects = false;
				countdownstring = string.Empty;
				countdowntext.text = countdownstring;
				showcountdownon = true;
				gamePaused = true;
				countdownstring = "3";
				countdowntext.text = countdownstring;
				UIEffects.scaleElementUp (countdowntext.gameObject, countdowntext.transform.localScale, 1.5f, getreadyTime, 0);
				yield return new WaitForSeconds (getreadyTime);
				countdownstring = "2";
				countdowntext.text = countdownstring;
				UIEffects.scaleElementUp (countdowntext.gameObject, countdowntext.transform.localScale, 1.5f, getreadyTime, 0);
				yield return new WaitForSeconds (getreadyTime);
				countdownstring = "1";
				countdowntext.text = countdownstring;
				UIEffects.scaleElementUp (countdowntext.gameObject, countdowntext.transform.localScale, 1.5f, getreadyTime, 0);
				yield return new WaitForSeconds (getreadyTime);
				countdownstring = "GO";
				countdowntext.text = countdownstring;
				UIEffects.scaleElementUp (countdowntext.gameObject, countdowntext.transform.localScale, 1.5f, getreadyTime, 0);
				yield return new WaitForSeconds (getreadyTime);
				countdownstring = " ";
				countdowntext.gameObject.transform.localScale = Vector3.one;
				countdowntext.text = countdownstring;
				gamePaused = false;
				showcountdownon = false;
				gamestartGetReady = false;
				can_ingameUI.gameObject.SetActive (true);
				if (GameMode0) {
						if (currLevelNum < 5) {
								onscreenbtns.gameObject.SetActive (true);
						} else {
								onscreenbtns.gameObject.SetActive (false);
						}
				}

				// A continue after an ad, when keepPlaying is set, starts the car at a z speed of
				// 145 rather than letting force build it up from rest.
				if (GameMode1) {
						if (keepPlaying) {
								playerCarObj.transform.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 145);
						}
						if (PlayerPrefs.GetInt ("FirstTimeEndless") == 0) {
								onscreenbtns.gameObject.SetActive (true);
								PlayerPrefs.SetInt ("FirstTimeEndless", 1);
						} else {
								onscreenbtns.gameObject.SetActive (false);
						}
				}
				mainScript.moveobjects = true;
				carstart = true;
		}
		/// <summary>
		/// A shorter countdown of four 0.2 s steps that only stops and restarts
		/// mainScript.moveobjects. It leaves gamePaused, carstart and the time scale alone.
		/// </summary>
		IEnumerator getreadypause ()
		{
				float gTime = .2f;
				mainScript.moveobjects = false;
				countdownstring = string.Empty;
				countdowntext.text = countdownstring;
				countdownstring = "3";
				countdowntext.text = countdownstring;
				UIEffects.scaleElementUp (countdowntext.gameObject, countdowntext.transform.localScale, 1.5f, gTime, 0);
				yield return new WaitForSeconds (gTime);
				countdownstring = "2";
				countdowntext.text = countdownstring;
				UIEffects.scaleElementUp (countdowntext.gameObject, countdowntext.transform.localScale, 1.5f, gTime, 0);
				yield return new WaitForSeconds (gTime);
				countdownstring = "1";
				countdowntext.text = countdownstring;
				UIEffects.scaleElementUp (countdowntext.gameObject, countdowntext.transform.localScale, 1.5f, gTime, 0);
				yield return new WaitForSeconds (gTime);
				countdownstring = "GO";
				countdowntext.text = countdownstring;
				UIEffects.scaleElementUp (countdowntext.gameObject, countdowntext.transform.localScale, 1.5f, gTime, 0);
				yield return new WaitForSeconds (gTime);
				countdownstring = " ";
				countdowntext.text = countdownstring;
				mainScript.moveobjects = true;
		}
		//hiding result
		public void hideResult ()
		{
				// Collapses the result children by scaling them from zero to zero after 0.1 s, and
				// fades the canvas out over 0.5 s, deactivating it only when the fade completes.
				float newDelay = .1f;
				foreach (Transform child in can_result.gameObject.GetComponentsInChildren<Transform>()) {
						if (!child.CompareTag ("DontScale")) {
								UIEffects.scaleElement (child.gameObject, Vector3.zero, Vector3.zero, 1f, newDelay);
								newDelay = newDelay + 0;
						}
				}
				newDelay = 0f;
				LeanTween.value (can_result.gameObject, 1, 0, 0.5f).setEase (LeanTweenType.easeInOutQuad).setOnUpdate ((float newVal) => {
						can_result.GetComponent <CanvasGroup> ().alpha = newVal;
				}).setOnComplete (() => {
						can_result.gameObject.SetActive (false);
				});
		}

		//hiding ratings on result

		void hideRatingsonResult ()
		{
				// Same collapse and fade for the rating canvas. Clearing insideRatings first stops
				// OnApplicationPause from treating a later resume as a return from the store page.
				float newDelay = .1f;
				insideRatings = false;
				foreach (Transform child in can_rating.gameObject.GetComponentsInChildren<Transform>()) {
						if (!child.CompareTag ("DontScale")) {
								UIEffects.scaleElement (child.gameObject, Vector3.zero, Vector3.zero, 1f, newDelay);
								newDelay = newDelay + 0;
						}
				}
				newDelay = 0f;
				LeanTween.value (can_rating.gameObject, 1, 0, 0.5f).setEase (LeanTweenType.easeInOutQuad).setOnUpdate ((float newVal) => {
						can_rating.GetComponent <CanvasGroup> ().alpha = newVal;
				}).setOnComplete (() => {
						can_rating.gameObject.SetActive (false);
				});
		}

		/// <summary>
		/// Puts every box collider except the finish line and the player car on the "ramp" layer.
		/// taglayerroad runs right after it and moves colliders tagged "road" onto the "road"
		/// layer, so road pieces end on "road" and the rest on "ramp".
		/// </summary>
		void taglayer ()
		{
				BoxCollider[] boxColliders = FindObjectsOfType<BoxCollider>();
				for (int i = 0; i < boxColliders.Length; i++) {
						if (!boxColliders [i].CompareTag ("FinishLine") && !boxColliders [i].CompareTag ("playercar")) {
								boxColliders [i].gameObject.layer = LayerMask.NameToLayer ("ramp");
						}
				}
		}
		/// <summary>
		/// Must run after taglayer and after changeroadmass has assigned the "road" tags, or road
		/// colliders stay on the "ramp" layer.
		/// </summary>
		void taglayerroad ()
		{
				BoxCollider[] boxColliders = FindObjectsOfType<BoxCollider>();
				for (int i = 0; i < boxColliders.Length; i++) {
						if (boxColliders [i].CompareTag ("road")) {
								boxColliders [i].gameObject.layer = LayerMask.NameToLayer ("road");
						}
				}
		}

		/// <summary>
		/// Keeps carsObj[currentcar], caches its two health bar roots and destroys the other
		/// entries among indices 0 to 5. It then sets the scene's ambient light to a value chosen
		/// per car index.
		/// </summary>
		void setPlayerCarObj ()
		{
				Color carColor;
				carColor = new Color ();
				playerCarObj = carsObj [currentcar];
				HealthBar = playerCarObj.transform.FindChild ("playercar_health").gameObject.transform.FindChild ("healthbar").gameObject;
				HealthBarBooster = playerCarObj.transform.FindChild ("playercar_health").gameObject.transform.FindChild ("healthbar_booster").gameObject;
		
				//destroying other cars
				for (int i = 0; i < 6; i++) {
						if (i != currentcar) {
								Destroy (carsObj [i]);
						}
				}

				//changein colors of the cars at static place
				if (currentcar == 0) {
						carColor = new Color (0.243137252f, 0.19607843f, 0.6039216f);
				}
				if (currentcar == 1) {
						carColor = new Color (0.243137252f, 0.19607843f, 0.6039216f);
				}
				if (currentcar == 2) {
						carColor = new Color (0.34509805f, 0.19607843f, 0.6039216f);
				}
				if (currentcar == 3) {
						carColor = new Color (0.19607843f, 0.4509804f, 0.6039216f);
				}
				if (currentcar == 4) {
						carColor = new Color (0.21960784f, 0.11372549f, 0.8f);
				}
				if (currentcar == 5) {
						carColor = new Color (0.44705883f, 0.41960785f, 0.015686275f);
				}
				RenderSettings.ambientLight = carColor;
		}

		/// <summary>
		/// Shows the booster offer. boostertouse wraps to 0 once it is above 2, then boostertouse +
		/// 1 selects the booster: 1 is multiplier, 2 is health, 3 is magnet. A stored 2 offers the
		/// magnet; a stored 3 wraps and offers the multiplier. The default case shows health. The
		/// "FreeText" label is hidden, then shaken into view after 2 s.
		/// </summary>
		void callBooster ()
		{

				showingbooster = true;
				GameObject.Find ("FreeText").gameObject.transform.localScale = Vector3.zero;
				LeanTween.delayedCall (2.0f, () => {
						UIEffects.shakeElement2 (GameObject.Find ("FreeText").gameObject, Vector3.one, 1.2f, 0.5f, true);
				});
				if (boostertouse > 2) {
						boostertouse = 0;
						PlayerPrefs.SetInt ("boostertouse", boostertouse);
				} else {
						boostertouse = boostertouse;
						PlayerPrefs.SetInt ("boostertouse", boostertouse);
				}
		
				int newboostertouse = boostertouse + 1;
				Debug.Log ("booster to use" + boostertouse);

				switch (newboostertouse) {

				case 1:
						Debug.Log ("first case");
						btn_healthbooster.gameObject.SetActive (false);
						btn_magnetbooster.gameObject.SetActive (false);
						btn_multiplierbooster.gameObject.SetActive (true);
						healthboostertext.gameObject.SetActive (false);
						magnetboostertext.gameObject.SetActive (false);
						multiplierboostertext.gameObject.SetActive (true);
						BoosterInGame.gameObject.SetActive (true);
						BoosterInGame.GetComponent<Image> ().sprite = BoosterInGame.GetComponent<BoosterIcon> ().MultiplierBooster;
						break;
				case 2:
						Debug.Log ("second case");
						btn_healthbooster.gameObject.SetActive (true);
						btn_magnetbooster.gameObject.SetActive (false);
						btn_multiplierbooster.gameObject.SetActive (false);
						healthboostertext.gameObject.SetActive (true);
						magnetboostertext.gameObject.SetActive (false);
						multiplierboostertext.gameObject.SetActive (false);
						BoosterInGame.gameObject.SetActive (true);
						BoosterInGame.GetComponent<Image> ().sprite = BoosterInGame.GetComponent<BoosterIcon> ().HealthBooster;
						break;
				case 3:
						Debug.Log ("third case");
						btn_healthbooster.gameObject.SetActive (false);
						btn_magnetbooster.gameObject.SetActive (true);
						btn_multiplierbooster.gameObject.SetActive (false);
						healthboostertext.gameObject.SetActive (false);
						magnetboostertext.gameObject.SetActive (true);
						multiplierboostertext.gameObject.SetActive (false);
						BoosterInGame.gameObject.SetActive (true);
						BoosterInGame.GetComponent<Image> ().sprite = BoosterInGame.GetComponent<BoosterIcon> ().MagnetBooster;
						break;
				default:
						Debug.Log ("default case");
						btn_healthbooster.gameObject.SetActive (true);
						btn_magnetbooster.gameObject.SetActive (false);
						btn_multiplierbooster.gameObject.SetActive (false);
						healthboostertext.gameObject.SetActive (true);
						magnetboostertext.gameObject.SetActive (false);
						multiplierboostertext.gameObject.SetActive (false);
						BoosterInGame.gameObject.SetActive (true);
						BoosterInGame.GetComponent<Image> ().sprite = BoosterInGame.GetComponent<BoosterIcon> ().HealthBooster;
						break;
				}


		}

		/// <summary>
		/// Turns starCount into result-star animations. Grey stars pulse at 1, 1.3 and 1.6 s, and
		/// gold stars appear with a particle burst and a sound at 1.15, 1.45 and 1.75 s. The
		/// gameoverStatus checks in the first two callbacks keep them hidden if the player has
		/// already retried, since normalRetry clears that flag.
		/// </summary>
		void starcollect ()
		{
				if (starCount == 0) {
						can_result_star1.gameObject.SetActive (false);
						can_result_star2.gameObject.SetActive (false);
						can_result_star3.gameObject.SetActive (false);
				}
				if (starCount == 1) {
						can_result_star2.gameObject.SetActive (false);
						can_result_star3.gameObject.SetActive (false);
						UIEffects.scaleElementUp (can_result_greystar1.gameObject, Vector3.one, 1.2f, 0.5f, 1);
						LeanTween.delayedCall (1.15f, () => {
								if (gameoverStatus) {
										if (star1effect != null) {
												star1effect.Play ();
												audio_starcollect.Play ();
												can_result_star1.transform.localScale = Vector3.one;
												can_result_star1.gameObject.SetActive (true);
										}
								}
						});
				}
				if (starCount == 2) {
						can_result_star3.gameObject.SetActive (false);
						UIEffects.scaleElementUp (can_result_greystar1.gameObject, Vector3.one, 1.2f, 0.5f, 1);
						LeanTween.delayedCall (1.15f, () => {
								if (gameoverStatus) {
										if (star1effect != null) {
												star1effect.Play ();
												audio_starcollect.Play ();
												can_result_star1.transform.localScale = Vector3.one;
												can_result_star1.gameObject.SetActive (true);
										}
								}
						});
						UIEffects.scaleElementUp (can_result_greystar2.gameObject, Vector3.one, 1.2f, 0.5f, 1.3f);
						LeanTween.delayedCall (1.45f, () => {
								if (gameoverStatus) {
										if (star2effect != null) {
												star2effect.Play ();
												audio_starcollect.Play ();
												can_result_star2.transform.localScale = Vector3.one;
												can_result_star2.gameObject.SetActive (true);
										}
								}
						});
				}
				if (starCount == 3) {
						UIEffects.scaleElementUp (can_result_greystar1.gameObject, Vector3.one, 1.2f, 0.5f, 1);
						UIEffects.scaleElementUp (can_result_greystar2.gameObject, Vector3.one, 1.2f, 0.5f, 1.3f);
						UIEffects.scaleElementUp (can_result_greystar3.gameObject, Vector3.one, 1.2f, 0.5f, 1.6f);
						LeanTween.delayedCall (1.15f, () => {
								if (gameoverStatus) {
										if (star1effect != null) {
												star1effect.Play ();
												audio_starcollect.Play ();
												can_result_star1.transform.localScale = Vector3.one;
												can_result_star1.gameObject.SetActive (true);
										}
								}
						});
						LeanTween.delayedCall (1.45f, () => {
								if (gameoverStatus) {
										if (star2effect != null) {
												star2effect.Play ();
												audio_starcollect.Play ();
												can_result_star2.transform.localScale = Vector3.one;
												can_result_star2.gameObject.SetActive (true);
										}
								}
						});
						LeanTween.delayedCall (1.75f, () => {
								if (star3effect != null) {
										star3effect.Play ();
										audio_starcollect.Play ();
										can_result_star3.transform.localScale = Vector3.one;
										can_result_star3.gameObject.SetActive (true);
								}
						});
				}
		}
		/// <summary>
		/// Places targetObj at height 4.4, with integer x from -20 to 19 and z from 350 to 599,
		/// because Random.Range with int arguments excludes the maximum.
		/// </summary>
		void setTargetPosition ()
		{
				targetObj.transform.position = new Vector3 (Random.Range (-20, 20), 4.4f, Random.Range (350, 600));
				float newscale = Random.Range (5, 10);
				newscale = 15;
				targetObj.transform.localScale = new Vector3 (newscale, newscale, newscale);
		}
		//adding level to the list in endless mode
		void addLeveltothelist (GameObject level)
		{
				// Remembers an endless segment and retires old ones. removelevel deactivates the
				// entry three from the end once the list holds more than two: with [A, B, C] it
				// hides A, and adding D hides B. The current and previous segments stay active,
				// while older ones remain in the list until destroylevelsthrulist.
				PrevLevel.Add (level);
				removelevel ();
		}
		//removing level from the list in endless mode
		void removelevel ()
		{
				if (PrevLevel.Count > 2) {
						PrevLevel [PrevLevel.Count - 3].gameObject.SetActive (false);
				}
		}
		//destorying levels completely in endless mode
		void destroylevelsthrulist ()
		{
				// Destroys every remembered segment, active or hidden, and empties the list for
				// the next endless run.
				for (int i = 0; i < PrevLevel.Count; i++) {
						Destroy (PrevLevel [i]);
				}
				PrevLevel.Clear ();
		}

		/// <summary>
		/// Sets up a run from scratch. It clears the run flags, copies the car's stats, picks the
		/// booster or plain countdown path, refills health and starts recording if enabled. It then
		/// builds the level-mode level or the first endless segment and prepares every collider in
		/// the scene. Start calls it and both retry paths call it again, so everything set here is
		/// the per-run default.
		/// </summary>
		public void triggerGameStart ()
		{
				resetVol ();
				coinaddup = 0f;
				starCount = 0;
				levelcounter = 0;
				onscreenbtns.gameObject.SetActive (false);
				can_ingameUI.gameObject.SetActive (false);
				can_pause.gameObject.SetActive (false);
				can_objective.gameObject.SetActive (true);
				can_boosters.gameObject.SetActive (true);
				can_boostersapplied.gameObject.SetActive (true);
				can_boostersunapplied.gameObject.SetActive (true);
				countdowntext.gameObject.SetActive (true);
				// The car's PanelRed is shown again here because handlePause hides it.
				playerCarObj.GetComponent<playercarScript> ().PanelRed.gameObject.SetActive (true);
				getreadyTime = 0.5f;
				delayObjectiveTime = 6f;
				backkeyonresult = false;
				retrytimes = 0;
				carAccelerated = false;
				onresultScreen = false;
				inPauseMenu = false;
				boosteradSuccess = false;
		
		
				//functioning of boosters
				decreaseHealthval = new float[6] { 35.0f, 25.0f, 25.0f, 20.0f, 20.0f, 17.0f };
				coinmultiplier = new float[6] { 1f, 1.5f, 2f, 2.5f, 3f, 3.5f };
				coinMagnetRange = new float[6] { 5f, 10f, 25f, 30f, 35f, 40f };
				// For example, car 2 loses 25 health per hit, scores 100 × 2 = 200 per collectable
				// and has a magnet radius of 25.
				decreaseHealthvaloncar = decreaseHealthval [currentcar];
				coinMultiplieroncar = coinmultiplier [currentcar];
				coinMagnetRangeoncar = coinMagnetRange [currentcar];

				// Once a declined booster has started the non-booster ad count, this start may
				// skip the offer. Otherwise checkboosterready decides, and boosteratstart either
				// offers a booster or goes straight to the countdown.
				checkNonBoosterAdReady ();
				if (!checkNonBoosterAdBool && !StopCountforBooster) {
						checkboosterready ();
						boosteratstart ();
				} else {
						gameStartingWithoutBooster ();
				}
				// Truncated to whole points; boosterappliedSuccess recomputes it when the
				// multiplier booster is applied.
				coinaddup = ((int)(100 * coinMultiplieroncar));
				setPlayerCarHealthBar ();
				cur_health = max_health;
				playerCarObj.gameObject.SetActive (true);
				playerCarObj.transform.FindChild ("blackSmoke").gameObject.SetActive (false);
		
				// Quality level 0 turns bloom and colour correction off; any other level turns
				// bloom on. Both components are found by name and toggled through reflection on
				// their "enabled" property.
				if (QualitySettings.GetQualityLevel () == 0) {
						Camera.main.gameObject.GetComponent ("BloomOptimized").GetType ().GetProperty ("enabled").SetValue (Camera.main.gameObject.GetComponent ("BloomOptimized"), false, null);
						Camera.main.gameObject.GetComponent ("ColorCorrectionCurves").GetType ().GetProperty ("enabled").SetValue (Camera.main.gameObject.GetComponent ("ColorCorrectionCurves"), false, null);
				} else {
						Camera.main.gameObject.gameObject.GetComponent ("BloomOptimized").GetType ().GetProperty ("enabled").SetValue (Camera.main.gameObject.gameObject.GetComponent ("BloomOptimized"), true, null);
						
				}
				playerCarObj.transform.FindChild ("deductscoreparticle").gameObject.SetActive (false);
				playerCarObj.transform.FindChild ("stareffect").gameObject.SetActive (false);
				playerCarObj.transform.FindChild ("boxdestroyparticle").gameObject.SetActive (false);
				usinghealthbooster = false;
				usingmagnetbooster = false;
				usingmultiplierbooster = false;
				ui_star_text.GetComponent<Text> ().text = "0";
				ui_score.GetComponent<Text> ().text = "0";
				ui_Scoreendless.GetComponent<Text> ().text = "0";
				carRotLeft = false;
				carRotRight = false;
				carrotanglez = 0f;
				fallingCar = false;
				playercarScript.crashedTimes = 0;
				// Recording starts only when the player has turned it on, and is capped at 2
				// minutes for a level run and 10 minutes for an endless run.
				if (PlayerPrefs.GetInt ("startrecording") == 1) {
						Everyplay.StartRecording ();
						Everyplay.SetLowMemoryDevice (true);
						if (GameMode0) {
								Everyplay.SetMaxRecordingMinutesLength (2);
						}
						if (GameMode1) {
								Everyplay.SetMaxRecordingMinutesLength (10);
						}
				}
				if (GameMode0) {
						totalstars = PlayerPrefs.GetInt ("Totalstarsingame");
						totalstarsforachvments = PlayerPrefs.GetInt ("Totalstarsforachievements");
						starachvd.gameObject.SetActive (false);
						scoreachvd.gameObject.SetActive (false);
						starfailachvd.gameObject.SetActive (false);
						scorefailachvd.gameObject.SetActive (false);
						ui_star_img.gameObject.SetActive (true);
						ui_star_text.gameObject.SetActive (true);
						result_bgforendless.gameObject.SetActive (false);
						can_resultBestScoretextendless.gameObject.SetActive(false);
						// "currlevel" is one-based. The zero-based value indexes the objective
						// lists and the "Level{n}starcollected" key, while the labels show the
						// one-based number.
						currLevelNum = PlayerPrefs.GetInt ("currlevel") - 1;
						prevcurrentlvlstars = PlayerPrefs.GetInt ("Level" + currLevelNum + "starcollected");
						levelText.text = "Level " + PlayerPrefs.GetInt ("currlevel").ToString ();
						scorereqd = System.Convert.ToInt32 (eachLineScore [currLevelNum]);
						starreqd = System.Convert.ToInt32 (eachLineStar [currLevelNum]);
						firstObjective.text = "Score " + scorereqd.ToString ();
						can_result_firstobjective.text = "Score " + scorereqd.ToString();
						scoreObjective.text = "Score " + scorereqd.ToString ();
						if (starreqd == 1) {
								secondObjective.text = "Collect " + starreqd.ToString () + " star";
								can_result_secondobjective.text = "Collect " + starreqd.ToString () + " star";
						}
						if (starreqd > 1) {
								secondObjective.text = "Collect " + starreqd.ToString () + " stars";
								can_result_secondobjective.text = "Collect " + starreqd.ToString () + " stars";
						}
						Debug.Log ("currLevelNum" + currLevelNum);
						// For zero-based values 0 to 100 this loads the one-based prefab;
						// currLevelNum 4 loads "levels/level5Obj". Above 100 it falls back to
						// level 1 with the first line's objectives.
						for (int i = 0; i <= 100; i++) {
								if (currLevelNum == i) {
										levelObj = (GameObject)Instantiate ((GameObject)Resources.Load ("levels/level" + (i + 1) + "Obj", typeof(GameObject)));
								}
						}
						if (currLevelNum > 100) {
								levelObj = (GameObject)Instantiate ((GameObject)Resources.Load ("levels/level" + 1 + "Obj", typeof(GameObject)));
								scorereqd = System.Convert.ToInt32 (eachLineScore [0]);
								starreqd = System.Convert.ToInt32 (eachLineStar [0]);
						}
						// The last child named "cutpower" sets cutpowerPos.
						for (int i = 0; i < levelObj.transform.childCount; i++) {
								if (levelObj.transform.GetChild (i).name == "cutpower") {
										cutpowerPos = levelObj.transform.GetChild (i).transform.position;
								}

						}
						ui_score.SetActive (true);
						// The finish line is spawned 11 units past the level's "targetSphere" on
						// z, at x 0 and height 5, and scaled to 0.2. The sphere and any "stopCube"
						// are then deactivated.
						finishline = (GameObject)Instantiate ((GameObject)Resources.Load ("gameObjects/Finish", typeof(GameObject)));
						finishLinePos = GameObject.Find ("targetSphere").transform.position;
						finishLinePos.x = 0;
						finishLinePos.y = 5;
						finishLinePos.z = finishLinePos.z + 11;
						finishline.transform.position = new Vector3 (finishLinePos.x, finishLinePos.y, finishLinePos.z);
						finishline.transform.localScale = new Vector3 (.2f, .2f, .2f);
						GameObject.Find ("targetSphere").gameObject.SetActive (false);
						if (GameObject.Find ("stopCube") != null) {
								GameObject.Find ("stopCube").gameObject.SetActive (false);
						}
				}
				//	endless mode condition
				if (GameMode1) {
						// Endless mode: levelcounter was zeroed above, so changeinlevelflow raises
						// it to 1 and the first segment comes from the very easy band. Stars are
						// hidden because endless mode does not use them.
						changeinlevelflow ();
						PlayerPrefs.SetInt ("ENDLESSCOUNTERFORPERM", (PlayerPrefs.GetInt ("ENDLESSCOUNTERFORPERM") + 1));
						star_bg_ui.gameObject.SetActive (false);
						ui_star_img.gameObject.SetActive (false);
						ui_star_text.gameObject.SetActive (false);
						result_retryButtonObjlessthan2.SetActive (false);					
						bestScore = PlayerPrefs.GetInt ("bestScore");
						result_bgforsinglelevel.gameObject.SetActive (false);
						// lastlvlno keeps the chosen segment number, so the next pick does not
						// repeat it.
						lastlvlno = newlvlgen ();
						levelObj = (GameObject)Instantiate ((GameObject)Resources.Load ("levels/level" + lastlvlno + "Obj", typeof(GameObject)));
						addLeveltothelist (levelObj);
						previouslvlpos = levelObj.transform.position;
						prevlvlobj = levelObj;
						ui_Scoreendless.SetActive (true);
						for (int i = 0; i < levelObj.transform.childCount; i++) {
								if (levelObj.transform.GetChild (i).name == "cutpower") {
										cutpowerPos = levelObj.transform.GetChild (i).transform.position;
								}
						
						}
						destroystars ();
				}
				// Achievement flags are reloaded each run, so achievements unlocked in earlier
				// runs are skipped.
				achvment1 = PlayerPrefs.GetInt ("achievement1achieved");
				achvment2 = PlayerPrefs.GetInt ("achievement2achieved");
				achvment3 = PlayerPrefs.GetInt ("achievement3achieved");
				achvment12 = PlayerPrefs.GetInt ("achievement12achieved");
				achvment13 = PlayerPrefs.GetInt ("achievement13achieved");
				achvment14 = PlayerPrefs.GetInt ("achievement14achieved");
				achvment15 = PlayerPrefs.GetInt ("achievement15achieved");
				achvment16 = PlayerPrefs.GetInt ("achievement16achieved");
				achvment17 = PlayerPrefs.GetInt ("achievement17achieved");
				achvment18 = PlayerPrefs.GetInt ("achievement18achieved");
				achvment19 = PlayerPrefs.GetInt ("achievement19achieved");
				achvment20 = PlayerPrefs.GetInt ("achievement20achieved");
				achvment21 = PlayerPrefs.GetInt ("achievement21achieved");
				achvment22 = PlayerPrefs.GetInt ("achievement22achieved");
				ui_slider_level.SetActive (false);
				gameStartStatus = true;
				ui_play.SetActive (false);
				// Collider preparation order matters. changeroadmass tags every box collider that
				// lacks one of its listed tags as "road". tagmovingobjs and changeinfallobject
				// then retag hazards as "deductscore". taglayer and taglayerroad set layers from
				// those tags. iskinematiconDeductscore freezes the hazards' rigidbodies last.
				// newlvlspawn repeats the same sequence.
				changeincollectpoints ();
				inlevelanimator ();
				changeroadmass ();
				tagmovingobjs ();
				changeinfallobject ();
				taglayer ();
				taglayerroad ();
				iskinematiconDeductscore ();
		
		}

		/// <summary>
		/// When the app resumes after loading has finished, an interrupted run or countdown opens
		/// the pause menu, unless the interruption was a plain ad from showingAdatEnd or the
		/// unpause countdown is already running. Outside a run, returning from the store page
		/// opened by showRatingDialog leaves for the map scene.
		/// </summary>
		void OnApplicationPause (bool pauseStatus)
		{
				isPaused = pauseStatus;
				if (!isPaused && LoadManager.LoadingCompleted) {
						Debug.Log ("Game Unpaused");
						//handling back transition status in game
						if ((carstart || showcountdownon) && !showingbooster && !onresultScreen) {
								Debug.Log ("Conditions are true");
								if (!comingfromAd) {
										Debug.Log ("Not coming from ad so Pause");
										if (!insideGetreadyUnpause) {
												handlePause ();
										}
								} else if (comingfromAd){
										comingfromAd = false;
										Debug.Log ("Coming from ad hence resuming");
										return;
								}	
						} else {
								Debug.Log ("Conditions are false");
								if (insideRatings) {
										hideRatingsonResult ();
										LoadManager.getInstance ().resetLoadingDirect ();
										Application.LoadLevel ("mapScene");
								}
						}
				} 

		}
		/// <summary>
		/// Shows the plain ad scheduled by checkNonBoosterAdReady if one is ready, setting
		/// comingfromAd so the resume does not pause, and restarts the non-booster count.
		/// showAdAtend is cleared either way, so an unavailable ad is not tried again on the next
		/// button.
		/// </summary>
		void showingAdatEnd ()
		{
				if (UnityAdsSetup.checkForAd (false)) {
						Debug.Log ("NON-BOOSTER AD is Available ");
						comingfromAd = true;
						UnityAdsSetup.displayAd (false);
						PlayerPrefs.SetInt ("NONBOOSTERADCOUNTERSTARTED", 0);
						PlayerPrefs.SetInt ("NONBOOSTERADCOUNTER", 0);
				} 
				showAdAtend = false;
		}

		/// <summary>
		/// Counts game starts after the player declined a booster. boosterno_btnclick starts the
		/// count at 0. The first start raises it to 1 and skips the offer. The second raises it to
		/// 2, equal to targetSessionforAdNotBooster, skips the offer again and schedules a plain ad
		/// for the next result button. With no count running, both flags clear and the booster
		/// logic decides.
		/// </summary>
		void checkNonBoosterAdReady ()
		{
				if (PlayerPrefs.GetInt ("NONBOOSTERADCOUNTERSTARTED") == 1) {
						PlayerPrefs.SetInt ("NONBOOSTERADCOUNTER", (PlayerPrefs.GetInt ("NONBOOSTERADCOUNTER") + 1));
						if (PlayerPrefs.GetInt ("NONBOOSTERADCOUNTER") == targetSessionforAdNotBooster) {
					
								checkNonBoosterAdBool = true;
								StopCountforBooster = false;
								showAdAtend = true;
						} else if (PlayerPrefs.GetInt ("NONBOOSTERADCOUNTER") < 3) {
								Debug.Log ("Game Should Resume but no booster ad should show");
								checkNonBoosterAdBool = false;
								StopCountforBooster = true;
						}
				} else {
						checkNonBoosterAdBool = false;
						StopCountforBooster = false;
				}
		}

		/// <summary>
		/// Only players past level 3 get offers. Tracing boostercount from 0: a start at 0 offers
		/// and stores 1, starts at 1 to 4 offer nothing and count up to 5, and a start at 5 offers
		/// and stores 0, so the following start offers again. The booster buttons also add 1 to the
		/// count.
		/// </summary>
		void checkboosterready ()
		{
				if (PlayerPrefs.GetInt ("maxlevelbyuser") > 3) {
						if (boostercount < 1) {
								boosterready = true;
								boostercount = boostercount + 1;
								PlayerPrefs.SetInt ("boostercount", boostercount);
						} else if (boostercount > 4) {
								boosterready = true;
								PlayerPrefs.SetInt ("boostercount", 0);
								boostercount = PlayerPrefs.GetInt ("boostercount");
						} else if (boostercount > 0) {
								boosterready = false;
								boostercount = boostercount + 1;
								PlayerPrefs.SetInt ("boostercount", boostercount);
						} else {
								boosterready = false;
								boostercount = boostercount + 1;
								PlayerPrefs.SetInt ("boostercount", boostercount);
						}
				
				}
		}


	

		/// <summary>
		/// gamePaused holds the car while the offer is up. A booster is offered only past level 3,
		/// when checkForAd(true) reports an ad and checkboosterready agrees. Every other case
		/// starts the countdown and the objective tweens directly.
		/// </summary>
		void boosteratstart ()
		{
				gamePaused = true;
				if (PlayerPrefs.GetInt ("maxlevelbyuser") > 3) {
						if (UnityAdsSetup.checkForAd (true)) {
								Debug.Log ("ad available");
								if (!boosterready) {
										Debug.Log ("ad available but booster not ready");
										StartCoroutine (getReady ());
										triggerStartTweens ();
								} else if (boosterready) {
										Debug.Log ("ad available booster ready");
										callBooster ();
										triggerStartBoosterTweens ();
								}
						} else {
								Debug.Log ("ad unavailable");
								StartCoroutine (getReady ());
								triggerStartTweens ();
						}
				} else if (PlayerPrefs.GetInt ("maxlevelbyuser") <= 3) {
						Debug.Log ("current level for booster" + PlayerPrefs.GetInt ("maxlevelbyuser"));
						StartCoroutine (getReady ());
						triggerStartTweens ();
				}
		}

		/// <summary>
		/// Same start as boosteratstart's no-booster branches. It is used when the non-booster ad
		/// count skips the offer.
		/// </summary>
		void gameStartingWithoutBooster ()
		{
				Debug.Log ("Starting game without boosters");
				StartCoroutine (getReady ());
				triggerStartTweens ();
		}

		/// <summary>
		/// Continues an endless run after the continue ad. Score and timer are kept. Health and
		/// stats are rebuilt from the tables, so booster bonuses from the start of the run no
		/// longer apply. The car is placed upright and still at spawnPos, 8 units before the newest
		/// segment, before a new countdown. The magnet table here gives cars 4 and 5 radii of 50
		/// and 100 instead of 35 and 40.
		/// </summary>
		void triggerGameResumeEndless ()
		{
				coinaddup = 0f;
				backkeyonresult = false;
				onresultScreen = false;
				carRotLeft = false;
				carRotRight = false;
				gameoverStatus = false;
				fallingCar = false;
				carrotanglez = 0f;
				gameStartStatus = true;
				gameoverStatusEndless = false;
				decreaseHealthval = new float[6] { 35.0f, 25.0f, 25.0f, 20.0f, 20.0f, 17.0f };
				coinmultiplier = new float[6] { 1f, 1.5f, 2f, 2.5f, 3f, 3.5f };
				coinMagnetRange = new float[6] { 5f, 10f, 25f, 30f, 50f, 100f };
				decreaseHealthvaloncar = decreaseHealthval [currentcar];
				coinMultiplieroncar = coinmultiplier [currentcar];
				coinMagnetRangeoncar = coinMagnetRange [currentcar];
				coinaddup = ((int)(100 * coinMultiplieroncar));
				hideResult ();
				playerCarObj.transform.localRotation = Quaternion.Euler (Vector3.zero);
				playerCarObj.transform.rotation = Quaternion.Euler (Vector3.zero);
				playerCarObj.GetComponent<Rigidbody>().velocity = Vector3.zero;
				playerCarObj.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
				playerCarObj.gameObject.SetActive (true);
				_sidespeed = 0;
				playerCarObj.GetComponent<playercarScript> ().reset ();
				carrotangle = 0f;
				playerCarObj.transform.position = spawnPos;
				touchStatus = false;
				sideStatus = 0;
				camPos = playerCarObj.transform.position;
				gameScore = gameScore;
				ui_Scoreendless.GetComponent<Text> ().text = gameScore.ToString ("F0");
				cur_health = max_health;
				setPlayerCarHealthBar ();
				resetCarhealth ();
				playerCarObj.transform.FindChild ("blackSmoke").gameObject.SetActive (false);
				if (QualitySettings.GetQualityLevel () == 0) {
						Camera.main.gameObject.GetComponent ("BloomOptimized").GetType ().GetProperty ("enabled").SetValue (Camera.main.gameObject.GetComponent ("BloomOptimized"), false, null);
						Camera.main.gameObject.GetComponent ("ColorCorrectionCurves").GetType ().GetProperty ("enabled").SetValue (Camera.main.gameObject.GetComponent ("ColorCorrectionCurves"), false, null);
				} else {
						Camera.main.gameObject.gameObject.GetComponent ("BloomOptimized").GetType ().GetProperty ("enabled").SetValue (Camera.main.gameObject.gameObject.GetComponent ("BloomOptimized"), true, null);
				}
				playerCarObj.transform.FindChild ("deductscoreparticle").gameObject.SetActive (false);
				playerCarObj.transform.FindChild ("stareffect").gameObject.SetActive (false);
				StartCoroutine (getReady ());
		}

		/// <summary>
		/// Progress is distance from the start divided by the start-to-finish distance, so 150 of
		/// 600 units shows "25%".
		/// </summary>
		void percentcalculate ()
		{
				carpos = Vector3.Distance (orig_carPos, playerCarObj.transform.position);
				targetpos = Vector3.Distance (orig_carPos, finishline.transform.localPosition);
				percentDist = (carpos / targetpos) * 100;
				dist = (int)percentDist;
				percenttext.text = dist.ToString () + "%";
		}

		/// <summary>
		/// Formats the endless timer without zero padding, so 65 s shows as "1:5".
		/// </summary>
		void timershow ()
		{
				if (!gameoverStatusEndless) {
						timer = timer + Time.deltaTime;
				}
				
				int minutes = Mathf.FloorToInt (timer / 60F);
				int seconds = Mathf.FloorToInt (timer - minutes * 60);
				string niceTime = string.Format ("{0:0}:{1:0}", minutes, seconds);
				percenttext.text = niceTime;
				timertextendless.text = niceTime;

		}
		/// <summary>
		/// Editor keyboard steering with A and D. Releasing one key while the other goes down in
		/// the same frame keeps steering toward the pressed key, because those checks run last.
		/// </summary>
		void onbuttons ()
		{
				//fixing keyboard issue
				if (Input.GetKeyDown (KeyCode.A)) {
						sideStatus = -1;
				}
				if (Input.GetKeyDown (KeyCode.D)) {
						sideStatus = 1;
				}
				if (Input.GetKeyUp (KeyCode.D)) {
						sideStatus = 0;
				}
				if (Input.GetKeyUp (KeyCode.A)) {
						sideStatus = 0;
				}
				if (Input.GetKeyUp (KeyCode.A) && Input.GetKeyDown (KeyCode.D)) {
						sideStatus = 1;
				}
				if (Input.GetKeyUp (KeyCode.D) && Input.GetKeyDown (KeyCode.A)) {
						sideStatus = -1;
				}
		}

		//destroying stars
		void destroystars ()
		{
				// Deactivates rather than destroys every object tagged "stars", so they stay out
				// of sight and out of collisions in endless mode.
				starsnotwanted = GameObject.FindGameObjectsWithTag ("stars");
				for (int i = 0; i < starsnotwanted.Length; i++) {
						starsnotwanted [i].gameObject.SetActive (false);
				}
		}

		/// <summary>
		/// Destroys the level objects gathered in triggerResult; objects spawned after that call
		/// are not in the array.
		/// </summary>
		void destroylevels ()
		{
				for (int i = 0; i < currentlevlsinendless.Length; i++) {
						Destroy (currentlevlsinendless [i]);
				}
		}

		/// <summary>
		/// Searches the scene again instead of using the array from triggerResult, so checkpoints
		/// spawned later are caught too.
		/// </summary>
		void destroycheckpoints ()
		{
				currentchkptsinendless = GameObject.FindGameObjectsWithTag ("checkpoints");
				for (int i = 0; i < currentchkptsinendless.Length; i++) {
						Destroy (currentchkptsinendless [i]);
				}
		}

		/// <summary>
		/// Hides the levels gathered in triggerResult without destroying them; showlevels turns the
		/// same objects back on.
		/// </summary>
		void hidelevels ()
		{
				for (int i = 0; i < currentlevlsinendless.Length; i++) {
						currentlevlsinendless [i].gameObject.SetActive (false);
				}
		}

		void showlevels ()
		{
				for (int i = 0; i < currentlevlsinendless.Length; i++) {
						currentlevlsinendless [i].gameObject.SetActive (true);
				}
		}
	
		/// <summary>
		/// Picks a segment number from the band the difficulty flags select; with none set, as
		/// before the first changeinlevelflow, it uses the easy band. Random.Range excludes its
		/// maximum, so the bands are 1–10, 11–40, 40–60, 60–80 and 80–100, and neighbouring bands
		/// share their edge numbers.
		/// </summary>
		int newlvlgen ()
		{
				if (veasylevelnow) {
						return veasylvlgen ();
				} else if (easylevelnow) {
						return easylvlgen ();
				} else if (vmedlevelnow) {
						return vmediumlvlgen ();
				} else if (medlevelnow) {
						return mediumlvlgen ();
				} else if (hardlevelnow) {
						return hardlvlgen ();
				}
				return easylvlgen ();
		}

		int veasylvlgen ()
		{
				//1 and 10
				int v = UnityEngine.Random.Range (1, 11);
				// A repeat of the last number retries from the easy band, not from this one.
				if (v != lastlvlno) {
						lastlvlno = v;
						return v;
				} else {
						return easylvlgen ();
				}
		}

		/// <summary>
		/// Retries itself until the number differs from lastlvlno; with 30 candidates, a repeat is
		/// rare.
		/// </summary>
		int easylvlgen ()
		{
				int v = UnityEngine.Random.Range (11, 41);
				if (v != lastlvlno) {
						lastlvlno = v;
						return v;
				} else {
						return easylvlgen ();
				}
		}

		int vmediumlvlgen ()
		{
				int v = UnityEngine.Random.Range (40, 61);
				if (v != lastlvlno) {
						lastlvlno = v;
						return v;
				} else {
						// A repeat here retries from the medium band.
						return mediumlvlgen ();
				}
		}

		int mediumlvlgen ()
		{
				int v = UnityEngine.Random.Range (60, 81);
				if (v != lastlvlno) {
						lastlvlno = v;
						return v;
				} else {
						return mediumlvlgen ();
				}
		}

		/// <summary>
		/// Like the other bands, this records the pick in lastlvlno so the next segment differs.
		/// </summary>
		int hardlvlgen ()
		{
				int v = UnityEngine.Random.Range (80, 101);
				if (v != lastlvlno) {
						lastlvlno = v;
						if (levelcounter >= 18) {
								levelcounter = 0;
						}
						return v;
				} else {
						return hardlvlgen ();
				}
		}

		/// <summary>
		/// Saves a new best when the score beats the stored one, pulsing the "high score" label
		/// once per scene. An equal or lower score hides the label. Both labels are then filled
		/// from the updated values.
		/// </summary>
		void checkScore ()
		{
				if (gameScore > bestScore) {
						result_highscore_text.gameObject.SetActive (true);
						if (!beepingObj) {
								UIEffects.beepElement (result_highscore_text.gameObject, .5f);
								beepingObj = true;
						}
						bestScore = (int)(gameScore);
						PlayerPrefs.SetInt ("bestScore", (int)gameScore);
				} else if (gameScore <= bestScore) {
						result_highscore_text.gameObject.SetActive (false);
						bestScore = bestScore;
						PlayerPrefs.SetInt ("bestScore", bestScore);
				}
				can_resultScoretextendless.text = "Your Score: " + gameScore.ToString ();
                can_resultBestScoretextendless.text = "Best Score: " + bestScore.ToString();

		}

	
		/// <summary>
		/// Tags as "road" every box collider that carries none of the listed role tags. Ramps that
		/// have a rigidbody get mass 1000 and continuous dynamic collision detection, which keeps
		/// the car from shoving them and reduces tunnelling at high speed.
		/// </summary>
		void changeroadmass ()
		{
				BoxCollider[] boxColliders = FindObjectsOfType<BoxCollider>();
				for (int i = 0; i < boxColliders.Length; i++) {
						if (!boxColliders [i].CompareTag ("deductscore") && !boxColliders [i].CompareTag ("boxdestroy") && !boxColliders [i].CompareTag ("stars") && !boxColliders [i].CompareTag ("playercar") && !boxColliders [i].CompareTag ("pieces") && !boxColliders [i].CompareTag ("ramp") && !boxColliders [i].CompareTag ("FinishLine")) {
								boxColliders [i].tag = "road";
						}
						if (boxColliders [i].CompareTag ("ramp") && boxColliders [i].GetComponent<Rigidbody> () != null) {
								boxColliders [i].GetComponent<Rigidbody> ().mass = 1000;
								boxColliders [i].GetComponent<Rigidbody> ().collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
						}
				}
		}
		/// <summary>
		/// Snaps long pieces, those with a local z scale above 50 and a local height between -518
		/// and -515, to exactly -517.8469. Hazards, collectables and stars are left alone.
		/// </summary>
		void changeroadpos ()
		{
				BoxCollider[] boxColliders = FindObjectsOfType<BoxCollider>();
				for (int i = 0; i < boxColliders.Length; i++) {
						if (!boxColliders [i].CompareTag ("deductscore") && !boxColliders [i].CompareTag ("boxdestroy") && !boxColliders [i].CompareTag ("stars")) {
								if (boxColliders [i].transform.localPosition.y <= -515) {
										if (boxColliders [i].transform.localPosition.y >= -518) {
												if (boxColliders [i].transform.localScale.z > 50) {
														boxColliders [i].transform.localPosition = new Vector3 (boxColliders [i].transform.localPosition.x, -517.8469f, boxColliders [i].transform.localPosition.z);
												}
										}
								}
						}
				}
		}

		/// <summary>
		/// Every box collider with a movingobject component becomes a hazard tagged "deductscore",
		/// except the one named "playarea 2 (4)", which is tagged as road.
		/// </summary>
		void tagmovingobjs ()
		{
				BoxCollider[] boxColliders = FindObjectsOfType<BoxCollider>();
				for (int i = 0; i < boxColliders.Length; i++) {
						if (boxColliders [i].GetComponent<movingobject> () != null) {
                               if (boxColliders[i].name != "playarea 2 (4)")
                               {
                                    boxColliders[i].tag = "deductscore";
                                }
                                else
                                {
                                    boxColliders[i].tag = "road";
                                }
						}
				}
		}

		/// <summary>
		/// Moves that named moving ground under the first object tagged "levels" and sets its local
		/// height to -517.8469, the same height changeroadpos uses.
		/// </summary>
		void changemovinggrdpos ()
		{
				BoxCollider[] boxColliders = FindObjectsOfType<BoxCollider>();
				for (int i = 0; i < boxColliders.Length; i++) {
						if (boxColliders [i].name == "playarea 2 (4)" && boxColliders [i].GetComponent<movingobject> () != null) {
								boxColliders [i].transform.SetParent (GameObject.FindGameObjectWithTag ("levels").transform);
								boxColliders [i].transform.localPosition = new Vector3 (boxColliders [i].transform.localPosition.x, -517.8469f, boxColliders [i].transform.localPosition.z);
						}
				}
		}
		
		//mobile controls
		public void onleftdown ()
		{
				// UI button handlers for touch steering: pointer-down on a side sets sideStatus,
				// and onup clears it.
				sideStatus = -1;
		}
		public void onrightdown ()
		{
				sideStatus = 1;
		}

		public void onup ()
		{
				sideStatus = 0;
		}
		/// <summary>
		/// Hit test in a 1.4-unit sphere around the car. The first "deductscore" collider found is
		/// passed to playercarScript.oncollision and the loop stops, so at most one hazard is
		/// reported per physics step.
		/// </summary>
		void checkrangesphereCollisiondetect ()
		{
				Collider[] hitColliders = Physics.OverlapSphere (playerCarObj.transform.position, 1.4f);
				for (int i = 0; i < hitColliders.Length; i++) {
						if (hitColliders [i].CompareTag ("deductscore")) {
								playerCarObj.GetComponent<playercarScript> ().oncollision (hitColliders [i].gameObject);
								break;
						}
				
				}


		}
		/// <summary>
		/// Makes the rigidbody of every hazard-tagged box collider kinematic, so physics no longer
		/// moves them. It must run after all the tagging helpers.
		/// </summary>
		void iskinematiconDeductscore ()
		{

				BoxCollider[] boxColliders = FindObjectsOfType<BoxCollider>();
				for (int i = 0; i < boxColliders.Length; i++) {
						if (boxColliders [i].tag == "deductscore" && boxColliders [i].attachedRigidbody != null) {
								boxColliders [i].attachedRigidbody.isKinematic = true;
						}
				}
		}

		/// <summary>
		/// Coin magnet: the first "boxdestroy" collider found inside the car's magnet radius is
		/// pulled toward the car. Inside FixedUpdate, Time.deltaTime equals the fixed step, so at
		/// 0.02 s it covers 0.02 × 10.15 ≈ 20% of the remaining distance per step. Only one
		/// collectable moves per step.
		/// </summary>
		void checkrangesphere ()
		{
				Collider[] hitColliders = Physics.OverlapSphere (playerCarObj.transform.position, coinMagnetRangeoncar);
				for (int i = 0; i < hitColliders.Length; i++) {
						if (hitColliders [i].CompareTag ("boxdestroy")) {
								hitColliders [i].transform.position = Vector3.Lerp (hitColliders [i].transform.position, playerCarObj.transform.position, Time.deltaTime * 10.15f);
								break;
						}


				}
		}



		/// <summary>
		/// Counts the prompt in "RATEUSHOWN", which checkRatings allows twice, and marks the rating
		/// canvas as open so Escape answers "no". Clearing backkeyonresult stops Escape from
		/// resetting the game. The canvas then fades in like the result canvas.
		/// </summary>
		void showRatings ()
		{
				PlayerPrefs.SetInt ("RATEUSHOWN", (PlayerPrefs.GetInt ("RATEUSHOWN") + 1));
				Debug.Log ("inside show ratings");
				insideRatingCanvas = true;
				//disabling back key fun
				backkeyonresult = false;
				can_rating.gameObject.SetActive (true);
				float newDelay = .1f;
				LeanTween.moveLocal (can_rating.gameObject, can_rating.transform.localPosition, 0f).setDelay (0f).setEase (LeanTweenType.easeOutQuad);
				foreach (Transform child in can_rating.gameObject.GetComponentsInChildren<Transform>()) {
						if (!child.CompareTag ("DontScale")) {
								UIEffects.scaleElement (child.gameObject, Vector3.zero, Vector3.one, 1f, newDelay);
								newDelay = newDelay + 0;
						}
				}
				newDelay = 0f;
				LeanTween.value (can_rating.gameObject, 0, 1, 0.5f).setEase (LeanTweenType.easeInOutQuad).setOnUpdate ((float newVal) => {
						can_rating.GetComponent <CanvasGroup> ().alpha = newVal;
				});


		}
		/// <summary>
		/// "No" clears winstreak, so three more wins are needed before the next prompt, then
		/// returns to the map.
		/// </summary>
		public void handlegameRatingno ()
		{
				PlayerPrefs.SetInt ("winstreak", 0);
				hideRatingsonResult ();
				LoadManager.getInstance ().resetLoadingDirect ();
				Application.LoadLevel ("mapScene");
		}
		/// <summary>
		/// "Never" sets neverrate, which checkRatings treats as a permanent opt-out.
		/// </summary>
		public void handlegameRatingNever ()
		{
				PlayerPrefs.SetInt ("neverrate", 1);
				hideRatingsonResult ();
				LoadManager.getInstance ().resetLoadingDirect ();
				Application.LoadLevel ("mapScene");
		}

		/// <summary>
		/// Decides after "Next" whether to prompt for a rating. It prompts only with no opt-out
		/// stored, on a level above 5, with a win streak of at least 3, when no recommendation was
		/// shown this session and fewer than two prompts have been shown. Every other case goes
		/// straight to the map scene.
		/// </summary>
		public void checkRatings ()
		{
				Debug.Log ("Inside ratings");
				//check for ratings here
				//check if never rate is not on
				if (PlayerPrefs.GetInt ("neverrate") == 1) {
						Debug.Log ("never rate is on");
						//no ratings
						LoadManager.getInstance ().resetLoadingDirect ();
						Application.LoadLevel ("mapScene");
				} else {
						if (PlayerPrefs.GetInt ("currlevel") > 5) {
								Debug.Log ("Inside level > 5");
								if (PlayerPrefs.GetInt ("winstreak") >= 3) {
										Debug.Log ("should show ratings");
										if (!showingreco) {
												if (PlayerPrefs.GetInt ("RATEUSHOWN") < 2) {
														Debug.Log ("showing ratings");
														showRatings ();
												} else {
														Debug.Log ("not showing rating because rate us shown twice ");
														LoadManager.getInstance ().resetLoadingDirect ();
														Application.LoadLevel ("mapScene");
												}

										} else {
												Debug.Log ("Didnt show rating because recco shown");
												LoadManager.getInstance ().resetLoadingDirect ();
												Application.LoadLevel ("mapScene");
										}
								} else {
										Debug.Log ("didnt show ratings winstreak is less");
										LoadManager.getInstance ().resetLoadingDirect ();
										Application.LoadLevel ("mapScene");
								}
						} else {
								Debug.Log ("currlevel is less than 5");
								LoadManager.getInstance ().resetLoadingDirect ();
								Application.LoadLevel ("mapScene");
				
						}
				}
		}

		/// <summary>
		/// Alternative magnet that sphere-casts with radius 5 in five directions ahead: straight,
		/// about 27 degrees to each side and 45 degrees to each side. The || chain stops at the
		/// first cast that hits, so hit describes that cast, and a collectable found there is
		/// pulled toward the car as in checkrangesphere.
		/// </summary>
		void checkRange ()
		{
				float sphereRadiusSize = 5.0f;
				float distanceInfront = 0.0f;

				RaycastHit hit;
				//check front
				Ray ray = new Ray (playerCarObj.transform.position, new Vector3 (0, 0, 1));
				Ray angledRayRight = new Ray (playerCarObj.transform.position, new Vector3 (0.5f, 0, 1));
				Ray angledRayLeft = new Ray (playerCarObj.transform.position, new Vector3 (-0.5f, 0, 1));
				Ray angledRayRight1 = new Ray (playerCarObj.transform.position, new Vector3 (1f, 0, 1));
				Ray angledRayLeft1 = new Ray (playerCarObj.transform.position, new Vector3 (-1f, 0, 1));
				
				if (Physics.SphereCast (ray, sphereRadiusSize, out hit, coinMagnetRangeoncar) || Physics.SphereCast (angledRayRight, sphereRadiusSize, out hit, coinMagnetRangeoncar) || Physics.SphereCast (angledRayLeft, sphereRadiusSize, out hit, coinMagnetRangeoncar) || Physics.SphereCast (angledRayRight1, sphereRadiusSize, out hit, coinMagnetRangeoncar) || Physics.SphereCast (angledRayLeft1, sphereRadiusSize, out hit, coinMagnetRangeoncar)) {
						if (hit.collider.tag == "boxdestroy")
								hit.collider.transform.position = Vector3.Lerp (hit.transform.position, playerCarObj.transform.position, Time.deltaTime * 10.15f);
				}
		}

		/// <summary>
		/// Opens the store page for this app's bundle identifier and sets neverrate so the prompt
		/// does not return. insideRatings lets OnApplicationPause send the player to the map scene
		/// when the app resumes.
		/// </summary>
		public void showRatingDialog ()
		{
				Debug.Log ("Inside rating dialog");
				insideRatings = true;
				Application.OpenURL ("http://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
				PlayerPrefs.SetInt ("neverrate", 1);
		}

		void updateAtStartCam ()
		{
		}
		
		/// <summary>
		/// Resume countdown that works while the game is frozen. handlePause sets the time scale to
		/// 0, which would stall WaitForSeconds, so each 0.5 s step waits in real time, and the time
		/// scale goes back to 1 only after "GO". insideGetreadyUnpause keeps Escape and
		/// OnApplicationPause from pausing again meanwhile.
		/// </summary>
		IEnumerator getReadyunpause ()
		{
				insideGetreadyUnpause = true;
				can_pause.gameObject.SetActive (false);

				showcountdownon = true;

				countdownstring = "3";
				countdowntext.text = countdownstring;
				yield return StartCoroutine (WaitForRealSeconds (0.5f));

				countdownstring = "2";
				countdowntext.text = countdownstring;
				yield return StartCoroutine (WaitForRealSeconds (0.5f));


				countdownstring = "1";
				countdowntext.text = countdownstring;

				yield return StartCoroutine (WaitForRealSeconds (0.5f));

				countdownstring = "GO";
				countdowntext.text = countdownstring;

				yield return StartCoroutine (WaitForRealSeconds (0.5f));

				countdownstring = string.Empty;
				countdowntext.text = countdownstring;
				showcountdownon = false;
				gamePaused = false;
				can_pause.transform.localPosition = can_pause.activePosition;
				Time.timeScale = 1;
				insideGetreadyUnpause = false;
		}

		/// <summary>
		/// Yields once per frame until the unscaled clock reaches the end time, so it keeps
		/// counting at time scale 0.
		/// </summary>
		IEnumerator WaitForRealSeconds (float waitTime)
		{
				float endTime = Time.realtimeSinceStartup + waitTime;
		
				while (Time.realtimeSinceStartup < endTime) {
						yield return null;
				}
		}
		/// <summary>
		/// Per-frame work: endless score achievements, input, back key, camera shake and aim.
		/// Driving physics lives in FixedUpdate.
		/// </summary>
		void Update ()
		{
                if (GameMode1)
				{

						// Endless score achievements unlock outright at 15000, 60000 and 150000
						// points. They are checked every frame but fire once each, because the
						// cached flags are set to 1.
						if (achvment17 == 0 && gameScore >= 15000) {
                        PlayerPrefs.SetInt("achievement17achieved", 1);
						                mainObj.GetComponent<mainScript> ().unlockAchievement (16);
						                mainObj.GetComponent<mainScript> ().canvas_achunlocked.transform.GetChild (0).gameObject.transform.GetChild(0).GetComponent<ingameAchunlockedScript> ().achUnlocked (16);
						                achvment17 = 1;
					                }
					                if (achvment18 == 0 && gameScore >= 60000) {
                        PlayerPrefs.SetInt("achievement18achieved", 1);
						                mainObj.GetComponent<mainScript> ().unlockAchievement (17);
						                mainObj.GetComponent<mainScript> ().canvas_achunlocked.transform.GetChild (0).gameObject.transform.GetChild(0).GetComponent<ingameAchunlockedScript> ().achUnlocked (17);
						                achvment18 = 1;
					                }
					                if (achvment19 == 0 && gameScore >= 150000) {
                        PlayerPrefs.SetInt("achievement19achieved", 1);
						                mainObj.GetComponent<mainScript> ().unlockAchievement (18);
						                mainObj.GetComponent<mainScript> ().canvas_achunlocked.transform.GetChild (0).gameObject.transform.GetChild(0).GetComponent<ingameAchunlockedScript> ().achUnlocked (18);
						                achvment19 = 1;
					                }
				}
				if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) {
						onbuttons ();
				}
				//input
				if (Input.GetKeyDown (KeyCode.P)) {
						// P saves a screenshot at four times the screen resolution, with a
						// persisted counter in its file name so earlier shots are not overwritten.
						screenshotcounter = PlayerPrefs.GetInt ("sscounter") + 1;
						Application.CaptureScreenshot ("ScreenshotDodgefall" + screenshotcounter + ".png", 4);
						PlayerPrefs.SetInt ("sscounter", screenshotcounter);
				}
				// Escape and Space act as the back key once loading has finished. Off the result
				// screen they, in order: decline an open booster offer, pause a running game,
				// resume from the pause menu or its first page, leave the second settings page, or
				// answer "no" to the rating or recommendation canvas. On the result screen they
				// return to the menu through resetGame.
				if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Space)) {
						if (LoadManager.LoadingCompleted) {
								if (!backkeyonresult) {
										//back key pressed while booster turned on
										if (showingbooster) {
												boosterno_btnclick ();
												return;

										}
										if (!insideRatingCanvas) {
												Debug.Log ("Not inside rate us canvas");
												if (!insideGetreadyUnpause && !inPauseMenu) {
														Debug.Log ("first condn");
														handlePause ();
														return;
												} else if (inPauseMenu && !inPauseMenusub2 || (inPauseMenu && inPauseMenusub1)) {
														Debug.Log ("second condn");
														handleResume ();
														return;
												} else if (inPauseMenusub2) {
														secondoptions ();
														return;
												}
										} else {
												if (!mainScript.showingRecco) {
														Debug.Log ("Inside rate us canvas");
														handlegameRatingno ();
														LoadManager.getInstance ().resetLoadingDirect ();
														Application.LoadLevel ("mapScene");
												} else {
														Debug.Log ("Inside recco canvas");
														mainObj.GetComponent<mainScript> ().handleReNoOK ();
														return;
												}
										}
								} else {
										Debug.Log ("not inside rating");
										resetGame ();
								}	
						}
				}

				//input
				if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) {
						//input
						if (Input.GetMouseButtonDown (0)) {
								// In the editor, holding the mouse on the right or left half of
								// the screen steers that way, and releasing it stops.
								touchStatus = true;
						}
						if (Input.GetMouseButtonUp (0)) {
								touchStatus = false;
								sideStatus = 0;
						}
						if (touchStatus) {
								if (Input.mousePosition.x > (Screen.width / 2)) {
										sideStatus = 1;
								}
						} 
						if (touchStatus) {
								if (Input.mousePosition.x < (Screen.width / 2)) {
										sideStatus = -1;
								}
						}
				}
				//input android multitouch
				for (int i = 0; i < Input.touchCount; i++) {
						// Each touch overwrites sideStatus, so with one finger on each side the
						// later touch in the list wins. A touch exactly on the centre line leaves
						// the previous value, and any touch ending clears steering.
						Touch touch = Input.GetTouch (i);
						if (touch.position.x > (Screen.width / 2)) {
								sideStatus = 1;
								if (touch.phase == TouchPhase.Stationary) {
										sideStatus = 1;
								}
						}
						if (touch.position.x < (Screen.width / 2)) {
								sideStatus = -1;
								if (touch.phase == TouchPhase.Stationary) {
										sideStatus = -1;
								}
						}
						if (touch.phase == TouchPhase.Ended) {
								touchStatus = false;
								sideStatus = 0;
						}
				}
//shake
				if (shake > 0) {
                    // Camera shake: while shake is above 0, the camera jumps to a random point
                    // within 0.3 units of camPos and shake falls by 4 per second, so a shake of 1
                    // lasts 0.25 s. The pause menu cancels it. Without shake, both cameras sit
                    // exactly at camPos, which FixedUpdate moves.
                    if (!inPauseMenu) {
                        Camera.main.transform.position = camPos + Random.insideUnitSphere * shakeAmount;
                        shake -= Time.deltaTime * decreaseFactor;
                    } else
                    {
                       shake = 0f;
                       Camera.main.transform.position = camPos;
                       playercam.transform.position = camPos;
				          }
		      	}else {
				      shake = 0f;
				      Camera.main.transform.position = camPos;
              playercam.transform.position = camPos;
			      }
				// FOV comes from shadowdrop. The camera aims 1 unit above and 3 units ahead of the
				// car, so more road shows in front of it.
				Camera.main.fieldOfView = fovchange;
				playercam.fieldOfView = fovchange;
				Camera.main.transform.LookAt (new Vector3 (playerCarObj.transform.position.x, playerCarObj.transform.position.y + 1, playerCarObj.transform.position.z + 3));

				// The main light's yaw follows the steering angle ten times over; carrotangle 15
				// gives 303 + 150 = 453 degrees.
				mainLight.transform.eulerAngles = new Vector3 (30, 303 + carrotangle * 10f, -3);

		}

		/// <summary>
		/// Returns camState, which is -1 until a retry sets it to 3.
		/// </summary>
		public int getCamState ()
		{
				return camState;
		}

		/// <summary>
		/// Casts a ray down and forward from the car with no length limit. jumpinair is true when
		/// the ray hits nothing.
		/// </summary>
		void checkbotcollider ()
		{
				Ray backRay = new Ray (playerCarObj.transform.position, new Vector3 (0, -1, 1));
				RaycastHit hit3;
				if (Physics.Raycast (backRay, out hit3)) {
						jumpinair = false;
				} else {
						jumpinair = true;
				}
		}

		/// <summary>
		/// Below height 5, or at 5 or above while playercarScript reports the car on a road, the
		/// shadow shows, FOV eases toward 40, the camera eases toward 4 units behind, and normal
		/// time resumes unless the game is paused. Airborne at 5 or above off the road, time slows
		/// to 0.7, FOV widens toward 80 and the camera closes in to the car's z.
		/// </summary>
		void shadowdrop ()
		{
				if (playerCarObj.transform.position.y < 5) {
						playerCarObj.transform.FindChild ("shadow").gameObject.SetActive (true);
						fovchange = Mathf.Lerp (fovchange, 40f, Time.deltaTime * 2f);
						camposztight = Mathf.Lerp (camposztight, 4f, Time.deltaTime * 2f);
						if (!gamePaused) {
								Time.timeScale = 1f;
						}	
				}
				if (playerCarObj.transform.position.y >= 5) {
						if (!playerCarObj.GetComponent<playercarScript> ().onRoad) {
								Time.timeScale = .7f;
								fovchange = Mathf.Lerp (fovchange, 80f, Time.deltaTime * 5f);
								camposztight = Mathf.Lerp (camposztight, 0f, Time.deltaTime * 10f);
								playerCarObj.transform.FindChild ("shadow").gameObject.SetActive (false);
						} else {
								playerCarObj.transform.FindChild ("shadow").gameObject.SetActive (true);
								fovchange = Mathf.Lerp (fovchange, 40f, Time.deltaTime * 2f);
								camposztight = Mathf.Lerp (camposztight, 4f, Time.deltaTime * 2f);
								if (!gamePaused) {
										Time.timeScale = 1f;
								}
						}
				}
		}


		/// <summary>
		/// Plays the steering sound.
		/// </summary>
		void playsound ()
		{
				audio_steer.Play ();
		}

		/// <summary>
		/// Called when the car sinks to carposy or lower. Rays of 50 units go down, forward,
		/// down-right-forward and left-forward; if any one hits, the car counts as still over
		/// ground. If none hits, the car is falling: the shadow hides and the car rolls toward the
		/// side it is on, right when x &gt; 0 and left otherwise, which FixedUpdate turns into a z
		/// rotation.
		/// </summary>
		void carrotindeath ()
		{
				RaycastHit hit2;
				float distBelow = 10f;
				float distFront = 1.5f;
				Ray leftRay = new Ray (playerCarObj.transform.position, new Vector3 (-1, -1, 1));
				Ray rightRay = new Ray (playerCarObj.transform.position, new Vector3 (1, -1, 1));
				
				
				if (Physics.Raycast (playerCarObj.transform.position, new Vector3 (0, -1, 0), out hit2, 50.0f) || 
				    Physics.Raycast (playerCarObj.transform.position, new Vector3 (0, 0, 1), out hit2, 50.0f) || 
				    Physics.Raycast (playerCarObj.transform.position, new Vector3 (0.5f, -1, 1), out hit2, 50.0f) || 
				    Physics.Raycast (playerCarObj.transform.position, new Vector3 (-0.5f, 0, 1), out hit2, 50.0f)) {
						playerCarObj.transform.FindChild ("shadow").gameObject.SetActive (true);
						fallingCar = false;
						carRotLeft = false;
						carRotRight = false;

				} else {
						playerCarObj.transform.FindChild ("shadow").gameObject.SetActive (false);
						fallingCar = true;
						if (playerCarObj.transform.position.x > 0) {
								carRotRight = true;
						}
						if (playerCarObj.transform.position.x <= 0) {
								carRotLeft = true;
						}
				}
		}

		/// <summary>
		/// Adds the next endless segment and its checkpoint after the current one, then prepares
		/// the scene. Net placement: x and y come from the prefab, and z is the old target's z plus
		/// the prefab's z minus 100. A prefab at the origin with targetSphere at z 1200 gives a
		/// segment at (0, 0, 1100), spawnPos (0, 1, 1092) and a checkpoint at (1, 1, 1148.1).
		/// </summary>
		void newlvlspawn ()
		{
				GameObject newlvlobj = (GameObject)Instantiate ((GameObject)Resources.Load ("levels/level" + newlvlgen () + "Obj", typeof(GameObject)));
				GameObject checkpointObj = (GameObject)Instantiate ((GameObject)Resources.Load ("gameObjects/checkpoint", typeof(GameObject)));

				addLeveltothelist (newlvlobj);
				newlvlpos = newlvlobj.transform.position;
				newlvlpos = oldlevelendpos + newlvlpos;
				//no rand for improved controls
				newlvlpos.z = newlvlpos.z - 100;

				newlvlpos.y = newlvlpos.y - oldlevelendpos.y;
				newlvlpos.x = newlvlpos.x - oldlevelendpos.x;
				newlvlobj.transform.position = newlvlpos;

				if (GameObject.Find ("targetSphere") != null) {
						GameObject.Find ("targetSphere").SetActive (false);					
				}
				if (GameObject.Find ("stopCube") != null) {
						GameObject.Find ("stopCube").SetActive (false);
				}

				//spawn position of the car shifted here
				spawnPos = newlvlpos;
				spawnPos.x = 0;
				spawnPos.y = 1;
				spawnPos.z = spawnPos.z - 8f;
				// From here the result screen may offer a continue. spawnPos is where
				// triggerGameResumeEndless puts the car.
				keepPlaying = true;
				checkpointPos = newlvlpos;
				checkpointPos.x = 1;
				checkpointPos.y = 1;
				checkpointPos.z = checkpointPos.z + 48.1f;
				checkpointObj.transform.position = checkpointPos;
				
				// The preparation helpers search the whole scene, so older segments are processed
				// again along with the new one. changeinlevelflow runs after newlvlgen, so the
				// advanced band applies to the following spawn.
				changeincollectpoints ();
				changeinlevelflow ();
				inlevelanimator ();
				changeroadmass ();
				tagmovingobjs ();
				changeinfallobject ();
				destroystars ();
				taglayer ();
				taglayerroad ();
				iskinematiconDeductscore ();
		}

		/// <summary>
		/// Slides the checkpoint banner to x 600 in 0.75 s. hideCheckpoint queues the slide to x
		/// -430 with a 1.5 s delay, so the banner rests for 0.75 s before leaving.
		/// </summary>
		void showCheckpoint ()
		{
				LeanTween.moveLocal (can_checkpoint.gameObject, new Vector3 (600f, 0, 0), 0.75f).setEase (LeanTweenType.easeInBounce);
				hideCheckpoint ();
		}

		/// <summary>
		/// Only the delay separates this slide-out from showCheckpoint's slide-in, since both are
		/// queued together.
		/// </summary>
		void hideCheckpoint ()
		{
				LeanTween.moveLocal (can_checkpoint.gameObject, new Vector3 (-430f, 0, 0), 0.75f).setEase (LeanTweenType.easeInBounce).setDelay (1.5f);
		}

		
		/// <summary>
		/// Advances the endless difficulty cycle of 17 steps, 0 to 16. Steps 0–4 set veasy, 5–7
		/// easy, 8–9 vmed, 10–14 med and 15–16 hard. Reaching 17 wraps to 0 before the band is
		/// chosen, so every value lands in exactly one band.
		/// </summary>
		void changeinlevelflow ()
		{
				levelcounter = levelcounter + 1;
				if (levelcounter >= 17) {
						levelcounter = 0;
				}
				if (levelcounter < 5) {
						veasylevelnow = true;
						easylevelnow = false;
						vmedlevelnow = false;
						medlevelnow = false;
						hardlevelnow = false;
				} else if (levelcounter >= 5 && levelcounter < 8) {
						veasylevelnow = false;
						easylevelnow = true;
						vmedlevelnow = false;
						medlevelnow = false;
						hardlevelnow = false;
				} else if (levelcounter >= 8 && levelcounter < 10) {
						veasylevelnow = false;
						easylevelnow = false;
						vmedlevelnow = true;
						medlevelnow = false;
						hardlevelnow = false;

				} else if (levelcounter >= 10 && levelcounter < 15) {
						veasylevelnow = false;
						easylevelnow = false;
						vmedlevelnow = false;
						medlevelnow = true;
						hardlevelnow = false;
				} else if (levelcounter >= 15 && levelcounter < 17) {
						veasylevelnow = false;
						easylevelnow = false;
						vmedlevelnow = false;
						medlevelnow = false;
						hardlevelnow = true;
				}
		}

		/// <summary>
		/// Gives every "boxdestroy" object the mesh of the "collectpointschng" prefab, and keeps
		/// the array for collectpteffect.
		/// </summary>
		void changeincollectpoints ()
		{
				collectpts = GameObject.FindGameObjectsWithTag ("boxdestroy");
				GameObject newobj = (GameObject)Resources.Load ("gameObjects/collectpointschng");
				for (int i = 0; i < collectpts.Length; i++) {
						collectpts [i].GetComponent<MeshFilter> ().sharedMesh = newobj.GetComponent<MeshFilter> ().sharedMesh;
				}

		}

		/// <summary>
		/// Empties the cached entries but keeps the array length. triggerResult calls it before the
		/// scene is cleared.
		/// </summary>
		void resetcollectpteffect ()
		{
				for (int i = 0; i < collectpts.Length; i++) {
						collectpts [i] = null;
				}

		}

		/// <summary>
		/// Activates collectables between the car and 300 units ahead of it, and grows them toward
		/// full size.
		/// </summary>
		void collectpteffect ()
		{
				for (int i = 0; i < collectpts.Length; i++) {
						if (collectpts [i].transform.position.z > playerCarObj.transform.position.z) {
								if (collectpts [i].transform.position.z < playerCarObj.transform.position.z + 300) {
										collectpts [i].gameObject.SetActive (true);
										collectpts [i].transform.localScale = Vector3.Lerp (collectpts [i].transform.localScale, Vector3.one, Time.deltaTime * 1.5f);
								}
						}


				}
		}

		/// <summary>
		/// Box colliders named "object" become hazards tagged "deductscore", so
		/// iskinematiconDeductscore and the hit test treat them like other hazards.
		/// </summary>
		void changeinfallobject ()
		{
				BoxCollider[] boxColliders = FindObjectsOfType<BoxCollider>();
				for (int i = 0; i < boxColliders.Length; i++) {
						if (boxColliders [i].gameObject.name == "object") {
								boxColliders [i].gameObject.tag = "deductscore";
						}
				}
		}

		void tagDeductscore ()
		{
				BoxCollider[] boxColliders = FindObjectsOfType<BoxCollider>();
				for (int i = 0; i < boxColliders.Length; i++) {
						if (!boxColliders [i].CompareTag ("donotscore") || !boxColliders [i].CompareTag ("road") || !boxColliders [i].CompareTag ("ramp") || !boxColliders [i].CompareTag ("playercar") || !boxColliders [i].CompareTag ("boxdestroy")) {
								boxColliders [i].gameObject.tag = "deductscore";
						}
				}
		}

		void updateScore ()
		{
				if (playerCarObj.GetComponent<Rigidbody>().velocity.magnitude <= 0) {
						return;
				}
				if (scoreTimer >= .1f) {
						scoreTimer = 0;
					
				} else {
						scoreTimer += Time.deltaTime;
				}
		}

		/// <summary>
		/// The end value passed to the tween is an assignment, so gameScore rises by 100 ×
		/// multiplier at once and the 0.2 s tween only animates the label from the old value;
		/// multiplier 1.5 adds 150. Objectives and saved scores see the new score immediately.
		/// </summary>
		public void addScore ()
		{
				//add animation
				LeanTween.value (result_totalscore.gameObject, gameScore, gameScore = gameScore + 100 * (coinMultiplieroncar), .2f).setOnUpdate ((float newVal) => {
						if (GameMode0) {
								ui_score.GetComponent<Text> ().text = ((int)newVal).ToString ();
								UIEffects.scaleElementUp (ui_score.gameObject, Vector3.one, 1.25f, 0.5f, 0f);
						} 
						if (GameMode1) {
								ui_Scoreendless.GetComponent<Text> ().text = ((int)newVal).ToString ();
								UIEffects.scaleElementUp (ui_Scoreendless.gameObject, Vector3.one, 1.25f, 0.5f, 0f);
						}

				});
		}

		/// <summary>
		/// After 0.6 s, intstarCollect rises by _val at once and the label pops. The label shows
		/// the final count on every update, not the tweened value.
		/// </summary>
		public void addStar (int _val)
		{
				LeanTween.delayedCall (.6f, () => {
						LeanTween.value (result_totalscore.gameObject, intstarCollect, intstarCollect = intstarCollect + _val, .2f).setOnUpdate ((float newVal) => {
								ui_star_text.GetComponent<Text> ().text = intstarCollect.ToString ();
								UIEffects.scaleElementUp (ui_star_text.gameObject, Vector3.one, 1.25f, 0.5f, 0f);
						});
				});

		}

		/// <summary>
		/// Same as addScore, with the amount supplied by the caller.
		/// </summary>
		public void addStarScore (float _val)
		{
				//add animation
				LeanTween.value (result_totalscore.gameObject, gameScore, gameScore = gameScore + _val, .2f).setOnUpdate ((float newVal) => {
						if (GameMode0) {
								ui_score.GetComponent<Text> ().text = ((int)newVal).ToString ();
								UIEffects.scaleElementUp (ui_score.gameObject, Vector3.one, 1.25f, 0.5f, 0f);
						} 
						if (GameMode1) {
								ui_Scoreendless.GetComponent<Text> ().text = ((int)newVal).ToString ();
								UIEffects.scaleElementUp (ui_Scoreendless.gameObject, Vector3.one, 1.25f, 0.5f, 0f);
						}
				});
		}

		/// <summary>
		/// Binds the normal health bar's segments. Counts per car are 3, 4, 4, 5, 5 and 6, matching
		/// the hits each car survives: car 0 loses 35 per hit, 100 → 65 → 30 → -5, so its third hit
		/// ends the run with the third segment emptied.
		/// </summary>
		public void setPlayerCarHealthBar ()
		{
				HealthBar.gameObject.SetActive (true);
				HealthBarBooster.gameObject.SetActive (false);
				if (currentcar == 0) {
						PlayerHealthGreenBar1 = HealthBar.gameObject.transform.FindChild ("green1").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar2 = HealthBar.gameObject.transform.FindChild ("green2").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar3 = HealthBar.gameObject.transform.FindChild ("green3").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar = new Image[3] { PlayerHealthGreenBar1, PlayerHealthGreenBar2, PlayerHealthGreenBar3 };
				}
				if (currentcar == 1) {

						PlayerHealthGreenBar1 = HealthBar.gameObject.transform.FindChild ("green1").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar2 = HealthBar.gameObject.transform.FindChild ("green2").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar3 = HealthBar.gameObject.transform.FindChild ("green3").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar4 = HealthBar.gameObject.transform.FindChild ("green4").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar = new Image[4] { PlayerHealthGreenBar1, PlayerHealthGreenBar2, PlayerHealthGreenBar3, PlayerHealthGreenBar4 };
				}
				if (currentcar == 2) {

						PlayerHealthGreenBar1 = HealthBar.gameObject.transform.FindChild ("green1").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar2 = HealthBar.gameObject.transform.FindChild ("green2").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar3 = HealthBar.gameObject.transform.FindChild ("green3").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar4 = HealthBar.gameObject.transform.FindChild ("green4").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar = new Image[4] { PlayerHealthGreenBar1, PlayerHealthGreenBar2, PlayerHealthGreenBar3, PlayerHealthGreenBar4 };
				}
				if (currentcar == 3) {

						PlayerHealthGreenBar1 = HealthBar.gameObject.transform.FindChild ("green1").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar2 = HealthBar.gameObject.transform.FindChild ("green2").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar3 = HealthBar.gameObject.transform.FindChild ("green3").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar4 = HealthBar.gameObject.transform.FindChild ("green4").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar5 = HealthBar.gameObject.transform.FindChild ("green5").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar = new Image[5] { PlayerHealthGreenBar1, PlayerHealthGreenBar2, PlayerHealthGreenBar3, PlayerHealthGreenBar4, PlayerHealthGreenBar5 };
				}
		
				if (currentcar == 4) {

						PlayerHealthGreenBar1 = HealthBar.gameObject.transform.FindChild ("green1").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar2 = HealthBar.gameObject.transform.FindChild ("green2").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar3 = HealthBar.gameObject.transform.FindChild ("green3").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar4 = HealthBar.gameObject.transform.FindChild ("green4").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar5 = HealthBar.gameObject.transform.FindChild ("green5").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar = new Image[5] { PlayerHealthGreenBar1, PlayerHealthGreenBar2, PlayerHealthGreenBar3, PlayerHealthGreenBar4, PlayerHealthGreenBar5 };
				}
				if (currentcar == 5) {

						PlayerHealthGreenBar1 = HealthBar.gameObject.transform.FindChild ("green1").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar2 = HealthBar.gameObject.transform.FindChild ("green2").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar3 = HealthBar.gameObject.transform.FindChild ("green3").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar4 = HealthBar.gameObject.transform.FindChild ("green4").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar5 = HealthBar.gameObject.transform.FindChild ("green5").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar6 = HealthBar.gameObject.transform.FindChild ("green6").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar = new Image[6] { PlayerHealthGreenBar1, PlayerHealthGreenBar2, PlayerHealthGreenBar3, PlayerHealthGreenBar4, PlayerHealthGreenBar5, PlayerHealthGreenBar6 };
				}
		}
		/// <summary>
		/// Booster bar segments per car are 4, 6, 6, 7, 7 and 8. With the health booster, car 0
		/// loses 26.25 per hit, 100 → 73.75 → 47.5 → 21.25 → -5, so four hits match four segments.
		/// </summary>
		public void setPlayerCarHealthBooster ()
		{
				HealthBar.gameObject.SetActive (false);
				HealthBarBooster.gameObject.SetActive (true);
				if (currentcar == 0) {
						PlayerHealthGreenBar1 = HealthBarBooster.gameObject.transform.FindChild ("green1").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar2 = HealthBarBooster.gameObject.transform.FindChild ("green2").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar3 = HealthBarBooster.gameObject.transform.FindChild ("green3").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar4 = HealthBarBooster.gameObject.transform.FindChild ("green4").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar = new Image[4] { PlayerHealthGreenBar1, PlayerHealthGreenBar2, PlayerHealthGreenBar3, PlayerHealthGreenBar4 };
				}
				if (currentcar == 1) {

						PlayerHealthGreenBar1 = HealthBarBooster.gameObject.transform.FindChild ("green1").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar2 = HealthBarBooster.gameObject.transform.FindChild ("green2").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar3 = HealthBarBooster.gameObject.transform.FindChild ("green3").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar4 = HealthBarBooster.gameObject.transform.FindChild ("green4").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar5 = HealthBarBooster.gameObject.transform.FindChild ("green5").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar6 = HealthBarBooster.gameObject.transform.FindChild ("green6").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar = new Image[6] { PlayerHealthGreenBar1, PlayerHealthGreenBar2, PlayerHealthGreenBar3, PlayerHealthGreenBar4, PlayerHealthGreenBar5, PlayerHealthGreenBar6 };
				}
				if (currentcar == 2) {

						PlayerHealthGreenBar1 = HealthBarBooster.gameObject.transform.FindChild ("green1").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar2 = HealthBarBooster.gameObject.transform.FindChild ("green2").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar3 = HealthBarBooster.gameObject.transform.FindChild ("green3").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar4 = HealthBarBooster.gameObject.transform.FindChild ("green4").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar5 = HealthBarBooster.gameObject.transform.FindChild ("green5").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar6 = HealthBarBooster.gameObject.transform.FindChild ("green6").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar = new Image[6] { PlayerHealthGreenBar1, PlayerHealthGreenBar2, PlayerHealthGreenBar3, PlayerHealthGreenBar4, PlayerHealthGreenBar5, PlayerHealthGreenBar6 };
				}
				if (currentcar == 3) {

						PlayerHealthGreenBar1 = HealthBarBooster.gameObject.transform.FindChild ("green1").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar2 = HealthBarBooster.gameObject.transform.FindChild ("green2").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar3 = HealthBarBooster.gameObject.transform.FindChild ("green3").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar4 = HealthBarBooster.gameObject.transform.FindChild ("green4").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar5 = HealthBarBooster.gameObject.transform.FindChild ("green5").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar6 = HealthBarBooster.gameObject.transform.FindChild ("green6").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar7 = HealthBarBooster.gameObject.transform.FindChild ("green7").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar = new Image[7] { PlayerHealthGreenBar1, PlayerHealthGreenBar2, PlayerHealthGreenBar3, PlayerHealthGreenBar4, PlayerHealthGreenBar5, PlayerHealthGreenBar6, PlayerHealthGreenBar7 };
				}
				if (currentcar == 4) {

						PlayerHealthGreenBar1 = HealthBarBooster.gameObject.transform.FindChild ("green1").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar2 = HealthBarBooster.gameObject.transform.FindChild ("green2").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar3 = HealthBarBooster.gameObject.transform.FindChild ("green3").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar4 = HealthBarBooster.gameObject.transform.FindChild ("green4").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar5 = HealthBarBooster.gameObject.transform.FindChild ("green5").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar6 = HealthBarBooster.gameObject.transform.FindChild ("green6").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar7 = HealthBarBooster.gameObject.transform.FindChild ("green7").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar = new Image[7] { PlayerHealthGreenBar1, PlayerHealthGreenBar2, PlayerHealthGreenBar3, PlayerHealthGreenBar4, PlayerHealthGreenBar5, PlayerHealthGreenBar6, PlayerHealthGreenBar7 };
				}
				if (currentcar == 5) {

						PlayerHealthGreenBar1 = HealthBarBooster.gameObject.transform.FindChild ("green1").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar2 = HealthBarBooster.gameObject.transform.FindChild ("green2").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar3 = HealthBarBooster.gameObject.transform.FindChild ("green3").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar4 = HealthBarBooster.gameObject.transform.FindChild ("green4").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar5 = HealthBarBooster.gameObject.transform.FindChild ("green5").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar6 = HealthBarBooster.gameObject.transform.FindChild ("green6").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar7 = HealthBarBooster.gameObject.transform.FindChild ("green7").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar8 = HealthBarBooster.gameObject.transform.FindChild ("green8").gameObject.GetComponent<Image> ();
						PlayerHealthGreenBar = new Image[8] { PlayerHealthGreenBar1, PlayerHealthGreenBar2, PlayerHealthGreenBar3, PlayerHealthGreenBar4, PlayerHealthGreenBar5, PlayerHealthGreenBar6, PlayerHealthGreenBar7, PlayerHealthGreenBar8 };
				}
		}

		/// <summary>
		/// Empties the segment decreaseHealthCount places from the end, the last one on the first
		/// hit and the one before it on the second, and subtracts the car's per-hit value. Black
		/// smoke starts once health is 50 or less.
		/// </summary>
		public void decrease_Health ()
		{

				PlayerHealthGreenBar [PlayerHealthGreenBar.Length - decreaseHealthCount].fillAmount = 0f;
				cur_health = cur_health - decreaseHealthvaloncar;
		
				decreaseHealthCount = decreaseHealthCount + 1;
				if (cur_health <= 50) {
						playerCarObj.transform.FindChild ("blackSmoke").gameObject.SetActive (true);
				}
		}

		/// <summary>
		/// Refills every segment of the current array, points the next hit back at the last segment
		/// and shows the normal bar.
		/// </summary>
		public void resetCarhealth ()
		{
				decreaseHealthCount = 1;
				HealthBar.gameObject.SetActive (true);
				HealthBarBooster.gameObject.SetActive (false);
				for (int i = 0; i < PlayerHealthGreenBar.Length; i++) {
						PlayerHealthGreenBar [i].fillAmount = 1f;
				}
		}


		/// <summary>
		/// Physics-rate driving, hazard checks, death checks, endless spawning and camera follow.
		/// The numbers below assume a 0.02 s fixed step.
		/// </summary>
		void FixedUpdate ()
		{
				// Clamping happens at the top of the step, so lockcam and carrotangle may sit
				// outside their ranges at the end of a step until the next one clamps them.
				lockcam = Mathf.Clamp (lockcam, .99f, 2.5f);
				limitrot = Time.fixedDeltaTime * (40);
				limitsidespeed = Time.fixedDeltaTime * (200f);
				_speed = Time.fixedDeltaTime * 2000f * 10 * 3f;
				_resumeSpeed = Time.fixedDeltaTime * 500f * 10 * 30f;
				_sidespeed = 0f;
				carrotangle = Mathf.Clamp (carrotangle, -15, 15);
				// The whole velocity is limited to maxspeed before any force is applied, so
				// forward force stops adding speed once the car reaches 153.
				playerCarObj.GetComponent<Rigidbody>().velocity = Vector3.ClampMagnitude(playerCarObj.GetComponent<Rigidbody>().velocity, maxspeed);
				if (!carAccelerated) {
						// Once z speed reaches 152, the car stops using force and has its z
						// velocity pinned to maxspeed. Code that resets a run must clear
						// carAccelerated, or the pin applies from the first frame.
						if (playerCarObj.GetComponent<Rigidbody>().velocity.z >= 152) {
								carAccelerated = true;
						}
				}
				// The magnet and hazard checks run whenever a run is live, even while gamePaused
				// is set, for example during the countdown.
				if (GameMode0 && gameStartStatus && !gameoverStatus) {
						checkrangesphere ();
						checkrangesphereCollisiondetect ();
				}
				if (GameMode1 && gameStartStatus && !gameoverStatusEndless) {
						checkrangesphere ();
                        checkrangesphereCollisiondetect();
				}
				// At the start the car is pushed by a forward force of 1200 each step. After
				// carAccelerated, the z velocity is pinned to maxspeed while x and y stay with
				// physics.
				if (GameMode0 && gameStartStatus && !gameoverStatus && !gamePaused && carstart) {
						//force is applied at the start not velocity
						if (!carAccelerated) {
								playerCarObj.GetComponent<Rigidbody>().AddForce (new Vector3 (0, 0, _speed));
						} else {
								playerCarObj.GetComponent<Rigidbody>().velocity = new Vector3 (playerCarObj.GetComponent<Rigidbody>().velocity.x, playerCarObj.GetComponent<Rigidbody>().velocity.y, maxspeed);
						}
				}


				if (GameMode1 && gameStartStatus && !gameoverStatusEndless && !gamePaused && carstart) {
						if (!carAccelerated) {
								playerCarObj.GetComponent<Rigidbody>().AddForce (new Vector3 (0, 0, _speed));
						} else {
								playerCarObj.GetComponent<Rigidbody>().velocity = new Vector3 (playerCarObj.GetComponent<Rigidbody>().velocity.x, playerCarObj.GetComponent<Rigidbody>().velocity.y, maxspeed);
						}
			
				}
				// Level mode: at or below carposy the ground check runs. Below -10, or at zero
				// health, the run is lost and triggerResult is called; it sets gameoverStatus, so
				// this fires once.
				if (GameMode0) {
						if (!gameoverStatus && !gameLostStatus) {
								if (playerCarObj.transform.position.y <= carposy) {
										carrotindeath ();
								}
						}
						if (!gameoverStatus && !gameLostStatus) {
								if (playerCarObj.transform.position.y <= -10 || cur_health <= 0) {
										gameLostStatus = true;
										triggerResult ();

								}
						}
						
				}

				//gameover conditions for endless
				if (GameMode1) {
						if (!gameoverStatusEndless) {
								if (playerCarObj.transform.position.y <= carposy) {
										carrotindeath ();
								}
						}
						if (!gameoverStatusEndless) {
								if (playerCarObj.transform.position.y <= -10 || cur_health <= 0) {
										deathPos = playerCarObj.transform.position;
										gameoverStatusEndless = true;
										triggerResult ();
								}
						}
				
						// The next segment spawns when the car is less than 650 units short of the
						// current targetSphere on z.
						if (!gameoverStatusEndless) {
								oldlevelendpos = GameObject.Find ("targetSphere").transform.position;
								if (oldlevelendpos.z - playerCarObj.transform.position.z <650) {
						
										newlvlspawn ();
										ambColorRef.GetComponent<colorchangebg> ().colorchange2 ();
								}
						}
				}

				// Yaw spin is zeroed on every unpaused step, so the car turns only through
				// carrotangle.
				if (!gamePaused) {
						playerCarObj.transform.GetComponent<Rigidbody>().angularVelocity = new Vector3 (playerCarObj.GetComponent<Rigidbody>().angularVelocity.x, 0, playerCarObj.GetComponent<Rigidbody>().angularVelocity.z);
						if (!fallingCar) {
								carrotanglez = 0f;
								// With no input, the car gets a counter-impulse of 4 against its
								// sideways motion, and its yaw moves 0.8 degrees back toward 0.
								if (sideStatus == 0) {
				
										_sidespeed = 0;
										if (playerCarObj.transform.GetComponent<Rigidbody>().velocity.x > 0) {
												_sidespeed = _sidespeed - (limitsidespeed);
										}
										if (playerCarObj.transform.GetComponent<Rigidbody>().velocity.x < 0) {
												_sidespeed = _sidespeed + (limitsidespeed);
										}
										if (carrotangle > 0) {
												carrotangle -= (limitrot);
										}
										if (carrotangle < 0) {
												carrotangle += (limitrot);
										}
				
								}
								// The steering impulse is 0.02 × 1500 = 30 per step above a z
								// speed of 100, and half that at or below it. Yaw changes by 0.7
								// degrees per step, up to ±15.
								if (sideStatus == 1) {
										if (playerCarObj.transform.GetComponent<Rigidbody>().velocity.z <= 100) {
												_sidespeed = _sidespeed + (Time.fixedDeltaTime * 1500f * .5f * 1f);
										} else {
												_sidespeed = _sidespeed + (Time.fixedDeltaTime * 1500f * 1f * 1f);
										} 
										carrotangle += Time.fixedDeltaTime * 35f;
								}
								if (sideStatus == -1) {
										if (playerCarObj.transform.GetComponent<Rigidbody>().velocity.z <= 100) {
												_sidespeed = _sidespeed - (Time.fixedDeltaTime * 1500f * .5f * 1f);
										} else {
												_sidespeed = _sidespeed - (Time.fixedDeltaTime * 1500f * 1f * 1f);
										} 
										carrotangle -= Time.fixedDeltaTime * 35f;
								}
								
						}
						// While falling, the roll continues from the current z angle by 0.5
						// degrees per step toward the side chosen in carrotindeath.
						if (fallingCar) {
								carrotanglez = playerCarObj.transform.rotation.eulerAngles.z;
								if (carRotLeft) {
										carrotanglez += Time.fixedDeltaTime * 25f;
								}
								if (carRotRight) {
										carrotanglez -= Time.fixedDeltaTime * 25f;
								}

						}

				}

				// _sidespeed was zeroed at the top of the step, so a paused step adds no sideways
				// impulse.
				playerCarObj.GetComponent<Rigidbody>().AddForce (new Vector3 (_sidespeed, 0, 0), ForceMode.Impulse);

				//carrot rotation				

				playerCarObj.transform.localRotation = Quaternion.Euler (0, carrotangle, carrotanglez);
				

				// lockcam falls by a third per second below a z speed of 20 and rises above it, so
				// the camera follows more tightly at speed.
				if (playerCarObj.GetComponent<Rigidbody>().velocity.z < 20) {
						lockcam -= Time.deltaTime / 3f;
				} 
				if (playerCarObj.GetComponent<Rigidbody>().velocity.z >= 20) {
						lockcam += Time.deltaTime / 3f;
				}

				//shadowdrops
				if (playerCarObj.gameObject.activeSelf) {
						shadowdrop ();
				}

				// Each step the camera closes a fraction of its gap to the target: x by 0.99 ×
				// 0.02 × 10 ≈ 20%, y toward 2 above the car by about 50%, and z toward
				// camposztight behind the car by lockcam × 0.3, between 30% and 75%. Update then
				// moves the cameras to camPos.
				camPos.x = camPos.x + (playerCarObj.transform.position.x - camPos.x) * .99f * Time.deltaTime * 10;
				camPos.y = camPos.y + (playerCarObj.transform.position.y + 2 - camPos.y) * .99f * Time.deltaTime * 25;
				camPos.z = camPos.z + (playerCarObj.transform.position.z - camposztight - camPos.z) * lockcam * Time.deltaTime * 15;
		}

		/// <summary>
		/// In level mode, triggerGameStart overwrites this value from "currlevel" at the next run
		/// start.
		/// </summary>
		public void setLevelNum (int _val)
		{
				currLevelNum = _val;
		}
		/// <summary>
		/// Replays the last recording; the result screen shows this button only when a recording
		/// was stopped there.
		/// </summary>
		public void watchrecording_btnclick(){
				Everyplay.PlayLastRecording();
		}

		/// <summary>
		/// Adds a pointer-down entry to the EventTrigger of allbtns[0] that runs btnscaleupAuto
		/// with the buttonEventData field.
		/// </summary>
		public void changeinbuttons ()
		{
				EventTrigger trigger = allbtns [0].GetComponent<EventTrigger> ();
				EventTrigger.Entry entry = new EventTrigger.Entry ();
				entry.eventID = EventTriggerType.PointerDown;
				entry.callback.AddListener ((eventData) => {
						btnscaleupAuto (buttonEventData);
				});
				trigger.triggers.Add (entry);
		}
		/// <summary>
		/// Scales the event's selected object from 1 to 1.2 over 0.15 s. The object is checked
		/// again on each update because it can be deselected or destroyed mid-tween.
		/// </summary>
		public void btnscaleupAuto (BaseEventData obj)
		{
				if (obj.selectedObject != null) {
						LeanTween.value (obj.selectedObject.gameObject, Vector3.one, new Vector3 (1.2f, 1.2f, 1.2f), 0.15f).setOnUpdate ((Vector3 newVal) => {
								if (obj.selectedObject != null) {
										obj.selectedObject.transform.localScale = newVal;
								}
						});
				}

		}

		/// <summary>
		/// Reverse of btnscaleupAuto, scaling from 1.2 back to 1 over 0.15 s.
		/// </summary>
		public void btnscaledownAuto (BaseEventData obj)
		{
				if (obj.selectedObject != null) {
						LeanTween.value (obj.selectedObject.gameObject, new Vector3 (1.2f, 1.2f, 1.2f), Vector3.one, 0.15f).setOnUpdate ((Vector3 newVal) => {
								if (obj.selectedObject != null) {
										obj.selectedObject.transform.localScale = newVal;
								}
						});
				}
				
		}

		/// <summary>
		/// Fades the main object's audio from 0.5 to 0.2 over 1.6 s. resetVol puts it back at 0.5
		/// at each run start.
		/// </summary>
		public void decreasemainsound ()
		{
				if (mainObj != null) {
						LeanTween.value (mainObj.gameObject, .5f, .2f, 1.6f).setOnUpdate ((float newVal) => {
								mainObj.GetComponent<AudioSource>().volume = newVal;
						});
				}
		}

		/// <summary>
		/// Restores the main volume, skipping the change when mainObj was not found.
		/// </summary>
		public void resetVol ()
		{
				if (mainObj != null) {
						mainObj.GetComponent<AudioSource>().volume = 0.5f;
				}
		}

		/// <summary>
		/// Restarts the same run. totalretries adds the retry count, which triggerGameStart sets back
		/// to 0, so each retry adds 1. The achievements then report the difference from what was
		/// last sent.
		/// </summary>
		public void normalRetry ()
		{
				// A plain ad scheduled by checkNonBoosterAdReady is shown before the run restarts.
				if (showAdAtend) {
						showingAdatEnd ();
				}
				resetCarhealth ();
				levelcounter = 0;
				backkeyonresult = false;
				Time.timeScale = 1f;
				carRotLeft = false;
				carRotRight = false;
				carrotanglez = 0f;
				ambColorRef.GetComponent<colorchangebg> ().colorchange2 ();
				threestarcollectedlevel = 0;
				playercarScript.crashedTimes = 0;
				retrytimes++;
				// The retry total persists across sessions and drives two incremental achievements
				// with thresholds of 25 and 50, each reporting its own difference.
				PlayerPrefs.SetInt ("totalretries", (PlayerPrefs.GetInt ("totalretries") + retrytimes));
				if (achvment21 == 0) {
						mainObj.GetComponent<mainScript> ().incrementAchievement (20, (PlayerPrefs.GetInt ("totalretries") - PlayerPrefs.GetInt ("lasttotalretries", 0)));
						PlayerPrefs.SetInt ("lasttotalretries", PlayerPrefs.GetInt ("totalretries"));
						if (PlayerPrefs.GetInt ("totalretries") >= 25) {
								PlayerPrefs.SetInt ("achievement21achieved", 1);
								mainObj.GetComponent<mainScript> ().canvas_achunlocked.transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<ingameAchunlockedScript> ().achUnlocked (20);
								achvment21 = 1;
						}
				}
				if (achvment22 == 0) {
						mainObj.GetComponent<mainScript> ().incrementAchievement (21, (PlayerPrefs.GetInt ("totalretries") - PlayerPrefs.GetInt ("lasttotalretries2", 0)));
						PlayerPrefs.SetInt ("lasttotalretries2", PlayerPrefs.GetInt ("totalretries"));
						if (PlayerPrefs.GetInt ("totalretries") >= 50) {
								PlayerPrefs.SetInt ("achievement22achieved", 1);
								mainObj.GetComponent<mainScript> ().canvas_achunlocked.transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<ingameAchunlockedScript> ().achUnlocked (21);
								achvment22 = 1;
						}
				}
				UIEffects.resetbeepElement (result_highscore_text.gameObject);
				// Level mode: clears result stars and flags, destroys the level so
				// triggerGameStart can build it again, and returns the car and camera to their
				// Start positions with zero velocity before calling triggerGameStart.
				if (GameMode0) {
						hideResult ();
						bounceup = true;
						objectivstar = 0;
						scorereqd = 0;
						groundObjs.gameObject.SetActive (true);
						_sidespeed = 0.0f;
						gameoverStatus = false;
						gameLostStatus = false;
						can_result_star1.gameObject.SetActive (false);
						can_result_star2.gameObject.SetActive (false);
						can_result_star3.gameObject.SetActive (false);
						prevcurrentlvlstars = 0;
						starCount = 0;
						PlayerPrefs.SetInt ("star1collect", 0);
						PlayerPrefs.SetInt ("star2collect", 0);
						PlayerPrefs.SetInt ("star3collect", 0);
						result_nextButtonObj.SetActive (false);
						result_retryButtonObj.SetActive (false);
						result_retryButtonObjlessthan2.SetActive (false);
						Destroy (levelObj);
						playerCarObj.GetComponent<playercarScript> ().reset ();
						carrotangle = 0f;
						camPos = orig_camPos;
						Camera.main.transform.position = camPos;
						playerCarObj.transform.position = orig_carPos;
						playerCarObj.transform.rotation = Quaternion.Euler (orig_carRot);
						touchStatus = false;
						sideStatus = 0;
						playerCarObj.GetComponent<Rigidbody>().velocity = Vector3.zero;
						playerCarObj.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
						gameScore = 0;
						intstarCollect = 0;
						ui_score.GetComponent<Text> ().text = "0";
						ui_Scoreendless.GetComponent<Text> ().text = "0";

						ui_score.GetComponent<Text> ().text = "0";
						ui_Scoreendless.GetComponent<Text> ().text = "0";
						// triggerGameStart sets gameStartStatus back to true. The values set after
						// the call override its defaults for this retry, such as
						// delayObjectiveTime 2.5 instead of 6.
						gameStartStatus = false;
						triggerGameStart ();
						camState = 3;
						startFillHealth = false;

						camstartTimer = 0f;
						camAtStartStatus = false;
						getreadyTime = 0.5f;
						delayObjectiveTime = 2.5f;
						intstarCollect = 0;
				}	
				// Endless mode: keepPlaying is cleared, so no continue is offered until a new
				// segment spawns. All segments, checkpoints and hidden stars are cleared before
				// triggerGameStart spawns a fresh first segment, and the timer restarts.
				if (GameMode1) {
						hideResult ();
						keepPlaying = false;
						destroystars ();
						destroylevelsthrulist ();
						destroycheckpoints ();
						_sidespeed = 0.0f;
						gameoverStatusEndless = false;	
						playerCarObj.GetComponent<playercarScript> ().reset ();
						carrotangle = 0f;
						camPos = orig_camPos;
						Camera.main.transform.position = camPos;
						playerCarObj.transform.position = orig_carPos;
						playerCarObj.transform.rotation = Quaternion.Euler (orig_carRot);
						touchStatus = false;
						sideStatus = 0;
						playerCarObj.GetComponent<Rigidbody>().velocity = Vector3.zero;
						playerCarObj.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
						gameScore = 0;
						intstarCollect = 0;
						ui_score.GetComponent<Text> ().text = "0";
						ui_Scoreendless.GetComponent<Text> ().text = "0";
						gameStartStatus = false;
						triggerGameStart ();
						timer = 0f;
						camState = 3;
						startFillHealth = false;
						camstartTimer = 0f;
						camAtStartStatus = false;
						getreadyTime = 0.5f;
						delayObjectiveTime = 2.5f;
				}
		}

		/// <summary>
		/// Clears the run state and the current level, then either runs checkRatings, which ends in
		/// the map scene or the rating prompt, or goes to the map scene directly when testratings
		/// is off.
		/// </summary>
		public void normalNext ()
		{
				if (showAdAtend) {
						showingAdatEnd ();
				}
				//back key status
				backkeyonresult = false; 
				//setting status back to default
				gameoverStatus = false;
				gameLostStatus = false;
				countdownstring = " ";
				countdowntext.text = countdownstring;

				intstarCollect = 0;
				threestarcollectedlevel = 0;
				playercarScript.crashedTimes = 0;
				decreaseHealthCount = 1;

				can_result_star1.gameObject.SetActive (false);
				can_result_star2.gameObject.SetActive (false);
				can_result_star3.gameObject.SetActive (false);
				starCount = 0;
				PlayerPrefs.SetInt ("star1collect", 0);
				PlayerPrefs.SetInt ("star2collect", 0);
				PlayerPrefs.SetInt ("star3collect", 0);
				result_nextButtonObj.SetActive (false);
				result_retryButtonObj.SetActive (false);
				// HUD star markers are moved back to their starting positions and hidden for the
				// next level.
				goldstarhud1.transform.position = new Vector3 (348f, 57, 0);
				goldstarhud2.transform.position = new Vector3 (348f, 57, 0);
				goldstarhud3.transform.position = new Vector3 (348f, 57, -2366.8f);
				goldstarhud1.gameObject.SetActive (false);
				goldstarhud2.gameObject.SetActive (false);
				goldstarhud3.gameObject.SetActive (false);
				Destroy (levelObj);
				hideResult ();
		
		
				playerCarObj.GetComponent<playercarScript> ().reset ();
				carrotangle = 0f;
				camPos = orig_camPos;
				Camera.main.transform.position = camPos;
				playerCarObj.transform.position = orig_carPos;
				playerCarObj.transform.rotation = Quaternion.Euler (orig_carRot);
				touchStatus = false;
				sideStatus = 0;
				playerCarObj.GetComponent<Rigidbody>().velocity = Vector3.zero;
				playerCarObj.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
				gameScore = 0;
				intstarCollect = 0;
				ui_score.GetComponent<Text> ().text = "0";
				ui_Scoreendless.GetComponent<Text> ().text = "0";
				gameStartStatus = false;
				//loading screen back here too
				if (testratings) {	
						checkRatings ();
				}else{
						LoadManager.getInstance ().resetLoadingDirect ();
						Application.LoadLevel ("mapScene");
				}
		}

		/// <summary>
		/// Button entry point for a retry; all the work is in normalRetry.
		/// </summary>
		public void retrylevel ()
		{
				normalRetry ();

		}

		/// <summary>
		/// Past level 3, a pending recommendation is shown first, and showingreco then suppresses
		/// the rating prompt in checkRatings.
		/// </summary>
		public void handleNext ()
		{
				//earlier condition > =4
				if (PlayerPrefs.GetInt ("maxlevelbyuser") > 3) {
						Debug.Log ("level greater than or equals four show checking reco");
						if (mainScript.checkForRecommendation ()) {
								Debug.Log ("handle next show reco");
								showingreco = true;
								mainObj.GetComponent<mainScript> ().showRecommendation ();
						}
				}
				normalNext ();
		}

		/// <summary>
		/// Runs after a booster ad. The offer panel leaves after 2 s, the "applied" banner pops in
		/// from 0.8 s and is scaled away from 5 s, and at 5 s the icon moves to its in-game parent
		/// and starts its loop. The countdown starts at once. The health booster cuts per-hit loss
		/// by 25% (car 0: 35 → 26.25) and swaps in the longer bar. The magnet booster raises the
		/// radius by 25% (car 2: 25 → 31.25). The multiplier booster raises the multiplier by 10%
		/// (car 1: 1.5 → 1.65).
		/// </summary>
		void boosterappliedSuccess ()
		{

				float newDelay = 2f;
				can_boosters.transform.localPosition = can_boosters.activePosition;
				LeanTween.moveLocal (can_boosters.gameObject, can_boosters.inActivePosition, 0.5f).setDelay (newDelay).setEase (LeanTweenType.easeOutBack);
				UIEffects.scaleElement (can_boosters.gameObject, can_boosters.activeScale, can_boosters.inActiveScale, .5f, 0);

				foreach (Transform child in can_boosters.gameObject.GetComponentsInChildren<Transform>()) {
						if (!child.CompareTag ("DontScale")) {
								UIEffects.scaleElement (child.gameObject, Vector3.zero, Vector3.zero, 1f, newDelay);
								newDelay = newDelay + .05f;
						}
				}
				newDelay = 0;

				newDelay = 0.8f;
				can_boostersapplied.transform.localPosition = can_boostersapplied.inActivePosition;
				LeanTween.moveLocal (can_boostersapplied.gameObject, can_boostersapplied.activePosition, 0.1f).setEase (LeanTweenType.easeInQuad);
				UIEffects.scaleElement (can_boostersapplied.gameObject, can_boostersapplied.inActiveScale, can_boostersapplied.activeScale, .5f, 0);
        
				foreach (Transform child in can_boostersapplied.gameObject.GetComponentsInChildren<Transform>()) {
						if (!child.CompareTag ("DontScale")) {
								UIEffects.scaleElement (child.gameObject, Vector3.zero, Vector3.one, 1f, newDelay);
								newDelay = newDelay + .05f;
						}
				}
				newDelay = 0;

				LeanTween.delayedCall (5, () => {
						if (boosteradSuccess) {
								BoosterInGame.transform.SetParent (GameObject.Find ("can_boosterappliedAnimParent").transform, false);
								BoosterInGame.GetComponent<Animator> ().Play ("BoosterAnim2");
						}

				});
				newDelay = 5f;
				can_boostersapplied.transform.localPosition = can_boostersapplied.activePosition;
				LeanTween.moveLocal (can_boostersapplied.gameObject, can_boostersapplied.activePosition, 0.5f).setEase (LeanTweenType.easeOutBack);
				UIEffects.scaleElement (can_boostersapplied.gameObject, can_boostersapplied.activeScale, can_boostersapplied.inActiveScale, .5f, 0);
        
				foreach (Transform child in can_boostersapplied.gameObject.GetComponentsInChildren<Transform>()) {
						if (!child.CompareTag ("DontScale")) {
								UIEffects.scaleElement (child.gameObject, Vector3.one, Vector3.zero, 1f, newDelay);
								newDelay = newDelay + .05f;
						}
				}
				newDelay = 0;

				triggerStartTweens ();
				StartCoroutine (getReady ());
				if (usinghealthbooster) {
						setPlayerCarHealthBooster ();
						decreaseHealthvaloncar = decreaseHealthvaloncar - (decreaseHealthvaloncar * .25f);
				}
				if (usingmagnetbooster) {
						coinMagnetRangeoncar = coinMagnetRangeoncar + (coinMagnetRangeoncar * .25f);
				}
				if (usingmultiplierbooster) {
						coinMultiplieroncar = coinMultiplieroncar + (coinMultiplieroncar * .1f);
						coinaddup = (int)(100 * coinMultiplieroncar);
				}
		}


		/// <summary>
		/// Handles a completed ad. Level mode always treats it as a booster purchase. Endless mode
		/// applies the booster or resumes the run, depending on which button started the ad.
		/// </summary>
		void adSuccess ()
		{
				comingfromBoosterAd = true;
				boosteradSuccess = true;
				showingbooster = false;
				if (GameMode1) {
						if (watchadboosterendless) {
								boosterappliedSuccess ();
						}
						if (watchadendless) { 
								triggerGameResumeEndless ();
								triggerStartTweens ();
								timer = timer;
						}

				}
				if (GameMode0) {
						boosterappliedSuccess ();
				}
		}

		void changemovingobject ()
		{
				BoxCollider[] boxColliders = FindObjectsOfType<BoxCollider>();
				for (int i = 0; i < boxColliders.Length; i++) {
						if (boxColliders [i].gameObject.name == "movingobject (" + i + ")") {
								Debug.Log ("Done" + i);
								boxColliders [i].gameObject.tag = "deductscore";
						}
				}
		}

		/// <summary>
		/// Destroys every object tagged "pieces".
		/// </summary>
		void destroypieces ()
		{
				GameObject[] pieces = GameObject.FindGameObjectsWithTag ("pieces");
				for (int i = 0; i < pieces.Length; i++) {
						Destroy (pieces [i]);
				}
		}

		/// <summary>
		/// Mirrors boosterappliedSuccess with the "unapplied" banner, then starts the countdown
		/// with all three booster flags cleared, whichever booster was chosen, so no bonus applies.
		/// </summary>
		void failedToapplyBooster ()
		{
				float newDelay = 2f;
				can_boosters.transform.localPosition = can_boosters.activePosition;
				LeanTween.moveLocal (can_boosters.gameObject, can_boosters.inActivePosition, 0.5f).setDelay (newDelay).setEase (LeanTweenType.easeOutBack);
				UIEffects.scaleElement (can_boosters.gameObject, can_boosters.activeScale, can_boosters.inActiveScale, .5f, 0);

				foreach (Transform child in can_boosters.gameObject.GetComponentsInChildren<Transform>()) {
						if (!child.CompareTag ("DontScale")) {
								UIEffects.scaleElement (child.gameObject, Vector3.zero, Vector3.zero, 1f, newDelay);
								newDelay = newDelay + .05f;
						}
				}
				newDelay = 0;

				newDelay = 0.8f;
				can_boostersunapplied.transform.localPosition = can_boostersunapplied.inActivePosition;
				LeanTween.moveLocal (can_boostersunapplied.gameObject, can_boostersunapplied.activePosition, 0.1f).setEase (LeanTweenType.easeInQuad);
				UIEffects.scaleElement (can_boostersunapplied.gameObject, can_boostersunapplied.inActiveScale, can_boostersunapplied.activeScale, .5f, 0);
        
				foreach (Transform child in can_boostersunapplied.gameObject.GetComponentsInChildren<Transform>()) {
						if (!child.CompareTag ("DontScale")) {
								UIEffects.scaleElement (child.gameObject, Vector3.zero, Vector3.one, 1f, newDelay);
								newDelay = newDelay + .05f;
						}
				}
				newDelay = 0;
				newDelay = 5f;
				can_boostersunapplied.transform.localPosition = can_boostersunapplied.activePosition;
				LeanTween.moveLocal (can_boostersunapplied.gameObject, can_boostersunapplied.activePosition, 0.5f).setEase (LeanTweenType.easeOutBack);
				UIEffects.scaleElement (can_boostersunapplied.gameObject, can_boostersunapplied.activeScale, can_boostersunapplied.inActiveScale, .5f, 0);
        
				foreach (Transform child in can_boostersunapplied.gameObject.GetComponentsInChildren<Transform>()) {
						if (!child.CompareTag ("DontScale")) {
								UIEffects.scaleElement (child.gameObject, Vector3.one, Vector3.zero, 1f, newDelay);
								newDelay = newDelay + .05f;
						}
				}
				newDelay = 0;

				triggerStartTweens ();
				StartCoroutine (getReady ());
				if (usinghealthbooster) {
						
						usinghealthbooster = false;
						usingmagnetbooster = false;
						usingmultiplierbooster = false;

				}
				if (usingmagnetbooster) {
						usinghealthbooster = false;
						usingmagnetbooster = false;
						usingmultiplierbooster = false;
				}
				if (usingmultiplierbooster) {
						usinghealthbooster = false;
						usingmagnetbooster = false;
						usingmultiplierbooster = false;
				}
		}
    

		/// <summary>
		/// In endless mode, a failed continue ad only hides the continue button, and a failed
		/// booster ad goes through failedToapplyBooster, as any failed ad does in level mode.
		/// </summary>
		void adFailure ()
		{
				showingbooster = false;
				if (GameMode1) {
						if (watchadendless) {
								result_watchAdButtonObj.gameObject.SetActive (false);
						}
						if (watchadboosterendless) {
								failedToapplyBooster ();
						}

				}
				if (GameMode0) {
						failedToapplyBooster ();
				}
		}

		/// <summary>
		/// Requests the continue ad. carAccelerated is cleared here, and getReady then gives the
		/// car a z speed of 145 because keepPlaying is set.
		/// </summary>
		public void watchAdendlessclick ()
		{
				watchadendless = true;
				carAccelerated = false;
				watchadboosterendless = false;
				gamePaused = true;
				UnityAdsSetup.displayAd (true);
		}

		/// <summary>
		/// Booster purchase buttons. Each records which booster was chosen, holds the car, advances
		/// both persisted booster counters so the offer rotates, and requests the ad whose result
		/// arrives in adSuccess or adFailure.
		/// </summary>
		public void watchAdmagnet_btnclick ()
		{
				watchadboosterendless = true;
				watchadendless = false;
				usingmagnetbooster = true;
				usinghealthbooster = false;
				usingmultiplierbooster = false;
				gamePaused = true;
				boostercount = boostercount + 1;
				PlayerPrefs.SetInt ("boostercount", boostercount);
				boostertouse = boostertouse + 1;
				PlayerPrefs.SetInt ("boostertouse", boostertouse);
				UnityAdsSetup.displayAd (true);
		}

		/// <summary>
		/// Health variant of the purchase handler above.
		/// </summary>
		public void watchAdhealth_btnclick ()
		{
				watchadendless = false;
				watchadboosterendless = true;
				usinghealthbooster = true;
				usingmagnetbooster = false;
				usingmultiplierbooster = false;
				gamePaused = true;
				boostercount = boostercount + 1;
				PlayerPrefs.SetInt ("boostercount", boostercount);
				boostertouse = boostertouse + 1;
				PlayerPrefs.SetInt ("boostertouse", boostertouse);
				UnityAdsSetup.displayAd (true);
		}

		/// <summary>
		/// Multiplier variant of the purchase handler above.
		/// </summary>
		public void watchAdmultiplier_btnclick ()
		{
				watchadendless = false;
				watchadboosterendless = true;
				usingmultiplierbooster = true;
				usinghealthbooster = false;
				usingmagnetbooster = false;
				gamePaused = true;
				boostercount = boostercount + 1;
				PlayerPrefs.SetInt ("boostercount", boostercount);
				boostertouse = boostertouse + 1;
				PlayerPrefs.SetInt ("boostertouse", boostertouse);
				UnityAdsSetup.displayAd (true);
		}

		/// <summary>
		/// Leaves the run for the menu scene after any scheduled plain ad. Past level 3,
		/// boostertouse advances so the next offer rotates. Score, star count and health position
		/// are static, so they are cleared before the scene changes.
		/// </summary>
		public void normalReset ()
		{
				starCount = 0;
				if (showAdAtend) {
						showingAdatEnd ();
				}
				decreaseHealthCount = 1;
				Time.timeScale = 1f;
				if (PlayerPrefs.GetInt ("maxlevelbyuser") > 3) {
						boostertouse = boostertouse + 1;
						PlayerPrefs.SetInt ("boostertouse", boostertouse);
				}
				if (LoadManager.getInstance () != null) {
						LoadManager.getInstance ().resetLoadingDirect ();
				}	
				gameScore = 0;
				intstarCollect = 0;
				ui_score.GetComponent<Text> ().text = "0";
				ui_Scoreendless.GetComponent<Text> ().text = "0";
				Application.LoadLevel ("menuScene");
				Debug.Log ("in resetgame");
		}

		/// <summary>
		/// Same recommendation check as handleNext, then normalReset.
		/// </summary>
		public void resetGame ()
		{
				//earlier condition > =4
				if (PlayerPrefs.GetInt ("maxlevelbyuser") > 3) {
						Debug.Log ("level greater than or equals four show checking reco");
						if (mainScript.checkForRecommendation ()) {
							Debug.Log ("reset game show recco");
								showingreco = true;
								mainObj.GetComponent<mainScript> ().showRecommendation ();
						}
				}
				normalReset ();
		}

		/// <summary>
		/// Loads the map scene directly; unlike the other exits, it does not call LoadManager
		/// first.
		/// </summary>
		public void handlePlay ()
		{
				Application.LoadLevel("mapScene");
		}
		/// <summary>
		/// Restores the HUD panels and hides the pause menu. A pause during the start countdown
		/// resumes by restoring normal time, because getReady is still waiting in scaled time.
		/// Otherwise getReadyunpause runs a real-time countdown before time resumes.
		/// </summary>
		public void handleResume ()
		{
				//resume game

				inPauseMenu = false;
				can_objective.gameObject.SetActive (true);
				can_boosters.gameObject.SetActive (true);	
				can_boostersapplied.gameObject.SetActive (true);
				can_boostersunapplied.gameObject.SetActive (true);	
				countdowntext.gameObject.SetActive (true);
				if (!gamestartGetReady) {
						StartCoroutine (getReadyunpause ());
				} else {
						Time.timeScale = 1f;
				}
				playerCarObj.GetComponent<playercarScript> ().PanelRed.gameObject.SetActive (true);
				gamePaused = false;
				can_pause.transform.localPosition = can_pause.activePosition;
				can_pause.gameObject.SetActive (false);
		}

		/// <summary>
		/// Hides the HUD panels and freezes the game by setting the time scale to 0. FixedUpdate
		/// stops running at a scale of 0, while Update keeps reading the back key.
		/// </summary>
		public void handlePause ()
		{
				//pausegame

				can_objective.gameObject.SetActive (false);
				can_boosters.gameObject.SetActive (false);	
				can_boostersapplied.gameObject.SetActive (false);
				can_boostersunapplied.gameObject.SetActive (false);	
				countdowntext.gameObject.SetActive (false);
				inPauseMenu = true;
				playerCarObj.GetComponent<playercarScript> ().PanelRed.gameObject.SetActive (false);
				gamePaused = true;
				can_pause.gameObject.SetActive (true);
				Time.timeScale = 0f;
		
				Debug.Log ("in pause still");
		}

		/// <summary>
		/// Switches to the second pause-menu page. The page flags tell Update's back key whether to
		/// resume or to return to the first page.
		/// </summary>
		public void options ()
		{
				mainsettings.gameObject.SetActive (false);
				secondsettings.gameObject.SetActive (true);
				inPauseMenusub2 = true;
				inPauseMenusub1 = false;
		}

		/// <summary>
		/// Returns to the first pause-menu page; from here the back key resumes the game.
		/// </summary>
		public void secondoptions ()
		{
				mainsettings.gameObject.SetActive (true);
				secondsettings.gameObject.SetActive (false);
				inPauseMenusub1 = true;
				inPauseMenusub2 = false;
		}

		
		/// <summary>
		/// Toggles "MUSIC" between 0 and 1, updates the button label and passes the new state to
		/// mainScript.
		/// </summary>
		public void handleSoundoptions ()
		{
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

		/// <summary>
		/// Cycles quality 0 → 2 → 4 → 0; any other level goes to 0, so 3 becomes 0. It marks the
		/// choice as the player's, so checkbuttons stops applying device presets. Bloom and colour
		/// correction are on at 2 and 4 and off at 0.
		/// </summary>
		public void handleQuality ()
		{
				PlayerPrefs.SetInt ("USERCHANGEDQUALITYSETTINGS", 1);
				if (QualitySettings.GetQualityLevel () == 0) {
						QualitySettings.SetQualityLevel (2, false);
						Camera.main.gameObject.GetComponent ("BloomOptimized").GetType ().GetProperty ("enabled").SetValue (Camera.main.gameObject.GetComponent ("BloomOptimized"), true, null);
						Camera.main.gameObject.GetComponent ("ColorCorrectionCurves").GetType ().GetProperty ("enabled").SetValue (Camera.main.gameObject.GetComponent ("ColorCorrectionCurves"), true, null);
						quality_btn.gameObject.GetComponentInChildren<Text> ().text = "Quality:Medium";
				} else if (QualitySettings.GetQualityLevel () == 2) {
						QualitySettings.SetQualityLevel (4, false);
						Camera.main.gameObject.GetComponent ("BloomOptimized").GetType ().GetProperty ("enabled").SetValue (Camera.main.gameObject.GetComponent ("BloomOptimized"), true, null);
						Camera.main.gameObject.GetComponent ("ColorCorrectionCurves").GetType ().GetProperty ("enabled").SetValue (Camera.main.gameObject.GetComponent ("ColorCorrectionCurves"), true, null);
						quality_btn.gameObject.GetComponentInChildren<Text> ().text = "Quality:High";
				} else {				
						QualitySettings.SetQualityLevel (0, false);
						Camera.main.gameObject.GetComponent ("BloomOptimized").GetType ().GetProperty ("enabled").SetValue (Camera.main.gameObject.GetComponent ("BloomOptimized"), false, null);
						Camera.main.gameObject.GetComponent ("ColorCorrectionCurves").GetType ().GetProperty ("enabled").SetValue (Camera.main.gameObject.GetComponent ("ColorCorrectionCurves"), false, null);
						quality_btn.gameObject.GetComponentInChildren<Text> ().text = "Quality:Low";
				}
		}

		/// <summary>
		/// Until the player picks a quality, the stored device presets apply; if several are set,
		/// the later check wins, so high beats medium and medium beats low. Labels and post-effects
		/// are then matched to the actual quality level, and recording is forced off where it is
		/// reported unsupported. The second settings page starts hidden.
		/// </summary>
		public void checkbuttons ()
		{
				if (PlayerPrefs.GetInt ("USERCHANGEDQUALITYSETTINGS") == 0) {
						if (PlayerPrefs.GetInt ("SETTINGLOWEND") == 1) {
								Camera.main.gameObject.GetComponent ("BloomOptimized").GetType ().GetProperty ("enabled").SetValue (Camera.main.gameObject.GetComponent ("BloomOptimized"), false, null);
								Camera.main.gameObject.GetComponent ("ColorCorrectionCurves").GetType ().GetProperty ("enabled").SetValue (Camera.main.gameObject.GetComponent ("ColorCorrectionCurves"), false, null);
								quality_btn.gameObject.GetComponentInChildren<Text> ().text = "Quality:Low";
								QualitySettings.SetQualityLevel (0, false);
						}
						if (PlayerPrefs.GetInt ("SETTINGMEDEND") == 1) {
								Camera.main.gameObject.GetComponent ("BloomOptimized").GetType ().GetProperty ("enabled").SetValue (Camera.main.gameObject.GetComponent ("BloomOptimized"), true, null);
								Camera.main.gameObject.GetComponent ("ColorCorrectionCurves").GetType ().GetProperty ("enabled").SetValue (Camera.main.gameObject.GetComponent ("ColorCorrectionCurves"), true, null);
								quality_btn.gameObject.GetComponentInChildren<Text> ().text = "Quality:Medium";
								QualitySettings.SetQualityLevel (2, false);
						}
						if (PlayerPrefs.GetInt ("SETTINGHIGHEND") == 1) {
								Camera.main.gameObject.GetComponent ("BloomOptimized").GetType ().GetProperty ("enabled").SetValue (Camera.main.gameObject.GetComponent ("BloomOptimized"), true, null);
								Camera.main.gameObject.GetComponent ("ColorCorrectionCurves").GetType ().GetProperty ("enabled").SetValue (Camera.main.gameObject.GetComponent ("ColorCorrectionCurves"), true, null);
								quality_btn.gameObject.GetComponentInChildren<Text> ().text = "Quality:High";
								QualitySettings.SetQualityLevel (4, false);
						}
				}
				if (PlayerPrefs.GetInt ("MUSIC") == 0) {
						Debug.Log ("music off");
						if (sound_btn != null) {
								sound_btn.gameObject.GetComponentInChildren<Text> ().text = "Sound:OFF";
						}
				} else {
						Debug.Log ("music on");
						if (sound_btn != null) {
								sound_btn.gameObject.GetComponentInChildren<Text> ().text = "Sound:ON";
						}
				}
		
				if (QualitySettings.GetQualityLevel () == 0) {
						Camera.main.gameObject.GetComponent ("BloomOptimized").GetType ().GetProperty ("enabled").SetValue (Camera.main.gameObject.GetComponent ("BloomOptimized"), false, null);
						Camera.main.gameObject.GetComponent ("ColorCorrectionCurves").GetType ().GetProperty ("enabled").SetValue (Camera.main.gameObject.GetComponent ("ColorCorrectionCurves"), false, null);
						quality_btn.gameObject.GetComponentInChildren<Text> ().text = "Quality:Low";
				} else if (QualitySettings.GetQualityLevel () == 2) {
						quality_btn.gameObject.GetComponentInChildren<Text> ().text = "Quality:Medium";
						Camera.main.gameObject.GetComponent ("BloomOptimized").GetType ().GetProperty ("enabled").SetValue (Camera.main.gameObject.GetComponent ("BloomOptimized"), true, null);
						Camera.main.gameObject.GetComponent ("ColorCorrectionCurves").GetType ().GetProperty ("enabled").SetValue (Camera.main.gameObject.GetComponent ("ColorCorrectionCurves"), true, null);
				} else {
						quality_btn.gameObject.GetComponentInChildren<Text> ().text = "Quality:High";
						Camera.main.gameObject.GetComponent ("BloomOptimized").GetType ().GetProperty ("enabled").SetValue (Camera.main.gameObject.GetComponent ("BloomOptimized"), true, null);
						Camera.main.gameObject.GetComponent ("ColorCorrectionCurves").GetType ().GetProperty ("enabled").SetValue (Camera.main.gameObject.GetComponent ("ColorCorrectionCurves"), true, null);
				}
				if (PlayerPrefs.GetInt ("recordingsupported") == 1) {
						if (PlayerPrefs.GetInt ("startrecording") == 0) {
								recording_btn.gameObject.GetComponentInChildren<Text> ().text = "Recording:OFF";
						} else {
								recording_btn.gameObject.GetComponentInChildren<Text> ().text = "Recording:ON";
						}
				} else {
						recording_btn.gameObject.GetComponentInChildren<Text> ().fontSize = 35;
						recording_btn.gameObject.GetComponentInChildren<Text> ().text = "Recording not supported";
						PlayerPrefs.SetInt ("recordingsupported", 0);
						PlayerPrefs.SetInt ("startrecording", 0);
				}
				secondsettings.gameObject.SetActive (false);
		}

		/// <summary>
		/// Toggles "startrecording" where recording is supported; triggerGameStart reads it at the
		/// next run start.
		/// </summary>
		public void handleRecording ()
		{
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
						recording_btn.gameObject.GetComponentInChildren<Text> ().fontSize = 60;
						PlayerPrefs.SetInt ("recordingsupported", 0);
						PlayerPrefs.SetInt ("startrecording", 0);
				}
		}
		/// <summary>
		/// Starts sign-in when the player is not signed in. The leaderboard is requested on Android
		/// only.
		/// </summary>
		public void handleRanking ()
		{
				Debug.Log ("Inside Ranking popup");
				if (Prime31.PlayGameServices.isSignedIn ()) {
						Debug.Log ("Inside Signed in Ranking popup");
				} else {
						Prime31.PlayGameServices.authenticate ();
				}
				if (Application.platform == RuntimePlatform.Android) {			
						Prime31.PlayGameServices.showLeaderboard (mainObj.GetComponent<mainScript> ().leaderboardid);
				}
		}

		/// <summary>
		/// Declining the booster starts the non-booster ad count at 0 (see checkNonBoosterAdReady)
		/// and advances both booster counters. It snaps the offer panel away and shrinks its
		/// children 0.5 s apart, then starts the objective tweens and the countdown.
		/// </summary>
		public void boosterno_btnclick ()
		{
				getreadyTime = 0.5f;
				delayObjectiveTime = 2.5f;
				PlayerPrefs.SetInt ("NONBOOSTERADCOUNTERSTARTED", 1);
				PlayerPrefs.SetInt ("NONBOOSTERADCOUNTER", 0);
				boostercount = boostercount + 1;
				PlayerPrefs.SetInt ("boostercount", boostercount);
				boostertouse = boostertouse + 1;
				PlayerPrefs.SetInt ("boostertouse", boostertouse);
				float newDelay = 0.8f;
				LeanTween.moveLocal (can_boosters.gameObject, can_boosters.inActivePosition, 0f).setDelay (0f).setEase (LeanTweenType.easeOutQuad);
				UIEffects.scaleElement (can_boosters.gameObject, can_boosters.activeScale, can_boosters.inActiveScale, .5f, 0);

				foreach (Transform child in can_boosters.gameObject.GetComponentsInChildren<Transform>()) {
						if (!child.CompareTag ("DontScale")) {

								UIEffects.scaleElement (child.gameObject, child.gameObject.transform.localScale, Vector3.zero, 1f, newDelay);
								newDelay = newDelay + 0.5f;
						}
				}
				newDelay = 0;
				showingbooster = false;
				triggerStartTweens ();
				StartCoroutine (getReady ());
		}
}
