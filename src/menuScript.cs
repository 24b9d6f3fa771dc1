/*
 * Runs the garage menu scene: a 3D car carousel browsed by vertical swipes, a stats panel, car
 * purchase and selection, a quit dialog, a settings fan-out, recording, music and sign-in toggles,
 * and an achievement list whose claim buttons pay out stars. Start reads PlayerPrefs, builds the
 * camera points, and caches the eleven achievement cards and their flying reward stars. It then
 * fills the cards through checkAchvments, sorts and recolours them through checkAchvmentAnim, and
 * greys fully claimed ones through greyAchvments. Update runs every frame: Back or Space walks a
 * stack of dialogs, checkCars turns swipes into moveCars calls, the camera eases toward the
 * browsed car, and the stat bars compare the browsed car with the selected one. Persistent state
 * lives in PlayerPrefs keys such as carselected, Totalstarsingame, carNbought and the
 * achievementNachieved / achievementNcompleted pairs, which this code reads and, on purchase or
 * claim, updates.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Prime31;

public class menuScript : MonoBehaviour {
	/// <summary>
	/// Shown only while gamenotstarted is true; Update switches it on or off each frame according
	/// to that flag.
	/// </summary>
	public ParticleSystem starPS;
	public GameObject starObj;
	/// <summary>
	/// fillgreen1..3 always show the browsed car's bars, set by setCarProperties. fill1..3 are
	/// rewritten by Update and show either the browsed car or the selected car's snapshot, so when
	/// an upgrade is browsed the gap between the two bar sets shows the gain.
	/// </summary>
	public Image fill1, fill2, fill3, fillgreen1, fillgreen2, fillgreen3;
	/// <summary>
	/// Bar values of the browsed car, written by setCarProperties. Update copies them into
	/// fill1..fill3 when the browsed car is the selected one, or an owned car whose index is not
	/// above the selected car's.
	/// </summary>
	private float fill1carselected, fill2carselected, fill3carselected;
	/// <summary>
	/// nocar is the browsed car's index stored as a float. storeusingnocar copies it on frames
	/// where the browsed car is the selected one, so Update can tell whether an owned car being
	/// browsed sits higher in the list.
	/// </summary>
	private float nocar, storeusingnocar;
	/// <summary>
	/// Health, score multiplier and magnet values of the browsed car, set per index in
	/// setCarProperties.
	/// </summary>
	private float healthaddup, scoremultiplieraddup, magnetaddup;
	/// <summary>
	/// Snapshot of the selected car's stats, copied from the browsed values only on frames where
	/// currIndex equals carselected. They keep the last selected car's numbers while the player
	/// browses other cars.
	/// </summary>
	private float usingcarhealthaddup, usingcarscoremultiplieraddup, usingcarmagnetaddup;

	/// <summary>
	/// Left texts show a base value. Right texts show a " + n" difference against the selected car,
	/// or a single space when there is nothing to add.
	/// </summary>
	public Text healthaddup_text, 
	scoremultiplieraddup_text, 
	magnetaddup_text ,
	healthaddupright_text,
	scoremultiplieraddupright_text,
	magnetaddupright_text;
	/// <summary>
	/// Count read once in Start. It feeds the progress texts x/1, x/5 and x/100 on cards 8 and 10.
	/// </summary>
	private int threestarcollectedlevel ;
	/// <summary>
	/// Bar fill amounts of the selected car, captured in Update so they can be shown while another
	/// car is browsed.
	/// </summary>
	private float fill1carusingfill,fill2carusingfill,fill3carusingfill;
    /// <summary>
    /// One model per car, indexed by currIndex 0..5. Update spins the browsed or selected entry.
    /// </summary>
    public GameObject[] carRef;
	/// <summary>
	/// transpoints holds the camera target per car. setPoints fills all four arrays with six
	/// entries, and only transpoints is read in this class.
	/// </summary>
	Vector3[] transpoints, rotpoints;
	Vector3[] carpos, carrot;

	/// <summary>
	/// camPos is the smoothed camera position used before Play. currCamPos is the browsing target.
	/// usingcarCamPos is where the camera lerps after handlePlay.
	/// </summary>
	Vector3 camPos, currCamPos, usingcarCamPos;

	/// <summary>
	/// Each panel's UITransformHandler supplies activePosition/inActivePosition and
	/// activeScale/inActiveScale. The tween code here slides and scales between these pairs.
	/// </summary>
	public UITransformHandler can_topbarLeft,
	can_topbarRight,
	can_bottombar,
	can_carpropbar,
	can_quit,
	can_achievement,
	can_buycar;

	public Text total_stars;
	/// <summary>
	/// Price of the browsed car, set by setCarProperties. yesbuycar compares it with totalstars.
	/// </summary>
	int costofcar ;
	/// <summary>
	/// Index of the browsed car. moveCars keeps it within 0..5, which every transpoints and carRef
	/// lookup relies on.
	/// </summary>
	int currIndex;
	public Text valueofcar;
	/// <summary>
	/// totalstars is the spendable balance and goes down on purchase. totalstarsforachvments only
	/// grows, through claims in this class, and drives the card 7 star targets. Example: balance
	/// 40, buy car 1 for 35, and the balance is 5 while the achievement count stays 40.
	/// </summary>
	int totalstars,totalstarsforachvments;
	public Text confirm_text;
	public Button btn_yescar, 
	btn_nocar,
	btn_okcar,
	btn_buycar,
	btn_usecar;
	public Image img_usingcar;
	public Image img_carlocked;
	public Text locksatlevel_text;
	/// <summary>
	/// True from Start until handlePlay. It switches Update between browse camera mode and
	/// post-Play camera mode.
	/// </summary>
	bool gamenotstarted;
    /// <summary>
    /// Found by tag in Start. Start checks it for null before use; the other methods call into it
    /// directly.
    /// </summary>
    GameObject mainObj;
	public Image vignetteImg;

	bool carLocked;
	/// <summary>
	/// Stored highest level plus one, compared against _levelReqd in setCarProperties to lock cars.
	/// </summary>
	int maxlvlreached;

	public GameObject lockCar_objUI;
	/// <summary>
	/// Level a car needs before its Buy and Use buttons become interactable. Set per car index in
	/// setCarProperties.
	/// </summary>
	float _levelReqd;

	public GameObject noMusicicon;
	public GameObject noRecordingicon;
	public GameObject Recordingbtn;
    public AudioSource sfx_carbought;

    /// <summary>
    /// Achievement cards located by name in Start. Their order here, 1 to 11, is the card number
    /// that AchievementClaimClick receives.
    /// </summary>
    GameObject achievement1, achievement2, achievement3, achievement4, achievement5, achievement6,
	achievement7, achievement8, achievement9, achievement10, achievement11;
	/// <summary>
	/// Fixed local slot positions for the cards, top slot first. checkAchvmentAnim fills slot k
	/// with the k-th card in sorted order.
	/// </summary>
	Vector3 orig_ach1Pos, orig_ach2Pos, orig_ach3Pos, orig_ach4Pos, orig_ach5Pos, orig_ach6Pos,
	orig_ach7Pos, orig_ach8Pos, orig_ach9Pos, orig_ach10Pos, orig_ach11Pos;
	GameObject rewardIconanim1, rewardIconanim2, rewardIconanim3, rewardIconanim4, rewardIconanim5, rewardIconanim6,
	rewardIconanim7, rewardIconanim8, rewardIconanim9, rewardIconanim10, rewardIconanim11;
	/// <summary>
	/// Parallel arrays: index k refers to card k+1 in all three.
	/// </summary>
	GameObject[] allAchievements;
	GameObject[] allRewardIconAnim;
	Vector3[] allAchievementOrigPos;
	public Scrollbar AchvmentSB;
	/// <summary>
	/// For a card N, achNa/b/c mark which tier is currently open (shown and unclaimed), and
	/// achNac/bc/cc mark tiers already claimed. A later tier is evaluated only after the flag for
	/// the earlier tier's claim has been set, so the card always shows its lowest unclaimed tier.
	/// </summary>
	bool ach1a, ach1b, ach1c,
	ach1ac, ach1bc, ach1cc,
	ach2a, ach2b, ach2c, ach2ac, ach2bc, ach2cc, ach2anc, ach2bnc, ach2cnc,
	ach4a,ach4b, ach4anc,ach4bnc, ach4ac,ach4bc,
	ach7a,ach7b,ach7c, 
	ach7ac,ach7bc,ach7cc,
	ach7anc,ach7bnc,ach7cnc,
	ach8a, ach8b, ach8anc, ach8bnc,ach8ac,ach8bc, 
	ach9a,ach9b,ach9c,
	ach9anc,ach9bnc,ach9cnc,
	ach9ac,ach9bc,ach9cc,
	ach11a,ach11b,
	ach11ac,ach11bc;
	/// <summary>
	/// Set while the achievement panel is open. Back closes the panel first, and the swipe tutorial
	/// loop stops while it is set.
	/// </summary>
	bool onAchvmentpage;
	public Sprite[] achicons;
	GameObject settingRot,secondSetting;
	public GameObject musicOBj;
	public GameObject GPlayservicesObj;
	public Text DebugText;
	public bool Debugtextbool;
	/// <summary>
	/// True while the permission popup child of mainObj is visible; Back closes the popup instead
	/// of opening the quit menu.
	/// </summary>
	private bool showingpopup;
	/// <summary>
	/// Set after the notify text has beeped once. AchievementClaimClick clears it so the next
	/// checkAchvmentAnim can beep again.
	/// </summary>
	private bool isBlinking;
	GameObject TopBarRightStar,TopBarRightStarText;
	public GameObject moreAchvmentButton;
	/// <summary>
	/// Static flag set true when sign-in starts from the settings button and false on sign-out.
	/// </summary>
	public static bool	authenticatingthrusetting = false;
	/// <summary>
	/// Press position captured on mouse-down. checkCars measures the vertical drag from it.
	/// </summary>
	Vector3 firstPos;
	/// <summary>
	/// True between mouse-down and mouse-up, which is the window in which a swipe can fire.
	/// </summary>
	bool touchDownStatus;
	/// <summary>
	/// Set once a swipe has moved the carousel, so one press moves at most one car.
	/// </summary>
	bool moveCarStatus;
	/// <summary>
	/// Blocks swipes and the stats-panel rewrite in Update. Every dialog sets it and its close path
	/// clears it.
	/// </summary>
	bool dontMovecar;
	public GameObject UIPointerTutorial;
	/// <summary>
	/// Cached copy of the tutorialswipedown key, so the first forward swipe writes the key only
	/// once.
	/// </summary>
	int checkiftutorialdone;
	bool settingsClosed;
	/// <summary>
	/// Set by checkAchvmentAnim when any claim button is active; decides whether the notify text
	/// beeps.
	/// </summary>
	bool shouldbeep;
	int counterForSort;
	/// <summary>
	/// Offset added to the camera target on x and y in Update. As a field with no assignment in
	/// this class it stays at its default of zero.
	/// </summary>
	Vector3 animPos;
	/// <summary>
	/// Set while the quit dialog is open; a second Back calls noexit.
	/// </summary>
	bool onQuitmenu;
	bool onBuycarmenu;
	/// <summary>
	/// 0 means music off and any other value on, mirrored to the MUSIC key.
	/// </summary>
	int musicOnStatus;
	/// <summary>
	/// Remember which panels handleAchievement hid, so closeAchievement restores exactly those.
	/// </summary>
	bool showpropbar;
	bool showbuycarmenu;
	
	// Use this for initialization
	void Start() {
		
			// The on-screen debug text is hidden unless Debugtextbool is ticked in the Inspector.
			if(!Debugtextbool) {
			DebugText.gameObject.SetActive(false);
		}
		if (LoadManager.getInstance()!=null){

			// Fades the loading overlay if a LoadManager instance exists from an earlier scene.
			LoadManager.getInstance().fadeOffLoading();
		}
        mainObj=GameObject.FindGameObjectWithTag("mainObj");


		// An absent MUSIC key reads as 0, which this code treats as music off.
		musicOnStatus = PlayerPrefs.GetInt("MUSIC");
		// The +1 shifts the stored level so a car needing level N unlocks once N-1 is stored.
		// Example: stored 14 gives 15, and car 1 with _levelReqd 15 is not locked because 15 < 15
		// is false.
		maxlvlreached = PlayerPrefs.GetInt("maxlevelbyuser") + 1;

		if (PlayerPrefs.GetInt("MUSIC") == 0) {
			Debug.Log("music off");
			noMusicicon.gameObject.SetActive(true);
		}
		else {
			Debug.Log("music on");
			noMusicicon.gameObject.SetActive(false);
		}

		// Both branches apply the stored state to the shared music player before playMusic, so
		// music starts already muted or unmuted.
		if (musicOnStatus == 0) {
			//MUTE SOUND
			if(mainObj!=null){
			mainObj.GetComponent<mainScript>().setMusicONStatus(false);
			}
		}
		else {
			//UNMUTE SOUND
			if(mainObj!=null){
			mainObj.GetComponent<mainScript>().setMusicONStatus(true);
			}
		}

		if(mainObj!=null){
		mainObj.GetComponent<mainScript>().playMusic();
		}

		// Must run before transpoints is indexed below; otherwise currCamPos and usingcarCamPos
		// would read an unallocated array.
		setPoints();
		HandleGAccountinUpdate();
		gamenotstarted = true;
		// Fixed opening camera position. Update eases from here toward currCamPos, which gives the
		// opening camera glide.
		camPos = new Vector3(-1.75f, 3.540f, 3.27f);
		Camera.main.transform.position = camPos;

        // An absent key gives car 0. The stored value must be within 0..5 because it indexes
        // transpoints and carRef directly.
        currIndex = PlayerPrefs.GetInt("carselected");

		currCamPos = transpoints[currIndex];
		// The entry tweens run before setCarProperties, which then starts the browsed car's colour
		// tween and sets the lock state.
		triggerStartTweens();
		setCarProperties();
		// The camera target after Play starts as the saved car, so pressing Play without useCar
		// returns to it.
		usingcarCamPos = transpoints[currIndex];

		totalstars = PlayerPrefs.GetInt("Totalstarsingame");
		totalstarsforachvments = PlayerPrefs.GetInt("Totalstarsforachievements");
		total_stars.text = totalstars.ToString();

		// These start hidden. Update shows img_usingcar on the first frame because currIndex
		// equals carselected at this point.
		btn_okcar.gameObject.SetActive(false);
		can_buycar.gameObject.SetActive(false);
		img_usingcar.gameObject.SetActive(false);
		// The free car is marked owned on every start, so car 0 always takes the Use branch in
		// Update.
		PlayerPrefs.SetInt("car0bought", 1);
		// The swipe tutorial starts two seconds after the menu opens and checks its own completion
		// key.
		LeanTween.delayedCall(2f,()=>{
			tutorialforchangingcar();
		});
		checkiftutorialdone = PlayerPrefs.GetInt("tutorialswipedown");

		threestarcollectedlevel = PlayerPrefs.GetInt("Threestarcollectedlevel");

		// GameObject.Find only returns active objects, so every card must be active in the scene
		// when Start runs.
		achievement1= GameObject.Find("Achievement1");
		achievement2 = GameObject.Find("Achievement2");
		achievement3= GameObject.Find("Achievement3");
		achievement4= GameObject.Find("Achievement4");
		achievement5= GameObject.Find("Achievement5");
		achievement6= GameObject.Find("Achievement6");
		achievement7= GameObject.Find("Achievement7");
		achievement8= GameObject.Find("Achievement8");
		achievement9= GameObject.Find("Achievement9");
		achievement10= GameObject.Find("Achievement10");
		achievement11=GameObject.Find("Achievement11");
		orig_ach1Pos =new Vector3(-217f,1208f,0f);
		orig_ach2Pos =new Vector3(-217f,980f,0f);
		orig_ach3Pos=new Vector3(-217f,740f,0f);
		orig_ach4Pos=new Vector3(-217f,497f,0f);
		orig_ach5Pos=new Vector3(-217f,257f,0f);
		orig_ach6Pos=new Vector3(-217f,-1f,0f);
		orig_ach7Pos=new Vector3(-217f,-265f,0f);
		orig_ach8Pos=new Vector3(-217f,-525f,0f);
		orig_ach9Pos=new Vector3(-217f,-788f,0f);
		orig_ach10Pos=new Vector3(-217f,-1045f,0f);
		orig_ach11Pos=new Vector3(-217f,-1308f,0f);
		// Each card must have a child named rewardIconAnim; this is the star that flies to the
		// balance counter when a reward is claimed.
		rewardIconanim1 = achievement1.transform.FindChild("rewardIconAnim").gameObject;
		rewardIconanim2 = achievement2.transform.FindChild("rewardIconAnim").gameObject;
		rewardIconanim3 = achievement3.transform.FindChild("rewardIconAnim").gameObject;
		rewardIconanim4 = achievement4.transform.FindChild("rewardIconAnim").gameObject;
		rewardIconanim5 = achievement5.transform.FindChild("rewardIconAnim").gameObject;
		rewardIconanim6 = achievement6.transform.FindChild("rewardIconAnim").gameObject;
		rewardIconanim7 = achievement7.transform.FindChild("rewardIconAnim").gameObject;
		rewardIconanim8 = achievement8.transform.FindChild("rewardIconAnim").gameObject;
		rewardIconanim9 = achievement9.transform.FindChild("rewardIconAnim").gameObject;
		rewardIconanim10 = achievement10.transform.FindChild("rewardIconAnim").gameObject;
		rewardIconanim11 = achievement11.transform.FindChild("rewardIconAnim").gameObject;
		allAchievements = new GameObject[]{achievement1,achievement2,
			achievement3,
			achievement4,
			achievement5,
			achievement6,
			achievement7,achievement8,achievement9,achievement10,achievement11
		};
		allRewardIconAnim = new GameObject[]{rewardIconanim1,rewardIconanim2,rewardIconanim3,rewardIconanim4,rewardIconanim5,
			rewardIconanim6,rewardIconanim7,rewardIconanim8,rewardIconanim9,rewardIconanim10,rewardIconanim11
		};
		allAchievementOrigPos=new Vector3[]{orig_ach1Pos,orig_ach2Pos,
			orig_ach3Pos,
			orig_ach4Pos,
			orig_ach5Pos,
			orig_ach6Pos,
			orig_ach7Pos,orig_ach8Pos,orig_ach9Pos,orig_ach10Pos,orig_ach11Pos
		};
		// Found by tag before being hidden, because GameObject.FindGameObjectWithTag cannot find
		// an inactive object.
		secondSetting = GameObject.FindGameObjectWithTag("secondsetting");
		// The second settings panel starts hidden, and the next handleSetting call opens it.
		secondSetting.gameObject.SetActive(false);
		settingsClosed = true;
		// Order matters. checkAchvments sets texts and claim-button visibility, checkAchvmentAnim
		// sorts cards by those buttons and grey colours, and greyAchvments reapplies grey to fully
		// claimed cards.
		checkAchvments();
		checkAchvmentAnim();
		greyAchvments();

		// Together with the else-if below, this covers every API level: 23 and above goes through
		// the permission check, and 22 and below goes straight to the recording support check.
		if(getSDKInt()>22){
			Debug.Log("Android running on marshmallow or above");
			// Recording is offered only when the stored permission state is exactly
			// PERMISSION_GRANTED; otherwise the popup counter logic decides whether to ask.
			if(PlayerPrefs.GetString("PermState")=="PERMISSION_GRANTED"){
				// The outcome is saved to recordingsupported, and the record button is shown only
				// when both Everyplay checks pass.
				if (Everyplay.IsSupported() && Everyplay.IsRecordingSupported()) {
						PlayerPrefs.SetInt("recordingsupported", 1);
						Recordingbtn.gameObject.SetActive(true);
						// startrecording 1 means recording is on, so the crossed-out icon is
						// hidden.
						if (PlayerPrefs.GetInt("startrecording") == 1) {
							Debug.Log("Inside everyplay if");
						DebugText.text = "Inside everyplay if";
							noRecordingicon.gameObject.SetActive(false);

						}
						else {
							Debug.Log("Inside everyplay else");
						DebugText.text = "Inside everyplay else";
							noRecordingicon.gameObject.SetActive(true);
						}
				}
				
				else {
					Debug.Log("outside the else loop");
				DebugText.text = "outside everyplay else";
					PlayerPrefs.SetInt("recordingsupported", 0);
					Recordingbtn.gameObject.SetActive(false);
				}

			}
			else {				
				//CHECK POPUP IS BEING SHOWN
				checkeveryplaypopupcounter();

				Debug.Log("cannot show everyplay button becuase check permission is 0 and permissions not granted");
				//everyplay logo active inactive
					Recordingbtn.gameObject.SetActive(false);
					Recordingbtn.gameObject.SetActive(false);
			}
		}
		else if(getSDKInt()<23){
			Debug.Log("Android not running on marshmallow");
			if (Everyplay.IsSupported() && Everyplay.IsRecordingSupported()) {
						PlayerPrefs.SetInt("recordingsupported", 1);
						Recordingbtn.gameObject.SetActive(true);
						if (PlayerPrefs.GetInt("startrecording") == 1) {
							Debug.Log("Inside everyplay if");
						DebugText.text = "Inside everyplay if";
							noRecordingicon.gameObject.SetActive(false);

						}
						else {
							Debug.Log("Inside everyplay else");
						DebugText.text = "Inside everyplay else";
							noRecordingicon.gameObject.SetActive(true);
						}
				}
				else {
					Debug.Log("outside the else loop");
				DebugText.text = "outside everyplay else";
					PlayerPrefs.SetInt("recordingsupported", 0);
					Recordingbtn.gameObject.SetActive(false);
				}
		}
	}

	/// <summary>
	/// The popup is shown at most while the counter is 0 or 1, and showpopup increments it each
	/// time, so it appears at most twice in total. Example: counter 0 shows it and becomes 1, and a
	/// later eligible launch shows it again and becomes 2, after which this check fails.
	/// </summary>
	void checkeveryplaypopupcounter(){
		if(PlayerPrefs.GetInt("POPUPSSHOWNCOUNTER")<=1){
			//should not check for first launch as in new update it would check for first launch for all users
			//have to check from how many times the popup has been shown if first launch or subsequent launch
			Debug.Log("Pop up shown counter is lesser than or 2");
			// Once FIRSTLAUNCHPERMISSION is 1, the looser first-launch thresholds no longer apply
			// and a win streak of 2 or an endless counter of 5 is needed.
			if(PlayerPrefs.GetInt("FIRSTLAUNCHPERMISSION")==1){
				Debug.Log("Not inside first launch permission");
				if(PlayerPrefs.GetInt("PERMWINSTREAK")>=2
					|| PlayerPrefs.GetInt("ENDLESSCOUNTERFORPERM") >=5){
                    Debug.Log("Showing because winstreak is greater than 2 or endless counter is greater than 5");
					showpopup();
				}
			}
			else{
				Debug.Log(" inside first launch permission");
				//this is first launch bool should get reset from contentmanager
				if(PlayerPrefs.GetInt("maxlevelbyuser")>=3 
					|| PlayerPrefs.GetInt("ENDLESSCOUNTERFORPERM")>=3){
                    Debug.Log("Showing because user reached level 3 or endless counter is greater than 3");
					showpopup();//this should only be shown once... thats why we have used the bool
					// The endless counter resets after the first showing, so reaching the later
					// threshold of 5 needs five new endless counts.
					PlayerPrefs.SetInt("ENDLESSCOUNTERFORPERM",0);
					PlayerPrefs.SetInt("FIRSTLAUNCHPERMISSION",1);
				}
			}
		}
	}

	/// <summary>
	/// Hooked to pointer or selection events. It tweens the selected object's scale from 1 to 1.2
	/// over 0.15 seconds. The null check inside the update also runs on each frame of the tween,
	/// because the selection can clear before the tween ends.
	/// </summary>
	public void btnscaleupAuto(BaseEventData obj) {
		if(obj.selectedObject!=null) {
			LeanTween.value(obj.selectedObject.gameObject,Vector3.one,new Vector3(1.2f,1.2f,1.2f),0.15f).setOnUpdate((Vector3 newVal)=>{
				if(obj.selectedObject!=null) {
					obj.selectedObject.transform.localScale=newVal;
				}
			});
		}
	}

	/// <summary>
	/// Reverse of btnscaleupAuto: scales from 1.2 back to 1 over 0.15 seconds.
	/// </summary>
	public void btnscaledownAuto(BaseEventData obj) {
		if(obj.selectedObject!=null) {
			LeanTween.value(obj.selectedObject.gameObject,new Vector3(1.2f,1.2f,1.2f),Vector3.one,0.15f).setOnUpdate((Vector3 newVal)=>{
				if(obj.selectedObject!=null) {
					obj.selectedObject.transform.localScale=newVal;
				}
			});
		}
	}

	/// <summary>
	/// The popup is child 2 of mainObj, and its content is child 1 of that. Changing that hierarchy
	/// breaks both this method and closepopup.
	/// </summary>
	public void showpopup() {
		showingpopup = true;
		dontMovecar = true;
		mainObj.transform.GetChild(2).gameObject.SetActive(true);
		mainObj.transform.GetChild(2).transform.GetChild(1).gameObject.SetActive(true);
		// The counter that checkeveryplaypopupcounter limits.
		PlayerPrefs.SetInt("POPUPSSHOWNCOUNTER",PlayerPrefs.GetInt("POPUPSSHOWNCOUNTER")+1);
	}	
	/// <summary>
	/// Reverses showpopup without touching the counter, and re-enables swipes.
	/// </summary>
	public void closepopup() {
		showingpopup = false;
		dontMovecar = false;
		mainObj.transform.GetChild(2).gameObject.SetActive(false);
		mainObj.transform.GetChild(2).transform.GetChild(1).gameObject.SetActive(false);
	}
	/// <summary>
	/// Builds every card from PlayerPrefs. For tiered cards, each tier block runs only if the
	/// previous tier's claimed flag was set earlier in this same call, and later blocks overwrite
	/// the same card's texts. Example: achievement1completed 1 and achievement2completed 0 set
	/// ach1ac in the first block, and the second block then shows "Bring it on! II" with progress
	/// maxlevel/40. The reward text of each tier must match the amount AchievementClaimClick adds
	/// for it.
	/// </summary>
	public void checkAchvments() {
		// Same starting scroll value that handleAchievement uses when opening the panel.
		AchvmentSB.value=1f;
		/* ACHIEVEMENT 1
		1 campaign 10
		2 campaign 40
		3 campaign 80
		*/
		if (PlayerPrefs.GetInt("achievement1completed") != 1) {
			//achievement 1 not completed
			ach1a = true;
			achievement1.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[0];
			achievement1.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "2";
			achievement1.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Complete 10 levels in campaign";
			achievement1.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Bring it on! I";
			// The achieved key means the goal is met but not yet claimed. Then the claim button
			// replaces the progress text.
			if (PlayerPrefs.GetInt("achievement1achieved") == 1) {
				//achievement 1 achieved
				achievement1.transform.FindChild("waitText").gameObject.SetActive(false); //wait for claim
				achievement1.transform.FindChild("AchievementButton").gameObject.SetActive(true);
			}
			else {
				//achievement 1 not achieved
				achievement1.transform.FindChild("waitText").gameObject.SetActive(true);
				// Progress uses the stored max level without the +1 applied to maxlvlreached in
				// Start.
				achievement1.transform.FindChild("waitText").gameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("maxlevelbyuser").ToString() + "/10";
				achievement1.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}

		}
		else if (PlayerPrefs.GetInt("achievement1completed") == 1) {
			//achievement 1 completed
			ach1ac = true;

		}

		// Tier 2 is considered only after tier 1's claim has been seen above. If ach1ac is false,
		// neither branch runs and the card keeps tier 1's texts.
		if (PlayerPrefs.GetInt("achievement2completed") != 1 && ach1ac) {
			//achievement 2 not completed
			ach1b = true;
			achievement1.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[1];
			achievement1.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "4";
			achievement1.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Complete 40 levels in campaign";
			achievement1.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Bring it on! II";
			if (PlayerPrefs.GetInt("achievement2achieved") == 1) {
				//achievement 2 achieved
				achievement1.transform.FindChild("waitText").gameObject.SetActive(false); //wait for claim
				achievement1.transform.FindChild("AchievementButton").gameObject.SetActive(true);
			}
			else {
				//achievement 2 not achieved
				achievement1.transform.FindChild("waitText").gameObject.SetActive(true);
				achievement1.transform.FindChild("waitText").gameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("maxlevelbyuser").ToString() + "/40";
				achievement1.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}
		}
		else if (PlayerPrefs.GetInt("achievement2completed") == 1 && ach1ac) {
			//achievement 2 completed
			ach1bc = true;
		}

		// Last tier of card 1. The else branch below is the fully finished state, which hides the
		// reward icon and claim button.
		if (PlayerPrefs.GetInt("achievement3completed") != 1 && ach1bc) {
			//achievement 3 not completed
			ach1c = true;
			achievement1.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[2];
			achievement1.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "10";
			achievement1.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Complete 80 levels in campaign";
			achievement1.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Bring it on! III";
			if (PlayerPrefs.GetInt("achievement3achieved") == 1) {
				//achievement 3 achieved
				achievement1.transform.FindChild("AchievementButton").gameObject.SetActive(true);
				achievement1.transform.FindChild("waitText").gameObject.SetActive(false);
			}
			else {
				//achievement 3 not achieved
				achievement1.transform.FindChild("waitText").gameObject.SetActive(true);
				achievement1.transform.FindChild("waitText").gameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("maxlevelbyuser").ToString() + "/80";
				achievement1.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}
		}
		else if (PlayerPrefs.GetInt("achievement3completed") == 1 && ach1bc) {
			//achievement 3 completed
			ach1cc = true;
			achievement1.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[2];
			achievement1.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			// A single space, not an empty string, is used as the blank reward text.
			achievement1.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = " ";
			achievement1.transform.FindChild("rewardIcon").gameObject.SetActive(false);
			achievement1.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Bring it on! III";
			achievement1.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Achievement Completed!";
			achievement1.transform.FindChild("waitText").gameObject.SetActive(false);
		}

		/* 2 	achievement 2 ACHIEVEMENT
		1 two crashes         2
		2 four crashes        2
		3 six crashes         2
		*/
		if (PlayerPrefs.GetInt("achievement4completed") != 1) {
			// Card 2 tiers show no progress count: waitText is hidden in every branch, and only
			// the claim button signals a met goal.
			achievement2.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[3];
			achievement2.transform.FindChild("waitText").gameObject.SetActive(false);
			ach2a = true;
			achievement2.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "2";
			achievement2.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Crash into 2 objects in one run";
			achievement2.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Rash Driving I";

			if (PlayerPrefs.GetInt("achievement4achieved") == 1) {
				achievement2.transform.FindChild("AchievementButton").gameObject.SetActive(true);
			}
			else {
				achievement2.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}
		}
		else if (PlayerPrefs.GetInt("achievement4completed") == 1) {
			achievement2.transform.FindChild("waitText").gameObject.SetActive(false);
			ach2ac = true;
		}

		if (PlayerPrefs.GetInt("achievement5completed") != 1 && ach2ac) {
			//achievement 5 not completed
			achievement2.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[4];
			achievement2.transform.FindChild("waitText").gameObject.SetActive(false);
			ach2b = true;
			achievement2.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "2";
			achievement2.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Crash into 4 objects in one run";
			achievement2.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Rash Driving II";
			if (PlayerPrefs.GetInt("achievement5achieved") == 1) {
				achievement2.transform.FindChild("AchievementButton").gameObject.SetActive(true);
			}
			else {
				achievement2.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}
		}
		else if (PlayerPrefs.GetInt("achievement5completed") == 1 && ach2ac) {
			//achievement 5 completed
			achievement2.transform.FindChild("waitText").gameObject.SetActive(false);
			ach2bc = true;
		}

		if (PlayerPrefs.GetInt("achievement6completed") != 1 && ach2bc) {
			//achievement 6 not completed
			achievement2.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[5];
			achievement2.transform.FindChild("waitText").gameObject.SetActive(false);
			ach2c = true;
			achievement2.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "2";
			achievement2.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Crash into 6 objects in one run";
			achievement2.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Rash Driving III";
			if (PlayerPrefs.GetInt("achievement6achieved") == 1) {
				achievement2.transform.FindChild("AchievementButton").gameObject.SetActive(true);
			}
			else {
				achievement2.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}

		}
		else if (PlayerPrefs.GetInt("achievement6completed") == 1 && ach2bc) {
			achievement2.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[5];
			achievement2.transform.FindChild("waitText").gameObject.SetActive(false);
			ach2cc = true;
			achievement2.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			achievement2.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = " ";
			achievement2.transform.FindChild("rewardIcon").gameObject.SetActive(false);
			achievement2.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Rash Driving III";
			achievement2.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Achievement Completed!";
		}

		/*	3 achievement 7 
		1 versus
		*/
		if (PlayerPrefs.GetInt("achievement7completed") != 1) {
			achievement3.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[6];
			achievement3.transform.FindChild("waitText").gameObject.SetActive(false);
			achievement3.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "2";

			achievement3.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Play one versus match";
			
			if (PlayerPrefs.GetInt("achievement7achieved") == 1) {
				achievement3.transform.FindChild("AchievementButton").gameObject.SetActive(true);
			}
			else {
				achievement3.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}
		}
		else if (PlayerPrefs.GetInt("achievement7completed") == 1) {
			achievement3.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[6];
			achievement3.transform.FindChild("waitText").gameObject.SetActive(false);
			achievement3.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			achievement3.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = " ";
			achievement3.transform.FindChild("rewardIcon").gameObject.SetActive(false);
		
			achievement3.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Achievement Completed!";
		}

		/*	4 achievement 8
		1 refill health 3 times in versus mode
		2 refill health 5 times in versus mode
		*/
		if (PlayerPrefs.GetInt("achievement8completed") != 1) {
			//achievement 8 not completed
			achievement4.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[7];
			achievement4.transform.FindChild("waitText").gameObject.SetActive(false);
			ach4a = true;
			achievement4.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "4";
			achievement4.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Refill health 3 times in Versus mode.";
			achievement4.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "The Survivor I";
			if (PlayerPrefs.GetInt("achievement8achieved") == 1) {
				achievement4.transform.FindChild("AchievementButton").gameObject.SetActive(true);
			}
			else {
				achievement4.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}
		}
		else if (PlayerPrefs.GetInt("achievement8completed") == 1) {
			achievement4.transform.FindChild("waitText").gameObject.SetActive(false);
			ach4ac = true;
		}
		
		if (PlayerPrefs.GetInt("achievement9completed") != 1 && ach4ac) {
			//achievement 9 not completed
			achievement4.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[8];
			achievement4.transform.FindChild("waitText").gameObject.SetActive(false);
			ach4b = true;
			achievement4.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "10";
			achievement4.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Refill health 5 times in Versus mode.";
			achievement4.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "The Survivor II";
			if (PlayerPrefs.GetInt("achievement9achieved") == 1) {
				achievement4.transform.FindChild("AchievementButton").gameObject.SetActive(true);
			}
			else {
				achievement4.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}
		}
		else if (PlayerPrefs.GetInt("achievement9completed") == 1 && ach4ac) {
			achievement4.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[8];
			achievement4.transform.FindChild("waitText").gameObject.SetActive(false);
			ach4bc = true;
			achievement4.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			achievement4.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = " ";
			achievement4.transform.FindChild("rewardIcon").gameObject.SetActive(false);
			achievement4.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "The Survivor II";
			achievement4.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Achievement Completed!";
		}
		/* 5 achievement 10
		1 first car bought
		*/
		if (PlayerPrefs.GetInt("achievement10completed") != 1) {
			//achievement 10 not completed
			achievement5.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[9];
			achievement5.transform.FindChild("waitText").gameObject.SetActive(false);
			achievement5.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "2";
			achievement5.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Purchase your first ride";
			if (PlayerPrefs.GetInt("achievement10achieved") == 1) {
				achievement5.transform.FindChild("AchievementButton").gameObject.SetActive(true);
			}
			else {
				achievement5.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}
		}
		else if (PlayerPrefs.GetInt("achievement10completed") == 1) {
			achievement5.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[9];
			achievement5.transform.FindChild("waitText").gameObject.SetActive(false);
			achievement5.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			achievement5.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = " ";
			achievement5.transform.FindChild("rewardIcon").gameObject.SetActive(false);
			achievement5.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Achievement Completed!";
		}

		/* 6 achievement 11
		1 last car bought
		*/
		if (PlayerPrefs.GetInt("achievement11completed") != 1) {
			//achievement 11 not completed
			achievement6.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[10];
			achievement6.transform.FindChild("waitText").gameObject.SetActive(false);
			achievement6.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "5";
			achievement6.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Purchase the ultimate ride";
			if (PlayerPrefs.GetInt("achievement11achieved") == 1) {
				achievement6.transform.FindChild("AchievementButton").gameObject.SetActive(true);
			}
			else {
				achievement6.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}
		}
		else if (PlayerPrefs.GetInt("achievement11completed") == 1) {
			achievement6.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[10];
			achievement6.transform.FindChild("waitText").gameObject.SetActive(false);
			achievement6.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			achievement6.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = " ";
			achievement6.transform.FindChild("rewardIcon").gameObject.SetActive(false);
			achievement6.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Achievement Completed!";
		}

		/*	7 achievement 12
		1 50
		2 100
		3 200
		*/

		if (PlayerPrefs.GetInt("achievement12completed") != 1) {
			ach7a = true;
			achievement7.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[11];
			achievement7.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "2";
			achievement7.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Collect 50 stars";
			achievement7.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Bling,Bling! I";
			if (PlayerPrefs.GetInt("achievement12achieved") == 1) {
				achievement7.transform.FindChild("AchievementButton").gameObject.SetActive(true);
				achievement7.transform.FindChild("waitText").gameObject.SetActive(false);
			}
			else {
				achievement7.transform.FindChild("waitText").gameObject.SetActive(true);
				achievement7.transform.FindChild("waitText").gameObject.GetComponent<Text>().text = totalstarsforachvments.ToString() + "/50";
				achievement7.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}
		}
		else if (PlayerPrefs.GetInt("achievement12completed") == 1) {
			ach7ac = true;
		}

		if (PlayerPrefs.GetInt("achievement13completed") != 1 && ach7ac) {
			//achievement 13 not completed
			achievement7.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[12];
			ach7b = true;
			achievement7.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "4";
			achievement7.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Collect 100 stars";
			achievement7.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Bling,Bling! II";
			if (PlayerPrefs.GetInt("achievement13achieved") == 1) {
				//achievement 13 achieved
				achievement7.transform.FindChild("waitText").gameObject.SetActive(false); //wait for claim
				achievement7.transform.FindChild("AchievementButton").gameObject.SetActive(true);
			}
			else {
				//achievement 13 not achieved
				achievement7.transform.FindChild("waitText").gameObject.SetActive(true);
				achievement7.transform.FindChild("waitText").gameObject.GetComponent<Text>().text = totalstarsforachvments.ToString() + "/100";
				achievement7.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}
		}
		else if (PlayerPrefs.GetInt("achievement13completed") == 1 && ach7ac) {
			//achievement 13 completed
			ach7bc = true;
		}

		if (PlayerPrefs.GetInt("achievement14completed") != 1 && ach7bc) {
			//achievement 14 not completed
			ach7c = true;
			achievement7.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[13];
			achievement7.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "8";
			achievement7.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Collect 200 stars";
			achievement7.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Bling,Bling! III";
			if (PlayerPrefs.GetInt("achievement14achieved") == 1) {
				achievement7.transform.FindChild("waitText").gameObject.SetActive(false); //wait for claim
				achievement7.transform.FindChild("AchievementButton").gameObject.SetActive(true);
			}
			else {
				achievement7.transform.FindChild("waitText").gameObject.SetActive(true);
				achievement7.transform.FindChild("waitText").gameObject.GetComponent<Text>().text = totalstarsforachvments.ToString() + "/200";
				achievement7.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}
		}
		else if (PlayerPrefs.GetInt("achievement14completed") == 1 && ach7bc) {
			//achievement 14 completed
			ach7cc = true;
			achievement7.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[13];
			achievement7.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			achievement7.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = " ";
			achievement7.transform.FindChild("rewardIcon").gameObject.SetActive(false);
			achievement7.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Bling,Bling! III";
			achievement7.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Achievement Completed!";
			achievement7.transform.FindChild("waitText").gameObject.SetActive(false);
		}


		/*  8 achievement 15
		1 3 stars collected in one level
		2 3 stars collected in five levels
		*/
		if (PlayerPrefs.GetInt("achievement15completed") != 1) {
			ach8a = true;
			//achievement 15 not completed
			achievement8.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[14];
			achievement8.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "2";
			achievement8.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Collect 3 stars in one level";
			achievement8.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Starry Eyed I";
			if (PlayerPrefs.GetInt("achievement15achieved") == 1) {
				//achievement 15 achieved
				achievement8.transform.FindChild("waitText").gameObject.SetActive(false); //wait for claim
				achievement8.transform.FindChild("AchievementButton").gameObject.SetActive(true);
			}
			else {
				//achievement 15 not achieved
				achievement8.transform.FindChild("waitText").gameObject.SetActive(true);
				achievement8.transform.FindChild("waitText").gameObject.GetComponent<Text>().text = threestarcollectedlevel.ToString() + "/1";
				achievement8.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}
		}
		else if (PlayerPrefs.GetInt("achievement15completed") == 1) {
			//achievement 15 completed
			ach8ac = true;
		}
		if (PlayerPrefs.GetInt("achievement16completed") != 1 && ach8ac) {
			//achievement 16 not completed
			ach8b = true;
			achievement8.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[15];
			achievement8.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "5";
			achievement8.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Collect 3 stars in five levels";
			achievement8.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Starry Eyed II";
			if (PlayerPrefs.GetInt("achievement16achieved") == 1) {
				//achievement 16 achieved
				achievement8.transform.FindChild("waitText").gameObject.SetActive(false); //wait for claim
				achievement8.transform.FindChild("AchievementButton").gameObject.SetActive(true);
			}
			else {
				//achievement 16 not achieved
				achievement8.transform.FindChild("waitText").gameObject.SetActive(true);
				achievement8.transform.FindChild("waitText").gameObject.GetComponent<Text>().text = threestarcollectedlevel.ToString() + "/5";
				achievement8.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}

		}
		else if (PlayerPrefs.GetInt("achievement16completed") == 1 && ach8ac) {
			//achievement 16 completed
			ach8bc = true;
			achievement8.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[15];
			achievement8.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			achievement8.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = " ";
			achievement8.transform.FindChild("rewardIcon").gameObject.SetActive(false);
			achievement8.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Starry Eyed II";
			achievement8.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Achievement Completed!";
			achievement8.transform.FindChild("waitText").gameObject.SetActive(false);
		}

		/*  9 achievement 17
		1 15000
		2 60000
		3 150000
		*/
		if (PlayerPrefs.GetInt("achievement17completed") != 1) {
			//achievement 17 not completed
			achievement9.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[16];
			achievement9.transform.FindChild("waitText").gameObject.SetActive(false);
			ach9a = true;
			achievement9.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "2";
			achievement9.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Score 15000 in endless";
			achievement9.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Gone Pro I";
			if (PlayerPrefs.GetInt("achievement17achieved") == 1) {
				achievement9.transform.FindChild("AchievementButton").gameObject.SetActive(true);
			}
			else {
				achievement9.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}
		}
		else if (PlayerPrefs.GetInt("achievement17completed") == 1) {
			achievement9.transform.FindChild("waitText").gameObject.SetActive(false);
			ach9ac = true;
		}

		if (PlayerPrefs.GetInt("achievement18completed") != 1 && ach9ac) {
			//achievement 18 not completed
			achievement9.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[17];
			achievement9.transform.FindChild("waitText").gameObject.SetActive(false);
			ach9b = true;
			achievement9.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "4";
			achievement9.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Score 60000 in endless";
			achievement9.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Gone Pro II";
			if (PlayerPrefs.GetInt("achievement18achieved") == 1) {
				achievement9.transform.FindChild("AchievementButton").gameObject.SetActive(true);
			}
			else {
				achievement9.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}

		}
		else if (PlayerPrefs.GetInt("achievement18completed") == 1 && ach9ac) {
			//achievement 18 completed
			achievement9.transform.FindChild("waitText").gameObject.SetActive(false);
			ach9bc = true;
		}

		if (PlayerPrefs.GetInt("achievement19completed") != 1 && ach9bc) {
			//achievement 19 not completed
			achievement9.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[18];
			achievement9.transform.FindChild("waitText").gameObject.SetActive(false);
			ach9c = true;
			achievement9.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "10";
			achievement9.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Score 150000 in endless";
			achievement9.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Gone Pro III";
			if (PlayerPrefs.GetInt("achievement19achieved") == 1) {
				achievement9.transform.FindChild("AchievementButton").gameObject.SetActive(true);
			}
			else {
				achievement9.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}
		}
		else if (PlayerPrefs.GetInt("achievement19completed") == 1 && ach9bc) {
			//achievement 19 completed
			achievement9.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[18];
			achievement9.transform.FindChild("waitText").gameObject.SetActive(false);
			ach9cc = true;
			achievement9.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			achievement9.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = " ";
			achievement9.transform.FindChild("rewardIcon").gameObject.SetActive(false);
			achievement9.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Gone Pro III";
			achievement9.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Achievement Completed!";


		}

		/* 10 achievement 20
		1 all levels completed with 3 stars
		*/
		if (PlayerPrefs.GetInt("achievement20completed") != 1) {
			//achievement 20 not completed
			achievement10.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[19];
			achievement10.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "10";
			achievement10.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Complete all levels with 3 stars";
			if (PlayerPrefs.GetInt("achievement20achieved") == 1) {
				//achievement 20 achieved
				achievement10.transform.FindChild("waitText").gameObject.SetActive(false); //wait for claim
				achievement10.transform.FindChild("AchievementButton").gameObject.SetActive(true);
				
			}
			else {
				//achievement 20 not achieved
				achievement10.transform.FindChild("waitText").gameObject.SetActive(true);
				achievement10.transform.FindChild("waitText").gameObject.GetComponent<Text>().text = threestarcollectedlevel.ToString() + "/100";
				achievement10.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}

		}
		else if (PlayerPrefs.GetInt("achievement20completed") == 1) {
			//achievement 20 completed
			achievement10.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[19];
			achievement10.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			achievement10.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = " ";
			achievement10.transform.FindChild("rewardIcon").gameObject.SetActive(false);
			achievement10.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Achievement Completed!";
			achievement10.transform.FindChild("waitText").gameObject.SetActive(false);
		}

		/* 11 achievement 21
		1.25 retries
		2.50 retries
		*/

		if (PlayerPrefs.GetInt("achievement21completed") != 1) {
			ach11a = true;
			//achievement 21 not completed
			achievement11.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[20];
			achievement11.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "4";
			achievement11.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Use 25 retries";
			achievement11.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Not Giving Up! I";
			if (PlayerPrefs.GetInt("achievement21achieved") == 1) {
				//achievement 21 achieved
				achievement11.transform.FindChild("waitText").gameObject.SetActive(false); //wait for claim
				achievement11.transform.FindChild("AchievementButton").gameObject.SetActive(true);
			}
			else {
				//achievement 21 not achieved
				achievement11.transform.FindChild("waitText").gameObject.SetActive(true);
				achievement11.transform.FindChild("waitText").gameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("totalretries").ToString() + "/25";
				achievement11.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}
		}
		else if (PlayerPrefs.GetInt("achievement21completed") == 1) {
			//achievement 21 completed
			ach11ac = true;

		}
		if (PlayerPrefs.GetInt("achievement22completed") != 1 && ach11ac) {
			//achievement 22 not completed
			ach11b = true;
			achievement11.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[21];
			achievement11.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "4";
			achievement11.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Use 50 retries";
			achievement11.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Not Giving Up! II";
			if (PlayerPrefs.GetInt("achievement22achieved") == 1) {
				//achievement 22 achieved
				achievement11.transform.FindChild("waitText").gameObject.SetActive(false); //wait for claim
				achievement11.transform.FindChild("AchievementButton").gameObject.SetActive(true);
			}
			else {
				//achievement 22 not achieved
				achievement11.transform.FindChild("waitText").gameObject.SetActive(true);
				achievement11.transform.FindChild("waitText").gameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("totalretries").ToString() + "/50";
				achievement11.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}
		}
		else if (PlayerPrefs.GetInt("achievement22completed") == 1 && ach11ac) {
			//achievement 22 completed
			ach11bc = true;
			achievement11.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[21];
			achievement11.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			achievement11.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = " ";
			achievement11.transform.FindChild("rewardIcon").gameObject.SetActive(false);
			achievement11.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Not Giving Up! II";
			achievement11.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Achievement Completed!";
			achievement11.transform.FindChild("waitText").gameObject.SetActive(false);
		}



	}
	/// <summary>
	/// Refreshes card 7's progress after the achievement star count changes, and first re-sorts and
	/// recolours all cards through checkAchvmentAnim. The three ifs are not exclusive, because tier
	/// flags are never cleared, so the highest tier flag set wins. Example: ach7a and ach7b both
	/// true gives "n/100".
	/// </summary>
	public void achvment7starcollection() {
		checkAchvmentAnim();
		if (achievement7.transform.FindChild("waitText").gameObject.activeSelf) {
			if (ach7a) {
				achievement7.transform.FindChild("waitText").gameObject.GetComponent<Text>().text = totalstarsforachvments.ToString() + "/50";
			}
			if (ach7b) {
				achievement7.transform.FindChild("waitText").gameObject.GetComponent<Text>().text = totalstarsforachvments.ToString() + "/100";
				
			}
			if (ach7c) {
				achievement7.transform.FindChild("waitText").gameObject.GetComponent<Text>().text = totalstarsforachvments.ToString() + "/200";
			}
		}
			
	} 

	/// <summary>
	/// Looked up by tag on each call. It pulses the star and its text three times, 0.7 seconds
	/// apart, to mark a balance change.
	/// </summary>
	public void scaleStarIcon() {
		TopBarRightStar= GameObject.FindGameObjectWithTag("totalingamestar");
		TopBarRightStarText=GameObject.FindGameObjectWithTag("totalingamestartext");

		UIEffects.scaleElementUp(TopBarRightStar,Vector3.one,1.2f,0.8f,0.7f);
		UIEffects.scaleElementUp(TopBarRightStarText,Vector3.one,1.2f,0.8f,0.7f);

		LeanTween.delayedCall(0.7f,()=>{
			UIEffects.scaleElementUp(TopBarRightStar,Vector3.one,1.2f,0.8f,0.7f);
			UIEffects.scaleElementUp(TopBarRightStarText,Vector3.one,1.2f,0.8f,0.7f);
		});
		LeanTween.delayedCall(1.4f,()=>{
			UIEffects.scaleElementUp(TopBarRightStar,Vector3.one,1.2f,0.8f,0.7f);
			UIEffects.scaleElementUp(TopBarRightStarText,Vector3.one,1.2f,0.8f,0.7f);
		});
	}

	/// <summary>
	/// Scrolls the list from its current value to the fixed target over 0.7 seconds, then hides the
	/// button; moreachvmenthide also hides it once the value drops to 0.5.
	/// </summary>
	public void handleMoreAchvment() {
		LeanTween.value(AchvmentSB.gameObject,AchvmentSB.value,0.03581167f,0.7f).setOnUpdate((float newVal)=>{
			AchvmentSB.value=newVal;
		});
		moreAchvmentButton.gameObject.SetActive(false);
	}

	void DebugHere(string error) {
		DebugText.text=error;
	}
	
	/// <summary>
	/// Called from Update every frame, so the sign-in indicator follows the service state without
	/// events: star1 when signed in, star2 when signed out.
	/// </summary>
	public void HandleGAccountinUpdate() {
		if(Prime31.PlayGameServices.isSignedIn()) {
			GPlayservicesObj.transform.FindChild("star2").gameObject.SetActive(false);
			GPlayservicesObj.transform.FindChild("star1").gameObject.SetActive(true);
		}else {
			GPlayservicesObj.transform.FindChild("star2").gameObject.SetActive(true);
			GPlayservicesObj.transform.FindChild("star1").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Toggles sign-in. dontsigninagain is 1 after a manual sign-out and 0 after a manual sign-in
	/// request.
	/// </summary>
	public void handleGoogleAccount() {
		if(Prime31.PlayGameServices.isSignedIn()) {
			//LogOff
			PlayGameServices.signOut();
			authenticatingthrusetting = false;
			PlayerPrefs.SetInt("dontsigninagain",1);
		}else {
			//Show SignIn page
			PlayGameServices.authenticate();
			PlayerPrefs.SetInt("dontsigninagain",0);
			authenticatingthrusetting = true;
		}
	}

	/// <summary>
	/// i is the card number 1..11. The shared prologue greys finished cards, pulses the balance,
	/// re-sorts through achvment7starcollection, and clears shouldbeep and isBlinking so the notify
	/// can beep again. Within a card, the else-if chain claims only the lowest tier that is
	/// achieved but not completed, so one click pays one tier.
	/// </summary>
	public void AchievementClaimClick(int i) {
		greyAchvments();
		scaleStarIcon();
		achvment7starcollection();
		shouldbeep = false;
		isBlinking = false;
		if (i == 1) {
			// The reward star is moved under StarParent with world position kept, so it flies from
			// its spot on the card to destinationPos in StarParent's space. It is put back on the
			// card only if the card still shows a reward afterwards.
			if(achievement1.transform.FindChild("rewardIcon").gameObject.activeSelf) {
				rewardIconanim1.transform.SetParent(GameObject.Find("StarParent").transform,true);
				LeanTween.moveLocal(rewardIconanim1.gameObject,rewardIconanim1.GetComponent<UIAchievementStarHandler>().destinationPos,0.5f).setOnComplete(()=>{
					if(achievement1.transform.FindChild("rewardIcon").gameObject.activeSelf) {
						rewardIconanim1.transform.SetParent(achievement1.transform,true);
						rewardIconanim1.transform.localPosition=rewardIconanim1.GetComponent<UIAchievementStarHandler>().startposinoriginalparent;
					}
				});
			}
			// For cards 1 to 3 this runs at once. At this point the claim below has not happened
			// yet, so it only hides the star for a card that was already finished.
			if(!achievement1.transform.FindChild("rewardIcon").gameObject.activeSelf) {
				rewardIconanim1.gameObject.SetActive(false);
			}
			
			// Claiming tier 1 adds 2 stars to both totals, persists them, marks completed, and
			// switches the card to tier 2 texts. Example: balance 30 becomes 32.
			if (PlayerPrefs.GetInt("achievement1completed") != 1 && PlayerPrefs.GetInt("achievement1achieved") == 1) {
				//achievement 1 not completed and achieved
				totalstars = totalstars + 2;
				PlayerPrefs.SetInt("Totalstarsingame", totalstars);
				totalstarsforachvments = totalstarsforachvments + 2;
				PlayerPrefs.SetInt("Totalstarsforachievements", totalstarsforachvments);
				total_stars.text = totalstars.ToString();
				PlayerPrefs.SetInt("achievement1completed", 1);
				ach1ac = true;
				ach1b = true;
				achievement1.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[1];
				achievement1.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Bring it on! II";
				achievement1.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "4";
				achievement1.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Complete 40 levels in campaign";
				achvment7starcollection();
				// If tier 2 was already met, the claim button stays visible for an immediate
				// second claim. Both paths return early; checkAchvmentAnim, which greys first,
				// stands in for the trailing calls at the end of this method.
				if (PlayerPrefs.GetInt("achievement2achieved") == 1) {
					//achievement 2 achieved
					achievement1.transform.FindChild("waitText").gameObject.SetActive(false); //wait for claim
					achievement1.transform.FindChild("AchievementButton").gameObject.SetActive(true);
					checkAchvmentAnim();
					return;
				}
				else {
					//achievement 2 not achieved
					achievement1.transform.FindChild("waitText").gameObject.SetActive(true);
					achievement1.transform.FindChild("waitText").gameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("maxlevelbyuser").ToString() + "/40";
					achievement1.transform.FindChild("AchievementButton").gameObject.SetActive(false);
					checkAchvmentAnim();
					return;
				}

			}
			else if (PlayerPrefs.GetInt("achievement2completed") != 1 && PlayerPrefs.GetInt("achievement2achieved") == 1) {
				//achievement 2 not completed
				totalstars = totalstars + 4;
				PlayerPrefs.SetInt("Totalstarsingame", totalstars);
				totalstarsforachvments = totalstarsforachvments + 4;
				PlayerPrefs.SetInt("Totalstarsforachievements", totalstarsforachvments);
				total_stars.text = totalstars.ToString();
				PlayerPrefs.SetInt("achievement2completed", 1);
				ach1bc = true;
				ach1c = true;

				achievement1.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[2];
				achievement1.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Bring it on! III";
				achievement1.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "10";
				achievement1.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Complete 80 levels in campaign";
				achvment7starcollection();
				if (PlayerPrefs.GetInt("achievement3achieved") == 1) {
					//achievement 3 achieved
					achievement1.transform.FindChild("waitText").gameObject.SetActive(false); //wait for claim
					achievement1.transform.FindChild("AchievementButton").gameObject.SetActive(true);
					checkAchvmentAnim();
					return;
				}
				else {
					//achievement 3 not achieved
					achievement1.transform.FindChild("waitText").gameObject.SetActive(true);
					achievement1.transform.FindChild("waitText").gameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("maxlevelbyuser").ToString() + "/80";
					achievement1.transform.FindChild("AchievementButton").gameObject.SetActive(false);
					checkAchvmentAnim();
					return;
				}
			}
			else if (PlayerPrefs.GetInt("achievement3completed") != 1 && PlayerPrefs.GetInt("achievement3achieved") == 1) {
				//achievement 3 not completed
				totalstars = totalstars + 10;
				PlayerPrefs.SetInt("Totalstarsingame", totalstars);
				totalstarsforachvments = totalstarsforachvments + 10;
				PlayerPrefs.SetInt("Totalstarsforachievements", totalstarsforachvments);
				total_stars.text = totalstars.ToString();
				PlayerPrefs.SetInt("achievement3completed", 1);
				ach1cc = true;
				achvment7starcollection();
				achievement1.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[2];
				achievement1.transform.FindChild("waitText").gameObject.SetActive(false);
				achievement1.transform.FindChild("rewardIcon").gameObject.SetActive(false);
				achievement1.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = " ";
				achievement1.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Achievement completed!";
				achievement1.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}
		}
		else if (i == 2) {
			if(achievement2.transform.FindChild("rewardIcon").gameObject.activeSelf) {
				rewardIconanim2.transform.SetParent(GameObject.Find("StarParent").transform,true);
				LeanTween.moveLocal(rewardIconanim2.gameObject,rewardIconanim2.GetComponent<UIAchievementStarHandler>().destinationPos,0.5f).setOnComplete(()=>{
					if(achievement2.transform.FindChild("rewardIcon").gameObject.activeSelf) {
						rewardIconanim2.transform.SetParent(achievement2.transform,true);
						rewardIconanim2.transform.localPosition=rewardIconanim2.GetComponent<UIAchievementStarHandler>().startposinoriginalparent;
					}
				});
			}
			if(!achievement2.transform.FindChild("rewardIcon").gameObject.activeSelf) {
				rewardIconanim2.gameObject.SetActive(false);
			}

			// Card 2 pays 2 stars on each of its three tiers.
			if (PlayerPrefs.GetInt("achievement4completed") != 1 && PlayerPrefs.GetInt("achievement4achieved") == 1) {
				//achievement 4 not completed

				totalstars = totalstars + 2;
				PlayerPrefs.SetInt("Totalstarsingame", totalstars);
				total_stars.text = totalstars.ToString();
				totalstarsforachvments = totalstarsforachvments + 2;
				PlayerPrefs.SetInt("Totalstarsforachievements", totalstarsforachvments);
				PlayerPrefs.SetInt("achievement4completed", 1);
				ach2ac = true;
				ach2b = true;
				achievement2.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[4];
				achievement2.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Rash Driving! II";
				achievement2.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "2";
				achievement2.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Crash into 4 objects in one run";
				achvment7starcollection();
				if (PlayerPrefs.GetInt("achievement5achieved") == 1) {
					achievement2.transform.FindChild("AchievementButton").gameObject.SetActive(true);
					checkAchvmentAnim();
					return;
				}
				else {
					achievement2.transform.FindChild("AchievementButton").gameObject.SetActive(false);
					checkAchvmentAnim();
					return;
				}

			}
			else if (PlayerPrefs.GetInt("achievement5completed") != 1 && PlayerPrefs.GetInt("achievement5achieved") == 1) {
				//achievement 5 not completed
				totalstars = totalstars + 2;
				PlayerPrefs.SetInt("Totalstarsingame", totalstars);
				total_stars.text = totalstars.ToString();
				totalstarsforachvments = totalstarsforachvments + 2;
				PlayerPrefs.SetInt("Totalstarsforachievements", totalstarsforachvments);
				PlayerPrefs.SetInt("achievement5completed", 1);
				ach2bc = true;
				ach2c = true;

				achievement2.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[5];
				achievement2.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Rash Driving! III";
				achievement2.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "2";
				achievement2.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Crash into 6 objects in one run";
				achvment7starcollection();
				if (PlayerPrefs.GetInt("achievement6achieved") == 1) {
					achievement2.transform.FindChild("AchievementButton").gameObject.SetActive(true);
					checkAchvmentAnim();
					return;
				}
				else {
					achievement2.transform.FindChild("AchievementButton").gameObject.SetActive(false);
					checkAchvmentAnim();
					return;
				}
			
			}
			else if (PlayerPrefs.GetInt("achievement6completed") != 1 && PlayerPrefs.GetInt("achievement6achieved") == 1) {
				//achievement 6 not completed

				totalstars = totalstars + 2;
				PlayerPrefs.SetInt("Totalstarsingame", totalstars);
				total_stars.text = totalstars.ToString();
				totalstarsforachvments = totalstarsforachvments + 2;
				PlayerPrefs.SetInt("Totalstarsforachievements", totalstarsforachvments);
				PlayerPrefs.SetInt("achievement6completed", 1);
				ach2cc = true;
				achvment7starcollection();
				achievement2.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[5];
				achievement2.transform.FindChild("rewardIcon").gameObject.SetActive(false);
				achievement2.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = " ";
				achievement2.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Achievement completed!";
				achievement2.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}
		}
		else if (i == 3) {
			if(achievement3.transform.FindChild("rewardIcon").gameObject.activeSelf) {
				rewardIconanim3.transform.SetParent(GameObject.Find("StarParent").transform,true);
				LeanTween.moveLocal(rewardIconanim3.gameObject,rewardIconanim3.GetComponent<UIAchievementStarHandler>().destinationPos,0.5f).setOnComplete(()=>{
					if(achievement3.transform.FindChild("rewardIcon").gameObject.activeSelf) {
						rewardIconanim3.transform.SetParent(achievement3.transform,true);
						rewardIconanim3.transform.localPosition=rewardIconanim3.GetComponent<UIAchievementStarHandler>().startposinoriginalparent;
					}
				});
			}
			if(!achievement3.transform.FindChild("rewardIcon").gameObject.activeSelf) {
				rewardIconanim3.gameObject.SetActive(false);
			}

			// Single tier: pays 2 stars and finishes the card in one step.
			if (PlayerPrefs.GetInt("achievement7completed") != 1 && PlayerPrefs.GetInt("achievement7achieved") == 1) {
				totalstars = totalstars + 2;
				PlayerPrefs.SetInt("Totalstarsingame", totalstars);
				totalstarsforachvments = totalstarsforachvments + 2;
				PlayerPrefs.SetInt("Totalstarsforachievements", totalstarsforachvments);
				total_stars.text = totalstars.ToString();
				PlayerPrefs.SetInt("achievement7completed", 1);
				achievement3.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[6];
				achievement3.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = " ";
				achievement3.transform.FindChild("rewardIcon").gameObject.SetActive(false);
				achievement3.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Achievement completed!";
				achievement3.transform.FindChild("AchievementButton").gameObject.SetActive(false);
				achvment7starcollection();
			}
		}
		else if (i == 4) {
			// From card 4 onward, hiding the reward star happens inside the flight completion
			// callback instead of before the claim.
			if(achievement4.transform.FindChild("rewardIcon").gameObject.activeSelf) {
				rewardIconanim4.transform.SetParent(GameObject.Find("StarParent").transform,true);
				LeanTween.moveLocal(rewardIconanim4.gameObject,rewardIconanim4.GetComponent<UIAchievementStarHandler>().destinationPos,0.5f).setOnComplete(()=>{
					if(achievement4.transform.FindChild("rewardIcon").gameObject.activeSelf) {
						rewardIconanim4.transform.SetParent(achievement4.transform,true);
						rewardIconanim4.transform.localPosition=rewardIconanim4.GetComponent<UIAchievementStarHandler>().startposinoriginalparent;
					}
					if(!achievement4.transform.FindChild("rewardIcon").gameObject.activeSelf) {
						rewardIconanim4.gameObject.SetActive(false);
					}
				});
			}

			// Tier 1 of card 4 pays 4 stars. The next tier's button is shown right away if
			// achievement9 was already met.
			if (PlayerPrefs.GetInt("achievement8completed") != 1 && PlayerPrefs.GetInt("achievement8achieved") == 1) {
				totalstars = totalstars + 4;
				PlayerPrefs.SetInt("Totalstarsingame", totalstars);
				totalstarsforachvments = totalstarsforachvments + 4;
				PlayerPrefs.SetInt("Totalstarsforachievements", totalstarsforachvments);
				total_stars.text = totalstars.ToString();
				PlayerPrefs.SetInt("achievement8completed", 1);
				ach4b = true;
				achievement4.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[8];
				achievement4.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "The Survivor II";
				achievement4.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "10";
				achievement4.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Refill health 5 times in Versus mode.";
				achvment7starcollection();
				if (PlayerPrefs.GetInt("achievement9achieved") == 1) {
					achievement4.transform.FindChild("AchievementButton").gameObject.SetActive(true);
					checkAchvmentAnim();
					return;
				}
				else {
					achievement4.transform.FindChild("AchievementButton").gameObject.SetActive(false);
					checkAchvmentAnim();
					return;
				}

			}
			else if (PlayerPrefs.GetInt("achievement9completed") != 1 && PlayerPrefs.GetInt("achievement9achieved") == 1) {
				totalstars = totalstars + 10;
				PlayerPrefs.SetInt("Totalstarsingame", totalstars);
				totalstarsforachvments = totalstarsforachvments + 10;
				PlayerPrefs.SetInt("Totalstarsforachievements", totalstarsforachvments);
				total_stars.text = totalstars.ToString();
				PlayerPrefs.SetInt("achievement9completed", 1);
				achvment7starcollection();
				achievement4.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[8];
				achievement4.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = " ";
				achievement4.transform.FindChild("rewardIcon").gameObject.SetActive(false);
				achievement4.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Achievement completed!";
				achievement4.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}
		}
		else if (i == 5) {
			if(achievement5.transform.FindChild("rewardIcon").gameObject.activeSelf) {
				rewardIconanim5.transform.SetParent(GameObject.Find("StarParent").transform,true);
				LeanTween.moveLocal(rewardIconanim5.gameObject,rewardIconanim5.GetComponent<UIAchievementStarHandler>().destinationPos,0.5f).setOnComplete(()=>{
					if(achievement5.transform.FindChild("rewardIcon").gameObject.activeSelf) {
						rewardIconanim5.transform.SetParent(achievement5.transform,true);
						rewardIconanim5.transform.localPosition=rewardIconanim5.GetComponent<UIAchievementStarHandler>().startposinoriginalparent;
					}
					if(!achievement5.transform.FindChild("rewardIcon").gameObject.activeSelf) {
						rewardIconanim5.gameObject.SetActive(false);
					}
				});
			}
			// The button is hidden before the check, so a second click on a finished single-tier
			// card does nothing more.
			achievement5.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			if (PlayerPrefs.GetInt("achievement10completed") != 1 && PlayerPrefs.GetInt("achievement10achieved") == 1) {
				totalstars = totalstars + 2;
				PlayerPrefs.SetInt("Totalstarsingame", totalstars);
				totalstarsforachvments = totalstarsforachvments + 2;
				PlayerPrefs.SetInt("Totalstarsforachievements", totalstarsforachvments);
				total_stars.text = totalstars.ToString();
				PlayerPrefs.SetInt("achievement10completed", 1);
				achvment7starcollection();
				achievement5.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[9];
				achievement5.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = " ";
				achievement5.transform.FindChild("rewardIcon").gameObject.SetActive(false);
				achievement5.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Achievement completed!";
				achievement5.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}
		}
		else if (i == 6) {
			//laste achvmt
			
			if(achievement6.transform.FindChild("rewardIcon").gameObject.activeSelf) {
				rewardIconanim6.transform.SetParent(GameObject.Find("StarParent").transform,true);
				LeanTween.moveLocal(rewardIconanim6.gameObject,rewardIconanim6.GetComponent<UIAchievementStarHandler>().destinationPos,0.5f).setOnComplete(()=>{
					if(achievement6.transform.FindChild("rewardIcon").gameObject.activeSelf) {
						rewardIconanim6.transform.SetParent(achievement6.transform,true);
						rewardIconanim6.transform.localPosition=rewardIconanim6.GetComponent<UIAchievementStarHandler>().startposinoriginalparent;
					}
					if(!achievement6.transform.FindChild("rewardIcon").gameObject.activeSelf) {
						rewardIconanim6.gameObject.SetActive(false);
					}
				});
			}
			// Same single-tier pattern as card 5, paying 5 stars.
			achievement6.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			if (PlayerPrefs.GetInt("achievement11completed") != 1 && PlayerPrefs.GetInt("achievement11achieved") == 1) {
				totalstars = totalstars + 5;
				PlayerPrefs.SetInt("Totalstarsingame", totalstars);
				totalstarsforachvments = totalstarsforachvments + 5;
				PlayerPrefs.SetInt("Totalstarsforachievements", totalstarsforachvments);
				total_stars.text = totalstars.ToString();
				PlayerPrefs.SetInt("achievement11completed", 1);
				achvment7starcollection();
				achievement6.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[10];
				achievement6.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = " ";
				achievement6.transform.FindChild("rewardIcon").gameObject.SetActive(false);
				achievement6.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Achievement completed!";
				achievement6.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}
		}
		else if (i == 7) {
			if(achievement7.transform.FindChild("rewardIcon").gameObject.activeSelf) {
				rewardIconanim7.transform.SetParent(GameObject.Find("StarParent").transform,true);
				LeanTween.moveLocal(rewardIconanim7.gameObject,rewardIconanim7.GetComponent<UIAchievementStarHandler>().destinationPos,0.5f).setOnComplete(()=>{
					if(achievement7.transform.FindChild("rewardIcon").gameObject.activeSelf) {
						rewardIconanim7.transform.SetParent(achievement7.transform,true);
						rewardIconanim7.transform.localPosition=rewardIconanim7.GetComponent<UIAchievementStarHandler>().startposinoriginalparent;
					}
					if(!achievement7.transform.FindChild("rewardIcon").gameObject.activeSelf) {
						rewardIconanim7.gameObject.SetActive(false);
					}
				});
			}
			// Each claim on card 7 also raises totalstarsforachvments, which is card 7's own
			// progress. Example: 48 plus a 2-star claim shows 50/100 after switching to tier 2.
			if (PlayerPrefs.GetInt("achievement12completed") != 1 && PlayerPrefs.GetInt("achievement12achieved") == 1) {
				totalstars = totalstars + 2;
				PlayerPrefs.SetInt("Totalstarsingame", totalstars);
				totalstarsforachvments = totalstarsforachvments + 2;
				PlayerPrefs.SetInt("Totalstarsforachievements", totalstarsforachvments);
				total_stars.text = totalstars.ToString();
				PlayerPrefs.SetInt("achievement12completed", 1);
				ach7ac = true;
				ach7b = true;

				achievement7.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[12];
				achievement7.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Bling,Bling! II";
				achievement7.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "4";
				achievement7.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Collect 100 stars";
				achvment7starcollection();
				if (PlayerPrefs.GetInt("achievement13achieved") == 1) {
					//achievement 13 achieved
					achievement7.transform.FindChild("waitText").gameObject.SetActive(false); //wait for claim
					achievement7.transform.FindChild("AchievementButton").gameObject.SetActive(true);
					checkAchvmentAnim();
					return;
				}
				else {
					//achievement 13 not achieved
					achievement7.transform.FindChild("waitText").gameObject.SetActive(true);
					achievement7.transform.FindChild("waitText").gameObject.GetComponent<Text>().text = totalstarsforachvments.ToString() + "/100";
					achievement7.transform.FindChild("AchievementButton").gameObject.SetActive(false);
					checkAchvmentAnim();
					return;
				}
			}
			else if (PlayerPrefs.GetInt("achievement13completed") != 1 && PlayerPrefs.GetInt("achievement13achieved") == 1) {
				totalstars = totalstars + 4;
				PlayerPrefs.SetInt("Totalstarsingame", totalstars);
				totalstarsforachvments = totalstarsforachvments + 4;
				PlayerPrefs.SetInt("Totalstarsforachievements", totalstarsforachvments);
				total_stars.text = totalstars.ToString();

				PlayerPrefs.SetInt("achievement13completed", 1);
				ach7bc = true;
				ach7c = true;

				achievement7.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[13];
				achievement7.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Bling,Bling! III";
				achievement7.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "8";
				achievement7.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Collect 200 stars";
				achvment7starcollection();
				if (PlayerPrefs.GetInt("achievement14achieved") == 1) {
					achievement7.transform.FindChild("waitText").gameObject.SetActive(false); //wait for claim
					achievement7.transform.FindChild("AchievementButton").gameObject.SetActive(true);
					checkAchvmentAnim();
					return;
				}
				else {
					achievement7.transform.FindChild("waitText").gameObject.SetActive(true);
					achievement7.transform.FindChild("waitText").gameObject.GetComponent<Text>().text = totalstarsforachvments.ToString() + "/200";
					achievement7.transform.FindChild("AchievementButton").gameObject.SetActive(false);
					checkAchvmentAnim();
					return;
				}
			
			}
			else if (PlayerPrefs.GetInt("achievement14completed") != 1 && PlayerPrefs.GetInt("achievement14achieved") == 1) {
				totalstars = totalstars + 8;
				PlayerPrefs.SetInt("Totalstarsingame", totalstars);
				totalstarsforachvments = totalstarsforachvments + 8;
				PlayerPrefs.SetInt("Totalstarsforachievements", totalstarsforachvments);
				total_stars.text = totalstars.ToString();
				PlayerPrefs.SetInt("achievement14completed", 1);
				ach7cc = true;
				achvment7starcollection();
				achievement7.transform.FindChild("waitText").gameObject.SetActive(false);
				achievement7.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[13];
				achievement7.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = " ";
				achievement7.transform.FindChild("rewardIcon").gameObject.SetActive(false);
				achievement7.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Achievement completed!";
				achievement7.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}
		}
		else if (i == 8) {
			if(achievement8.transform.FindChild("rewardIcon").gameObject.activeSelf) {
				rewardIconanim8.transform.SetParent(GameObject.Find("StarParent").transform,true);
				LeanTween.moveLocal(rewardIconanim8.gameObject,rewardIconanim8.GetComponent<UIAchievementStarHandler>().destinationPos,0.5f).setOnComplete(()=>{
					if(achievement8.transform.FindChild("rewardIcon").gameObject.activeSelf) {
						rewardIconanim8.transform.SetParent(achievement8.transform,true);
						rewardIconanim8.transform.localPosition=rewardIconanim8.GetComponent<UIAchievementStarHandler>().startposinoriginalparent;
					}
					if(!achievement8.transform.FindChild("rewardIcon").gameObject.activeSelf) {
						rewardIconanim8.gameObject.SetActive(false);
					}
				});
			}
			// Tier 1 of card 8 pays 2 stars; tier 2 shows threestarcollectedlevel out of 5.
			if (PlayerPrefs.GetInt("achievement15completed") != 1 && PlayerPrefs.GetInt("achievement15achieved") == 1) {

				totalstars = totalstars + 2;
				PlayerPrefs.SetInt("Totalstarsingame", totalstars);
				totalstarsforachvments = totalstarsforachvments + 2;
				PlayerPrefs.SetInt("Totalstarsforachievements", totalstarsforachvments);
				total_stars.text = totalstars.ToString();
				PlayerPrefs.SetInt("achievement15completed", 1);
				ach8ac = true;
				ach8b = true;
				achievement8.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[15];
				achievement8.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Starry Eyed II";
				achievement8.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "5";
				achievement8.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Collect 3 stars in 5 levels";
				achvment7starcollection();
				if (PlayerPrefs.GetInt("achievement16achieved") == 1) {
					//achievement 16 achieved
					achievement8.transform.FindChild("waitText").gameObject.SetActive(false); //wait for claim
					achievement8.transform.FindChild("AchievementButton").gameObject.SetActive(true);
					checkAchvmentAnim();
					return;
				}
				else {
					//achievement 16 not achieved
					achievement8.transform.FindChild("waitText").gameObject.SetActive(true);
					achievement8.transform.FindChild("waitText").gameObject.GetComponent<Text>().text = threestarcollectedlevel.ToString() + "/5";
					achievement8.transform.FindChild("AchievementButton").gameObject.SetActive(false);
					checkAchvmentAnim();
					return;
				}
			}
			else if (PlayerPrefs.GetInt("achievement16completed") != 1 && PlayerPrefs.GetInt("achievement16achieved") == 1) {
				totalstars = totalstars + 5;
				PlayerPrefs.SetInt("Totalstarsingame", totalstars);
				totalstarsforachvments = totalstarsforachvments + 5;
				PlayerPrefs.SetInt("Totalstarsforachievements", totalstarsforachvments);
				total_stars.text = totalstars.ToString();

				PlayerPrefs.SetInt("achievement16completed", 1);
				ach8bc = true;
				achvment7starcollection();
				achievement8.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[15];
				achievement8.transform.FindChild("waitText").gameObject.SetActive(false);
				achievement8.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = " ";
				achievement8.transform.FindChild("rewardIcon").gameObject.SetActive(false);
				achievement8.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Achievement completed!";
				achievement8.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}
		}
		else if (i == 9) {
			if(achievement9.transform.FindChild("rewardIcon").gameObject.activeSelf) {
				rewardIconanim9.transform.SetParent(GameObject.Find("StarParent").transform,true);
				LeanTween.moveLocal(rewardIconanim9.gameObject,rewardIconanim9.GetComponent<UIAchievementStarHandler>().destinationPos,0.5f).setOnComplete(()=>{
					if(achievement9.transform.FindChild("rewardIcon").gameObject.activeSelf) {
						rewardIconanim9.transform.SetParent(achievement9.transform,true);
						rewardIconanim9.transform.localPosition=rewardIconanim9.GetComponent<UIAchievementStarHandler>().startposinoriginalparent;
					}
					if(!achievement9.transform.FindChild("rewardIcon").gameObject.activeSelf) {
						rewardIconanim9.gameObject.SetActive(false);
					}
				});
			}
			// Card 9 tiers pay 2, 4 and 10 stars, matching the reward texts set in checkAchvments.
			if (PlayerPrefs.GetInt("achievement17completed") != 1 && PlayerPrefs.GetInt("achievement17achieved") == 1) {
				//achievement 17 not completed

				totalstars = totalstars + 2;
				PlayerPrefs.SetInt("Totalstarsingame", totalstars);
				totalstarsforachvments = totalstarsforachvments + 2;
				PlayerPrefs.SetInt("Totalstarsforachievements", totalstarsforachvments);
				total_stars.text = totalstars.ToString();

				PlayerPrefs.SetInt("achievement17completed", 1);
				ach9ac = true;
				ach9b = true;
				achievement9.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[17];
				achievement9.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Gone Pro II";
				achievement9.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "4";
				achievement9.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Score 60000 in endless";
				achvment7starcollection();
				if (PlayerPrefs.GetInt("achievement18achieved") == 1) {
					achievement9.transform.FindChild("AchievementButton").gameObject.SetActive(true);
					checkAchvmentAnim();
					return;
				}
				else {
					achievement9.transform.FindChild("AchievementButton").gameObject.SetActive(false);
					checkAchvmentAnim();
					return;
				}
			}
			else if (PlayerPrefs.GetInt("achievement18completed") != 1 && PlayerPrefs.GetInt("achievement18achieved") == 1) {
				totalstars = totalstars + 4;
				PlayerPrefs.SetInt("Totalstarsingame", totalstars);
				totalstarsforachvments = totalstarsforachvments + 4;
				PlayerPrefs.SetInt("Totalstarsforachievements", totalstarsforachvments);
				total_stars.text = totalstars.ToString();
				PlayerPrefs.SetInt("achievement18completed", 1);
				achvment7starcollection();
				ach9bc = true;
				ach9c = true;
				achievement9.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[18];
				achievement9.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Gone Pro III";
				achievement9.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "10";
				achievement9.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Score 150000 in endless";
				achvment7starcollection();
				if (PlayerPrefs.GetInt("achievement19achieved") == 1) {
					achievement9.transform.FindChild("AchievementButton").gameObject.SetActive(true);
					checkAchvmentAnim();
					return;
				}
				else {
					achievement9.transform.FindChild("AchievementButton").gameObject.SetActive(false);
					checkAchvmentAnim();
					return;
				}

			}
			else if (PlayerPrefs.GetInt("achievement19completed") != 1 && PlayerPrefs.GetInt("achievement19achieved") == 1) {
				totalstars = totalstars + 10;
				PlayerPrefs.SetInt("Totalstarsingame", totalstars);
				totalstarsforachvments = totalstarsforachvments + 10;
				PlayerPrefs.SetInt("Totalstarsforachievements", totalstarsforachvments);
				total_stars.text = totalstars.ToString();
				PlayerPrefs.SetInt("achievement19completed", 1);
				achvment7starcollection();
				ach9cc = true;
				achievement9.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[18];
				achievement9.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = " ";
				achievement9.transform.FindChild("rewardIcon").gameObject.SetActive(false);
				achievement9.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Achievement completed!";
				achievement9.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}
		}
		else if (i == 10) {
			if(achievement10.transform.FindChild("rewardIcon").gameObject.activeSelf) {
				rewardIconanim10.transform.SetParent(GameObject.Find("StarParent").transform,true);
				LeanTween.moveLocal(rewardIconanim10.gameObject,rewardIconanim10.GetComponent<UIAchievementStarHandler>().destinationPos,0.5f).setOnComplete(()=>{
					if(achievement10.transform.FindChild("rewardIcon").gameObject.activeSelf) {
						rewardIconanim10.transform.SetParent(achievement10.transform,true);
						rewardIconanim10.transform.localPosition=rewardIconanim10.GetComponent<UIAchievementStarHandler>().startposinoriginalparent;
					}
					if(!achievement10.transform.FindChild("rewardIcon").gameObject.activeSelf) {
						rewardIconanim10.gameObject.SetActive(false);
					}
				});
			}
			// Single-tier card paying 10 stars.
			if (PlayerPrefs.GetInt("achievement20completed") != 1 && PlayerPrefs.GetInt("achievement20achieved") == 1) {
				totalstars = totalstars + 10;
				PlayerPrefs.SetInt("Totalstarsingame", totalstars);
				totalstarsforachvments = totalstarsforachvments + 10;
				PlayerPrefs.SetInt("Totalstarsforachievements", totalstarsforachvments);
				total_stars.text = totalstars.ToString();
				PlayerPrefs.SetInt("achievement20completed", 1);
				achievement10.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[19];
				achievement10.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = " ";
				achievement10.transform.FindChild("rewardIcon").gameObject.SetActive(false);
				achievement10.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Achievement completed!";
				achievement10.transform.FindChild("AchievementButton").gameObject.SetActive(false);
				achievement10.transform.FindChild("waitText").gameObject.SetActive(false);
				achvment7starcollection();
			}
		}
		else if (i == 11) {
			if(achievement11.transform.FindChild("rewardIcon").gameObject.activeSelf) {
				rewardIconanim11.transform.SetParent(GameObject.Find("StarParent").transform,true);
				LeanTween.moveLocal(rewardIconanim11.gameObject,rewardIconanim11.GetComponent<UIAchievementStarHandler>().destinationPos,0.5f).setOnComplete(()=>{
					if(achievement11.transform.FindChild("rewardIcon").gameObject.activeSelf) {
						rewardIconanim11.transform.SetParent(achievement11.transform,true);
						rewardIconanim11.transform.localPosition=rewardIconanim11.GetComponent<UIAchievementStarHandler>().startposinoriginalparent;
					}
					if(!achievement11.transform.FindChild("rewardIcon").gameObject.activeSelf) {
						rewardIconanim11.gameObject.SetActive(false);
					}
				});
			}
			// Both tiers of card 11 pay 4 stars; tier 2 shows totalretries out of 50.
			if (PlayerPrefs.GetInt("achievement21completed") != 1 && PlayerPrefs.GetInt("achievement21achieved") == 1) {
				//achievement 21 not completed
				totalstars = totalstars + 4;
				PlayerPrefs.SetInt("Totalstarsingame", totalstars);
				totalstarsforachvments = totalstarsforachvments + 4;
				PlayerPrefs.SetInt("Totalstarsforachievements", totalstarsforachvments);
				total_stars.text = totalstars.ToString();
				PlayerPrefs.SetInt("achievement21completed", 1);
				ach11ac = true;
				ach11b = true;
				achievement11.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[21];
				achievement11.transform.FindChild("achievementText").gameObject.GetComponent<Text>().text = "Not Giving Up! II";
				achievement11.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = "4";
				achievement11.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Use 50 retries";
				achvment7starcollection();
				if (PlayerPrefs.GetInt("achievement22achieved") == 1) {
					achievement11.transform.FindChild("waitText").gameObject.SetActive(false); //wait for claim
					achievement11.transform.FindChild("AchievementButton").gameObject.SetActive(true);
					checkAchvmentAnim();
					return;
				}
				else {
					achievement11.transform.FindChild("waitText").gameObject.SetActive(true);
					achievement11.transform.FindChild("waitText").gameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("totalretries").ToString() + "/50";
					achievement11.transform.FindChild("AchievementButton").gameObject.SetActive(false);
					checkAchvmentAnim();
					return;
				}
			}
			else if (PlayerPrefs.GetInt("achievement22completed") != 1 && PlayerPrefs.GetInt("achievement22achieved") == 1) {
				//achievement 22 not completed
				totalstars = totalstars + 4;
				PlayerPrefs.SetInt("Totalstarsingame", totalstars);
				totalstarsforachvments = totalstarsforachvments + 4;
				PlayerPrefs.SetInt("Totalstarsforachievements", totalstarsforachvments);
				total_stars.text = totalstars.ToString();
				PlayerPrefs.SetInt("achievement22completed", 1);
				ach11bc = true;
				Debug.Log("Completed 22");
				achvment7starcollection();

				achievement11.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().sprite = achicons[21];
				achievement11.transform.FindChild("waitText").gameObject.SetActive(false);
				achievement11.transform.FindChild("rewardText").gameObject.GetComponent<Text>().text = " ";
				achievement11.transform.FindChild("rewardIcon").gameObject.SetActive(false);
				achievement11.transform.FindChild("achievementTextSub").gameObject.GetComponent<Text>().text = "Achievement completed!";
				achievement11.transform.FindChild("AchievementButton").gameObject.SetActive(false);
			}
		}
		// Reached only by paths that did not return early, and by clicks that claimed nothing.
		achvment7starcollection();
		greyAchvments();
	}
	/// <summary>
	/// Staggered entry animation. The prop bar starts at once, the bottom bar after 0.4 seconds,
	/// and both top bars after 0.8 seconds. Inside each panel, every transform not tagged DontScale
	/// grows from zero, each 0.05 seconds after the previous one.
	/// </summary>
	void triggerStartTweens() {
		float delayTime = 0f;
		can_carpropbar.transform.localPosition = can_carpropbar.inActivePosition;
		LeanTween.moveLocal(can_carpropbar.gameObject, can_carpropbar.activePosition, 0.75f).setDelay(delayTime).setEase(LeanTweenType.easeOutBack);
		UIEffects.scaleElement(can_carpropbar.gameObject, can_carpropbar.inActiveScale, can_carpropbar.activeScale, 0.75f, 0f);
		// GetComponentsInChildren includes the panel's own transform, so the root also gets a
		// zero-to-one scale tween unless it is tagged DontScale.
		foreach(Transform childElements in can_carpropbar.gameObject.GetComponentsInChildren<Transform>()) {
			if(!childElements.CompareTag("DontScale")) {
				UIEffects.scaleElement(childElements.gameObject, Vector3.zero, Vector3.one, 1f, delayTime);
				delayTime = delayTime + 0.05f;
			}
		}
		delayTime = 0f;
		
		// Example: with three scalable transforms, the bottom bar's children start at 0.4, 0.45
		// and 0.5 seconds.
		delayTime = delayTime + 0.4f;
		can_bottombar.transform.localPosition = can_bottombar.inActivePosition; 
		can_bottombar.transform.localScale = can_bottombar.inActiveScale;
		LeanTween.moveLocal(can_bottombar.gameObject, can_bottombar.activePosition, 0.75f).setDelay(delayTime).setEase(LeanTweenType.easeInOutQuad);
		UIEffects.scaleElement(can_bottombar.gameObject, can_bottombar.inActiveScale, can_bottombar.activeScale, 0.75f, delayTime);
		foreach(Transform childElements in can_bottombar.gameObject.GetComponentsInChildren<Transform>()) {
			if(!childElements.CompareTag("DontScale")) {
				UIEffects.scaleElement(childElements.gameObject, Vector3.zero, Vector3.one, 1f, delayTime);
				delayTime = delayTime + 0.05f;
			}
		}
		delayTime = 0f;
		
		delayTime = delayTime + 0.8f;
		can_topbarLeft.transform.localPosition = can_topbarLeft.inActivePosition; 
		LeanTween.moveLocal(can_topbarLeft.gameObject, can_topbarLeft.activePosition, 0.5f).setDelay(delayTime).setEase(LeanTweenType.easeOutBack);
		UIEffects.scaleElement(can_topbarLeft.gameObject, can_topbarLeft.inActiveScale, can_topbarLeft.activeScale, 0.5f, 0f);
		foreach(Transform childElements in can_topbarLeft.gameObject.GetComponentsInChildren<Transform>()) {
			if(!childElements.CompareTag("DontScale")) {
				UIEffects.scaleElement(childElements.gameObject, Vector3.zero, Vector3.one, 1f, delayTime);
				delayTime = delayTime + 0.05f;
			}
		}
		delayTime = 0f;
		
		delayTime = delayTime + 0.8f;
		can_topbarRight.transform.localPosition = can_topbarRight.inActivePosition;
		LeanTween.moveLocal(can_topbarRight.gameObject, can_topbarRight.activePosition, 0.5f).setDelay(delayTime).setEase(LeanTweenType.easeOutBack);
		UIEffects.scaleElement(can_topbarRight.gameObject, can_topbarRight.inActiveScale, can_topbarRight.activeScale, 0.5f, 0f);
		foreach(Transform childElements in can_topbarRight.gameObject.GetComponentsInChildren<Transform>()) {
			if(!childElements.CompareTag("DontScale")) {
				UIEffects.scaleElement(childElements.gameObject, Vector3.zero, Vector3.one, 1f, delayTime);
				delayTime = delayTime + 0.05f;
			}
		}
		delayTime = 0f;
	}

	// Update is called once per frame
	void Update() {

		// Per-frame upkeep runs before input handling, so the "more" button and sign-in icon stay
		// current even on frames that return early.
		moreachvmenthide();

		HandleGAccountinUpdate();

		// Back (Escape on Android) and Space close the topmost open layer. The order is
		// achievements page, then buy-car dialog, then quit dialog, then popup or recommendation,
		// and otherwise the quit dialog opens. Every path returns, so that frame skips swipes,
		// camera movement and the stats panel.
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space)) {

			if (onAchvmentpage) {
				onAchvmentpage = false;
				closeAchievement();
			}
			else {
				if (!onBuycarmenu) {
					Debug.Log("not on car menu");
					//quit menu
					if (!onQuitmenu) {
						// While the permission popup or the recommendation dialog (when
						// mainScript.showingRecco is set) is showing, Back closes it instead of
						// opening the quit menu.
						if (!showingpopup && !mainScript.showingRecco) {
							Debug.Log("in quit menu");
							onQuitmenu = true;
							// The car panels are hidden and swipes blocked while the quit dialog
							// is open; noexit restores both.
							can_bottombar.gameObject.SetActive(false);
							can_carpropbar.gameObject.SetActive(false);
							dontMovecar = true;
							float _delay = 0f;
							can_quit.transform.localPosition =can_quit.inActivePosition;
							LeanTween.moveLocal(can_quit.gameObject, can_quit.activePosition, 0.5f).setDelay(_delay).setEase(LeanTweenType.easeOutBack);
							UIEffects.scaleElement(can_quit.gameObject, can_quit.inActiveScale, can_quit.activeScale, 0.5f, 0f);
							// Children of the quit panel scale in 0.01 seconds apart, faster than
							// the 0.05-second stagger of the entry animation.
							foreach (Transform grandChildElements in can_quit.gameObject.GetComponentsInChildren<Transform>()) {
								if (!grandChildElements.CompareTag("DontScale")) {
									UIEffects.scaleElement(grandChildElements.gameObject, Vector3.zero, Vector3.one, 1f, _delay);
									_delay = _delay + 0.01f;
								}
							}
							_delay = 0f;
							return;
						}
						else {
							if (!mainScript.showingRecco) {
								Debug.Log("Showing pop up");
								closepopup();
								return;
							}
							else{
								Debug.Log("showing reco in Car menu");
								// The recommendation dialog is owned by mainScript, so closing it
								// is delegated there.
								mainObj.GetComponent<mainScript>().handleReNoOK();
								return;
							}
						}
					}
					else {
						Debug.Log("not in quit menu");
						onQuitmenu = false;
						noexit();
						return;
					}
				}
				else {
					Debug.Log("on car menu");
					onBuycarmenu = false;
					nobuycar();
					return;
				}

			}
		}

		// Swipes are read only on frames without a Back press.
		checkCars();

		//camera stuffs
		camPos.x += (currCamPos.x + animPos.x - camPos.x) * Time.deltaTime * 0.99f * 3f;
		camPos.y += (currCamPos.y + animPos.y - camPos.y) * Time.deltaTime * 0.99f * 3f;
		camPos.z += (currCamPos.z - camPos.z) * Time.deltaTime * 0.99f * 3f;

		if (gamenotstarted) {
			if (!starPS.gameObject.activeSelf) {
				starPS.gameObject.SetActive(true);
			}
			// Before Play the camera follows the smoothed camPos and the browsed car spins at 20
			// degrees per second.
			Camera.main.transform.position = camPos;
			carRef[currIndex].transform.Rotate(new Vector3(0f, 1f, 0f), Time.deltaTime * 20f);
			// The far clip plane eases toward 22 at 2.5 × deltaTime per frame.
			Camera.main.farClipPlane += (22f - Camera.main.farClipPlane) * Time.deltaTime * 2.5f;

		}
		if (!gamenotstarted) {
			if (starPS.gameObject.activeSelf) {
				starPS.gameObject.SetActive(false);
			}
			// After Play the camera lerps to the selected car, and that car, not the browsed one,
			// is spun.
			Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, usingcarCamPos, Time.deltaTime * 2.5f);
			carRef[PlayerPrefs.GetInt("carselected")].transform.Rotate(new Vector3(0f, 1f, 0f), Time.deltaTime * 20f);
			// The factor 50.5 × deltaTime is about 0.84 at 60 fps, so the clip plane reaches 10
			// almost at once. At frame times above about 20 ms it is held at 1, so the plane lands
			// on 10 instead of overshooting.
			Camera.main.farClipPlane += (10f - Camera.main.farClipPlane) * Mathf.Min (Time.deltaTime * 50.5f, 1f);
		}
		// Runs on every frame, even with dialogs open. When the browsed car is the selected one,
		// its own bars and stats are shown and copied into the usingcar snapshots used while
		// browsing other cars.
		if (PlayerPrefs.GetInt("carselected") == currIndex) {
			img_usingcar.gameObject.SetActive(true);
			btn_buycar.gameObject.SetActive(false);
			btn_usecar.gameObject.SetActive(false);
			fill1.fillAmount = fill1carselected;
			fill2.fillAmount = fill2carselected;
			fill3.fillAmount = fill3carselected;
			fill1carusingfill = fill1.fillAmount;
			fill2carusingfill = fill2.fillAmount;
			fill3carusingfill = fill3.fillAmount;
			storeusingnocar = nocar;
			usingcarhealthaddup = healthaddup;
			usingcarmagnetaddup = magnetaddup;
			usingcarscoremultiplieraddup = scoremultiplieraddup;
			// The sum cancels to healthaddup, because usingcarhealthaddup was just set equal to
			// it.
			healthaddup_text.text = (usingcarhealthaddup + (healthaddup - usingcarhealthaddup)).ToString();
			healthaddupright_text.text = " ";
			
			// The multiplier has no difference text; it always shows the browsed car's value.
			scoremultiplieraddupright_text.text = "x " + scoremultiplieraddup.ToString();
			magnetaddup_text.text = (usingcarmagnetaddup + (magnetaddup - usingcarmagnetaddup)).ToString();
			magnetaddupright_text.text = " ";
		}
		else {
			img_usingcar.gameObject.SetActive(false);
			// The stats rewrite for other cars is skipped while any dialog sets dontMovecar, which
			// freezes the panel behind the dialog.
			if (!dontMovecar) {
				// The key is built from the index, e.g. "car3bought". An absent key reads 0 and
				// takes the Buy branch below.
				if (PlayerPrefs.GetInt("car" + currIndex + "bought") == 1) {
					btn_buycar.gameObject.SetActive(false);
					btn_usecar.gameObject.SetActive(true);
					// An owned car with a higher index than the selected car is shown as an
					// upgrade: base bars and numbers from the selected car, plus the difference.
					// Example: selected car 1 with health 150 and browsed car 3 with 250 show
					// "150" and " + 100".
					if (nocar > storeusingnocar) {
						fill1.fillAmount = fill1carusingfill;
						fill2.fillAmount = fill2carusingfill;
						fill3.fillAmount = fill3carusingfill;
						healthaddup_text.text = (usingcarhealthaddup).ToString();
						if (healthaddup - usingcarhealthaddup != 0) {
							healthaddupright_text.text = " + " + (healthaddup - usingcarhealthaddup).ToString();
						}
						else {
							healthaddupright_text.text = " ";
						}

						scoremultiplieraddupright_text.text = "x " + scoremultiplieraddup.ToString();
						magnetaddup_text.text = usingcarmagnetaddup.ToString();
						magnetaddupright_text.text = " + " + (magnetaddup - usingcarmagnetaddup).ToString();
					}
					else {
						healthaddup_text.text = (usingcarhealthaddup + (healthaddup - usingcarhealthaddup)).ToString();
						healthaddupright_text.text = " ";
						
						scoremultiplieraddupright_text.text = "x " + scoremultiplieraddup.ToString();
						magnetaddup_text.text = (usingcarmagnetaddup + (magnetaddup - usingcarmagnetaddup)).ToString();
						magnetaddupright_text.text = " ";
						fill1.fillAmount = fill1carselected;
						fill2.fillAmount = fill2carselected;
						fill3.fillAmount = fill3carselected;
					}
				}
				else if (PlayerPrefs.GetInt("car" + currIndex + "bought") == 0) {
					btn_buycar.gameObject.SetActive(true);
					btn_usecar.gameObject.SetActive(false);
					fill1.fillAmount = fill1carusingfill;
					fill2.fillAmount = fill2carusingfill;
					fill3.fillAmount = fill3carusingfill;
					healthaddup_text.text = (usingcarhealthaddup).ToString();
					if (healthaddup - usingcarhealthaddup != 0) {
						healthaddupright_text.text = " + " + (healthaddup - usingcarhealthaddup).ToString();
					}
					else {
						healthaddupright_text.text = " ";
					}

					scoremultiplieraddupright_text.text = "x " + scoremultiplieraddup.ToString();
					magnetaddup_text.text = usingcarmagnetaddup.ToString();
					magnetaddupright_text.text = " + " + (magnetaddup - usingcarmagnetaddup).ToString();
				}
			}
		}
	}

	/// <summary>
	/// Six entries, one per car. Camera x and y stay fixed and only z moves along the row of cars.
	/// </summary>
	void setPoints() {
		transpoints = new Vector3[6];
		rotpoints = new Vector3[6];
		carpos = new Vector3[6];
		carrot = new Vector3[6];

		transpoints[0] = new Vector3(0.39f, 3.04f, -6.27f);
		rotpoints[0] = new Vector3(0f, 214f, 0f);
		transpoints[1] = new Vector3(0.39f, 3.04f, 1.5f);
		rotpoints[1] = new Vector3(0f, 205.5f, 0f);
		transpoints[2] = new Vector3(0.39f, 3.04f, 13.28f);
		rotpoints[2] = new Vector3(0f, 180.5f, 0f);
		transpoints[3] = new Vector3(0.39f, 3.04f, 25.18f);
		rotpoints[3] = new Vector3(0f, 180.5f, 0f);
		transpoints[4] = new Vector3(0.39f, 3.04f, 36.15f);
		rotpoints[4] = new Vector3(0f, 180.5f, 0f);
		transpoints[5] = new Vector3(0.39f, 3.04f, 48.06f);
		rotpoints[5] = new Vector3(0f, 180.5f, 0f);
	}

	/// <summary>
	/// Sets price, bars, stats, scene colour and required level for the car at currIndex. An index
	/// outside 0..5 matches no block and leaves the previous car's values in place. Each call
	/// starts a new 1.5-second colour tween from the current ambient light.
	/// </summary>
	void setCarProperties() {
		Debug.Log("currIndex " + currIndex);
		if (currIndex == 0) {
			costofcar = 0;
			nocar = 0;
			valueofcar.text = "FREE";
			locksatlevel_text.text = " ";
			fill1carselected = 0.1f;
			fill2carselected = 0.1f;
			fill3carselected = 0.1f;
			fillgreen1.fillAmount = 0.1f;
			fillgreen2.fillAmount = 0.1f;
			fillgreen3.fillAmount = 0.1f;
			healthaddup = 100f;
			scoremultiplieraddup = 1f;
			magnetaddup = 100f;
			// The tween drives ambient light, fog and camera background together. The vignette is
			// the same colour darkened by 70/255 on red and 50/255 on green and blue. Example: for
			// car 0 the vignette is about (185/255, 116/255, 0.39).
			Color destcolor = new Color(1f, 166f / 255f, 0.59f);
			LeanTween.value(this.gameObject, RenderSettings.ambientLight, destcolor, 1.5f)
				.setOnUpdate((Color newValue) => {
					RenderSettings.ambientLight = newValue;
					RenderSettings.fogColor = newValue;
					Camera.main.backgroundColor = newValue;
					vignetteImg.color = new Color(newValue.r - 70f/255f, newValue.g - 50f/255f, newValue.b - 50f/255f);
				});
			// No level is needed for the free car, so it is never locked.
			_levelReqd = 0;

		}
		if (currIndex == 1) {
			costofcar = 35;
			nocar = 1;
			valueofcar.text = costofcar.ToString();
			fill1carselected = 0.3f;
			fill2carselected = 0.15f;
			fill3carselected = 0.15f;
			fillgreen1.fillAmount = 0.3f;
			fillgreen2.fillAmount = 0.15f;
			fillgreen3.fillAmount = 0.15f;
			healthaddup = 150f;
			scoremultiplieraddup = 1.5f;
			magnetaddup = 150f;
			Color destcolor = new Color(167f/255f, 255f/255f, 233f/255f);
			LeanTween.value(this.gameObject, RenderSettings.ambientLight, destcolor, 1.5f)
					.setOnUpdate((Color newValue) => {
						RenderSettings.ambientLight = newValue;
						RenderSettings.fogColor = newValue;
						Camera.main.backgroundColor = newValue;
						vignetteImg.color = new Color(newValue.r - 70f/255f, newValue.g - 50f/255f, newValue.b - 50f/255f);
					});
			_levelReqd = 15;
		}
		if (currIndex == 2) {
			costofcar = 50;
			nocar = 2;
			valueofcar.text = costofcar.ToString();
			fill1carselected = 0.3f;
			fill2carselected = 0.5f;
			fill3carselected = 0.2f;
			fillgreen1.fillAmount = 0.3f;
			fillgreen2.fillAmount = 0.5f;
			fillgreen3.fillAmount = 0.2f;
			healthaddup = 150f;
			scoremultiplieraddup = 2f;
			magnetaddup = 200f;
			Color destcolor = new Color(1f, 196f/255f, 218f/255f);
			LeanTween.value(this.gameObject, RenderSettings.ambientLight, destcolor, 1.5f)
					.setOnUpdate((Color newValue) => {
						RenderSettings.ambientLight = newValue;
						RenderSettings.fogColor = newValue;
						Camera.main.backgroundColor = newValue;
						vignetteImg.color = new Color(newValue.r - 70f/255f, newValue.g - 50f/255f, newValue.b - 50f/255f);
					});
			_levelReqd = 35;
		}
		if (currIndex == 3) {
			costofcar = 75;
			nocar = 3;
			valueofcar.text = costofcar.ToString();
			fill1carselected = 0.6f;
			fill2carselected = 0.55f;
			fill3carselected = 0.5f;
			fillgreen1.fillAmount = 0.6f;
			fillgreen2.fillAmount = 0.55f;
			fillgreen3.fillAmount = 0.5f;
			healthaddup = 250f;
			scoremultiplieraddup = 2.5f;
			magnetaddup = 250f;
			Color destcolor = new Color(1f, 126f/255f, 126f/255f);
			LeanTween.value(this.gameObject, RenderSettings.ambientLight, destcolor, 1.5f).setOnUpdate((Color newValue) => {
				RenderSettings.ambientLight = newValue;
				RenderSettings.fogColor = newValue;
				Camera.main.backgroundColor = newValue;
				vignetteImg.color = new Color(newValue.r - 70f/255f, newValue.g - 50f/255f, newValue.b - 50f/255f);
			});
			_levelReqd = 55;
		}
		if (currIndex ==4) {
			costofcar = 90;
			nocar = 4;
			valueofcar.text = costofcar.ToString();
			fill1carselected = 0.6f;
			fill2carselected = 0.8f;
			fill3carselected = 0.8f;
			fillgreen1.fillAmount = 0.6f;
			fillgreen2.fillAmount = 0.8f;
			fillgreen3.fillAmount = 0.8f;
			healthaddup = 250f;
			scoremultiplieraddup = 3f;
			magnetaddup = 300f;
			Color destcolor = new Color(1f, 202f/255f, 167f/255f);
			LeanTween.value(this.gameObject, RenderSettings.ambientLight, destcolor, 1.5f)
					.setOnUpdate((Color newValue) => {
						RenderSettings.ambientLight = newValue;
						RenderSettings.fogColor = newValue;
						Camera.main.backgroundColor = newValue;
						vignetteImg.color = new Color(newValue.r - 70f/255f, newValue.g - 50f/255f, newValue.b - 50f/255f);
					});
			_levelReqd = 75;
		}
		if (currIndex == 5) {
			costofcar = 110;
			nocar = 5;
			valueofcar.text = costofcar.ToString();
			fill1carselected = 1f;
			fill2carselected = 1f;
			fill3carselected = 1f;
			fillgreen1.fillAmount = 1f;
			fillgreen2.fillAmount = 1f;
			fillgreen3.fillAmount = 1f;
			healthaddup = 300f;
			scoremultiplieraddup = 3.5f;
			magnetaddup = 350f;
			Color destcolor = new Color(221f/255f, 221f/255f, 221f/255f);
			LeanTween.value(this.gameObject, RenderSettings.ambientLight, destcolor, 1.5f).setOnUpdate((Color newValue) => {
				RenderSettings.ambientLight = newValue;
				RenderSettings.fogColor = newValue;
				Camera.main.backgroundColor = newValue;
				vignetteImg.color = new Color(newValue.r - 70f/255f, newValue.g - 50f/255f, newValue.b - 50f/255f);
			});
			_levelReqd = 100;
		}
		// Locks the car when the shifted level is below the requirement. Example: stored 30 gives
		// 31; car 2 needs 35, so it shows "Unlocks at level 35" and both buttons stop responding.
		if (maxlvlreached < _levelReqd) {
			lockCar_objUI.gameObject.SetActive(true);
			locksatlevel_text.text = "Unlocks at level " + _levelReqd.ToString();
			btn_buycar.gameObject.GetComponent<Button>().interactable = false;
			btn_usecar.gameObject.GetComponent<Button>().interactable = false;
		}
		else {
			lockCar_objUI.gameObject.SetActive(false);
			btn_buycar.gameObject.GetComponent<Button>().interactable = true;
			btn_usecar.gameObject.GetComponent<Button>().interactable = true;
		}


	}

	/// <summary>
	/// _direc 1 steps forward and -1 steps back, clamped to 0..5. Any other value only re-targets
	/// the camera. At either end setCarProperties still runs and restarts the colour tween.
	/// </summary>
	void moveCars(int _direc) {
		if (_direc == 1) {
			if (currIndex < 5)
				currIndex = currIndex + 1;
		}
		if (_direc == -1) {
			if (currIndex > 0)
				currIndex = currIndex - 1;
		}
		currCamPos = transpoints[currIndex];
		setCarProperties();
	}

	/// <summary>
	/// Loops every two seconds while the swipe tutorial is unfinished: it shows the pointer, slides
	/// it to movePos over one second, snaps it back, waits one second and calls itself again. While
	/// the achievement page is open the loop stops, and closeAchievement starts it again.
	/// </summary>
	void tutorialforchangingcar() {

		if(PlayerPrefs.GetInt("tutorialswipedown")==0 ) {

		
			if(!onAchvmentpage) {
			UIPointerTutorial.gameObject.SetActive(true);
			LeanTween.moveLocal(UIPointerTutorial.gameObject,UIPointerTutorial.GetComponent<UITutorialHandler>().movePos,1f);
			LeanTween.delayedCall(1f,()=>{
			UIPointerTutorial.transform.localPosition=UIPointerTutorial.GetComponent<UITutorialHandler>().initialPos;
			LeanTween.delayedCall(1f,()=>{
				tutorialforchangingcar();
				});
			});
			}
		}
		else {
			if(UIPointerTutorial!=null) {
			UIPointerTutorial.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Unity maps the first touch to mouse button 0 by default, so this reads both mouse and touch.
	/// A drag of 50 pixels or more from the press point moves one car per press.
	/// </summary>
	void checkCars() {
		if (!dontMovecar) {


			if (Input.GetMouseButtonDown(0)) {
				firstPos = Input.mousePosition;
				touchDownStatus = true;
				moveCarStatus = false;
			}
			if (Input.GetMouseButtonUp(0)) {
				touchDownStatus = false;
			}

			if (touchDownStatus) {
				float difference_x = firstPos.x - Input.mousePosition.x;
				float difference_y = firstPos.y - Input.mousePosition.y;
				// difference_y is press y minus current y, so a downward drag of 50 pixels selects
				// the next car. Example: press at 800 and drag to 740 gives 60 and moves to the
				// next car.
				if (difference_y >= 50 && !moveCarStatus) {
					moveCarStatus = true;
					moveCars(1);
					Debug.Log("up");
					difference_y = 0;
					// Only a forward swipe completes the tutorial; the pointer hides half a second
					// later.
					if(checkiftutorialdone==0) {
						PlayerPrefs.SetInt("tutorialswipedown",1);
						LeanTween.delayedCall(0.5f,()=>{
							UIPointerTutorial.gameObject.SetActive(false);
						});
						checkiftutorialdone=1;
					}
				}
				// An upward drag of 50 pixels or more goes to the previous car.
				if (difference_y <= -50 && !moveCarStatus) {
					moveCarStatus = true;
					moveCars(-1);
					Debug.Log("down");
					difference_y = 0;
				}
			}
		}
	}
	/// <summary>
	/// This toggles the settings fan-out. Opening rotates the
	/// gear to -100 on z and slides the music and sign-in buttons to their active positions.
	/// Closing rotates toward -250.
	/// </summary>
	public void handleSetting() {
		settingRot = GameObject.FindGameObjectWithTag("settingicon");
		if (!settingsClosed) {
			
			// The tween starts from eulerAngles, which Unity reports in 0..360. Example: after
			// opening, z reads 260 (which is -100), so closing sweeps 260 down to -250, a
			// 510-degree spin. The next opening then goes from 110 to -100.
			LeanTween.value(settingRot.gameObject,settingRot.gameObject.transform.localRotation.eulerAngles,new Vector3(settingRot.gameObject.transform.localRotation.eulerAngles.x,settingRot.gameObject.transform.localRotation.eulerAngles.y,-250),0.7f).setOnUpdate((Vector3 newVal)=>{
				settingRot.gameObject.transform.localRotation = Quaternion.Euler(newVal);
				
			});
			
			// Both buttons slide back to their hidden positions in 0.25 seconds.
			LeanTween.moveLocal(GPlayservicesObj.gameObject,GPlayservicesObj.GetComponent<UITransformHandler>().inActivePosition,0.25f);
			LeanTween.moveLocal(musicOBj.gameObject,musicOBj.GetComponent<UITransformHandler>().inActivePosition,0.25f);
			settingsClosed=true;
		}else if(settingsClosed) {
			
			LeanTween.value(settingRot.gameObject,settingRot.gameObject.transform.localRotation.eulerAngles,new Vector3(settingRot.gameObject.transform.localRotation.eulerAngles.x,settingRot.gameObject.transform.localRotation.eulerAngles.y,-100),0.7f).setOnUpdate((Vector3 newVal)=>{
				settingRot.gameObject.transform.localRotation = Quaternion.Euler(newVal);
				
			});
			// Activated before the buttons slide out so they are visible during the move.
			secondSetting.gameObject.SetActive(true);
			LeanTween.moveLocal(musicOBj.gameObject,musicOBj.GetComponent<UITransformHandler>().activePosition,0.25f);
			LeanTween.moveLocal(GPlayservicesObj.gameObject,GPlayservicesObj.GetComponent<UITransformHandler>().activePosition,0.25f);
			settingsClosed=false;
		}
		
	}
	public void handleRanking() {
		Debug.Log("Inside Ranking popup");
		// If not signed in, authentication is requested, and the leaderboard call still follows on
		// Android.
		if (Prime31.PlayGameServices.isSignedIn()) {
			Debug.Log("Inside Signed in Ranking popup");
		}
		else {
			Prime31.PlayGameServices.authenticate();
		}
		if(Application.platform==RuntimePlatform.Android) {
			Prime31.PlayGameServices.showLeaderboard(mainObj.GetComponent<mainScript>().leaderboardid);
		}
	}
	/// <summary>
	/// Called every frame from Update. It hides the "more" button once the list has been scrolled
	/// to 0.5 or below.
	/// </summary>
	public void moreachvmenthide() {
		if(moreAchvmentButton.gameObject.activeSelf && AchvmentSB.value<=0.5f) {
			moreAchvmentButton.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Switches Update to post-Play camera mode and locks swipes. The top bar and prop bar slide to
	/// fixed off-screen positions in 0.3 seconds.
	/// </summary>
	public void handlePlay() {
		gamenotstarted = false;
		dontMovecar = true;
		LeanTween.moveLocal(can_topbarLeft.gameObject, new Vector3(0f, 260f, 0f), 0.3f).setEase(LeanTweenType.easeOutQuad);
		LeanTween.moveLocal(can_carpropbar.gameObject, new Vector3(-1138f, 0f, 0f), 0.3f).setEase(LeanTweenType.easeOutQuad);
	}
	/// <summary>
	/// Opens the buy dialog over the car panel. Clearing touchDownStatus stops the press on the Buy
	/// button from counting as a swipe once the dialog closes and dontMovecar is cleared again.
	/// </summary>
	public void buyCar() {
		dontMovecar = true;
		btn_buycar.gameObject.SetActive(false);
		btn_usecar.gameObject.SetActive(false);
		can_carpropbar.gameObject.SetActive(false);
		can_buycar.gameObject.SetActive(true);
		float _delay = 0f;
		can_buycar.transform.localPosition = can_buycar.inActivePosition;
		LeanTween.moveLocal(can_buycar.gameObject, can_buycar.activePosition, 0.5f).setDelay(_delay).setEase(LeanTweenType.easeOutBack);
		UIEffects.scaleElement(can_buycar.gameObject, can_buycar.inActiveScale, can_buycar.activeScale, 0.5f, 0f);
		foreach (Transform childElements in can_buycar.gameObject.GetComponentsInChildren<Transform>()) {
			if (!childElements.CompareTag("DontScale")) {
				UIEffects.scaleElement(childElements.gameObject, Vector3.zero, Vector3.one, 1f, _delay);
				_delay = _delay + 0.01f;
			}
		}
		_delay = 0f;
		onBuycarmenu = true;
		touchDownStatus=false;
	}
	/// <summary>
	/// This selects the browsed car. usingcarCamPos is used by Update after Play.
	/// </summary>
	public void useCar() {
		// Only the selection and camera target change here. Update notices that carselected now
		// equals currIndex and refreshes the usingcar snapshots on the next frame.
		PlayerPrefs.SetInt("carselected", currIndex);
		usingcarCamPos = transpoints[PlayerPrefs.GetInt("carselected")];
		Debug.Log("Car selected " + currIndex);
	}

	/// <summary>
	/// Resets visible claim buttons to unit scale after the shake tween in checkAchvmentAnim.
	/// </summary>
	public void closeAchvmentAnim() {
		for(int i=0;i<allAchievements.Length;i++) {
			if(allAchievements[i].transform.FindChild("AchievementButton").gameObject.activeSelf) {
				allAchievements[i].transform.FindChild("AchievementButton").gameObject.transform.localScale=Vector3.one;
			}
		}
	}
	/// <summary>
	/// Gives cards without an active claim button, whose outer background is not the 190/255 grey,
	/// the plain unclaimed colours.
	/// </summary>
	public void changecolorAchvmnt() {
		Color amber3 = new Color(158f/255f,121f/255f,66f/255f);
		Color perrywinkle = new Color(77f/255f,68f/255f,133f/255f);
		Color landing_grey= new Color(144f/255f,139f/255f,139f/255f);
		
			for(int i=0;i<allAchievements.Length;i++) {
			if(allAchievements[i].transform.FindChild("bgImg (1)").gameObject.GetComponent<Image>().color!=new Color(190f/255f,190f/255f,190f/255f) && !allAchievements[i].transform.FindChild("AchievementButton").gameObject.activeSelf) {
					allAchievements[i].transform.FindChild("bgImg (1)").gameObject.GetComponent<Image>().color = amber3;
					allAchievements[i].transform.FindChild("bgImg").gameObject.GetComponent<Image>().color = perrywinkle;
					allAchievements[i].transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().color = landing_grey;
			}
		}
	}
	/// <summary>
	/// Re-sorts and recolours all cards. Cards with an active claim button come first, in mango and
	/// purple, then other cards not in darkGrey, in amber and periwinkle, then darkGrey cards last.
	/// Example: claimable cards at indices 2 and 6 and a grey card at index 0 give the order 2, 6,
	/// 1, 3, 4, 5, 7, 8, 9, 10, 0.
	/// </summary>
	public void checkAchvmentAnim() {
		// greyAchvments runs first so the darkGrey test in the later passes sees current colours.
		greyAchvments();
		int startInt = -1;
		int counter = 0;

		Color amber3 = new Color(158f/255f,121f/255f,66f/255f);
		Color perrywinkle = new Color(77f/255f,68f/255f,133f/255f);
		Color landing_grey= new Color(144f/255f,139f/255f,139f/255f);

		Color mango = new Color(204f/255f,122f/255f,0f/255f);
		Color royal_purple = new Color(89f/255f,75f/255f,167f/255f);
		Color iconWhite = new Color (1f,1f,1f);


		// Starts as the identity order, so any slot the three passes do not fill keeps its own
		// index.
		int[] achvmentindex=new int[allAchievements.Length];
		for(int i=0;i<allAchievements.Length;i++) {
			achvmentindex[i]=i;
		}
		int loopCount=0;
		for(int i=0;i<allAchievements.Length;i++) {
			if (allAchievements[i].transform.FindChild("AchievementButton").gameObject.activeSelf) {
				shouldbeep =true;
				// Claim buttons shake and shouldbeep is set; shouldbeep is cleared only in
				// AchievementClaimClick.
				UIEffects.shakeElement2(allAchievements[i].transform.FindChild("AchievementButton").gameObject, Vector3.one, 1.15f, 0.5f,true);
				allAchievements[i].transform.FindChild("bgImg (1)").gameObject.GetComponent<Image>().color = mango;
				allAchievements[i].transform.FindChild("bgImg").gameObject.GetComponent<Image>().color = royal_purple;
				allAchievements[i].transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().color = iconWhite;
				achvmentindex[loopCount]=i;
				loopCount++;
			}
		}
		for(int i=0;i<allAchievements.Length;i++) {
			if(allAchievements[i].transform.FindChild("bgImg (1)").gameObject.GetComponent<Image>().color!=new Color(65f/255f,65f/255f,65f/255f) && !allAchievements[i].transform.FindChild("AchievementButton").gameObject.activeSelf) {
					allAchievements[i].transform.FindChild("bgImg (1)").gameObject.GetComponent<Image>().color = amber3;
					allAchievements[i].transform.FindChild("bgImg").gameObject.GetComponent<Image>().color = perrywinkle;
					allAchievements[i].transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().color = landing_grey;
				achvmentindex[loopCount]=i;
				loopCount++;
			}
		}
		// This third pass appends the fully claimed (grey) cards last. The colour compared here
		// must stay identical to darkGrey in greyAchvments, or these cards would be counted in
		// neither pass and the ordering would break.
		for(int i=0;i<allAchievements.Length;i++) {
			if(allAchievements[i].transform.FindChild("bgImg (1)").gameObject.GetComponent<Image>().color == new Color(65f/255f,65f/255f,65f/255f)) {
					achvmentindex[loopCount]=i;
				loopCount++;
			}
		}
		// The flying star is active only while its card still shows a reward icon. This also hides
		// stars left under StarParent after a final-tier claim.
		for(int i=0;i<allAchievements.Length;i++) {
			if(allAchievements[i].transform.FindChild("rewardIcon").gameObject.activeSelf) {
				allRewardIconAnim[i].gameObject.SetActive(true);
			}else {
				allRewardIconAnim[i].gameObject.SetActive(false);
			}
		}
		// Every slot of achvmentindex is filled before this loop runs. Each card goes to exactly
		// one of three groups: claimable (button active), unclaimed but not grey, and grey. So
		// loopCount reaches allAchievements.Length, and slot i in display order is tweened to the
		// i-th fixed position in allAchievementOrigPos. If a card could fall into no group, its
		// slot would keep the identity value set above and two cards could share a position.
		for (int i = 0; i < achvmentindex.Length; i++) {
			// All cards start moving after 0.5 seconds, with the same duration, to their new
			// slots.
			LeanTween.moveLocal(allAchievements[achvmentindex[i]].gameObject,allAchievementOrigPos[i],0.5f).setDelay(0.5f).setEase(LeanTweenType.easeOutBack);

		}
		// The notify text beeps once per blinking cycle and is hidden otherwise. GameObject.Find
		// finds only active objects, so once it is hidden, later lookups here return null and do
		// nothing.
		if(!isBlinking) {
			if(shouldbeep) {
				isBlinking=true;
				if(GameObject.Find("notifyText")!=null) {
					UIEffects.beepElement(GameObject.Find("notifyText"),0.5f);
				}
			}else {
				if(GameObject.Find("notifyText")!=null) {
					GameObject.Find("notifyText").gameObject.SetActive(false);
				}
			}
		}else {
			if(GameObject.Find("notifyText")!=null) {
				GameObject.Find("notifyText").gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// A card turns grey when the key of its last tier is completed: 3, 6, 7, 9, 10, 11, 14, 16,
	/// 19, 20 and 22 for cards 1 to 11.
	/// </summary>
	public void greyAchvments() {
		// darkGrey, 65/255 on each channel, is compared by value in checkAchvmentAnim.
		Color darkGrey = new Color(65f/255f,65f/255f,65f/255f);
		Color midGrey = new Color(95f/255f,95f/255f,95f/255f);
		Color lightGrey= new Color(100f/255f,100f/255f,100f/255f);
		//For achievement objects that are claimed
		if (PlayerPrefs.GetInt("achievement3completed") == 1) {
			achievement1.transform.FindChild("bgImg (1)").gameObject.GetComponent<Image>().color = darkGrey;
			achievement1.transform.FindChild("bgImg").gameObject.GetComponent<Image>().color = midGrey;
			achievement1.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().color = lightGrey;
		}
		if (PlayerPrefs.GetInt("achievement6completed") == 1) {
			achievement2.transform.FindChild("bgImg (1)").gameObject.GetComponent<Image>().color = darkGrey;
			achievement2.transform.FindChild("bgImg").gameObject.GetComponent<Image>().color = midGrey;
			achievement2.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().color = lightGrey;
		}
		if (PlayerPrefs.GetInt("achievement7completed") == 1) {
			achievement3.transform.FindChild("bgImg (1)").gameObject.GetComponent<Image>().color = darkGrey;
			achievement3.transform.FindChild("bgImg").gameObject.GetComponent<Image>().color = midGrey;
			achievement3.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().color = lightGrey;
		}
		if (PlayerPrefs.GetInt("achievement9completed") == 1) {
			achievement4.transform.FindChild("bgImg (1)").gameObject.GetComponent<Image>().color = darkGrey;
			achievement4.transform.FindChild("bgImg").gameObject.GetComponent<Image>().color = midGrey;
			achievement4.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().color = lightGrey;
		}
		if (PlayerPrefs.GetInt("achievement10completed") == 1) {
			achievement5.transform.FindChild("bgImg (1)").gameObject.GetComponent<Image>().color = darkGrey;
			achievement5.transform.FindChild("bgImg").gameObject.GetComponent<Image>().color = midGrey;
			achievement5.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().color = lightGrey;
		}
		if (PlayerPrefs.GetInt("achievement11completed") == 1) {
			achievement6.transform.FindChild("bgImg (1)").gameObject.GetComponent<Image>().color = darkGrey;
			achievement6.transform.FindChild("bgImg").gameObject.GetComponent<Image>().color = midGrey;
			achievement6.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().color = lightGrey;
		}
		if (PlayerPrefs.GetInt("achievement14completed") == 1) {
			achievement7.transform.FindChild("bgImg (1)").gameObject.GetComponent<Image>().color = darkGrey;
			achievement7.transform.FindChild("bgImg").gameObject.GetComponent<Image>().color = midGrey;
			achievement7.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().color = lightGrey;
		}
		if (PlayerPrefs.GetInt("achievement16completed") == 1) {
			achievement8.transform.FindChild("bgImg (1)").gameObject.GetComponent<Image>().color = darkGrey;
			achievement8.transform.FindChild("bgImg").gameObject.GetComponent<Image>().color = midGrey;
			achievement8.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().color = lightGrey;
		}
		if (PlayerPrefs.GetInt("achievement19completed") == 1) {
			achievement9.transform.FindChild("bgImg (1)").gameObject.GetComponent<Image>().color = darkGrey;
			achievement9.transform.FindChild("bgImg").gameObject.GetComponent<Image>().color = midGrey;
			achievement9.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().color = lightGrey;
		}
		if (PlayerPrefs.GetInt("achievement20completed") == 1) {
			achievement10.transform.FindChild("bgImg (1)").gameObject.GetComponent<Image>().color = darkGrey;
			achievement10.transform.FindChild("bgImg").gameObject.GetComponent<Image>().color = midGrey;
			achievement10.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().color = lightGrey;
		}
		if (PlayerPrefs.GetInt("achievement22completed") == 1) {
			achievement11.transform.FindChild("bgImg (1)").gameObject.GetComponent<Image>().color = darkGrey;
			achievement11.transform.FindChild("bgImg").gameObject.GetComponent<Image>().color = midGrey;
			achievement11.transform.FindChild("achievementIcon").gameObject.GetComponent<Image>().color = lightGrey;
		}

	}

	public void yesbuycar() {
		// The purchase goes through only if the balance covers the browsed car's price. Example:
		// 40 stars and car 1 at 35 leave 5, and car 1 becomes the selected car.
		if (totalstars >= costofcar) {
            can_carpropbar.gameObject.SetActive(true);
            float _delay = 0f;
            can_buycar.transform.localPosition = can_buycar.inActivePosition;
            LeanTween.moveLocal(can_buycar.gameObject, can_buycar.inActivePosition, 0.5f).setDelay(_delay).setEase(LeanTweenType.easeOutBack);
            UIEffects.scaleElement(can_buycar.gameObject, can_buycar.activeScale, can_buycar.inActiveScale, 0.5f, 0f);
            // The bought flag, the new balance and the selection are written together, so the next
            // Update takes the "using" branch for this car.
            PlayerPrefs.SetInt("car" + currIndex + "bought", 1);
            totalstars = totalstars - costofcar;
            PlayerPrefs.SetInt("Totalstarsingame", totalstars);
            total_stars.text = totalstars.ToString();
            // Buying also selects the car and retargets the post-Play camera, as useCar does.
            PlayerPrefs.SetInt("carselected", currIndex);
            usingcarCamPos = transpoints[currIndex];
            onBuycarmenu = false;
            dontMovecar = false;
            int _indx = currIndex;
			int _gramcount = 100;

			string _itemcode = "Weapon_102";
			string _eventName = "carpurchased";
			Dictionary<string, object> eventparam = new Dictionary<string, object>()	{
				{"carindex",_indx}
			};
			// Reports the purchase to Unity Analytics with the car index.
			UnityEngine.Analytics.Analytics.CustomEvent(_eventName, eventparam);
			//send custom event here for buying car and it's details
			if (PlayerPrefs.GetInt("achievement10achieved") == 0) {
				//achievement 10
				PlayerPrefs.SetInt("achievement10achieved", 1);
				mainObj.GetComponent<mainScript>().canvas_achunlocked.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<ingameAchunlockedScript>().achUnlocked(9);
				achievement5.transform.FindChild("AchievementButton").gameObject.SetActive(true);
				mainObj.GetComponent<mainScript>().unlockAchievement(9);
			}
			// Buying the car with index 5 meets card 6's goal in the same way.
			if (PlayerPrefs.GetInt("achievement11achieved") == 0 && nocar == 5) {
				//achievement 11
				PlayerPrefs.SetInt("achievement11achieved", 1);
				achievement6.transform.FindChild("AchievementButton").gameObject.SetActive(true);
				mainObj.GetComponent<mainScript>().unlockAchievement(10);
				mainObj.GetComponent<mainScript>().canvas_achunlocked.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<ingameAchunlockedScript>().achUnlocked(10);

			}
            sfx_carbought.Play();
		}
		else {
            
			//can pop up with the confirm_text
			confirm_text.text = "Oops! Not enough stars";
			btn_okcar.gameObject.SetActive(true);
			btn_nocar.gameObject.SetActive(false);
			btn_yescar.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Closes the buy dialog, restores the car panel and swipes, and resets the prompt and buttons
	/// for next time. Update's Back handling also calls it.
	/// </summary>
	public void nobuycar() {
		// can pop up with the confirm_text
		confirm_text.text = "Do you want to buy this car?";
		onBuycarmenu = false;
		dontMovecar = false;
		can_carpropbar.gameObject.SetActive(true);
		float _delay = 0f;
		can_buycar.transform.localPosition = can_buycar.inActivePosition;
		LeanTween.moveLocal(can_buycar.gameObject, can_buycar.inActivePosition, 0.5f).setDelay(_delay).setEase(LeanTweenType.easeOutBack);
		UIEffects.scaleElement(can_buycar.gameObject, can_buycar.activeScale, can_buycar.inActiveScale, 0.5f, 0f);
		foreach (Transform childElements in can_buycar.gameObject.GetComponentsInChildren<Transform>()) {
			if (!childElements.CompareTag("DontScale")) {
				UIEffects.scaleElement(childElements.gameObject, Vector3.zero, Vector3.zero, 1f, _delay);
				_delay = _delay + 0.05f;
			}
		}
		_delay = 0f;
		btn_okcar.gameObject.SetActive(false);
		btn_nocar.gameObject.SetActive(true);
		btn_yescar.gameObject.SetActive(true);
	}
	/// <summary>
	/// Quits the application from the quit dialog.
	/// </summary>
	public void yesexit() {
		Application.Quit();
	}
	/// <summary>
	/// Closes the quit dialog and restores the panels and swipes hidden when it opened.
	/// </summary>
	public void noexit() {
		onQuitmenu = false;
		can_carpropbar.gameObject.SetActive(true);
		can_bottombar.gameObject.SetActive(true);
		dontMovecar = false;
		float _delay = 0f;
		LeanTween.moveLocal(can_quit.gameObject, can_quit.inActivePosition, 0.5f).setDelay(_delay).setEase(LeanTweenType.easeOutBack);
		UIEffects.scaleElement(can_quit.gameObject, can_quit.activeScale, can_quit.inActiveScale, 0.5f, 0f);
		foreach (Transform grandChildElements in can_quit.gameObject.GetComponentsInChildren<Transform>()) {
			if (!grandChildElements.CompareTag("DontScale")) {
				UIEffects.scaleElement(grandChildElements.gameObject, Vector3.one, Vector3.zero, 1f, _delay);
				_delay = _delay + 0.01f;
			}
		}
		_delay = 0f;
	}

	/// <summary>
	/// Each mode button resets the loading bar, stores gameMode (0 to 3) for the next scene to
	/// read, and loads its scene. Modes 0 and 3 both go through mapScene.
	/// </summary>
	public void singleplayerclick() {
		//reset loadbar //happens mostly on recco
		LoadManager.getInstance().resetLoadingDirect();
		PlayerPrefs.SetInt("gameMode", 0);
		Application.LoadLevel("mapScene");
	}
	public void endlesssingleclick() {
		//reset loadbar //happens mostly on recco
		LoadManager.getInstance().resetLoadingDirect();
		PlayerPrefs.SetInt("gameMode", 1);
		Application.LoadLevel("mainScene");
	}
	public void endlessversusclick() {
		//reset loadbar //happens mostly on recco
		LoadManager.getInstance().resetLoadingDirect();
		PlayerPrefs.SetInt("gameMode", 2);
		Application.LoadLevel("maincoScene");
	}
	public void singleversusclick() {
		//reset loadbar //happens mostly on recco
		LoadManager.getInstance().resetLoadingDirect();
		PlayerPrefs.SetInt("gameMode", 3);
		Application.LoadLevel("mapScene");
	}

	/// <summary>
	/// Flips the stored recording switch between 0 and 1. The crossed-out icon is shown when the
	/// value is 0.
	/// </summary>
	public void handleRecording() {
		if (PlayerPrefs.GetInt("startrecording") == 0) {
			noRecordingicon.gameObject.SetActive(false);
			PlayerPrefs.SetInt("startrecording", 1);
		}
		else {
			noRecordingicon.gameObject.SetActive(true);
			PlayerPrefs.SetInt("startrecording", 0);
		}
	}
	/// <summary>
	/// Requests sign-in if needed, then opens the service's achievement screen.
	/// </summary>
	public void showAchievements() {
		if (!Prime31.PlayGameServices.isSignedIn()) {
			Prime31.PlayGameServices.authenticate();
		}
		Prime31.PlayGameServices.showAchievements();
	}
	/// <summary>
	/// Opens the achievement panel. It remembers which car panels were visible, slides the top bar,
	/// bottom bar and lock overlay away, re-sorts the cards and hides the tutorial pointer.
	/// </summary>
	public void handleAchievement() {
		AchvmentSB.value=1f;
		onAchvmentpage = true;
		dontMovecar = true;
		if (can_carpropbar.gameObject.activeSelf) {
			showpropbar = true;
			can_carpropbar.gameObject.SetActive(false);
		}
		if (can_buycar.gameObject.activeSelf) {
			showbuycarmenu = true;
			can_buycar.gameObject.SetActive(false);
		}
		can_achievement.transform.localPosition = can_achievement.inActivePosition;
		float _delay = 0f;
		LeanTween.moveLocal(can_achievement.gameObject, can_achievement.activePosition, 0.5f).setDelay(_delay).setEase(LeanTweenType.easeOutBack);
		LeanTween.moveLocal(can_topbarLeft.gameObject, can_topbarLeft.inActivePosition, 0.5f).setDelay(_delay).setEase(LeanTweenType.easeOutBack);
		LeanTween.moveLocal(can_bottombar.gameObject, can_bottombar.inActivePosition, 0.5f).setDelay(_delay).setEase(LeanTweenType.easeOutBack);
		LeanTween.moveLocal(lockCar_objUI.gameObject, lockCar_objUI.GetComponent<UITransformHandler>().inActivePosition, 0.5f).setDelay(_delay).setEase(LeanTweenType.easeOutBack);
		checkAchvmentAnim();
		greyAchvments();
		if(PlayerPrefs.GetInt("tutorialswipedown")==0 ) {
		UIPointerTutorial.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Reverse of handleAchievement. The panel is first snapped to its active position so the exit
	/// tween always starts from there. Button scales are reset after sorting, and the tutorial loop
	/// restarts if it is still unfinished.
	/// </summary>
	public void closeAchievement() {
		dontMovecar = false;
		onAchvmentpage = false;
		if (showpropbar) {
			can_carpropbar.gameObject.SetActive(true);
			showpropbar = false;
		}
		if (showbuycarmenu) {
			can_buycar.gameObject.SetActive(true);
			showbuycarmenu = false;
		}
		can_achievement.transform.localPosition = can_achievement.activePosition;
		checkAchvmentAnim();
		closeAchvmentAnim();
		float _delay = 0f;
		LeanTween.moveLocal(can_achievement.gameObject, can_achievement.inActivePosition, 0.5f).setDelay(_delay).setEase(LeanTweenType.easeOutBack);
		LeanTween.moveLocal(can_topbarLeft.gameObject, can_topbarLeft.activePosition, 0.5f).setDelay(_delay).setEase(LeanTweenType.easeOutBack);
		LeanTween.moveLocal(can_bottombar.gameObject, can_bottombar.activePosition, 0.5f).setDelay(_delay).setEase(LeanTweenType.easeOutBack);
		LeanTween.moveLocal(lockCar_objUI.gameObject, lockCar_objUI.GetComponent<UITransformHandler>().activePosition, 0.5f).setDelay(_delay).setEase(LeanTweenType.easeOutBack);
		if(PlayerPrefs.GetInt("tutorialswipedown")==0 ) {
		UIPointerTutorial.gameObject.SetActive(true);
			
		tutorialforchangingcar();
		}
	}
	/// <summary>
	/// Toggles between 0 and 1, persists the value to MUSIC, and updates the icon and the shared
	/// music player.
	/// </summary>
	public void handleMusic() {
		if (musicOnStatus == 0) {
			musicOnStatus = 1;
		}
		else {
			musicOnStatus = 0;
		}
		PlayerPrefs.SetInt("MUSIC", musicOnStatus);
		if (musicOnStatus == 0) {
			noMusicicon.gameObject.SetActive(true);
			mainObj.GetComponent<mainScript>().setMusicONStatus(false);
		}
		else {
			noMusicicon.gameObject.SetActive(false);
			mainObj.GetComponent<mainScript>().setMusicONStatus(true);
		}
	}

    /// <summary>
    /// Reads the Android API level through Unity's Java bridge (android.os.Build.VERSION.SDK_INT).
    /// It needs the Android runtime.
    /// </summary>
    static int getSDKInt() {
        using (var version = new AndroidJavaClass("android.os.Build$VERSION")) {
            return version.GetStatic<int>("SDK_INT");
        }
    }
	/// <summary>
	/// Called from the popup's OK button. If the stored state is not PERMISSION_GRANTED, it asks
	/// the platform to request write permission on Android, then closes the popup in every case.
	/// </summary>
	public void onEveryPlayOk() {
		Debug.Log("Button clciked onEveryplayOk");
		if(PlayerPrefs.GetString("permstate")!="PERMISSION_GRANTED") {
			if (Application.platform == RuntimePlatform.Android) {
				using(AndroidJavaClass utilclass=new AndroidJavaClass("com.lanmeno.sniper.Util")) {
					utilclass.CallStatic("grantWritePermission");
				}
			}
		}
		closepopup();
	}
}
