// Stand-in for Prime31's PlayGameServices (Google Play Games sign-in, achievements and leaderboards): keeps the sign-in state and logs every other call.
using UnityEngine;

namespace Prime31
{
	public static class PlayGameServices
	{
		static bool signedIn;

		public static void authenticate ()
		{
			signedIn = true;
		}

		public static void signOut ()
		{
			signedIn = false;
		}

		public static bool isSignedIn ()
		{
			return signedIn;
		}

		public static void showAchievements ()
		{
			Debug.Log ("PlayGameServices showAchievements");
		}

		public static void showLeaderboard (string leaderboardId)
		{
			Debug.Log ("PlayGameServices showLeaderboard " + leaderboardId);
		}

		public static void unlockAchievement (string achievementId)
		{
			Debug.Log ("PlayGameServices unlockAchievement " + achievementId);
		}

		public static void incrementAchievement (string achievementId, int numSteps)
		{
			Debug.Log ("PlayGameServices incrementAchievement " + achievementId + " " + numSteps);
		}

		public static void submitScore (string leaderboardId, long score)
		{
			Debug.Log ("PlayGameServices submitScore " + leaderboardId + " " + score);
		}
	}
}
