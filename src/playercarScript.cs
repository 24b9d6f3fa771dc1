/*
 * Runs one player car's side of a level. Trigger entries collect boxes and named star objects.
 * Collisions with tagged rigidbodies set the car's velocity on roads and ramps or register a
 * crash, and each crash spawns three debris pieces that FixedUpdate pushes forward for a short
 * time. The PlayerPrefs key gameMode picks the branch in nearly every method: modes 0 and 1 report
 * to logicScript on logicRef and use the single score text, while modes 2 and 3 report to
 * logicforcoop on logiccoopRef and split the work by the object's name, car1 or car2. The crash
 * paths rely on Start having created the pieces list and loaded the piece prefabs. The static
 * counters and addvalue sums are shared by every instance of the script.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
public class playercarScript : MonoBehaviour {
	//*Sound*//
	public AudioSource sfx_collectstars;
	/// <summary>
	/// Played at the start of every crash path, both the public oncollision methods and the
	/// deductscore branches of OnCollisionEnter.
	/// </summary>
	public AudioSource sfx_crash;
	/// <summary>
	/// Played when the car hits a FinishLine in mode 0.
	/// </summary>
	public AudioSource sfx_finish;

	/// <summary>
	/// playCrashSound picks one of these three at random and assigns it to the AudioSource on this
	/// same object.
	/// </summary>
	public AudioClip sfx_crash1;
	public AudioClip sfx_crash2;
	public AudioClip sfx_crash3;
	//*//

	//*Particle System*//
	public ParticleSystem smokePS;
	public ParticleSystem explodePS;
	/// <summary>
	/// Holds a TextMesh whose text is set on each box or star pickup; Update keeps it beside the
	/// car for 2 s afterwards.
	/// </summary>
	public GameObject popupScoreObj;
	//*//

	//*CarStats*//
	private int carselected;
	private float[] damage;
	private float[] coinmultiplier;
	private float[] collectPtsMagnetRange;
	/// <summary>
	/// Speed thresholds set in Start; carengineSound compares the forward velocity against each of
	/// them.
	/// </summary>
	private int[] gears;

	private float damageoncar;
	private float coinmultiplieroncar;
	private bool magnetBox;
	private float collectPtsMagnetRangeoncar;
	private GameObject[] collectPtsinRuntime;
	//*//

	//*Pieces*//
	private GameObject brokenpiece1;
	private GameObject brokenpiece2;
	private GameObject brokenpiece3;
	//*//

	//*ThrowPieces*//
	private bool throwpieces;
	/// <summary>
	/// Same as throwpieces, but for pieceparent4 to pieceparent6, which only car2's crash paths
	/// spawn.
	/// </summary>
	private bool throwpieces2;

	private bool starcollected;
	//*//

	//*UI*//
	public GameObject staronscreen;
	/// <summary>
	/// Text showing "+ n" for the running pickup sum in modes 0 and 1.
	/// </summary>
	public GameObject scoreonscreensingle;
	/// <summary>
	/// Per-car "+ n" texts for car1 and car2, used by onscreenanim1 and onscreenanim2 in modes 2
	/// and 3.
	/// </summary>
	public GameObject scoreonversus1;
	public GameObject scoreonversus2;
	/// <summary>
	/// Carries the logicforcoop component that holds per-car health, score and shake in modes 2 and
	/// 3.
	/// </summary>
	public GameObject logiccoopRef;
	/// <summary>
	/// Carries the logicScript component that holds health, score, shake and results in modes 0 and
	/// 1.
	/// </summary>
	public GameObject logicRef;

	/// <summary>
	/// Last three debris clones from a crash in modes 0 and 1 or by car1. Each new crash overwrites
	/// these fields, while the pieces list still holds the older clones.
	/// </summary>
	private GameObject pieceparent;
	private GameObject pieceparent2;
	private GameObject pieceparent3;

	/// <summary>
	/// Last three debris clones from a crash by car2.
	/// </summary>
	private GameObject pieceparent4;
	private GameObject pieceparent5;
	private GameObject pieceparent6;

	/// <summary>
	/// Image set to half-transparent red on a crash in modes 0 and 1 and faded back to alpha 0;
	/// Start makes it fully transparent.
	/// </summary>
	public GameObject PanelRed;
	/// <summary>
	/// Per-car versions of PanelRed, flashed on car1 and car2 crashes.
	/// </summary>
	public GameObject panelRed1;
	public GameObject panelRed2;

	/// <summary>
	/// Copies of the saved achievement flags, read in Start only in modes 0 and 1, so they stay 0
	/// in other modes. 0 means not yet unlocked. Update sets each to 1 after unlocking so it fires
	/// once.
	/// </summary>
	private int achvment4,achvment5,achvment6;

	/// <summary>
	/// Prefabs loaded in Start; every crash clones all three.
	/// </summary>
	private GameObject OriginalPiece1;
	private GameObject OriginalPiece2;
	private GameObject OriginalPiece3;

	//*//

	private GameObject mainObj;
	/// <summary>
	/// Every debris clone ever spawned, so destroypieces can remove them all. The list grows by
	/// three on each crash until it is cleared.
	/// </summary>
	private List<GameObject> pieces;

	/// <summary>
	/// Crash count in modes 0 and 1, driving the achievements in Update. It is zeroed by Start and
	/// reset. Being static, it is one value for all instances.
	/// </summary>
	public static int crashedTimes;
	/// <summary>
	/// Boxes collected by car1 and car2 in modes 2 and 3; nothing in this class zeroes them.
	/// </summary>
	public static int collectedPts1;
	public static int collectedPts2;

	// Use this for initialization
	void Start () {
		mainObj = GameObject.FindGameObjectWithTag("mainObj");
		pieces = new List<GameObject>();
		// Ascending speed thresholds; only the largest, 140, changes the outcome of
		// carengineSound.
		gears = new int[]{50,80,90,100,140};
		crashedTimes = 0;
		// Modes 0 and 1 park the single-player UI off its active position and hidden. The panel's
		// alpha is set to 0 so it stays invisible until a crash raises it.
		if (PlayerPrefs.GetInt("gameMode")==0 || PlayerPrefs.GetInt("gameMode")==1){
			achvment4 = PlayerPrefs.GetInt("achievement4achieved");
			achvment5 = PlayerPrefs.GetInt("achievement5achieved");
			achvment6 = PlayerPrefs.GetInt("achievement6achieved");
			staronscreen.gameObject.transform.localPosition= staronscreen.gameObject.GetComponent<UITransformHandler>().inActivePosition;
			staronscreen.gameObject.SetActive(false);
			scoreonscreensingle.gameObject.transform.localPosition = scoreonscreensingle.gameObject.GetComponent<UITransformHandler>().inActivePosition;
			scoreonscreensingle.gameObject.SetActive(false);
			PanelRed.GetComponent<Image>().color = new Color(1, 0, 0,0);
		}
		// Modes 2 and 3 do the same for both per-car texts and both red panels.
		if (PlayerPrefs.GetInt("gameMode")==2 || PlayerPrefs.GetInt("gameMode")==3){
			scoreonversus1.gameObject.transform.localPosition = scoreonversus1.gameObject.GetComponent<UITransformHandler>().inActivePosition;
			scoreonversus1.gameObject.SetActive(false);
			scoreonversus2.gameObject.transform.localPosition = scoreonversus2.gameObject.GetComponent<UITransformHandler>().inActivePosition;
			scoreonversus2.gameObject.SetActive(false);
			panelRed1.GetComponent<Image>().color = new Color(1, 0, 0,0);
			panelRed2.GetComponent<Image>().color = new Color(1, 0, 0,0);
		}
		// The path is relative to a Resources folder. The as cast yields null if the asset is
		// missing or isn't a GameObject.
		OriginalPiece1 = Resources.Load("gameObjects/piece1",typeof (GameObject))as GameObject; //Get the Object from folder
		OriginalPiece2 = Resources.Load("gameObjects/piece2",typeof (GameObject))as GameObject; //Get the Object from folder
		OriginalPiece3 = Resources.Load("gameObjects/piece3",typeof (GameObject))as GameObject; //Get the Object from folder
	}

	/// <summary>
	/// Sets the engine pitch to forward speed / 150 + 1. The loop writes the same value once for
	/// each gear above the speed, so the result only depends on the speed being below 140. At z
	/// speed 75, four gears exceed it and pitch becomes 1.5. At 145 no gear does and the pitch is
	/// left unchanged.
	/// </summary>
	void carengineSound(){
		float _carspeed=gameObject.GetComponent<Rigidbody>().velocity.z;
		float _carspeedmax = 150;
		for (int i = 0; i < gears.Length; i++) 
		{
			if (gears[i]>_carspeed){
					GetComponent<AudioSource>().pitch = ((_carspeed/_carspeedmax))+1;
			}
		}
	}

	/// <summary>
	/// Returns early while the AudioSource is playing, so one crash clip is never cut off by the
	/// next. The int overload of Random.Range excludes its upper bound, giving 0, 1 or 2 with equal
	/// chance.
	/// </summary>
	void playCrashSound(){
		if (GetComponent<AudioSource>().isPlaying){
			return;
		}
		int randidx = UnityEngine.Random.Range(0,3);
		if (randidx==0){
			GetComponent<AudioSource>().clip = sfx_crash1;
		}
		if (randidx==1){
			GetComponent<AudioSource>().clip = sfx_crash2;
		}
		if (randidx==2){
			GetComponent<AudioSource>().clip = sfx_crash3;
		}
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().Play();
	}
		
	/// <summary>
	/// Popup state: showPopupScore is raised on each box or star, and Update counts showpopupTimer
	/// up to 2 s while it is set.
	/// </summary>
	bool showPopupScore;
	float showpopupTimer;
	/// <summary>
	/// Only its x is read, for the popup's horizontal position.
	/// </summary>
	Vector3 lastHitPos;
	/// <summary>
	/// Returned by getHitCount and zeroed by reset.
	/// </summary>
	int hitCount;

	// Update is called once per frame
	void Update (){
		// For 2 s after a pickup, the popup is placed 1 unit above and 2 units ahead of the car
		// each frame. After that the flag drops and the popup stays where it last was.
		if (showPopupScore){
			if (showpopupTimer>=2.0f){
				showPopupScore = false;
			}else {
				showpopupTimer+=Time.deltaTime;
				popupScoreObj.transform.position = new Vector3(lastHitPos.x,transform.position.y+1.0f,transform.position.z+2.0f);
			}
		}
		// Crash counts of 2, 4 and 6 unlock achievements 3, 4 and 5. Each unlock saves the flag,
		// tells mainScript, and shows the banner found under the first child of the first child of
		// canvas_achunlocked. Setting the local copy to 1 stops a repeat on later frames. A third
		// crash only meets the first threshold.
		if (achvment4==0 && crashedTimes>=2)
		{
			PlayerPrefs.SetInt("achievement4achieved",1);
			mainObj.GetComponent<mainScript>().unlockAchievement(3);
			mainObj.GetComponent<mainScript>().canvas_achunlocked.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<ingameAchunlockedScript>().achUnlocked(3);
			achvment4 = 1;
		}
		if (achvment5==0 && crashedTimes>=4)
		{
			PlayerPrefs.SetInt("achievement5achieved",1);
			mainObj.GetComponent<mainScript>().unlockAchievement(4);
			mainObj.GetComponent<mainScript>().canvas_achunlocked.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<ingameAchunlockedScript>().achUnlocked(4);
			achvment5 = 1;
		}
		if (achvment6==0 && crashedTimes>=6)
		{
			PlayerPrefs.SetInt("achievement6achieved",1);
			mainObj.GetComponent<mainScript>().unlockAchievement(5);
			mainObj.GetComponent<mainScript>().canvas_achunlocked.transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<ingameAchunlockedScript>().achUnlocked(5);
			achvment6 = 1;
		}
		if (hitCount>=15){
			
		}
		// Once targetHitStatus is raised, it stays true for 3 s of frame time, then it and its
		// timer are cleared.
		if (targetHitStatus){
			if (targethittimer>=3.0f){
				targethittimer = 0;
				targetHitStatus = false;

			}
			else {targethittimer+=Time.deltaTime;}
		}

	}
	/// <summary>
	/// Plays the star sound, snaps the icon to its inactive position, and tweens it to its active
	/// position over 0.5 s with sine easing. Only when that finishes does UIEffects scale it.
	/// </summary>
	void onscreenstaranim(){
		
		sfx_collectstars.Play();
		staronscreen.gameObject.SetActive(true);
		staronscreen.gameObject.transform.localPosition = staronscreen.gameObject.GetComponent<UITransformHandler>().inActivePosition;
		LeanTween.moveLocal(staronscreen.gameObject,staronscreen.gameObject.GetComponent<UITransformHandler>().activePosition,0.5f).setEase(LeanTweenType.easeInOutSine).setOnComplete( () =>{
			UIEffects.scaleElementUp(staronscreen.gameObject,Vector3.one,1.25f,0.5f,0);
		});
	}
	/// <summary>
	/// Shows "+ _val" sliding in over 0.5 s while scaling to 0.7 over 0.2 s. The scale is not
	/// restored here; offscreenscoreanim sets it back to one.
	/// </summary>
	void onscreenscoreanim(int _val){
		scoreonscreensingle.gameObject.SetActive(true);
		scoreonscreensingle.gameObject.transform.localPosition = scoreonscreensingle.gameObject.GetComponent<UITransformHandler>().inActivePosition;
		LeanTween.moveLocal(scoreonscreensingle.gameObject,scoreonscreensingle.gameObject.GetComponent<UITransformHandler>().activePosition,0.5f).setEase(LeanTweenType.easeInOutSine);
		LeanTween.scale(scoreonscreensingle.gameObject,new Vector3(0.7f,0.7f,0.7f),0.2f);
		scoreonscreensingle.gameObject.GetComponent<Text>().text="+ "+_val;
	}
	/// <summary>
	/// Restores scale and hides the text before parking it. The moveLocal then tweens to the
	/// position it already holds, and the text becomes a single space.
	/// </summary>
	void offscreenscoreanim(){
		scoreonscreensingle.transform.localScale = Vector3.one;
		scoreonscreensingle.gameObject.SetActive(false);
		scoreonscreensingle.gameObject.transform.localPosition= scoreonscreensingle.gameObject.GetComponent<UITransformHandler>().inActivePosition;
		LeanTween.moveLocal(scoreonscreensingle.gameObject,scoreonscreensingle.gameObject.GetComponent<UITransformHandler>().inActivePosition,0.2f);
		scoreonscreensingle.gameObject.GetComponent<Text>().text=" ";
	}

	/// <summary>
	/// Per-car counterpart of onscreenscoreanim for car1; onscreenanim2 does the same for car2.
	/// </summary>
	void onscreenanim1(int _val){
		scoreonversus1.gameObject.SetActive(true);
		scoreonversus1.gameObject.transform.localPosition = scoreonversus1.gameObject.GetComponent<UITransformHandler>().inActivePosition;
		LeanTween.moveLocal(scoreonversus1.gameObject,scoreonversus1.gameObject.GetComponent<UITransformHandler>().activePosition,0.5f).setEase(LeanTweenType.easeInOutSine);
		LeanTween.scale(scoreonversus1.gameObject,new Vector3(0.7f,0.7f,0.7f),0.2f);
		scoreonversus1.gameObject.GetComponent<Text>().text="+ "+_val;
	}
	/// <summary>
	/// Unlike offscreenscoreanim, these leave the text active and at scale 0.7; the next onscreen
	/// call snaps the position back and tweens the scale again.
	/// </summary>
	void offscreenanim1(){
		scoreonversus1.gameObject.transform.localPosition = scoreonversus1.gameObject.GetComponent<UITransformHandler>().inActivePosition;
		LeanTween.moveLocal(scoreonversus1.gameObject,scoreonversus1.gameObject.GetComponent<UITransformHandler>().inActivePosition,0.2f);
		scoreonversus1.gameObject.GetComponent<Text>().text=" ";
	}
	void onscreenanim2(int _val){
		scoreonversus2.gameObject.SetActive(true);
		scoreonversus2.gameObject.transform.localPosition = scoreonversus2.gameObject.GetComponent<UITransformHandler>().inActivePosition;
		LeanTween.moveLocal(scoreonversus2.gameObject,scoreonversus2.gameObject.GetComponent<UITransformHandler>().activePosition,0.5f).setEase(LeanTweenType.easeInOutSine);
		LeanTween.scale(scoreonversus2.gameObject,new Vector3(0.7f,0.7f,0.7f),0.2f);
		scoreonversus2.gameObject.GetComponent<Text>().text="+ "+_val;
	}
	void offscreenanim2(){
		scoreonversus2.gameObject.transform.localPosition = scoreonversus2.gameObject.GetComponent<UITransformHandler>().inActivePosition;
		LeanTween.moveLocal(scoreonversus2.gameObject,scoreonversus2.gameObject.GetComponent<UITransformHandler>().inActivePosition,0.2f);
		scoreonversus2.gameObject.GetComponent<Text>().text=" ";
	}

	/// <summary>
	/// Running sum shown in the single "+ n" text; each pickup adds to it and a delayed call zeroes
	/// it. A star at 0 s shows +1000, and a second at 0.3 s shows +2000. At 0.8 s the first
	/// callback zeroes and hides it, and at 1.1 s the second callback repeats that.
	/// </summary>
	static int addvalue=0;
	/// <summary>
	/// Per-car running sums for car1 and car2, zeroed 0.5 s after each box.
	/// </summary>
	static int addvalue1;
	static int addvalue2;
	/// <summary>
	/// In modes 0 and 1 the car collects boxes tagged boxdestroy and objects named star1 to star3.
	/// In modes 2 and 3 each car collects boxes only under its own name. Each collected object is
	/// deactivated so it cannot trigger again.
	/// </summary>
	void OnTriggerEnter (Collider trigcol){
		if (PlayerPrefs.GetInt("gameMode")==0 || PlayerPrefs.GetInt("gameMode")==1){
		if (trigcol.gameObject.tag=="boxdestroy"){
			// The box's points come from logicScript.coinaddup, truncated to an int and added to
			// the shown sum; addScore is called separately with no argument.
			addvalue+=((int)logicRef.GetComponent<logicScript>().coinaddup);
			logicRef.GetComponent<logicScript>().addScore ();
			showPopupScore = true;
			showpopupTimer = 0;
			// Boxes blank the popup text, while stars write their value into it.
			popupScoreObj.GetComponent<TextMesh>().text = string.Empty;
			// The particle child is switched on for 0.5 s; the child must exist under this car or
			// FindChild returns null.
			transform.FindChild("boxdestroyparticle").gameObject.SetActive(true);
			LeanTween.delayedCall(0.5f,()=>{
				transform.FindChild("boxdestroyparticle").gameObject.SetActive(false);
			});
			trigcol.gameObject.SetActive(false);
			onscreenscoreanim(addvalue);
			LeanTween.delayedCall(0.65f,()=>{
				offscreenscoreanim();
				addvalue = 0;	
			});
		
		}
		// A star is worth a fixed 1000. The star1collect flag is saved to PlayerPrefs,
		// addStarScore gets the points, and addStar counts one star.
		if (trigcol.gameObject.name=="star1")
		{
			int _val = 1000;
			PlayerPrefs.SetInt("star1collect",1);
			addvalue+=_val;
			logicRef.GetComponent<logicScript>().addStarScore (_val);
			logicRef.GetComponent<logicScript>().addStar(1);
			showPopupScore = true;
			showpopupTimer = 0;
			popupScoreObj.GetComponent<TextMesh>().text = string.Empty+_val;
			transform.FindChild("stareffect").gameObject.SetActive(true);
			LeanTween.delayedCall(0.2f,()=>{
				transform.FindChild("stareffect").gameObject.SetActive(false);
			});

			trigcol.gameObject.SetActive(false);
			onscreenstaranim();
			onscreenscoreanim(addvalue);
			// The text stays up for 0.8 s, longer than the 0.65 s used for boxes.
			LeanTween.delayedCall(0.8f,()=>{
				addvalue = 0;
				offscreenscoreanim();
			});
		}
		// Same as star1, but it records star2collect.
		if (trigcol.gameObject.name=="star2")
		{
			int _val = 1000;
			PlayerPrefs.SetInt("star2collect",1);
			addvalue+=_val;
			logicRef.GetComponent<logicScript>().addStarScore (_val);
			logicRef.GetComponent<logicScript>().addStar(1);
			showPopupScore = true;
			showpopupTimer = 0;
			popupScoreObj.GetComponent<TextMesh>().text = string.Empty+_val;
			transform.FindChild("stareffect").gameObject.SetActive(true);
			LeanTween.delayedCall(0.2f,()=>{
				transform.FindChild("stareffect").gameObject.SetActive(false);
			});

			trigcol.gameObject.SetActive(false);
			onscreenstaranim();
			onscreenscoreanim(addvalue);
			LeanTween.delayedCall(0.8f,()=>{
				addvalue=0;
				offscreenscoreanim();
			});

		}
		// Same as star1, but it records star3collect.
		if (trigcol.gameObject.name=="star3")
		{
			int _val = 1000;
			PlayerPrefs.SetInt("star3collect",1);
			addvalue+=_val;
			logicRef.GetComponent<logicScript>().addStarScore (_val);
			logicRef.GetComponent<logicScript>().addStar(1);
			showPopupScore = true;
			showpopupTimer = 0;
			popupScoreObj.GetComponent<TextMesh>().text = string.Empty+_val;
			transform.FindChild("stareffect").gameObject.SetActive(true);
			LeanTween.delayedCall(0.2f,()=>{
				transform.FindChild("stareffect").gameObject.SetActive(false);
			});

			trigcol.gameObject.SetActive(false);
			onscreenstaranim();
			onscreenscoreanim(addvalue);
			LeanTween.delayedCall(0.8f,()=>{
				addvalue = 0;
				offscreenscoreanim();
			});
		}
		}
		// car1 gets a fixed 100 per box, counts it in collectedPts1 and raises its heal fill. One
		// 0.5 s callback hides the text, zeroes the sum and stops the particle.
		if (PlayerPrefs.GetInt("gameMode")==3 || PlayerPrefs.GetInt("gameMode")==2)
		{
			if (name=="car1" && trigcol.gameObject.tag=="boxdestroy")
			{
				int _val = 100;
				addvalue1+=_val;
				logiccoopRef.GetComponent<logicforcoop>().addScore1 (_val);
				collectedPts1++;
				logiccoopRef.GetComponent<logicforcoop>().increaseFillHealamt1();
				onscreenanim1(addvalue1);
				transform.FindChild("boxdestroyparticle").gameObject.SetActive(true);
				LeanTween.delayedCall(0.5f,()=>{
					offscreenanim1();
					addvalue1 = 0;
					transform.FindChild("boxdestroyparticle").gameObject.SetActive(false);
				});
				trigcol.gameObject.SetActive(false);
			}
		}
		// car2's branch does the same steps for its own counter, heal fill, score and text.
		if (PlayerPrefs.GetInt("gameMode")==3 || PlayerPrefs.GetInt("gameMode")==2)
		{
			if (name=="car2" && trigcol.gameObject.tag=="boxdestroy")
			{
				collectedPts2++;
				logiccoopRef.GetComponent<logicforcoop>().increaseFillHealamt2();
				int _val = 100;
				addvalue2+=_val;
				logiccoopRef.GetComponent<logicforcoop>().addScore2 (_val);
			transform.FindChild("boxdestroyparticle").gameObject.SetActive(true);
			onscreenanim2(addvalue2);
				LeanTween.delayedCall(0.5f,()=>{
					offscreenanim2();
					addvalue2 = 0;
					transform.FindChild("boxdestroyparticle").gameObject.SetActive(false);
				});
	
				trigcol.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// While a throw flag is set, each existing piece gets an impulse of 10 along +z every physics
	/// step. At a fixed step of 0.02 s, the 0.35 s window gives about 17 impulses. The null checks
	/// skip fields never filled and clones already destroyed, which compare equal to null.
	/// </summary>
	void FixedUpdate () {
		if (throwpieces){
			if (pieceparent!=null)
			{
				pieceparent.GetComponent<Rigidbody>().AddForce(new Vector3(0,0,10),ForceMode.Impulse);
			}
			if (pieceparent2!=null)
			{
				pieceparent2.GetComponent<Rigidbody>().AddForce(new Vector3(0,0,10),ForceMode.Impulse);
			}
			if (pieceparent3!=null)
			{
				pieceparent3.GetComponent<Rigidbody>().AddForce(new Vector3(0,0,10),ForceMode.Impulse);
			}

		}
		if (throwpieces2){
			if (pieceparent4!=null)
			{
				pieceparent4.GetComponent<Rigidbody>().AddForce(new Vector3(0,0,10),ForceMode.Impulse);
			}
			if (pieceparent5!=null)
			{
				pieceparent5.GetComponent<Rigidbody>().AddForce(new Vector3(0,0,10),ForceMode.Impulse);
			}
			if (pieceparent6!=null)
			{
				pieceparent6.GetComponent<Rigidbody>().AddForce(new Vector3(0,0,10),ForceMode.Impulse);
			}
		
		}
}
	/// <summary>
	/// Leaving a box trigger in modes 0 and 1 hides the score text at once, which can cut short the
	/// 0.65 s display started on entry.
	/// </summary>
	void OnTriggerExit (Collider trigcol){
		if (PlayerPrefs.GetInt("gameMode")==0 || PlayerPrefs.GetInt("gameMode")==1){
			if (trigcol.gameObject.tag == "boxdestroy"){
			offscreenscoreanim();
			trigcol.gameObject.SetActive(false);
			}
		}
	}

	bool isPaused;
	/// <summary>
	/// Unity calls this with true when the application pauses and false when it resumes.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		isPaused = pauseStatus;
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame. Afterwards the pieceparent fields compare
	/// equal to null, which is what FixedUpdate checks. Clearing the list drops the destroyed
	/// references.
	/// </summary>
	public void destroypieces(){
		for (int i=0;i<pieces.Count;i++){
			Destroy(pieces[i]);
			Debug.Log ("Destroyed");
		}
		pieces.Clear();
	}

	/// <summary>
	/// Crash response for car1, given a box by the caller. It hides the box, deducts 20 health, and
	/// sets velocity to exactly (0, 0, 145). It then shakes, spawns three pieces 25 units ahead of
	/// the box, and flashes panelRed1, fading it from 0.2 s over 0.5 s. It does not touch
	/// crashedTimes.
	/// </summary>
	public void oncollisioncar1(GameObject boxcd){
		sfx_crash.Play();
		// boxcd must carry a Rigidbody, since both its deactivation and its position are reached
		// through it.
		boxcd.GetComponent<Rigidbody>().gameObject.SetActive(false);
		logiccoopRef.GetComponent<logicforcoop>().decrease_Health1 (20);
		gameObject.GetComponent<Rigidbody>().velocity = new Vector3 (0, 0, 145);
		transform.FindChild("deductscoreparticle").gameObject.SetActive(true);
		logiccoopRef.GetComponent<logicforcoop>().shake1 = 1.5f;
		Vector3 _pos = boxcd.GetComponent<Rigidbody>().transform.position;
		throwpieces = true;
		_pos.z += 25f;
		pieceparent = (GameObject)Instantiate (OriginalPiece1);
		pieceparent2 = (GameObject)Instantiate (OriginalPiece2);
		pieceparent3 = (GameObject)Instantiate (OriginalPiece3);
		pieces.Add(pieceparent);
		pieces.Add(pieceparent2);
		pieces.Add(pieceparent3);
		pieceparent.transform.position = _pos;
		pieceparent2.transform.position = _pos;
		pieceparent3.transform.position = _pos;
		panelRed1.GetComponent<Image>().color = new Color(1, 0, 0,0.5f);
		LeanTween.delayedCall(0.2f,()=>{
			LeanTween.alpha(panelRed1.GetComponent<RectTransform>(),0,0.5f);
			transform.FindChild("deductscoreparticle").gameObject.SetActive(false);
		});
		LeanTween.delayedCall(0.35f,()=>{
			throwpieces = false;
		});
	}
	/// <summary>
	/// car2's counterpart of oncollisioncar1, using the second piece set, throwpieces2, shake2 and
	/// panelRed2.
	/// </summary>
	public void oncollisioncar2(GameObject boxcd){
		sfx_crash.Play();
		boxcd.GetComponent<Rigidbody>().gameObject.SetActive(false);
		logiccoopRef.GetComponent<logicforcoop>().decrease_Health2 (20);
		gameObject.GetComponent<Rigidbody>().velocity = new Vector3 (0, 0, 145);
		transform.FindChild("deductscoreparticle").gameObject.SetActive(true);
		logiccoopRef.GetComponent<logicforcoop>().shake2 = 1.5f;
		Vector3 _pos = boxcd.GetComponent<Rigidbody>().transform.position;
		throwpieces2 = true;
		_pos.z += 25f;
		pieceparent4 = (GameObject)Instantiate (OriginalPiece1);
		pieceparent5 = (GameObject)Instantiate (OriginalPiece2);
		pieceparent6 = (GameObject)Instantiate (OriginalPiece3);
		pieces.Add(pieceparent4);
		pieces.Add(pieceparent5);
		pieces.Add(pieceparent6);
		pieceparent4.transform.position = _pos;
		pieceparent5.transform.position = _pos;
		pieceparent6.transform.position = _pos;
		panelRed2.GetComponent<Image>().color = new Color(1, 0, 0,0.5f);
		LeanTween.delayedCall(0.2f,()=>{
			LeanTween.alpha(panelRed2.GetComponent<RectTransform>(),0,0.5f);
			transform.FindChild("deductscoreparticle").gameObject.SetActive(false);
		});
		LeanTween.delayedCall(0.35f,()=>{
			throwpieces2 = false;
		});
	}

	/// <summary>
	/// Crash response for modes 0 and 1, matching the deductscore branch of OnCollisionEnter.
	/// Unlike the per-car versions, it increments crashedTimes, which feeds the achievements, and
	/// it hides this crash's pieces after 5 s.
	/// </summary>
	public void oncollision(GameObject boxcd){
		sfx_crash.Play();
		boxcd.GetComponent<Rigidbody>().gameObject.SetActive(false);
		logicRef.GetComponent<logicScript>().decrease_Health();
		gameObject.GetComponent<Rigidbody>().velocity = new Vector3 (0, 0, 145);
		logicRef.GetComponent<logicScript>().shake = 1.5f;
		crashedTimes++;
		Debug.Log ("crashed no of times"+crashedTimes);
		transform.FindChild("deductscoreparticle").gameObject.SetActive(true);
		Vector3 _pos = boxcd.GetComponent<Rigidbody>().transform.position;
		throwpieces = true;
		_pos.z += 25f;
		pieceparent = (GameObject)Instantiate (OriginalPiece1);
		pieceparent2 = (GameObject)Instantiate (OriginalPiece2);
		pieceparent3 = (GameObject)Instantiate (OriginalPiece3);
		pieces.Add(pieceparent);
		pieces.Add(pieceparent2);
		pieces.Add(pieceparent3);
		pieceparent.transform.position = _pos;
		pieceparent2.transform.position = _pos;
		pieceparent3.transform.position = _pos;
		PanelRed.GetComponent<Image>().color = new Color(1, 0, 0,0.5f);
		LeanTween.delayedCall(0.2f,()=>{
		transform.FindChild("deductscoreparticle").gameObject.SetActive(false);
		LeanTween.alpha(PanelRed.GetComponent<RectTransform>(),0,0.5f);
		});
		LeanTween.delayedCall(0.35f,()=>{
			throwpieces = false;
		});
		// Five seconds later this crash's debris is hidden. The pieces are held in locals, so a
		// crash within those 5 s does not take their place in the callback.
		GameObject _piece1 = pieceparent, _piece2 = pieceparent2, _piece3 = pieceparent3;
		LeanTween.delayedCall(5.0f,()=>{

			if (_piece1!=null)
			{
				_piece1.gameObject.SetActive(false);
			}
			if (_piece2!=null)
			{
				_piece2.gameObject.SetActive(false);
			}
			if (_piece3!=null)
			{
				_piece3.gameObject.SetActive(false);
			}
		});
	}

	/// <summary>
	/// True while touching a rigidbody tagged road and false once that contact ends: onRoad in
	/// modes 0 and 1, onRoad1 and onRoad2 per car in mode 2.
	/// </summary>
	public bool onRoad;
	public bool onRoad1;
	public bool onRoad2;

	/// <summary>
	/// Countdown state cleared by Update after 3 s and by reset.
	/// </summary>
	float targethittimer;
	bool targetHitStatus;

	/// <summary>
	/// Leaving a ramp sets forward speed to 153 and adds 0.5 to the vertical speed, so (0, 4, 140)
	/// becomes (0, 4.5, 153). Leaving a road only drops the onRoad flag, since the velocity is
	/// written back unchanged. The per-car branch runs in mode 2 only.
	/// </summary>
	void OnCollisionExit(Collision col){

		if (PlayerPrefs.GetInt("gameMode")==0 || PlayerPrefs.GetInt("gameMode")==1){
			if (col.rigidbody!=null && col.rigidbody.tag == "ramp"){
				gameObject.GetComponent<Rigidbody>().velocity = new Vector3(transform.GetComponent<Rigidbody>().velocity.x,transform.GetComponent<Rigidbody>().velocity.y+0.5f,153);

			}
			if (col.rigidbody!=null && col.rigidbody.tag=="road"){
				onRoad = false;
				gameObject.GetComponent<Rigidbody>().velocity = new Vector3 
				(gameObject.GetComponent<Rigidbody>().velocity.x,gameObject.GetComponent<Rigidbody>().velocity.y,gameObject.GetComponent<Rigidbody>().velocity.z);
			}
		}
		if (PlayerPrefs.GetInt("gameMode")==2 && col.rigidbody!=null){
			if (name=="car1" && col.rigidbody.tag =="ramp"){
				gameObject.GetComponent<Rigidbody>().velocity = new Vector3(transform.GetComponent<Rigidbody>().velocity.x,transform.GetComponent<Rigidbody>().velocity.y+0.5f,153);
			}
			if (name=="car2" && col.rigidbody.tag =="ramp"){
				gameObject.GetComponent<Rigidbody>().velocity = new Vector3(transform.GetComponent<Rigidbody>().velocity.x,transform.GetComponent<Rigidbody>().velocity.y+0.5f,153);
			}
			if (name=="car1" && col.rigidbody.tag=="road"){
				gameObject.GetComponent<Rigidbody>().velocity = new Vector3 
				(gameObject.GetComponent<Rigidbody>().velocity.x,gameObject.GetComponent<Rigidbody>().velocity.y,gameObject.GetComponent<Rigidbody>().velocity.z);
				onRoad1 = false;
			}
			if (name=="car2" && col.rigidbody.tag=="road"){
				gameObject.GetComponent<Rigidbody>().velocity = new Vector3 
				(gameObject.GetComponent<Rigidbody>().velocity.x,gameObject.GetComponent<Rigidbody>().velocity.y,gameObject.GetComponent<Rigidbody>().velocity.z);
				onRoad2 = false;
			}

		}
	}

	/// <summary>
	/// Runs each physics step while touching. Ramps get the same boost as on exit. On a road,
	/// vertical speed is zeroed to hold the car down, and the forward speed is forced to 153 only
	/// when the logic reports acceleration. With (1, -2, 120), that gives (1, 0, 153) when
	/// accelerated and (1, 0, 120) otherwise.
	/// </summary>
	void OnCollisionStay(Collision col){
		if ((PlayerPrefs.GetInt("gameMode")==0 || PlayerPrefs.GetInt("gameMode")==1) && col.rigidbody!=null){
			if (col.rigidbody.tag == "ramp"){
				gameObject.GetComponent<Rigidbody>().velocity = new Vector3(transform.GetComponent<Rigidbody>().velocity.x,transform.GetComponent<Rigidbody>().velocity.y+0.5f,153);

			}
			if (col.rigidbody.tag=="road"){
				onRoad = true;
				if (!logicScript.carAccelerated)
				{
					gameObject.GetComponent<Rigidbody>().velocity = new Vector3 
						(gameObject.GetComponent<Rigidbody>().velocity.x,0,gameObject.GetComponent<Rigidbody>().velocity.z);
				}
				else
				{
					gameObject.GetComponent<Rigidbody>().velocity = new Vector3(gameObject.GetComponent<Rigidbody>().velocity.x,0, 153);
				}
		}

			}

		// The per-car branch applies in mode 2 only; mode 3 gets no ramp or road handling here.
		if (PlayerPrefs.GetInt("gameMode")==2 && col.rigidbody!=null){
			if (name=="car1" && col.rigidbody.tag =="ramp"){
				gameObject.GetComponent<Rigidbody>().velocity = new Vector3(transform.GetComponent<Rigidbody>().velocity.x,transform.GetComponent<Rigidbody>().velocity.y+0.5f,153);
			}
			if (name=="car2" && col.rigidbody.tag =="ramp"){
				gameObject.GetComponent<Rigidbody>().velocity = new Vector3(transform.GetComponent<Rigidbody>().velocity.x,transform.GetComponent<Rigidbody>().velocity.y+0.5f,153);
			}
			if (name=="car1" && col.rigidbody.tag=="road"){
				onRoad1 = true;
				if (!logicforcoop.caraccelerated1)
				{
					gameObject.GetComponent<Rigidbody>().velocity = new Vector3 
						(gameObject.GetComponent<Rigidbody>().velocity.x,0,gameObject.GetComponent<Rigidbody>().velocity.z);
				}
				else
				{
					gameObject.GetComponent<Rigidbody>().velocity = new Vector3(gameObject.GetComponent<Rigidbody>().velocity.x,0, 153);
				}
			}
			if (name=="car2" && col.rigidbody.tag=="road"){
				onRoad2 = true;
				if (!logicforcoop.caraccelerated2)
				{
					gameObject.GetComponent<Rigidbody>().velocity = new Vector3 
						(gameObject.GetComponent<Rigidbody>().velocity.x,0,gameObject.GetComponent<Rigidbody>().velocity.z);
				}
				else
				{
					gameObject.GetComponent<Rigidbody>().velocity = new Vector3(gameObject.GetComponent<Rigidbody>().velocity.x,0, 153);
				}
			}

		}
	}

	/// <summary>
	/// Contacts without a Rigidbody are ignored in every branch. First contact repeats the ramp and
	/// road handling from OnCollisionStay. It also handles crashes into deductscore objects in
	/// modes 0, 1 and 2 and the finish line in mode 0.
	/// </summary>
	void OnCollisionEnter (Collision col){
		if (col.rigidbody!=null){


			if (PlayerPrefs.GetInt("gameMode")==0 || PlayerPrefs.GetInt("gameMode")==1){
				if (col.rigidbody.tag == "ramp"){
					gameObject.GetComponent<Rigidbody>().velocity = new Vector3(transform.GetComponent<Rigidbody>().velocity.x,transform.GetComponent<Rigidbody>().velocity.y+0.5f,153);

				}
				if (col.rigidbody.tag=="road"){
					onRoad = true;
					if (!logicScript.carAccelerated)
					{
						gameObject.GetComponent<Rigidbody>().velocity = new Vector3 
							(gameObject.GetComponent<Rigidbody>().velocity.x,0,gameObject.GetComponent<Rigidbody>().velocity.z);
					}
					else
					{
						gameObject.GetComponent<Rigidbody>().velocity = new Vector3(gameObject.GetComponent<Rigidbody>().velocity.x,0, 153);
					}
				}
			
				// Same crash steps as oncollision, applied to the hit object.
				if (col.rigidbody.tag == "deductscore"){
					sfx_crash.Play();
					col.rigidbody.gameObject.SetActive(false);
					logicRef.GetComponent<logicScript>().decrease_Health();
					gameObject.GetComponent<Rigidbody>().velocity = new Vector3 (0, 0, 145);
					logicRef.GetComponent<logicScript>().shake = 1.5f;
					crashedTimes++;
					Debug.Log ("crashed no of times"+crashedTimes);
					transform.FindChild("deductscoreparticle").gameObject.SetActive(true);
					Vector3 _pos = col.rigidbody.transform.position;
					throwpieces = true;
					_pos.z += 25f;
					pieceparent = (GameObject)Instantiate (OriginalPiece1);
					pieceparent2 = (GameObject)Instantiate (OriginalPiece2);
					pieceparent3 = (GameObject)Instantiate (OriginalPiece3);
					pieces.Add(pieceparent);
					pieces.Add(pieceparent2);
					pieces.Add(pieceparent3);
					pieceparent.transform.position = _pos;
					pieceparent2.transform.position = _pos;
					pieceparent3.transform.position = _pos;
					PanelRed.GetComponent<Image>().color = new Color(1, 0, 0,0.5f);
					LeanTween.delayedCall(0.2f,()=>{
						transform.FindChild("deductscoreparticle").gameObject.SetActive(false);
						LeanTween.alpha(PanelRed.GetComponent<RectTransform>(),0,0.5f);
					});
					LeanTween.delayedCall(0.35f,()=>{
						throwpieces = false;
					});
					// Locals again, so a later crash cannot retarget this 5 s hide.
					GameObject _piece1 = pieceparent, _piece2 = pieceparent2, _piece3 = pieceparent3;
					LeanTween.delayedCall(5.0f,()=>{

						if (_piece1!=null)
						{
							_piece1.gameObject.SetActive(false);
						}
						if (_piece2!=null)
						{
							_piece2.gameObject.SetActive(false);
						}
						if (_piece3!=null)
						{
							_piece3.gameObject.SetActive(false);
						}
					});
				}
			

			}}

		if (col.rigidbody!=null)
		{
			// Only mode 0 reacts to a FinishLine: the car is deactivated and logicScript produces
			// the result.
			if (PlayerPrefs.GetInt("gameMode")==0 && col.rigidbody.tag == "FinishLine"){
				gameObject.SetActive(false);	
				sfx_finish.Play();
				logicRef.GetComponent<logicScript>().triggerResult();
			}
		}
		if (PlayerPrefs.GetInt("gameMode")==3 && col.rigidbody!=null){
			if (name=="car1" && col.rigidbody.tag =="targetsphere"){
			}
			if (name=="car2" && col.rigidbody.tag =="targetsphere"){
			}
		}
		// In mode 2, each car handles its own crashes, ramps and roads by name. Crashes here go
		// through logicforcoop and leave crashedTimes untouched.
		if (PlayerPrefs.GetInt("gameMode")==2 && col.rigidbody!=null){
			// Like oncollisioncar1, with no 5 s hide, so these pieces stay active until
			// destroypieces runs.
			if (name=="car1" && col.rigidbody.tag == "deductscore"){
				sfx_crash.Play();
				col.rigidbody.gameObject.SetActive(false);
				logiccoopRef.GetComponent<logicforcoop>().decrease_Health1 (20);
				gameObject.GetComponent<Rigidbody>().velocity = new Vector3 (0, 0, 145);
				transform.FindChild("deductscoreparticle").gameObject.SetActive(true);
				logiccoopRef.GetComponent<logicforcoop>().shake1 = 1.5f;
				Vector3 _pos = col.rigidbody.transform.position;
				throwpieces = true;
				_pos.z += 25f;
				pieceparent = (GameObject)Instantiate (OriginalPiece1);
				pieceparent2 = (GameObject)Instantiate (OriginalPiece2);
				pieceparent3 = (GameObject)Instantiate (OriginalPiece3);
				pieces.Add(pieceparent);
				pieces.Add(pieceparent2);
				pieces.Add(pieceparent3);
				pieceparent.transform.position = _pos;
				pieceparent2.transform.position = _pos;
				pieceparent3.transform.position = _pos;
				panelRed1.GetComponent<Image>().color = new Color(1, 0, 0,0.5f);
				LeanTween.delayedCall(0.2f,()=>{
					LeanTween.alpha(panelRed1.GetComponent<RectTransform>(),0,0.5f);
					transform.FindChild("deductscoreparticle").gameObject.SetActive(false);
				});
				LeanTween.delayedCall(0.35f,()=>{
					throwpieces = false;
				});
			}
		// The ramp boost matches the one in OnCollisionStay, with a log line.
		if (name=="car1" && col.rigidbody.tag == "ramp"){
				Debug.Log ("Boosted");
				gameObject.GetComponent<Rigidbody>().velocity = new Vector3(transform.GetComponent<Rigidbody>().velocity.x,transform.GetComponent<Rigidbody>().velocity.y+0.5f,153);
				}
			if (name=="car1" && col.rigidbody.tag=="road"){
				onRoad1 = true;
				if (!logicforcoop.caraccelerated1)
				{
					gameObject.GetComponent<Rigidbody>().velocity = new Vector3 
						(gameObject.GetComponent<Rigidbody>().velocity.x,0,gameObject.GetComponent<Rigidbody>().velocity.z);
				}
				else
				{
					gameObject.GetComponent<Rigidbody>().velocity = new Vector3(gameObject.GetComponent<Rigidbody>().velocity.x,0, 153);
				}
			}

		// car2's crash uses the second piece set and throwpieces2, so it doesn't overwrite car1's
		// pieces.
		if (name=="car2" && col.rigidbody.tag == "deductscore"){
				sfx_crash.Play();
				col.rigidbody.gameObject.SetActive(false);
				logiccoopRef.GetComponent<logicforcoop>().decrease_Health2 (20);
				gameObject.GetComponent<Rigidbody>().velocity = new Vector3 (0, 0, 145);
				transform.FindChild("deductscoreparticle").gameObject.SetActive(true);
				logiccoopRef.GetComponent<logicforcoop>().shake2 = 1.5f;
				Vector3 _pos = col.rigidbody.transform.position;
				throwpieces2 = true;
				_pos.z += 25f;
				pieceparent4 = (GameObject)Instantiate (OriginalPiece1);
				pieceparent5 = (GameObject)Instantiate (OriginalPiece2);
				pieceparent6 = (GameObject)Instantiate (OriginalPiece3);
				pieces.Add(pieceparent4);
				pieces.Add(pieceparent5);
				pieces.Add(pieceparent6);
				pieceparent4.transform.position = _pos;
				pieceparent5.transform.position = _pos;
				pieceparent6.transform.position = _pos;
				panelRed2.GetComponent<Image>().color = new Color(1, 0, 0,0.5f);
				LeanTween.delayedCall(0.2f,()=>{
					LeanTween.alpha(panelRed2.GetComponent<RectTransform>(),0,0.5f);
					transform.FindChild("deductscoreparticle").gameObject.SetActive(false);
				});
				LeanTween.delayedCall(0.35f,()=>{
					throwpieces2 = false;
				});
			}
		if (name=="car2" && col.rigidbody.tag == "ramp"){
				Debug.Log ("Boosted");
				gameObject.GetComponent<Rigidbody>().velocity = new Vector3(transform.GetComponent<Rigidbody>().velocity.x,transform.GetComponent<Rigidbody>().velocity.y+0.5f,153);
				}
		if (name=="car2" && col.rigidbody.tag=="road"){
				onRoad2 = true;
				if (!logicforcoop.caraccelerated2)
				{
					gameObject.GetComponent<Rigidbody>().velocity = new Vector3 
						(gameObject.GetComponent<Rigidbody>().velocity.x,0,gameObject.GetComponent<Rigidbody>().velocity.z);
				}
				else
				{
					gameObject.GetComponent<Rigidbody>().velocity = new Vector3(gameObject.GetComponent<Rigidbody>().velocity.x,0, 153);
				}
			}
		}
	}

	/// <summary>
	/// Returns the counter that reset zeroes.
	/// </summary>
	public int getHitCount(){
		return hitCount;
	}

	/// <summary>
	/// Clears per-run state for a restart and destroys all debris. addvalue1, addvalue2,
	/// collectedPts1 and collectedPts2 are untouched. The achievement flags are kept, so an
	/// achievement already unlocked is not unlocked again.
	/// </summary>
	public void reset(){
		hitCount = 0;
		showPopupScore = false;
		showpopupTimer = 0;
		crashedTimes = 0;
		destroypieces();
		targethittimer = 0;
		targetHitStatus = false;
		addvalue = 0;
		throwpieces = false;
		throwpieces2 = false;
	}
}
