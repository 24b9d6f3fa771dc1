using UnityEngine;
using Prime31;

public class mainScript : MonoBehaviour {

	// Level props (windmill, movingobject) move only while this is set.
	public static bool moveobjects;
	public static bool showingRecco;

	// The in-game "achievement unlocked" banner; its child 0, child 0 carries ingameAchunlockedScript.
	public GameObject canvas_achunlocked;
	public GameObject recommendationDialog;
	// Play Games ids, index = achievement number.
	public string[] achievementIds;
	public string leaderboardid;

	AudioSource music;

	void Awake () {
		DontDestroyOnLoad (gameObject);
		music = GetComponent<AudioSource> ();
		music.volume = 0.5f;
		showingRecco = false;
	}

	public void setMusicONStatus (bool on) {
		music.mute = !on;
	}

	public void playMusic () {
		if (!music.isPlaying) {
			music.Play ();
		}
	}

	public void unlockAchievement (int id) {
		PlayGameServices.unlockAchievement (achievementIds [id]);
	}

	public void incrementAchievement (int id, int steps) {
		PlayGameServices.incrementAchievement (achievementIds [id], steps);
	}

	public void postScore (int score) {
		PlayGameServices.submitScore (leaderboardid, score);
	}

	// The callers already require level 4 or beyond; the dialog shows once a launch, which leaves
	// later results to the rating prompt.
	static bool recommended;

	public static bool checkForRecommendation () {
		return !recommended;
	}

	public void showRecommendation () {
		recommendationDialog.SetActive (true);
		showingRecco = true;
		recommended = true;
	}

	// The dialog's No/OK button, and the Back key while it shows.
	public void handleReNoOK () {
		recommendationDialog.SetActive (false);
		showingRecco = false;
	}
}
