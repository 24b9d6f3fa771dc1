/*
 * Exercises the main menu on a relaunch: how the intro shows stored values, the car carousel and
 * purchases, mode selection, the settings fan-out, achievement claims, the permission popup, the
 * quit panel and the achievement dialog. Menu boots with the given prefs, waits for the menu, runs
 * the commands and fails on any logged exception, so every test that uses it also checks for
 * exceptions. Most checks match the show, find and prefs lines in the output. A few read live
 * Unity state, such as the mute flag of the music AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class MenuTests
	{
		// A later launch (not the first) with the given stored values, at the menu.
		static string Menu (string[] prefs, params string[] commands)
		{
			string output = HostRun.Boot (HostRun.Prefs (prefs), "wait 1.5") + HostRun.Then (commands);
			Assert.DoesNotContain ("Exception:", output);
			return output;
		}

		/// <summary>
		/// Reads the AudioSource on the object tagged mainObj, so it throws if nothing carries that
		/// tag.
		/// </summary>
		static bool MusicMuted => GameObject.FindGameObjectWithTag ("mainObj").GetComponent<AudioSource> ().mute;

		[Fact]
		public void TheIntroShowsStarsTheFreeCarTheIconsAndTheRecordingButton ()
		{
			// With MUSIC 0 the music is muted and the no-music icon shows. With recording on and
			// the permission granted, the recording button shows without its off icon.
			string output = Menu (new[] { "FIRSTTIME 1", "MUSIC 0", "startrecording 1", "PermState PERMISSION_GRANTED", "Totalstarsingame 42" },
				"show", "find noMusicicon", "find star2", "find star1", "find Recordingbtn", "find noRecordingicon");
			Assert.Contains ("scene menuScene\n", output);
			Assert.Contains ("text total_stars: 42\n", output);
			Assert.Contains ("text valueofcar: FREE\n", output);
			Assert.Contains ("find noMusicicon: active True", output);
			Assert.Contains ("find star2: active True", output);
			Assert.Contains ("find star1: active False", output);
			Assert.Contains ("find Recordingbtn: active True", output);
			Assert.Contains ("find noRecordingicon: active False", output);
			Assert.True (MusicMuted);
		}

		[Fact]
		public void ASwipeBrowsesTheCarsShowingPriceAndLockAndStopsAtBothEnds ()
		{
			// An upward drag of 100 px moves to the next car, and the first swipe also marks the
			// swipe tutorial as done.
			string output = Menu (new string[0], "drag 360 700 360 600", "show", "prefs");
			Assert.Contains ("text valueofcar: 35\n", output);
			Assert.Contains ("text locksatlevel_text: Unlocks at level 15\n", output);
			Assert.Contains ("pref tutorialswipedown 1\n", output);
			// Buying is disabled while the car is still locked by level.
			Assert.False (GameObject.Find ("btn_buycar").GetComponent<Button> ().interactable);

			// From car 1, two swipes back stop on the first, free car.
			output = HostRun.Then ("drag 360 600 360 700", "drag 360 600 360 700", "show");
			Assert.Contains ("text valueofcar: FREE\n", output);
			// From car 0, six forward swipes reach the car priced 110.
			output = HostRun.Then ("drag 360 700 360 600", "drag 360 700 360 600", "drag 360 700 360 600", "drag 360 700 360 600", "drag 360 700 360 600", "drag 360 700 360 600", "show");
			Assert.Contains ("text valueofcar: 110\n", output);
		}

		[Fact]
		public void BuyingACarSpendsTheStarsAndSelectsItAndUseSelectsAnOwnedCar ()
		{
			// With 100 stars and level 14, car 1 costs 35 and is bought: 100 - 35 = 65 stars left,
			// and the car is owned and selected.
			string output = Menu (new[] { "FIRSTTIME 1", "Totalstarsingame 100", "maxlevelbyuser 14" },
				"drag 360 700 360 600", "click buyCar", "click yesbuycar", "show", "prefs", "click handlePlay");
			// Steps ten frames of 0.05 s after Play so that the far clip plane is caught near 10
			// during the transition.
			for (int i = 0; i < 10; i++)
				Engine.Frame (0.05f);
			Assert.InRange (Camera.main.farClipPlane, 9.9f, 10.1f);
			output += HostRun.Then ("wait 3", "find Main Camera");
			Assert.Contains ("text total_stars: 65\n", output);
			foreach (string pref in new[] { "car1bought 1", "Totalstarsingame 65", "carselected 1" })
				Assert.Contains ("pref " + pref + "\n", output);
			// After three more seconds the camera has reached its final position.
			Assert.Contains ("find Main Camera: active True position (0.39, 3.04, 1.50)", output);
			// Swiping back to the free car 0 and choosing Use selects it.
			output = Menu (new[] { "FIRSTTIME 1", "car1bought 1", "carselected 1" }, "drag 360 600 360 700", "click useCar", "prefs");
			Assert.Contains ("pref carselected 0\n", output);

			// With only 10 stars the purchase is refused: the Oops text shows, nothing is spent,
			// and after No the confirmation text is back. Escape then opens the quit menu.
			output = Menu (new[] { "FIRSTTIME 1", "Totalstarsingame 10", "maxlevelbyuser 14" },
				"drag 360 700 360 600", "click buyCar", "click yesbuycar", "show", "click nobuycar", "show", "prefs", "key Escape");
			Assert.Contains ("text confirm_text: Oops! Not enough stars\n", output);
			Assert.Contains ("text confirm_text: Do you want to buy this car?\n", output);
			Assert.Contains ("pref Totalstarsingame 10\n", output);
			Assert.DoesNotContain ("car1bought", output);
			Assert.Contains ("in quit menu", output);
		}

		[Theory]
		[InlineData ("singleplayerclick", 0, "mapScene")]
		[InlineData ("endlesssingleclick", 1, "mainScene")]
		[InlineData ("endlessversusclick", 2, "maincoScene")]
		[InlineData ("singleversusclick", 3, "mapScene")]
		public void EachModeStoresTheGameModeAndLoadsItsScene (string click, int mode, string scene)
		{
			HostRun.Boot (HostRun.Prefs (), "wait 1.5");
			// Play opens the mode choice. Each mode button stores its gameMode number and loads
			// its scene, and both campaign and versus go through the map.
			string output = HostRun.Then ("click handlePlay", "click " + click, "wait 0.1", "show", "prefs");
			Assert.Contains ("scene " + scene + "\n", output);
			Assert.Contains ("pref gameMode " + mode + "\n", output);
		}

		[Fact]
		public void TheSettingsToggleTheFanOutMusicRecordingAndSignInAndReachPlayGames ()
		{
			string output = Menu (new[] { "FIRSTTIME 1", "MUSIC 1", "startrecording 1", "PermState PERMISSION_GRANTED" },
				"click handleSetting", "wait 1", "find secondsetting", "find settingicon", "click handleSetting", "wait 1", "find settingicon");
			Assert.Contains ("find secondsetting: active True", output);
			// Across the open and the close the icon's z rotation is seen at both 260 and 110.
			Assert.Contains ("rotation (0.00, 0.00, 260.00)", output);
			Assert.Contains ("rotation (0.00, 0.00, 110.00)", output);

			// With everything on, one click each turns MUSIC, startrecording and dontsigninagain
			// to 0, mutes the music and shows the off icons.
			output = HostRun.Then ("click handleMusic", "click handleRecording", "click handleGoogleAccount", "find noMusicicon", "find noRecordingicon", "find star1", "prefs");
			Assert.True (MusicMuted);
			Assert.Contains ("find noMusicicon: active True", output);
			Assert.Contains ("find noRecordingicon: active True", output);
			Assert.Contains ("find star1: active True", output);
			foreach (string pref in new[] { "MUSIC 0", "startrecording 0", "dontsigninagain 0" })
				Assert.Contains ("pref " + pref + "\n", output);

			// A second round of clicks turns all three back to 1 and unmutes. Ranking and
			// achievements are then passed to the games service.
			output = HostRun.Then ("click handleMusic", "click handleRecording", "click handleGoogleAccount", "find star2", "prefs", "click handleRanking", "click showAchievements");
			Assert.False (MusicMuted);
			Assert.Contains ("find star2: active True", output);
			foreach (string pref in new[] { "MUSIC 1", "startrecording 1", "dontsigninagain 1" })
				Assert.Contains ("pref " + pref + "\n", output);
			Assert.Contains ("PlayGameServices showLeaderboard leaderboard_endless\n", output);
			Assert.Contains ("PlayGameServices showAchievements\n", output);
		}

		[Fact]
		public void ClaimingAnAchievedTierPaysOnceAndMovesTheCardToItsNextTier ()
		{
			// Claiming tier one of card 1 pays 2 stars into both counters: 5 → 7 and 7 → 9. The
			// second claim on the same card pays nothing more, so the stored values stay 7 and 9.
			string output = Menu (new[] { "FIRSTTIME 1", "achievement1achieved 1", "Totalstarsingame 5", "Totalstarsforachievements 7" },
				"click handleAchievement", "wait 1", "find can_achievement", "click AchievementClaimClick 1", "wait 1", "click AchievementClaimClick 1", "wait 1",
				"show", "prefs", "click closeAchievement", "wait 1", "find can_achievement");
			// The achievement card is on screen at the origin while open, and after closing it
			// sits at x 900.
			Assert.Contains ("find can_achievement: active True position (0.00, 0.00, 0.00)", output);
			// The card has moved on to its second tier.
			Assert.Contains ("text achievementText: Bring it on! II\n", output);
			foreach (string pref in new[] { "Totalstarsingame 7", "Totalstarsforachievements 9", "achievement1completed 1" })
				Assert.Contains ("pref " + pref + "\n", output);
			Assert.Contains ("find can_achievement: active True position (900.00, 0.00, 0.00)", output);
		}

		[Fact]
		public void CardOneTiersTwoAndThreePayTheSameIntoBothCounters ()
		{
			// Tier two pays 4 stars (5 → 9, 7 → 11). The next claim, tier three, pays 10 (9 → 19,
			// 11 → 21), and each time both counters get the same amount.
			string output = Menu (new[] { "FIRSTTIME 1", "achievement1completed 1", "achievement2achieved 1", "achievement3achieved 1", "Totalstarsingame 5", "Totalstarsforachievements 7" },
				"click AchievementClaimClick 1", "prefs");
			Assert.Contains ("pref Totalstarsingame 9\n", output);
			Assert.Contains ("pref Totalstarsforachievements 11\n", output);
			output = HostRun.Then ("click AchievementClaimClick 1", "prefs");
			Assert.Contains ("pref Totalstarsingame 19\n", output);
			Assert.Contains ("pref Totalstarsforachievements 21\n", output);
		}

		[Fact]
		public void ThePermissionPopupOpensAtLevelThreeOnAFirstLaunchAndNotAfterTwoShows ()
		{
			// With no FIRSTTIME pref this is a first launch. At maxlevelbyuser 3 the popup opens,
			// the show counter becomes 1, and OK closes it.
			string output = Menu (new[] { "maxlevelbyuser 3" }, "find can_permission", "find permissionPanel", "prefs", "click onEveryPlayOk", "find can_permission");
			Assert.Contains ("find can_permission: active True", output);
			Assert.Contains ("find permissionPanel: active True", output);
			Assert.Contains ("pref POPUPSSHOWNCOUNTER 1\n", output);
			Assert.Contains ("find can_permission: active False", output);

			// Once the popup has been shown twice it stays closed.
			output = Menu (new[] { "maxlevelbyuser 3", "POPUPSSHOWNCOUNTER 2" }, "find can_permission");
			Assert.Contains ("find can_permission: active False", output);
		}

		[Fact]
		public void LaterLaunchesOpenThePopupAfterFiveEndlessRuns ()
		{
			// On a later launch, five endless starts are enough to open the popup.
			string output = Menu (new[] { "FIRSTTIME 1", "ENDLESSCOUNTERFORPERM 5" }, "find can_permission");
			Assert.Contains ("find can_permission: active True", output);
		}

		[Fact]
		public void BackOpensAndClosesTheQuitPanelAndYesQuits ()
		{
			// Back alternately opens and closes the quit panel: it is at the origin when open and
			// at y -1400 when closed. No closes it like Back does.
			string output = Menu (new string[0], "key Escape", "wait 0.6", "find can_quit", "key Escape", "wait 0.6", "find can_quit",
				"key Escape", "click noexit", "wait 0.6", "find can_quit", "key Escape", "wait 0.6", "find can_quit", "click yesexit");
			// Splitting by the string gives one more piece than there are matches, so Length - 1
			// counts them: two opens and two closes.
			Assert.Equal (2, output.Split ("find can_quit: active True position (0.00, 0.00, 0.00)").Length - 1);
			Assert.Equal (2, output.Split ("find can_quit: active True position (0.00, -1400.00, 0.00)").Length - 1);
			Assert.Contains ("Application.Quit\n", output);
			// Yes quits both through the logged call and through the host's quit flag.
			Assert.True (Host.Game.quit);
		}

		[Fact]
		public void TheAchievementDialogListsClaimableRowsFirstAndClaimHidesTheRow ()
		{
			// Rows that can be claimed are listed first, so rowClaim0 is active and rowClaim2 is
			// not.
			string output = Menu (new[] { "Achievement1 1", "Achievement3 1" }, "show", "find rowClaim0", "find rowClaim1", "find rowClaim2",
				"click claimAchievement 10", "wait 0.5", "find achievementRow1", "find achievementRow10", "prefs");
			Assert.Contains ("text rowTitle0: Feeling Adventurous.\n", output);
			Assert.Contains ("text rowTitle1: Patience, Whats that?\n", output);
			Assert.Contains ("text rowTitle23: I love stories!\n", output);
			Assert.Contains ("find rowClaim0: active True", output);
			Assert.Contains ("find rowClaim2: active False", output);
			// After claim 10, achievementRow1 is hidden while achievementRow10 stays, and
			// Achv10Claimed is stored.
			Assert.Contains ("find achievementRow1: active False", output);
			Assert.Contains ("find achievementRow10: active True", output);
			Assert.Contains ("pref Achv10Claimed 1\n", output);
			// setUpAchievements rebuilds the list: row 1 shows again without a claim button, and
			// closing hides the modal.
			output = HostRun.Then ("click setUpAchievements", "find achievementRow1", "find rowClaim1", "click closeAchievements", "find AchievementModal");
			Assert.Contains ("find achievementRow1: active True", output);
			Assert.Contains ("find rowClaim1: active False", output);
			Assert.Contains ("find AchievementModal: active False", output);
		}
	}
}
