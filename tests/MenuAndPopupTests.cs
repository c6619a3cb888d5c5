/*
 * Drives the menu and gameplay scenes through Play's text commands ("send", "wait", "touch",
 * "show") and checks the printed screen, UserPrefs and PlayerPrefs against the expected outcome.
 * Each test first starts a scene with fresh progress, then seeds UserPrefs directly, so the values
 * the game reads are set before the next command runs. The tests cover level selection, the
 * episode menu, garage swipes, progress across runs, and the level-complete, crash, out-of-time
 * and pause popups.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Menus, garage, progress and the gameplay popups.
public class MenuAndPopupTests {
	/// <summary>
	/// Looks the parent up by name over the whole scene, then the child only among its transform's
	/// children; if either is absent, the dereference throws rather than returning null.
	/// </summary>
	static GameObject Child(string parent, string child) => GameObject.Find(parent).transform.Find(child).gameObject;

	/// <summary>
	/// Builds n identical collision commands against Hurdle1, one per line, so one Run call lands
	/// that many hits; the crash test relies on eight hits in total crashing the drone.
	/// </summary>
	static string Hits(int n) => string.Concat(Enumerable.Repeat("send Drone OnCollisionEnter Hurdle1\n", n));

	// From the menus into gameplay at that level, past the rise and the countdown.
	static void PlayLevel(int level, int unlocked) {
		// Level and unlock count are set before scene 1 is loaded, because the load is what reads
		// them.
		UserPrefs.currentLevel = level;
		UserPrefs.unlockLevelsArrays[0] = unlocked;
		Play.Run("load 1\nwait 7");
	}

	/// <summary>
	/// With three levels unlocked and level 2 last played, 3 is open with no selection mark, 4 is
	/// locked, and 2 carries the mark. Clicking a locked level beyond the next one shows
	/// LevelNotUnLocked. Clicking 4, the first locked one, offers the unlock popup instead and
	/// leaves currentLevel at 1.
	/// </summary>
	[Fact]
	public void LevelSelectStartsUnlockedLevelsAndOffersPopupsForLockedOnes() {
		Play.Start(0);
		UserPrefs.unlockLevelsArrays[0] = 3;
		UserPrefs.LastPlayedLevel1 = 2;
		Play.Run("send MenuManager SwitchNextMenu\nsend MenuManager SwitchNextMenu\nwait 0.1");
		Assert.False(Child("3", "Lock").activeSelf);
		Assert.True(Child("4", "Lock").activeSelf);
		Assert.True(Child("2", "Selected").activeSelf);
		Assert.False(Child("3", "Selected").activeSelf);

		Assert.Contains("\nLevelNotUnLocked", Play.Run("send 5 OnClick\nwait 0.1\nshow"));
		string screen = Play.Run("send 4 OnClick\nwait 0.1\nshow");
		Assert.Contains("\nUnlockLevelMenuNew", screen);
		Assert.DoesNotContain("LevelNotUnLocked", screen);
		Assert.Equal(1, UserPrefs.currentLevel);

		// Only an unlocked click sets currentLevel, reports analytics, plays the click sound and
		// shows the loading menu; the level start event follows after a further 0.6 s.
		screen = Play.Run("send 3 OnClick\nwait 0.5\nshow");
		Assert.Contains("analytics: design LevelSelectionMenu:Level3:Selected", screen);
		Assert.Contains("sound: Sounds/BUTTONCLICKSOUND", screen);
		Assert.Contains("  LoadingMenu", screen);
		Assert.Equal(3, UserPrefs.currentLevel);
		Assert.Contains("LevelStart:Episode1:Level3", Play.Run("wait 0.6"));
	}

	[Fact]
	public void EpisodeMenuFollowsCoinsShowsEpisodeTwoAndGoesBack() {
		// Two runs: coins are set after the menu is entered, so CheckStatus must be sent again to
		// refresh the label and the Episode2 entry.
		Play.Start(0, "send MenuManager SwitchNextMenu\nwait 0.1");
		UserPrefs.totalCoins = 777;
		string screen = Play.Run("wait 0.1\nsend EpisodeMenu CheckStatus\nshow");
		Assert.Contains("Coins \"777\"", screen);
		Assert.DoesNotContain("Episode2", screen);
		UserPrefs.episodeUnlockArray[1] = true;
		Assert.Contains("Episode2", Play.Run("send EpisodeMenu CheckStatus\nshow"));
		screen = Play.Run("send EpisodeMenu HideMenu\nshow");
		Assert.Contains("MainMenu", screen);
		Assert.DoesNotContain("EpisodeMenu", screen);
	}

	[Fact]
	public void GarageSwipesSpinTheVehicleAndTiltTheCameraWithinLimits() {
		// Dragging from x 960 to 760 turns the vehicle between 30 and 60 degrees; after release it
		// keeps coasting by more than 10 degrees, and by the 3 s wait it has come to rest, which
		// is then recorded as the reference angle.
		Assert.Contains("  Body material Body1", Play.Start(0, "show"));
		Transform vehicle = GameObject.Find("Vehicle").transform, cam = GameObject.Find("GarageCamera").transform;

		Assert.Contains("Vehicle turned (0, 4", Play.Run("touch 960 540\nwait 0.1\ntouch 760 540\nwait 0.5\nshow"));
		float spun = vehicle.eulerAngles.y;
		Assert.InRange(spun, 30, 60);
		Play.Run("release\nwait 1");
		Assert.True(vehicle.eulerAngles.y > spun + 10, "coasts after release");
		Play.Run("wait 3");
		float still = vehicle.eulerAngles.y;
		// Outside the swipe area (left 15% of the width) a drag is ignored.
		Play.Run("touch 100 540\nwait 0.1\ntouch 250 540\nwait 0.5\nrelease\nwait 1");
		Assert.Equal(still, vehicle.eulerAngles.y, 3);

		// A downward drag held for 10 s tilts the camera to about 6.4 degrees and stops there; an
		// upward drag held for 15 s brings it to about 0.5. Neither vertical drag moves the
		// vehicle's angle.
		Play.Run("touch 960 300\nwait 0.1\ntouch 960 500\nwait 10\nrelease\nwait 0.1");
		Assert.InRange(cam.eulerAngles.x, 6.3f, 6.5f);
		Play.Run("touch 960 500\nwait 0.1\ntouch 960 300\nwait 15\nrelease\nwait 0.1");
		Assert.InRange(cam.eulerAngles.x, 0.4f, 0.6f);
		Assert.Equal(still, vehicle.eulerAngles.y, 3);
		// Pressed at the edge and dragged right into the area, it spins right from where it was pressed.
		Play.Run("touch 100 540\nwait 0.1\ntouch 400 540\nwait 0.5");
		// DeltaAngle keeps the wrap-around at 360 out of the range check, so a rightward turn
		// reads as -60 to -30.
		Assert.InRange(Mathf.DeltaAngle(still, vehicle.eulerAngles.y), -60, -30);
	}

	[Fact]
	public void ProgressSavedInOneRunIsThereAtTheNext() {
		// The same prefs folder is given to both Start calls, so the second run reads exactly what
		// the first one saved.
		string prefs = Path.Combine(Path.GetTempPath(), "drone-tests", Guid.NewGuid().ToString());
		Play.Start(1, "wait 7", prefs);
		UserPrefs.totalCoins = 500;
		UserPrefs.unlockLevelsArrays[0] = 4;
		UserPrefs.starsAgainstLevel[2] = 3;
		// Pause-menu choices are made in the first run so that they too must survive the restart:
		// tilt control reads back as accelerometerFactor 1 and the sound toggle reads back as off.
		Play.Run("send HUD onClickPauseButton\nwait 0.1\nsend PauseMenu ChangeControlToTilt\nsend PauseMenu ToggleSound");

		string screen = Play.Start(0, "send MenuManager SwitchNextMenu\nwait 0.1\nshow", prefs);
		Assert.Contains("Coins \"500\"", screen);
		Assert.Equal(4, UserPrefs.unlockLevelsArrays[0]);
		Assert.Equal(3, UserPrefs.starsAgainstLevel[2]);
		Assert.False(UserPrefs.isSound);
		Assert.Equal(1, UserPrefs.accelerometerFactor);
	}

	[Fact]
	public void LevelCompleteRewardsUnlocksAndItsButtonsLeadOn() {
		Play.Start(0);
		UserPrefs.totalCoins = 10;
		// Completing level 5 with 75 mistakes: the level pays 300 with no health bonus, a penalty
		// line of 60 is shown, and the 10 starting coins become 310, both in UserPrefs and in
		// PlayerPrefs. Level 6 is unlocked, level 5 (index 4) gets 3 stars, and Next is offered
		// instead of Home2.
		PlayLevel(5, 5);
		UserPrefs.mistakes = 75;
		string screen = Play.Run("send Drone OnTriggerEnter Complete\nwait 3\nshow");
		Assert.Contains("LevelCash \"300\"", screen);
		Assert.Contains("HealthBonus \"0\"", screen);
		Assert.Contains("TotalCash \"300\"", screen);
		Assert.Contains("Penalties \"60\"", screen);
		Assert.Contains("coins 310", screen);
		Assert.Contains("  Next sprite", screen);
		Assert.DoesNotContain("Home2", screen);
		Assert.Equal(6, UserPrefs.unlockLevelsArrays[0]);
		Assert.Equal(3, UserPrefs.starsAgainstLevel[4]);
		Assert.Equal(100, UserPrefs.timeBonus);
		Assert.Equal(310, PlayerPrefs.GetInt("totalCoins"));

		Assert.Contains("share: I completed level 5 of episode 1", Play.Run("send LevelComplete bttnTweetPressed"));
		Assert.Contains("state LOADING", Play.Run("send LevelComplete bttnContinueClicked\nwait 0.5\nshow"));
		Assert.Contains("LevelStart:Episode1:Level6", Play.Run("wait 0.6"));
		// Waits out level 6's intro and finishes it, so that Retry restarts level 6, not the level
		// it came from.
		Play.Run("wait 7\nsend Drone OnTriggerEnter Complete\nwait 3");
		Assert.Contains("LevelStart:Episode1:Level6", Play.Run("send LevelComplete bttnRetry\nwait 1.1"));

		// Completing level 12 replaces Next with Home2 and Retry2 and unlocks episode 2; Home then
		// sets the state to the main menu at episode 2, level 1.
		PlayLevel(12, 12);
		screen = Play.Run("send Drone OnTriggerEnter Complete\nwait 3\nshow");
		Assert.Contains("Home2", screen);
		Assert.Contains("Retry2", screen);
		Assert.DoesNotContain("  Next sprite", screen);
		Assert.True(UserPrefs.episodeUnlockArray[1]);
		screen = Play.Run("send LevelComplete bttnHomeClicked\nwait 0.1\nshow");
		Assert.Contains("state MAINMENU coins 910 episode 2 level 1", screen);
		Assert.Contains("  MainMenu", screen);
	}

	[Fact]
	public void CrashPopupRevivesRetriesAndLeaves() {
		Play.Start(0);
		PlayLevel(5, 5);
		// Seven hits leave the drone flying; the eighth crashes it, logs a failed progression and
		// shows no penalties.
		Assert.DoesNotContain("CRASHED", Play.Run(Hits(7) + "wait 2\nshow"));
		string screen = Play.Run(Hits(1) + "wait 2\nshow");
		Assert.Contains("progression Fail LevelFail:Episode1:Level5", screen);
		Assert.Contains("state CRASHED", screen);
		Assert.Contains("Penalties \"0\"", screen);

		// Reviving plays a rewarded video, returns to gameplay with the HUD fully visible and sets
		// the hit count to 4, so four more hits (4 + 4 = 8) crash it again.
		screen = Play.Run("send LevelCrashMenuNew btnRevive\nwait 0.1\nshow");
		Assert.Contains("ad: shown rewardedVideo", screen);
		Assert.Contains("state GAMEPLAY", screen);
		Assert.DoesNotContain("LevelCrashMenuNew", screen);
		Assert.Equal(4, WheelControllerGenericNew.NumberOfHits);
		Assert.Equal(1, GameObject.Find("HUD").GetComponent<UIPanel>().alpha);
		float y = GameObject.Find("Drone").transform.position.y;
		Play.Run("send HUD onPressTurnUp true\nwait 0.5");
		Assert.True(GameObject.Find("Drone").transform.position.y > y + 1, "flies again");

		Assert.Contains("state CRASHED", Play.Run(Hits(4) + "wait 2\nshow"));
		Assert.Contains("LevelStart:Episode1:Level5", Play.Run("send LevelCrashMenuNew bttnRetry\nwait 1.1"));
		// A fresh level 5 after the retry is crashed with all eight hits in one run, so Continue
		// can be checked to lead back to the main menu.
		Play.Run("wait 7\n" + Hits(8) + "wait 2");
		Assert.Contains("  MainMenu", Play.Run("send LevelCrashMenuNew bttnContinue\nwait 0.1\nshow"));
	}

	[Fact]
	public void OutOfTimeSellsTimeGivesFreeTimeSkipsRestartsAndGoesHome() {
		Play.Start(0);
		UserPrefs.totalCoins = 300;
		PlayLevel(5, 5);
		// The level runs out of time after 103 s, and music stops. The clock icons cycle: after
		// 0.5 s the next of the three is the only active one, wrapping from the last back to the
		// first.
		string screen = Play.Run("wait 103\nshow");
		Assert.Contains("state LEVELOUTOFTIME", screen);
		Assert.DoesNotContain("playing Music", screen);
		GameObject[] clocks = GameObject.Find("LevelOutOfTime").GetComponent<OutOfTimeEventListner>().Clocks;
		int clock = Array.FindIndex(clocks, c => c.activeSelf);
		Play.Run("wait 0.5");
		Assert.Equal((clock + 1) % 3, Array.FindIndex(clocks, c => c.activeSelf));

		// Buying 25 s spends 150 of the 300 coins, resumes gameplay and music, and clears the HUD
		// freeze.
		screen = Play.Run("send LevelOutOfTime btnFuel25Clicked\nwait 1\nshow");
		Assert.Contains("state GAMEPLAY coins 150", screen);
		Assert.Contains("Timer \"0 : 19\"", screen);
		Assert.Contains("playing Music", screen);
		Assert.False(HUDMenuEventListner.freezed);
		Assert.Equal(1, PlayerPrefs.GetInt("isSound"));

		// 150 coins do not buy 50 s for 300: the 1000-coin package is asked for, unpaid.
		screen = Play.Run("wait 21\nsend LevelOutOfTime btnFuel50Clicked\nwait 0.1\nshow");
		Assert.Contains("purchase com.brilaro.snowmobile.crashderby.1000coins: not paid", screen);
		Assert.Contains("state LEVELOUTOFTIME coins 150", screen);
		// The flag is reset in finally so that a failing assert cannot leave purchases paid for
		// later tests; a paid package adds 1000, giving 150 + 1000 = 1150.
		Prime31.IAP.paidForTests = true;
		try {
			Assert.Contains("coins 1150", Play.Run("send LevelOutOfTime btnFuel50Clicked\nshow"));
		} finally {
			Prime31.IAP.paidForTests = false;
		}
		// Coins are set back to 150 before the free-time video, so the check does not depend on
		// the purchase above.
		UserPrefs.totalCoins = 150;
		screen = Play.Run("send LevelOutOfTime FreeCoins\nwait 1\nshow");
		Assert.Contains("ad: shown rewardedVideo", screen);
		Assert.Contains("Timer \"0 : 29\"", screen);

		// Each of Skip, Restart and Home is reached by waiting out the time again; Skip unlocks
		// and starts level 6, Restart replays that same level, and Home leads to the episode menu
		// with sound on.
		Assert.Contains("LevelStart:Episode1:Level6", Play.Run("wait 31\nsend LevelOutOfTime btnSkipClicked\nwait 0.1"));
		Assert.Equal(6, UserPrefs.unlockLevelsArrays[0]);
		Assert.Contains("LevelStart:Episode1:Level6", Play.Run("wait 111\nsend LevelOutOfTime btnRestartClicked\nwait 0.1"));
		screen = Play.Run("wait 111\nsend LevelOutOfTime btnHomeClicked\nwait 0.1\nshow");
		Assert.Contains("  EpisodeMenu", screen);
		Assert.True(UserPrefs.isSound);
	}

	[Fact]
	public void PauseStopsPlaySavesChoicesAndResumesRestartsOrExits() {
		Play.Start(0);
		PlayLevel(5, 5);
		// Position, timer text and time left are taken after 3 s of play, so the checks after
		// pausing can show that none of them moved.
		Play.Run("wait 3");
		Transform drone = GameObject.Find("Drone").transform;
		Vector3 at = drone.position;
		string timer = GameObject.Find("Timer").GetComponent<UILabel>().text;
		float left = GameplayScript.Instance.HUD.time;
		string screen = Play.Run("send HUD onClickPauseButton\nwait 1\nshow");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("state PAUSED", screen);
		Assert.Contains("HUD alpha 0", screen);
		Assert.Contains("Timer \"" + timer + "\"", screen);
		Assert.False(GameplayScript.Instance.VC.enabled);
		Assert.False(GameplayScript.Instance.PlayerDrone.PlaySound);
		Assert.Equal(at, drone.position);

		// Steering lights its own icon and sets the touch icon back to up; a sound toggle is saved
		// to PlayerPrefs at once, and a second toggle turns it back on.
		screen = Play.Run("send PauseMenu ToggleSound\nsend PauseMenu ChangeControlToSteer\nshow");
		Assert.Contains("SoundIcon sprite OFF", screen);
		Assert.Contains("SteerIcon sprite steering-p", screen);
		Assert.Contains("TouchIcon sprite touch-up", screen);
		Assert.Equal(0, PlayerPrefs.GetInt("isSound", 1));
		Assert.Contains("SoundIcon sprite ON", Play.Run("send PauseMenu ToggleSound\nshow"));

		// After resuming for 1 s the drone has moved and the remaining time has dropped by 0.9 to
		// 1.1 s.
		screen = Play.Run("send PauseMenu onClickResume\nwait 1\nshow");
		Assert.Contains("state GAMEPLAY", screen);
		Assert.DoesNotContain("PauseMenu", screen);
		Assert.True(GameplayScript.Instance.VC.enabled);
		Assert.NotEqual(at, drone.position);
		Assert.DoesNotContain("Timer \"" + timer + "\"", screen);
		Assert.InRange(GameplayScript.Instance.HUD.time, left - 1.1f, left - 0.9f);

		Assert.Contains("\nLoading", Play.Run("send HUD onClickPauseButton\nwait 0.1\nsend PauseMenu onClickRestart\nwait 0.5\nshow"));
		Assert.Contains("LevelStart:Episode1:Level5", Play.Run("wait 0.6"));
		Assert.Contains("  MainMenu", Play.Run("wait 7\nsend HUD onClickPauseButton\nwait 0.1\nsend PauseMenu onClickExit\nwait 0.1\nshow"));
	}
}
