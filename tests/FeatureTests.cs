/*
 * Drives the game end to end through a fresh Play run per test: each test waits out the loading
 * screen, then clicks, keys, touches, mouse moves and hits through the host. It then checks the
 * loaded scene, the objects found, the statics and PlayerPrefs the scripts write, and the lines
 * printed to the console. Printed() drains the captured output, so calling it just before an
 * action leaves the next check seeing only what that action printed.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each thing the game does, through the host's scenes and commands.
/// </summary>
public class FeatureTests {

	[Fact]
	public void LoadingScreenOpensTheMainMenuAfterOneAndAHalfSeconds() {
		Play play = new Play();
		// The two waits fall on either side of the 1.5 second switch: still loading at 1.4
		// seconds, the main menu at 1.6, with its three buttons present.
		play.Host.Wait(1.4f);
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		play.Host.Wait(0.2f);
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
		Assert.NotNull(Play.Find("Sound"));
		Assert.NotNull(Play.Find("Play"));
		Assert.NotNull(Play.Find("RateUs"));
	}

	[Fact]
	public void MainMenuSwitchesSoundRatesShowsAdsAndPlays() {
		Play play = new Play();
		// Three seconds covers loading and the menu's ad setup, whose output is kept whole for the
		// checks below.
		play.Host.Wait(3);
		string start = play.Printed();
		Assert.Contains("ad: ad network loaded", start);
		// Single needs exactly one match in all the output of the first three seconds, so an ad
		// shown again on a later frame fails here.
		Assert.Single(Regex.Matches(start, "ad: Unity ad shown"));
		// The Sound button's sprite name follows soundsEnabled: Sound while on, Mute after the
		// first click, which also stops the music.
		Assert.Equal("Sound", Play.Find("Sound").GetComponent<SpriteRenderer>().sprite.name);

		play.Host.Click("Sound");
		Assert.False(StaticVariables.soundsEnabled);
		Assert.Equal("Mute", Play.Find("Sound").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Contains("sound: Music stopped", play.Printed());
		// With sound off, rating prints no click sound, unlike the Play click at the end once
		// sound is back on.
		play.Host.Click("RateUs");
		string rate = play.Printed();
		Assert.DoesNotContain("sound: Click", rate);
		Assert.Contains("open: https://play.google.com/store/apps/details?id=com.example.horsegame", rate);
		// The second Sound click turns the music back on as a loop.
		play.Host.Click("Sound");
		Assert.Contains("sound: Music (looping)", play.Printed());
		play.Host.Click("Play");
		Assert.Contains("sound: Click", play.Printed());
		Assert.Equal("HorseSelection", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeInTheMainMenuShowsTheExitDialogOnAndroidOnly() {
		Play play = new Play();
		play.Host.Wait(1.6f);
		// Draining the loading output first makes the empty-string check cover only what Escape
		// printed on the default platform.
		play.Printed();
		play.Host.Key("Escape");
		Assert.Equal("", play.Printed());

		// A new Play resets the statics and the captured output, so the Android run starts over
		// from loading; its menu creates the exit dialog before any key is pressed.
		play = new Play(RuntimePlatform.Android);
		play.Host.Wait(1.6f);
		Assert.Contains("CreateExitDialog", play.Printed());
		// On Android, Escape both shows the exit dialog and prints an ad network load.
		play.Host.Key("Escape");
		string escape = play.Printed();
		Assert.Contains("android: com.unity.exitdialog.MainActivity.ShowExitDialog()", escape);
		Assert.Contains("ad: ad network loaded", escape);
	}

	[Fact]
	public void HorseSelectionPicksOneToFourAndSlidesTheCamera() {
		Play play = new Play();
		play.Host.Wait(1.6f);
		play.Host.Click("Play");
		play.Host.Wait(0.1f);
		// Horse 1 has no Backward button; three Forward clicks reach horse 4, where Forward is
		// gone in turn.
		Assert.Null(Play.Find("Backward"));
		for(int i = 0; i < 3; i++)
			play.Host.Click("Forward");
		play.Host.Wait(0.1f);
		Assert.Equal(4, StaticVariables.HorseId);
		Assert.Null(Play.Find("Forward"));
		// Backward from horse 4 picks horse 3.
		play.Host.Click("Backward");
		Assert.Equal(3, StaticVariables.HorseId);
		// After five seconds the camera has slid toward horse 3 and settled in the asserted range.
		play.Host.Wait(5);
		Assert.InRange(Play.Find("Main Camera").transform.localPosition.x, 166.29f, 169);
		play.Host.Click("Select");
		Assert.Equal("ModeSelection", Application.loadedLevelName);
	}

	[Fact]
	public void ModeSelectionGoesToEachModeAndBack() {
		Play play = new Play();
		play.Host.Wait(1.6f);
		play.Click("Play", "Select");
		// Escape and the Back button both return from mode selection to horse selection, and Back
		// there returns to the main menu.
		play.Host.Key("Escape");
		Assert.Equal("HorseSelection", Application.loadedLevelName);
		play.Click("Select", "Back");
		Assert.Equal("HorseSelection", Application.loadedLevelName);
		play.Host.Click("Back");
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
		// Back from level selection returns to mode selection, where FreeMode is then clicked.
		play.Click("Play", "Select", "Challenge");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		play.Click("Back", "FreeMode");
		Assert.Equal("FreeModeScene", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSelectionUnlocksLevelOneOnAFirstRunAndStartsIt() {
		Play play = new Play();
		play.Host.Wait(1.6f);
		play.Click("Play", "Select", "Challenge");
		// After level selection opens, UnlockedLevels holds 1, so only level one is open: no Dark1
		// cover, Dark2 shown and Level2's collider off.
		play.Host.Wait(0.1f);
		Assert.Contains("ad: Chartboost interstitial shown at Default", play.Printed());
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevels"));
		Assert.Null(Play.Find("Dark1"));
		Assert.NotNull(Play.Find("Dark2"));
		Assert.False(Play.Find("Level2").GetComponent<BoxCollider>().enabled);
		// A click on the locked level leaves the scene unchanged.
		play.Host.Click("Level2");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		play.Host.Key("Escape");
		Assert.Equal("ModeSelection", Application.loadedLevelName);
		// Starting level one sets both the static LevelCounter and the stored SelectedLevel to 1.
		play.Click("Challenge", "Level1");
		Assert.Equal("Levels", Application.loadedLevelName);
		Assert.Equal(1, StaticVariables.LevelCounter);
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedLevel"));
	}

	[Fact]
	public void ChallengeLevelRunsItsObjectiveToTheSuccessPanel() {
		Play play = Play.ToLevel(1);
		// Level one's objective panel asks for 200 points, and the clock stays hidden until OK is
		// clicked.
		Assert.Equal("Get 200 Points", Play.Find("ObjText").GetComponent<TextMesh>().text);
		Assert.NotNull(Play.Find("Objective1"));
		Assert.Null(Play.Find("Objective2"));
		Assert.Null(Play.Find("TimeText"));
		play.Host.Click("OK");
		play.Host.Wait(1);
		// ScoreTotalText shows the target after a slash.
		Assert.Equal("04:58", Play.Find("TimeText").GetComponent<TextMesh>().text);
		Assert.Equal("/200", Play.Find("ScoreTotalText").GetComponent<TextMesh>().text);
		// Score hits props only while mScore is under 200, and a prop's points are added whole, so
		// the total can pass 200; ScoreText must match whatever mScore ends at.
		Play.Score(play, 200);
		Assert.Equal(StaticVariables.mScore.ToString(), Play.Find("ScoreText").GetComponent<TextMesh>().text);
		play.Printed();
		// 1.1 seconds after the goal is met, the success panel shows and UnlockedLevels goes from
		// 1 to 2; two more seconds bring exactly one interstitial.
		play.Host.Wait(1.1f);
		Assert.NotNull(Play.Find("ObjSuccess"));
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevels"));
		play.Host.Wait(2);
		Assert.Single(Regex.Matches(play.Printed(), "ad: AdMob interstitial shown"));
	}

	[Fact]
	public void KnockingOverAPropScoresAndAVehicleCounts() {
		Play play = Play.ToLevel(1);
		play.Host.Click("OK");
		play.Printed();
		// A hit tree stops being kinematic, plays Effect1 and adds 5 points, shown in a popup
		// "Tree  + 5" that is empty again 1.1 seconds later.
		play.Host.Hit("Tree1");
		Assert.False(Play.Find("Tree1").GetComponent<Rigidbody>().isKinematic);
		Assert.Contains("sound: Effect1", play.Printed());
		Assert.Equal(5, StaticVariables.mScore);
		Assert.Equal("Tree  + 5", Play.Find("Score").GetComponent<TextMesh>().text);
		Assert.Equal("5", Play.Find("ScoreText").GetComponent<TextMesh>().text);
		play.Host.Wait(1.1f);
		Assert.Equal("", Play.Find("Score").GetComponent<TextMesh>().text);

		// A car hit counts toward VehicleHits and removes Car1Body at once; Car1 itself is still
		// there after 2.9 seconds and gone by 3.1.
		play.Host.Hit("Car1");
		Assert.Equal(1, StaticVariables.VehicleHits);
		Assert.Null(Play.Find("Car1Body"));
		play.Host.Wait(2.9f);
		Assert.NotNull(Play.Find("Car1"));
		play.Host.Wait(0.2f);
		Assert.Null(Play.Find("Car1"));
	}

	[Fact]
	public void TouchStickTurnsAndMovesTheHorseUntilLifted() {
		Play play = Play.ToFreeMode();
		Transform horse = Play.Find("Player").transform;
		// The first touch at (96, 72) takes the stick, and the second drags it by (40, 28), which
		// both turns and moves the horse.
		play.Host.Touch(96, 72);
		play.Host.Touch(136, 100);
		play.Host.Wait(1);
		Assert.True(horse.eulerAngles.y > 10);
		Assert.True(horse.position.magnitude > 0.1f);
		Assert.True(horse.animation.IsPlaying("Trot"));
		// After the lift, a 0.1 second wait lets the horse stop; from then on its position stays
		// fixed, Idle plays and isHorseMoving is false.
		play.Host.Untouch();
		play.Host.Wait(0.1f);
		Vector3 stopped = horse.position;
		play.Host.Wait(1);
		Assert.Equal(stopped, horse.position);
		Assert.True(horse.animation.IsPlaying("Idle"));
		Assert.False(StaticVariables.isHorseMoving);
		play.Host.Touch(96, 72);
		play.Host.Touch(500, 72);
		Assert.False(StaticVariables.isHorseMoving);
	}

	[Theory]
	[InlineData(RuntimePlatform.LinuxPlayer)]
	[InlineData(RuntimePlatform.Android)]
	public void MouseStickDrivesTheHorseWhileHeldAndTouchesOnMobile(RuntimePlatform platform) {
		Play play = Play.ToLevel(1, 1, platform);
		play.Host.Click("OK");
		Transform horse = Play.Find("Player").transform;
		bool mobile = platform == RuntimePlatform.Android;
		// The same gestures run as host commands: a touch on Android, the mouse button on the
		// other platform, at the same coordinates.
		play.Host.Run(mobile ? "touch 96 72" : "mouse 96 72 down");
		// Past the knob's edge the finger still holds the stick.
		play.Host.Run(mobile ? "touch 96 150" : "mouse 96 150 move");
		play.Host.Wait(1);
		Assert.InRange(horse.position.z, 0.7f, 0.8f);
		Assert.True(horse.animation.IsPlaying("Trot"));
		// The mouse is released at (300, 300), away from the stick, and the horse still stops.
		play.Host.Run(mobile ? "untouch" : "mouse 300 300 up");
		Vector3 stopped = horse.position;
		play.Host.Wait(1);
		Assert.Equal(stopped, horse.position);
		Assert.True(horse.animation.IsPlaying("Idle"));
		Assert.False(StaticVariables.isHorseMoving);

		// Held sideways, the horse turns as far in a second at 30 frames a second as at 60.
		play.Host.Run(mobile ? "touch 96 72" : "mouse 96 72 down");
		play.Host.Run(mobile ? "touch 120 72" : "mouse 120 72 move");
		play.Host.Wait(1);
		float turned = horse.eulerAngles.y;
		// turned is the yaw after one second at the host's own rate; thirty more frames of 1/30
		// second also make a second, so the added yaw must be within 10% of turned.
		for(int i = 0; i < 30; i++)
			Engine.Step(1f / 30);
		Assert.InRange(horse.eulerAngles.y - turned, turned * 0.9f, turned * 1.1f);
	}

	[Fact]
	public void JumpButtonAndSpaceJumpWhileTheHorseMoves() {
		Play play = Play.ToFreeMode();
		Animation animation = Play.Find("Player").GetComponent<Animation>();
		play.Host.Touch(96, 72);
		play.Host.Touch(96, 110);
		// The stick is dragged first because a jump needs the horse moving; the button's collider
		// is off during the jump and back on by 1.1 seconds, after which space jumps again.
		play.Host.Click("Jump");
		Assert.True(animation.IsPlaying("Jump"));
		Assert.False(Play.Find("Jump").GetComponent<BoxCollider>().enabled);
		play.Host.Wait(1.1f);
		Assert.True(Play.Find("Jump").GetComponent<BoxCollider>().enabled);
		play.Host.Key("space");
		Assert.True(animation.IsPlaying("Jump"));
	}

	[Fact]
	public void PauseFreezesTheLevelAndItsPanelLeadsOn() {
		Play play = Play.ToLevel(1);
		play.Host.Click("OK");
		play.Host.Hit("Tree1");
		play.Host.Wait(1);
		TextMesh clock = Play.Find("TimeText").GetComponent<TextMesh>();
		play.Printed();
		// Pausing prints an interstitial, sets timeScale to 0, freezes the clock text, and removes
		// the stick and the jump button.
		play.Host.Click("Pause");
		Assert.Contains("ad: AdMob interstitial shown", play.Printed());
		string paused = clock.text;
		play.Host.Wait(2);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(paused, clock.text);
		Assert.NotNull(Play.Find("PauseScreen"));
		Assert.Null(Play.Find("JoyStick"));
		Assert.Null(Play.Find("Jump"));
		// Retry reloads Levels with timeScale back at 1 and the objective panel shown again; the
		// score reads 0 although a tree was hit before the pause.
		play.Host.Click("Retry");
		play.Host.Wait(0.1f);
		Assert.Equal("Levels", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Assert.NotNull(Play.Find("Objective1"));
		play.Host.Click("OK");
		Assert.Equal("0", Play.Find("ScoreText").GetComponent<TextMesh>().text);
		play.Host.Click("Pause");
		play.Host.Click("MainMenu");
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void ResultPanelsLeadToLevelsAndMenus() {
		Play play = Play.ToLevel(1);
		play.Host.Click("OK");
		Play.Score(play, 200);
		play.Host.Wait(1.1f);
		// Next after success goes to level selection, where level two is now open.
		play.Host.Click("Next");
		play.Host.Wait(0.1f);
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Assert.Null(Play.Find("Dark2"));
		Assert.True(Play.Find("Level2").GetComponent<BoxCollider>().enabled);

		play.Host.Click("Level2");
		play.Host.Click("OK");
		// 300.1 seconds outruns level two's five-minute clock, which brings up the panel with
		// Retry.
		play.Host.Wait(300.1f);
		play.Host.Click("Retry");
		play.Host.Wait(0.1f);
		// Retry keeps LevelCounter at 2 and shows level two's objective again.
		Assert.Equal(2, StaticVariables.LevelCounter);
		Assert.NotNull(Play.Find("Objective2"));
		play.Host.Click("OK");
		play.Host.Wait(300.1f);
		play.Host.Click("MainMenu");
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void CarsDriveTheirWaypointsUntilTheHorseHitsThem() {
		Play play = Play.ToFreeMode();
		Transform car = Play.Find("Car1").transform;
		// After seven seconds Car1 has driven to a positive z; once hit, it stays where it was
		// struck.
		play.Host.Wait(7);
		Assert.True(car.position.z > 0);
		play.Host.Hit("Car1");
		Vector3 hit = car.position;
		play.Host.Wait(2);
		Assert.Equal(hit, car.position);
	}

	[Fact]
	public void ThePlayerHorseWearsTheChosenCoat() {
		Play play = new Play();
		play.Host.Wait(1.6f);
		// Two Forward clicks from horse 1 pick horse 3, whose texture the free-mode Horse renderer
		// then wears.
		play.Click("Play", "Forward", "Forward", "Select", "FreeMode");
		Assert.Equal("HorseTexture3", Play.Find("Horse").GetComponent<Renderer>().material.mainTexture.name);
	}

	[Fact]
	public void FreeModeShowsAnAdAndScoresNothing() {
		Play play = Play.ToFreeMode();
		// Free mode prints an interstitial at its start; a knocked mailbox plays Effect0 and
		// falls, but the score and the popup stay unchanged.
		Assert.Contains("ad: AdMob interstitial shown", play.Printed());
		play.Host.Hit("MailBox1");
		Assert.Contains("sound: Effect0", play.Printed());
		Assert.False(Play.Find("MailBox1").GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(0, StaticVariables.mScore);
		Assert.Equal("", Play.Find("Score").GetComponent<TextMesh>().text);
	}
}
