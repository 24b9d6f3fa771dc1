/*
 * Startup scene: it sizes LeanTween, resets the win streak and writes first-launch defaults, then
 * loads the menu scene after about one second of frames.
 */
using UnityEngine;

public class startScript : MonoBehaviour {
	#pragma warning disable 0219, 0168
	public GameObject can_perm;

	bool startHint;
	float startTimer;
	// Use this for initialization
	void Start () {


		LeanTween.init(40000);
		PlayerPrefs.SetInt ("winstreak", 0);


		int firstLaunch = 0;
		//if first launch
		firstLaunch = PlayerPrefs.GetInt ("FIRSTTIME");
		// A missing key reads 0, so only the first launch takes this branch; later launches set
		// the permission flag to 1 instead.
		if (firstLaunch == 0) {
			firstLaunch = 1;
			PlayerPrefs.SetInt ("FIRSTTIME", 1);
			PlayerPrefs.SetInt ("USERCHANGEDQUALITYSETTINGS", 0);
			PlayerPrefs.SetInt ("startrecording", 1);
			PlayerPrefs.SetInt ("MUSIC", 1);
			PlayerPrefs.SetInt ("FIRSTLAUNCHPERMISSION", 0);
		} else {

			PlayerPrefs.SetInt ("FIRSTLAUNCHPERMISSION", 1);
		}
			
	}
	
	// Update is called once per frame
	void Update () {
	

		if (startTimer >=1f) {
			Application.LoadLevel ("menuScene");
		} else {

			if (!startHint) 
			{
				LoadManager.getInstance ().resetLoadingDirect ();
				startHint = true;
			}
		}

		startTimer += Time.deltaTime;
	}
}
