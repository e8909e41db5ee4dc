/*
 * Each test drives Player.Run with scripted command lines and checks what it printed, the objects
 * of the scene it ended in, and the saved PlayerPrefs. Run resets the prefs and time scale,
 * captures the console and returns its text. Play also fails on any printed 'Exception', which
 * covers both Player.Run's catch and the exceptions that messages and coroutines print. A test may
 * call Play several times, each time from a fresh start.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	// Starts the player at that scene on a fresh install and types the commands; gives what it printed.
	static string Run(string scene, params string[] commands) {
		// Prefs and the time scale outlive a run, so each run resets them.
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Player.Run(scene, new StringReader(string.Join("\n", commands)));
		return output.ToString();
	}

	static string Play(string scene, params string[] commands) {
		string output = Run(scene, commands);
		Assert.DoesNotContain("Exception", output);
		return output;
	}

	static GameObject Object(string name) => Player.objects[name];

	static float Z(string name) => Object(name).transform.position.z;

	[Fact]
	public void FreshInstallUnlocksLevelOneOnly() {
		// With no UnlockedLevel saved, asking for level 2 opens the lock dialog instead of loading
		// it, while level 1 loads.
		Play("Level Selection", "call LevelSelection LoadLevel Level2");
		Assert.False(Object("Lock1").activeSelf);
		Assert.True(Object("Lock2").activeSelf);
		Assert.True(Object("lockDialog").activeSelf);
		Play("Level Selection", "call LevelSelection LoadLevel Level1");
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSelectionOpensSavedLevelsAndLocksTheRest() {
		// The set comes first so that LevelSelection's Start sees three unlocked levels. The show
		// lines record the dialog and pages mid-run, while the asserts after them read the end
		// state, after OK and Left.
		string output = Play("Level Selection", "set UnlockedLevel 3", "click Level4", "show lockDialog", "call LevelSelection OkButtonClick", "call LevelSelection Right", "show page1", "show page2", "call LevelSelection Left");
		Assert.Contains("lockDialog: active", output);
		Assert.Contains("page1: inactive", output);
		Assert.Contains("page2: active", output);
		Assert.False(Object("lockDialog").activeSelf);
		Assert.True(Object("page1").activeSelf && !Object("page2").activeSelf);
		Assert.False(Object("Lock3").activeSelf);
		Assert.True(Object("Lock4").activeSelf);
		// Clicking an unlocked level's button saves its number as Level and loads that level.
		Play("Level Selection", "set UnlockedLevel 3", "click Level3");
		Assert.Equal("Level3", Application.loadedLevelName);
		Assert.Equal(3, PlayerPrefs.GetInt("Level"));
		Play("Level Selection", "call LevelSelection BackButton");
		Assert.Equal("Main Menu", Application.loadedLevelName);
	}

	[Fact]
	public void LevelNamesGiveTheirNumberAndANonDigitThrows() {
		Play("Level Selection", "set UnlockedLevel 12", "call LevelSelection LoadLevel Level12");
		Assert.Equal("Level12", Application.loadedLevelName);
		// This uses Run, not Play, because the FormatException is expected to be printed.
		Assert.Contains("FormatException", Run("Level Selection", "call LevelSelection LoadLevel LevelX"));
		Assert.Equal("Level Selection", Application.loadedLevelName);
	}

	[Fact]
	public void CountdownShowsTimeAndLivesAndRunsOutAsTimeUp() {
		// The waits add up to 161 s, so the run ends in Game Over with Earning plus Time at zero;
		// after 'wait 1.5' the timer reads 158 s.
		string output = Play("Level16", "set Level 16", "set Earning 150", "set Time 20", "wait 1.5", "show timeRemaning", "show lifesRemaining", "show objectiveDialog", "wait 2.5", "show objectiveDialog", "wait 157");
		Assert.Contains("text \" 158 Sec\"", output);
		Assert.Contains("text \" x 1\"", output);
		Assert.Contains("animation Dialog up", output);
		Assert.Contains("animation Dialog Down", output);
		Assert.Equal("Game Over", Application.loadedLevelName);
		Assert.Equal("TimeUp", PlayerPrefs.GetString("GameOver"));
		Assert.Equal(0, PlayerPrefs.GetInt("Earning") + PlayerPrefs.GetInt("Time"));
	}

	[Fact]
	public void LosingTheLifeOffersARevivalThatHoldsTheTimer() {
		// 'hit stone Hardle' sends the stone a collision with an object tagged Hardle; after 2.5
		// s, SaveMe is up and the timer still reads 99.
		string output = Play("Level1", "set Level 1", "set Earning 150", "hit stone Hardle", "wait 2.5", "show SaveMe", "show timeRemaning", "show lifesRemaining");
		Assert.Contains("SaveMe: active", output);
		Assert.Contains("text \" 99 Sec\"", output);
		Assert.Contains("text \" x 0\"", output);
		// Declining the revival with NOFun ends the run as a crash with nothing earned.
		Play("Level1", "set Level 1", "set Earning 150", "hit stone Hardle", "wait 0.1", "call HudCameraScript NOFun");
		Assert.Equal("Game Over", Application.loadedLevelName);
		Assert.Equal("Crash", PlayerPrefs.GetString("GameOver"));
		Assert.Equal(0, PlayerPrefs.GetInt("Earning"));
	}

	[Fact]
	public void RevivalGivesALifeOnceAndTheNextLossCrashes() {
		// YesFun restores one life, and a second hit then goes straight to a crash.
		string output = Play("Level1", "set Level 1", "hit stone Hardle", "wait 0.1", "call HudCameraScript YesFun", "wait 1", "show SaveMe", "show lifesRemaining", "show timeRemaning", "hit stone Hardle", "wait 0.1");
		Assert.Contains("SaveMe: inactive", output);
		Assert.Contains("text \" x 1\"", output);
		Assert.Contains("text \" 98 Sec\"", output);
		Assert.Equal("Crash", PlayerPrefs.GetString("GameOver"));
		Assert.Equal("Game Over", Application.loadedLevelName);
	}

	[Fact]
	public void PauseHoldsTheCountdownUntilResume() {
		// After 1.5 s of play the timer shows 98 s. It stays at 98 through two paused seconds, and
		// one more second after resume brings it to 97.
		string output = Play("Level1", "set Level 1", "wait 1.5", "call HudCameraScript PauseButton", "wait 2", "show timeRemaning", "show pauseMenu", "show skipbtn", "call HudCameraScript resumeFunction", "wait 1");
		Assert.Contains("text \" 98 Sec\"", output);
		Assert.Contains("pauseMenu: active", output);
		Assert.Contains("skipbtn: inactive", output);
		Assert.True(Object("skipbtn").activeSelf && Object("hudObj").activeSelf);
		Assert.False(Object("pauseMenu").activeSelf);
		Assert.Equal(" 97 Sec", Object("timeRemaning").GetComponent<UnityEngine.UI.Text>().text);
	}

	[Fact]
	public void CameraButtonStepsThroughTheOutsideViews() {
		// Four rounds of show, then press. The first and fourth positions match, so the button
		// cycles through three views; (?s) lets .* cross lines.
		string views = "wait 0.1|show OutSideCamera|call HudCameraScript CameraButton|";
		string output = Play("Level1", (views + views + views + views).Split('|'));
		Assert.Matches("(?s)1.57, -2.72\\).*\\(-3.76, 0.70, -1.37\\).*\\(3.94, 1.00, -0.69\\).*1.57, -2.72\\)", output);
	}

	[Fact]
	public void ExcavatorButtonsMoveTheBucketAndArmWithinTheirLimits() {
		// Holding bucketup and scaleup for 60 frames takes the bucket to about z -0.87 and the
		// arm's y scale to about 1.15. ExcavatorSound is active during the hold and inactive after
		// bucketup is released.
		string output = Play("Level1", "call bucketup onPointerDownRaceButton", "call scaleup onPointerDownRaceButton", "wait 1", "show ExcavatorSound", "call bucketup onPointerUpRaceButton", "wait 0.1");
		Assert.Contains("ExcavatorSound: active", output);
		Assert.False(Object("ExcavatorSound").activeSelf);
		Assert.InRange(Z("bucket"), -0.9f, -0.85f);
		Assert.InRange(Object("arm").transform.localScale.y, 1.14f, 1.16f);
		// A second Play rebuilds the level. Two seconds of the down buttons reach the lower
		// limits, and a 100 px drag gives the Free Camera a forward x of about 0.25.
		Play("Level1", "call bucketdown onPointerDownRaceButton", "call scaledown onPointerDownRaceButton", "wait 2", "drag 0 100 0 0.5");
		Assert.InRange(Z("bucket"), -4.15f, -4.1f);
		Assert.InRange(Object("arm").transform.localScale.y, 0.38f, 0.4f);
		Assert.InRange(Object("Free Camera").transform.forward.x, 0.2f, 0.3f);
		// After newcam's pointer-up, the same drag leaves forward's x at zero.
		Play("Level1", "call newcam onPointerUpRaceButton", "drag 0 100 0 0.5");
		Assert.Equal(0f, Object("Free Camera").transform.forward.x);
	}

	[Fact]
	public void StoneAtTheEndPointCompletesTheLevelOneSecondLater() {
		// No GameOver pref is listed 0.9 s after the stone enters EndPoint, and the results are
		// saved by 1.2 s. The scene line reads 'Game Over', with a space, so only a pref could
		// match.
		string output = Play("Level1", "set Level 1", "wait 14.5", "enter stone EndPoint", "show Ending Position", "wait 0.9", "show prefs", "wait 0.3");
		Assert.Contains("Ending Position: inactive", output);
		Assert.DoesNotContain("GameOver", output);
		Assert.False(Player.objects.ContainsKey("stone"));
		Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
		Assert.Equal(1, PlayerPrefs.GetInt("NextTarget"));
		Assert.Equal(150, PlayerPrefs.GetInt("Earning"));
		Assert.Equal(84, PlayerPrefs.GetInt("Time"));
		Play("Level1", "enter stone EndPoint");
		Assert.False(Object("jointbraker").GetComponent<makejoint>().enabled);
	}

	[Fact]
	public void PatchZonesShowPatchesInOrderAndPatch3EndsTheLevel() {
		string[] zones = { "enter bucket patch1", "exit bucket patch1", "enter bucket patch2", "exit bucket patch2", "enter bucket patch3" };
		string[] patches = { "patch", "patch2", "patch3", "patch4", "patch5" };
		// Each zone command is wrapped in two shows of its patch, as 'show patch', 'enter bucket
		// patch1', 'show patch'. Because . stops at line ends, the active line must come right
		// after the inactive one.
		string output = Play("Level1", zones.SelectMany((zone, i) => new[] { "show " + patches[i], zone, "show " + patches[i] }).Append("wait 1.2").ToArray());
		foreach (string patch in patches)
			Assert.Matches($"\n{patch}: inactive.*\n{patch}: active", output);
		Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
	}

	[Fact]
	public void EarningTierFollowsTheShareOfTimeLeft() {
		// Reaching EndPoint after 5, 55 or 75 s earns 150, 120 or 90.
		foreach ((string wait, int earning) in new[] { ("5", 150), ("55", 120), ("75", 90) }) {
			Play("Level1", "set Level 1", "wait " + wait, "enter stone EndPoint", "wait 1.1");
			Assert.Equal(earning, PlayerPrefs.GetInt("Earning"));
		}
	}

	[Fact]
	public void ResultsOfACompletedLevelUnlockTheNextAndAddTheEarning() {
		// Level 3 equals UnlockedLevel, so UnlockedLevel rises to 4, and TotalEarning 300 plus 150
		// gives 450. With RateUs 0, the rate dialog slides up to y -0.44.
		string output = Play("Game Over", "set GameOver LevelComplete", "set Level 3", "set UnlockedLevel 3", "set RateUs 0", "set Earning 150", "set Time 84", "set TotalEarning 300", "wait 1.1");
		Assert.Contains("ad: interstitial loading", output);
		Assert.True(Object("levelComplete").activeSelf && Object("nextButton").activeSelf);
		Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.Equal(450, PlayerPrefs.GetInt("TotalEarning"));
		Assert.Equal("3", Object("levelTxt").GetComponent<TextMesh>().text);
		Assert.Equal(" 84 Sec", Object("timeTxt").GetComponent<TextMesh>().text);
		Assert.Equal(" $ 150", Object("earningTxt").GetComponent<TextMesh>().text);
		Assert.Equal(" $ 450", Object("totalEarningTxt").GetComponent<TextMesh>().text);
		Assert.Equal(-0.44f, Object("dialog").transform.position.y, 0.001f);
	}

	[Fact]
	public void ResultsRules() {
		foreach (string outcome in new[] { "TimeUp", "Crash" }) {
			Play("Game Over", "set GameOver " + outcome, "wait 0.1");
			Assert.True(Object(outcome == "Crash" ? "crash" : "timeUp").activeSelf);
			Assert.False(Object("levelComplete").activeSelf);
		}
		// The second 'set Level' overwrites the first. Level 3, below UnlockedLevel 4, leaves
		// UnlockedLevel at 4, and RateUs 1 keeps the dialog at -5.
		Play("Game Over", "set GameOver LevelComplete", "set Level 2", "set UnlockedLevel 4", "set RateUs 1", "set Level 3", "wait 1.1");
		Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.Equal(-5f, Object("dialog").transform.position.y);
		Play("Game Over", "set GameOver LevelComplete", "set Level 15", "set UnlockedLevel 15", "wait 0.1");
		Assert.True(Object("levelComplete").activeSelf);
		Assert.False(Object("nextButton").activeSelf);
	}

	[Fact]
	public void ResultsButtonsLoadTheirScenes() {
		// The loading screen is up 1.9 s after the restart click, and level 3 has loaded by 2.1 s.
		string output = Play("Game Over", "set GameOver Crash", "set Level 3", "click restartButton", "wait 1.9", "show loading", "wait 0.2");
		Assert.Contains("loading: active", output);
		Assert.Contains("ad: interstitial shown", output);
		Assert.Equal("Level3", Application.loadedLevelName);
		// Next loads the level after the saved one and saves its number as Level.
		Play("Game Over", "set GameOver LevelComplete", "set Level 3", "click nextButton", "wait 2.1");
		Assert.Equal("Level4", Application.loadedLevelName);
		Assert.Equal(4, PlayerPrefs.GetInt("Level"));
		Play("Game Over", "click mainMenuButton");
		Assert.Equal("Main Menu", Application.loadedLevelName);
	}

	[Fact]
	public void RateDialogButtonsSlideTheDialogs() {
		// Yes slides dialog out to -5 and newdialog in to -0.44; Now opens a URL and saves RateUs
		// as 1.
		string output = Play("Game Over", "set GameOver LevelComplete", "set Level 3", "wait 1.1", "click dialogYesButton", "wait 1.1", "show dialog", "show newdialog", "click dialogNowButton", "wait 1.1");
		Assert.Contains("dialog: active, position (0.00, -5.00", output);
		Assert.Contains("newdialog: active, position (0.00, -0.44", output);
		Assert.Contains("open URL: market://", output);
		Assert.Equal(-5f, Object("newdialog").transform.position.y, 0.001f);
		Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
		Play("Game Over", "set GameOver LevelComplete", "set Level 6", "wait 1.1", "click dialogNoButton", "wait 1.1");
		Assert.Equal(-5f, Object("dialog").transform.position.y, 0.001f);
		Assert.Equal(0, PlayerPrefs.GetInt("RateUs"));
		Play("Game Over", "click dialogYesButton", "wait 1.1", "click dialogLaterButton", "wait 1.1");
		Assert.Equal(-5f, Object("newdialog").transform.position.y, 0.001f);
	}

	[Fact]
	public void SkipUnlocksTheNextLevelBelowFifteen() {
		// Below level 15, Skip unlocks and loads the next level. At level 15 it saves
		// LevelSkipped, keeps UnlockedLevel and shows no dialog.
		string output = Play("Level3", "set Level 3", "set UnlockedLevel 3", "call HudCameraScript SkipButton", "show skipLevelDialogue", "show NextBtnSkip", "call GameOver NextFun", "wait 2.1");
		Assert.Contains("skipLevelDialogue: active", output);
		Assert.Contains("NextBtnSkip: active", output);
		Assert.Equal("Level4", Application.loadedLevelName);
		Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
		Play("Level15", "set Level 15", "set UnlockedLevel 15", "call HudCameraScript SkipButton", "wait 0.1");
		Assert.Equal("LevelSkipped", PlayerPrefs.GetString("GameOver"));
		Assert.Equal(15, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.False(Object("skipLevelDialogue").activeSelf);
	}

	[Fact]
	public void VehicleHooksDriveThePitchBrakeAndChoice() {
		// The pedal raises the pitch to 1.60. After release, and after BusStopFunction, the pitch
		// stays at 1.00. 'set Vehicle 2' makes checkVehicles show Vehicle2 and hide Vehicle.
		string output = Play("Level1", "call DriveScript onPointerDownRaceButton", "wait 1", "show Vehicle", "call DriveScript onPointerUpRaceButton", "wait 1", "show Vehicle", "call HudCameraScript BusStopFunction", "call DriveScript onPointerDownRaceButton", "wait 1", "show Vehicle", "call HudCameraScript playParkingSound", "set Vehicle 2", "call HudCameraScript checkVehicles");
		Assert.Matches("(?s)pitch 1.60.*pitch 1.00.*pitch 1.00", output);
		Assert.True(Object("Vehicle2").activeSelf);
		Assert.False(Object("Vehicle").activeSelf);
	}

	[Fact]
	public void BackKeyWritesUnityad() {
		foreach (string scene in new[] { "Level Selection", "Level1", "Game Over" }) {
			// In each scene, the Escape key resets unityad from 1 to 0.
			Play(scene, "set unityad 1", "key Escape");
			Assert.Equal(0, PlayerPrefs.GetInt("unityad"));
		}
	}
}
