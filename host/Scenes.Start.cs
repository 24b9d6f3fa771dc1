// startScene: startScript, and the objects kept across scenes: mainObj with the music, and the loading overlay.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// Achievements is shared across the partial class. It sizes achievementIds here and the
		/// "achicons" arrays that Build.Fill gets here and in the menu scene.
		/// </summary>
		public const int Achievements = 22;

		static void StartScene ()
		{
			Build.Camera ("Main Camera", "MainCamera", null);
			Build.Obj ("startScript", null, typeof (startScript));

			// mainScript.Awake calls DontDestroyOnLoad on this object. Everything built under it,
			// including the achievement canvas, the recommendation dialog and the permission
			// popup, therefore lasts across scene loads.
			GameObject mainObj = Build.Obj ("mainObj", null, typeof (AudioSource), typeof (mainScript));
			mainObj.tag = "mainObj";
			AudioSource music = mainObj.GetComponent<AudioSource> ();
			music.clip = new AudioClip { name = "music", length = 120f };
			music.loop = true;
			mainScript main = mainObj.GetComponent<mainScript> ();
			main.canvas_achunlocked = Build.UI ("canvas_achunlocked", mainObj.transform, typeof (Canvas));
			GameObject banner = Build.UI ("banner", main.canvas_achunlocked.transform);
			banner.SetActive (false);
			// achUnlocked walks up from this object to its parent (banner) and grandparent
			// (canvas_achunlocked) and activates all three. It needs exactly this nesting, and the
			// banner must start hidden.
			ingameAchunlockedScript unlocked = Build.UI<ingameAchunlockedScript> ("achievementUnlocked", banner.transform);
			unlocked.icon = Build.UI<Image> ("icon", unlocked.transform);
			main.recommendationDialog = Build.UI ("recommendation", mainObj.transform, typeof (recomendationScript));
			main.recommendationDialog.SetActive (false);
			GameObject popup = Build.UI ("can_permission", mainObj.transform, typeof (Canvas));
			Build.UI<Text> ("permissionText", popup.transform).text = "Allow recording of your game videos?";
			Build.UI ("permissionPanel", popup.transform).SetActive (false);
			popup.SetActive (false);
			// Index i holds "achievement_" + (i + 1), so the 22 ids run from achievement_1 to
			// achievement_22. mainScript's unlock and increment calls index this array directly,
			// so an id of 22 or more throws.
			main.achievementIds = new string[Achievements];
			for (int i = 0; i < Achievements; i++)
				main.achievementIds[i] = "achievement_" + (i + 1);
			main.leaderboardid = "leaderboard_endless";
			Build.Fill (unlocked, unlocked.transform, ("achicons", Achievements));

			LoadManager loading = Build.Obj ("LoadManager", null, typeof (LoadManager)).GetComponent<LoadManager> ();
			// The overlay is a child of LoadManager, which Awake marks DontDestroyOnLoad, so it
			// survives scene changes.
			loading.overlay = Build.UI ("can_loading", loading.transform, typeof (Canvas), typeof (CanvasGroup)).GetComponent<CanvasGroup> ();
			Build.UI<Text> ("loadingText", loading.overlay.transform).text = "Loading...";
			// The overlay starts hidden. resetLoadingDirect activates it at alpha 1, and
			// fadeOffLoading hides it again.
			loading.overlay.gameObject.SetActive (false);
		}
	}
}
