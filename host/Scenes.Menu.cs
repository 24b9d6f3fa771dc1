// menuScene: menuScript with its bars, dialogs and achievement cards, the six cars, a turning light, and the AchievementModal dialog.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		static void MenuScene ()
		{
			Build.Camera ("Main Camera", "MainCamera", null);
			menuScript menu = Build.Obj ("menuScript", null, typeof (menuScript)).GetComponent<menuScript> ();
			// The cars stand a little beyond menuScript's six camera stops, each with four turning wheels.
			float[] stops = { -6.27f, 1.5f, 13.28f, 25.18f, 36.15f, 48.06f };
			menu.carRef = new GameObject[stops.Length];
			for (int i = 0; i < stops.Length; i++) {
				GameObject car = menu.carRef[i] = Build.Obj ("car" + i, null);
				car.transform.position = new Vector3 (0.39f, 0.5f, stops[i] + 5f);
				for (int w = 0; w < 4; w++)
					Build.Obj ("wheel" + w, car.transform, typeof (wheelrotate)).transform.localPosition = new Vector3 (w % 2 == 0 ? -0.8f : 0.8f, -0.2f, w < 2 ? 1.2f : -1.2f);
			}
			menu.starPS = Build.Obj ("starPS", null, typeof (ParticleSystem)).GetComponent<ParticleSystem> ();
			Build.Obj ("showroomLight", null, typeof (Light), typeof (rotateLight));

			Transform canvas = Build.UI ("can_menu", null, typeof (Canvas)).transform;
			menu.vignetteImg = Build.UI<Image> ("vignetteImg", canvas);
			// Top left: the gear, the music and sign-in buttons that fan out from behind it, the second settings panel, the recording button.
			Transform left = (menu.can_topbarLeft = MenuPanel ("can_topbarLeft", canvas, new Vector3 (-250f, 560f, 0f), new Vector3 (-250f, 760f, 0f))).transform;
			Build.UI ("settingicon", left, typeof (Image)).tag = "settingicon";
			menu.musicOBj = MenuPanel ("musicOBj", left, new Vector3 (0f, -120f, 0f), Vector3.zero).gameObject;
			menu.noMusicicon = Build.UI ("noMusicicon", menu.musicOBj.transform, typeof (Image));
			menu.GPlayservicesObj = MenuPanel ("GPlayservicesObj", left, new Vector3 (0f, -240f, 0f), Vector3.zero).gameObject;
			Build.UI ("star1", menu.GPlayservicesObj.transform, typeof (Image));
			Build.UI ("star2", menu.GPlayservicesObj.transform, typeof (Image));
			Build.UI ("secondsetting", left).tag = "secondsetting";
			menu.Recordingbtn = Build.UI ("Recordingbtn", left, typeof (Image));
			menu.Recordingbtn.transform.localPosition = new Vector3 (120f, 0f, 0f);
			menu.noRecordingicon = Build.UI ("noRecordingicon", menu.Recordingbtn.transform, typeof (Image));
			// Top right: the star total, its icon, and the point the claimed stars fly to.
			Transform right = (menu.can_topbarRight = MenuPanel ("can_topbarRight", canvas, new Vector3 (250f, 560f, 0f), new Vector3 (250f, 760f, 0f))).transform;
			Build.UI ("totalingamestar", right, typeof (Image)).tag = "totalingamestar";
			menu.total_stars = Build.UI<Text> ("total_stars", right);
			menu.total_stars.tag = "totalingamestartext";
			Build.UI ("StarParent", right);
			// Bottom: the achievements button with its badge, and the play button with its turning tyre and pulsing circle.
			Transform bottom = (menu.can_bottombar = MenuPanel ("can_bottombar", canvas, new Vector3 (0f, -560f, 0f), new Vector3 (0f, -800f, 0f))).transform;
			Text notify = Build.UI<Text> ("notifyText", Build.UI ("achievementsButton", bottom, typeof (Image)).transform);
			notify.text = "!";
			notify.tag = "DontScale";
			Transform play = Build.UI ("playButton", bottom, typeof (Image)).transform;
			Build.UI ("tyre", play, typeof (Image), typeof (rotateTyre));
			InnerCircleAnim circle = Build.UI ("innerCircle", play, typeof (Image), typeof (InnerCircleAnim)).GetComponent<InnerCircleAnim> ();
			circle.tag = "DontScale";
			circle.delayTime = 1f;
			circle.animTime = 1.5f;
			circle.startScale = Vector3.one;
			circle.endScale = new Vector3 (1.4f, 1.4f, 1f);
			// The dialogs, the lock banner and the swipe pointer.
			Transform buy = (menu.can_buycar = MenuPanel ("can_buycar", canvas, Vector3.zero, new Vector3 (0f, -1400f, 0f))).transform;
			menu.confirm_text = Build.UI<Text> ("confirm_text", buy);
			menu.confirm_text.text = "Do you want to buy this car?";
			menu.btn_yescar = Build.UI<Button> ("btn_yescar", buy);
			menu.btn_nocar = Build.UI<Button> ("btn_nocar", buy);
			menu.btn_okcar = Build.UI<Button> ("btn_okcar", buy);
			menu.can_quit = MenuPanel ("can_quit", canvas, Vector3.zero, new Vector3 (0f, -1400f, 0f));
			menu.lockCar_objUI = MenuPanel ("lockCar_objUI", canvas, new Vector3 (0f, -300f, 0f), new Vector3 (-1138f, -300f, 0f)).gameObject;
			menu.lockCar_objUI.transform.localPosition = new Vector3 (0f, -300f, 0f);
			menu.locksatlevel_text = Build.UI<Text> ("locksatlevel_text", menu.lockCar_objUI.transform);
			UITutorialHandler pointer = Build.UI<UITutorialHandler> ("UIPointerTutorial", canvas);
			pointer.initialPos = pointer.transform.localPosition = new Vector3 (150f, 100f, 0f);
			pointer.movePos = new Vector3 (150f, -150f, 0f);
			menu.UIPointerTutorial = pointer.gameObject;
			pointer.gameObject.SetActive (false);
			// The achievements page, active and parked off-screen, with the eleven cards in their slots.
			Transform page = (menu.can_achievement = MenuPanel ("can_achievement", canvas, Vector3.zero, new Vector3 (900f, 0f, 0f))).transform;
			menu.AchvmentSB = Build.UI<Scrollbar> ("AchvmentSB", page);
			menu.moreAchvmentButton = Build.UI ("moreAchvmentButton", page, typeof (Button));
			Transform content = Build.UI ("content", page).transform;
			(string name, Type type)[] parts = { ("achievementIcon", typeof (Image)), ("achievementText", typeof (Text)), ("achievementTextSub", typeof (Text)),
				("rewardText", typeof (Text)), ("waitText", typeof (Text)), ("AchievementButton", typeof (Button)), ("rewardIcon", typeof (Image)),
				("bgImg", typeof (Image)), ("bgImg (1)", typeof (Image)), ("rewardIconAnim", typeof (UIAchievementStarHandler)) };
			for (int i = 1; i <= 11; i++) {
				Transform card = Build.UI ("Achievement" + i, content).transform;
				card.localPosition = new Vector3 (-217f, 1208f - 252f * (i - 1), 0f);
				foreach ((string name, Type type) in parts)
					Build.UI (name, card, type);
				UIAchievementStarHandler star = card.FindChild ("rewardIconAnim").GetComponent<UIAchievementStarHandler> ();
				star.startposinoriginalparent = star.transform.localPosition = new Vector3 (250f, 0f, 0f);
			}
			// The rest sit in the car property bar: price, stat bars and texts, the Buy/Use buttons and the "using" badge.
			menu.can_carpropbar = MenuPanel ("can_carpropbar", canvas, new Vector3 (-200f, -100f, 0f), new Vector3 (-1138f, -100f, 0f));
			Build.Fill (menu, menu.can_carpropbar.transform, ("achicons", Achievements));

			MenuAchievementModal ();
		}

		static UITransformHandler MenuPanel (string name, Transform parent, Vector3 active, Vector3 inactive) => Build.Slide (Build.UI (name, parent), active, inactive);

		// The AchievementModal dialog: child 1 holds the point the claimed reward flies to (its child 3);
		// each of the 24 rows has 0 background, 1 icon, 2 title, 3 goal, 4 reward icon, 5 reward, 6 claim button.
		static void MenuAchievementModal ()
		{
			GameObject modal = Build.UI ("AchievementModal", null, typeof (Canvas), typeof (AchievementModal));
			AchievementModal dialog = modal.GetComponent<AchievementModal> ();
			dialog.achievementCanvas = modal.GetComponent<Canvas> ();
			Build.UI ("modalBackground", modal.transform, typeof (Image));
			Transform header = Build.UI ("modalHeader", modal.transform).transform;
			foreach (string name in new[] { "closeAchievementsButton", "modalTitle", "goldIcon", "goldCounter" })
				Build.UI (name, header);
			dialog.achievementContentPanel = Build.UI ("achievementContentPanel", modal.transform);
			(string name, Type type)[] parts = { ("rowBg", typeof (Image)), ("rowIcon", typeof (Image)), ("rowTitle", typeof (Text)), ("rowGoal", typeof (Text)),
				("rowRewardIcon", typeof (Image)), ("rowReward", typeof (Text)), ("rowClaim", typeof (Button)) };
			for (int k = 0; k < 24; k++) {
				Transform row = Build.UI ("achievementRow" + k, dialog.achievementContentPanel.transform).transform;
				row.localPosition = new Vector3 (0f, -120f * k, 0f);
				foreach ((string name, Type type) in parts)
					Build.UI (name + k, row, type);
				row.GetChild (6).gameObject.SetActive (false);
			}
		}
	}
}
