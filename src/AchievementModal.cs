/*
 * Builds the achievement list from saved PlayerPrefs values and handles claiming rewards.
 * setUpAchievements first works out a display order that moves finished but unclaimed achievements
 * to the top rows. It then fills each child row of the content panel with a title, goal text and
 * reward, and marks the row finished or not. Those values come from switch tables keyed by
 * achievement ids 0 to 23. claimAchievement uses the same order array to find the row for an id,
 * saves the claimed flag and animates the row away, so setUpAchievements (run from Start) must
 * come first.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
public class AchievementModal : MonoBehaviour
{
	public Canvas achievementCanvas;
	public GameObject achievementContentPanel;
	/// <summary>
	/// Maps each panel row index to the achievement id shown in it; rebuilt by setUpAchievements
	/// and read by claimAchievement.
	/// </summary>
	private int[] newListCounters;
	private void Start ()
	{
		setUpAchievements ();
	}

	public void setUpAchievements ()
	{
		// One slot per panel child, starting in id order, so row k shows id k until the loop below
		// reorders it.
		newListCounters = new int[achievementContentPanel.transform.childCount];
		for (int i = 0; i < newListCounters.Length; i++) {
			newListCounters [i] = i;
		}
		// Next top slot free for a finished, unclaimed achievement.
		int ind = 0;
		for (int j = 0; j < achievementContentPanel.transform.childCount; j++) {
			if (getAchievementProgress (j) >= 100 && PlayerPrefs.GetInt ("Achv" + j + "Claimed", 0) == 0) {
				// Shifts the ids in slots ind..j-1 down by one and puts j at ind, keeping both
				// groups in their original order. Example with 4 rows and ids 1 and 3 ready:
				// [0,1,2,3] becomes [1,0,2,3], then [1,3,0,2].
				for (int k = j; k > ind; k--) {
					newListCounters [k] = newListCounters [k - 1];
				}
				newListCounters [ind] = j;
				ind++;
			}
		}
		if (achievementContentPanel != null) {
			for (int k = 0; k < newListCounters.Length; k++) {
				// Claimed rows are hidden and the others shown; row children are 2 title, 3 goal,
				// 5 reward, 6 the claimable marker (shown only when finished), 0 the background
				// tinted cyan or gray.
				if (PlayerPrefs.GetInt ("Achv" + newListCounters [k] + "Claimed", 0) == 1) {
					achievementContentPanel.transform.GetChild (k).gameObject.SetActive (false);
				} else {
					achievementContentPanel.transform.GetChild (k).gameObject.SetActive (true);
					achievementContentPanel.transform.GetChild (k).transform.GetChild (2).GetComponent<Text> ().text = getAchievementTitle (newListCounters [k]);
					achievementContentPanel.transform.GetChild (k).transform.GetChild (3).GetComponent<Text> ().text = getAchievementName (newListCounters [k]);
					achievementContentPanel.transform.GetChild (k).transform.GetChild (5).GetComponent<Text> ().text = string.Empty + getAchievementReward (newListCounters [k]);
					// Progress values are 0 or whole multiples of 100, so this test is a plain
					// done or not done check.
					if (getAchievementProgress (newListCounters [k]) >= 100) {
						achievementContentPanel.transform.GetChild (k).transform.GetChild (6).gameObject.SetActive (true);
						achievementContentPanel.transform.GetChild (k).transform.GetChild (0).GetComponent<Image> ().color = Color.cyan;
					} else {
						achievementContentPanel.transform.GetChild (k).transform.GetChild (6).gameObject.SetActive (false);
						achievementContentPanel.transform.GetChild (k).transform.GetChild (0).GetComponent<Image> ().color = Color.gray;
					}
				}
			}
		}
	}

	private void Update ()
	{
	}

	/// <summary>
	/// achievementId is the claim key; the row is the panel child whose slot shows that id.
	/// </summary>
	public void claimAchievement (int achievementId)
	{
		Debug.Log ("Achievement Claimed:" + achievementId);
		// Searches the order array for the id, so the row found matches the order from the last
		// setUpAchievements call.
		int row = System.Array.IndexOf (newListCounters, achievementId);
		// The flag is saved before the animation, so a later setUpAchievements call hides this row
		// even if the tween does not finish.
		PlayerPrefs.SetInt ("Achv" + achievementId + "Claimed", 1);
		// Moves row children 4 and 5 toward a fixed point on the canvas over 0.4 seconds. Only the
		// second tween hides the row when it completes, and it uses the captured row index.
		LeanTween.move (achievementContentPanel.transform.GetChild (row).transform.GetChild (4).gameObject, achievementCanvas.transform.GetChild (1).transform.GetChild (3).transform.position, 0.4f);
		LeanTween.move (achievementContentPanel.transform.GetChild (row).transform.GetChild (5).gameObject, achievementCanvas.transform.GetChild (1).transform.GetChild (3).transform.position, 0.4f).setOnComplete (delegate() {
			achievementContentPanel.transform.GetChild (row).gameObject.SetActive (false);
		});
	}

	/// <summary>
	/// Reward amount for each id; any id outside 0 to 23 gets 0.
	/// </summary>
	public int getAchievementReward (int achievementId)
	{
		switch (achievementId) {
		case 0:
			return 5;
		case 1:
			return 5;
		case 2:
			return 10;
		case 3:
			return 5;
		case 4:
			return 5;
		case 5:
			return 10;
		case 6:
			return 10;
		case 7:
			return 10;
		case 8:
			return 10;
		case 9:
			return 10;
		case 10:
			return 5;
		case 11:
			return 5;
		case 12:
			return 5;
		case 13:
			return 5;
		case 14:
			return 50;
		case 15:
			return 5;
		case 16:
			return 5;
		case 17:
			return 5;
		case 18:
			return 5;
		case 19:
			return 5;
		case 20:
			return 5;
		case 21:
			return 5;
		case 22:
			return 5;
		case 23:
			return 5;
		default:
			return 0;
		}
	}

	/// <summary>
	/// Integer division turns a count into 0 or a multiple of 100. For case 2, PlayerOnLevel 20
	/// gives 20/21 = 0, so 0; 21 gives 100; 45 gives 200, which still counts as done. Flag keys
	/// holding 1 give 100.
	/// </summary>
	public int getAchievementProgress (int achievementId)
	{
		switch (achievementId) {
		case 0:
			return PlayerPrefs.GetInt ("Achievement1", 0) * 100;
		case 1:
			return (PlayerPrefs.GetInt ("PICK_EM_ALONG_THE_WAY", 0) / 5) * 100;
		case 2:
			return (PlayerPrefs.GetInt ("PlayerOnLevel", 0) / 21) * 100;
		case 3:
			return PlayerPrefs.GetInt ("FriendCrossed", 0) * 100;
		case 4:
			return (PlayerPrefs.GetInt ("TWIST_AND_TURNS", 0) / 50) * 100;
		case 5:
			return (PlayerPrefs.GetInt ("PlayerOnLevel", 0) / 41) * 100;
		case 6:
			return (PlayerPrefs.GetInt ("PlayerOnLevel", 0) / 61) * 100;
		case 7:
			return (PlayerPrefs.GetInt ("PlayerOnLevel", 0) / 81) * 100;
		case 8:
			return (PlayerPrefs.GetInt ("PlayerOnLevel", 0) / 101) * 100;
		case 9:
			return (PlayerPrefs.GetInt ("PlayerOnLevel", 0) / 121) * 100;
		case 10:
			return PlayerPrefs.GetInt ("Achievement3", 0) * 100;
		case 11:
			return PlayerPrefs.GetInt ("Achievement4", 0) * 100;
		case 12:
			return PlayerPrefs.GetInt ("Achievement5", 0) * 100;
		case 13:
			return PlayerPrefs.GetInt ("Achievement6", 0) * 100;
		case 14:
			return (PlayerPrefs.GetInt ("PlayerOnLevel", 0) / 120) * 100;
		case 15:
			return PlayerPrefs.GetInt ("Achievement7", 0) * 100;
		case 16:
			return PlayerPrefs.GetInt ("Achievement8", 0) * 100;
		case 17:
			return PlayerPrefs.GetInt ("Achievement9", 0) * 100;
		case 18:
			return PlayerPrefs.GetInt ("Achievement10", 0) * 100;
		case 19:
			return PlayerPrefs.GetInt ("Achievement11", 0) * 100;
		case 20:
			return PlayerPrefs.GetInt ("FirstBooster", 0) * 100;
		case 21:
			return PlayerPrefs.GetInt ("BoosterPurchased", 0) * 100;
		case 22:
			return PlayerPrefs.GetInt ("FirstGold", 0) * 100;
		case 23:
			return PlayerPrefs.GetInt ("Achievement12", 0) * 100;
		default:
			return 0;
		}
	}

	/// <summary>
	/// Goal text for each id, written into row child 3; unknown ids give an empty string.
	/// </summary>
	public string getAchievementName (int achievementId)
	{
		switch (achievementId) {
		case 0:
			return "Complete the Tutorial Level.";
		case 1:
			return "Complete 5 levels with 3 Stars.";
		case 2:
			return "Win your first Boss  (Level 20).";
		case 3:
			return "Pass a friend on the leaderboard.";
		case 4:
			return "Complete 50 levels.";
		case 5:
			return "Defeat the Second Boss (Level 40).";
		case 6:
			return "Defeat the Third Boss (Level 60).";
		case 7:
			return "Defeat the Fourth Boss (Level 80).";
		case 8:
			return "Defeat the Fifth Boss (Level 100).";
		case 9:
			return "Defeat the Sixth  Boss (Level 120).";
		case 10:
			return "Buy Lifes.";
		case 11:
			return "Send a life to a friend.";
		case 12:
			return "Accept a life from a friend.";
		case 13:
			return "Spend Gold Bars to Continue a level.";
		case 14:
			return "Complete 120 Levels.";
		case 15:
			return "Connect with facebook.";
		case 16:
			return "Invite your friend to the game.";
		case 17:
			return "Score over 150000.";
		case 18:
			return "Score over 50000.";
		case 19:
			return "Score over 250000.";
		case 20:
			return "Equip a booster.";
		case 21:
			return "Purchase a booster.";
		case 22:
			return "Purchase your first gold bars.";
		case 23:
			return "Watch the intro story without skipping.";
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Title for each id, written into row child 2; unknown ids give an empty string.
	/// </summary>
	public string getAchievementTitle (int achievementId)
	{
		switch (achievementId) {
		case 0:
			return "Feeling Adventurous.";
		case 1:
			return "Pick em along the way.";
		case 2:
			return "Shoo Away Monster.";
		case 3:
			return "Step Aside Mister.";
		case 4:
			return "Twist & Turns.";
		case 5:
			return "No Monkey Business.";
		case 6:
			return "Easy Peezy.";
		case 7:
			return "Thank you, Come Again.";
		case 8:
			return "Are you serious?";
		case 9:
			return "Na-Nun-na-Na-Na.";
		case 10:
			return "Patience, Whats that?";
		case 11:
			return "Friends Forever.";
		case 12:
			return "Many Thanks.";
		case 13:
			return "Not giving up!";
		case 14:
			return "Done & Dusted.";
		case 15:
			return "Get Social.";
		case 16:
			return "Never Alone.";
		case 17:
			return "Taaaaadaaaaa!";
		case 18:
			return "I've got this!";
		case 19:
			return "Buttonlicious!";
		case 20:
			return "Lets Roll!";
		case 21:
			return "Went Shopping!";
		case 22:
			return "Shiny!";
		case 23:
			return "I love stories!";
		default:
			return string.Empty;
		}
	}

	public void closeAchievements ()
	{
		// Deactivates the whole achievement canvas; the row states stay as they were.
		achievementCanvas.gameObject.SetActive (false);
		Debug.Log ("Achievement Canvas scaled");
	}

	public void showParentAchievements ()
	{
	}
}
