/*
 * Checks the rules the features rest on, each test starting a fresh Play run through the menus:
 * objectives met or missed against the clock, the points of each prop, the unlock gate on level
 * buttons, how far the sticks turn and move the horse, and when a jump is allowed. The theories
 * run one body over several levels, so one set of waits and hits covers each kind of objective.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the features rest on: objectives and the clock, points, locked levels, the sticks, the jump.
/// </summary>
public class RuleTests {

	/// <summary>
	/// Each row gives the level, the vehicle name prefix to hit, the hit count, the points to score
	/// and the wait before meeting the goal.
	/// </summary>
	[Theory]
	[InlineData(1, "", 0, 200, 299.2f)]
	[InlineData(2, "Car", 3, 0, 299)]
	[InlineData(8, "Car", 5, 800, 597)]
	[InlineData(10, "Tank", 7, 1000, 0)]
	public void EachKindOfObjectiveMetInTimeSucceedsAndUnlocksOnlyTheNextLevel(int level, string vehicle, int hits, int points, float late) {
		// ToLevel(level, level) stores the level itself as unlocked, so its button is open.
		Play play = Play.ToLevel(level, level);
		// The next unlock is worked out from the level stored; level 10 would unlock no level 11.
		Assert.Equal(level, PlayerPrefs.GetInt("SelectedLevel"));
		play.Host.Click("OK");
		// The goal met less than the success delay before the clock runs out still succeeds.
		play.Host.Wait(late);
		for(int i = 1; i <= hits; i++)
			play.Host.Hit(vehicle + i);
		Play.Score(play, points);
		// The success delay is 1.1 seconds for level one and 3.1 for the others.
		play.Host.Wait(level == 1 ? 1.1f : 3.1f);
		Assert.NotNull(Play.Find("ObjSuccess"));
		Assert.Null(Play.Find("ObjFail"));
		Assert.Equal(level == 10 ? 10 : level + 1, PlayerPrefs.GetInt("UnlockedLevels"));
		// Once the success panel is up, the clock text must stay the same for two seconds.
		TextMesh clock = Play.Find("MainScript").GetComponent<MainScript>().TimeText;
		string stopped = clock.text;
		play.Host.Wait(2);
		Assert.Equal(stopped, clock.text);
		// Exactly one interstitial is printed over the whole run.
		Assert.Single(Regex.Matches(play.Printed(), "AdMob interstitial"));
	}

	[Theory]
	[InlineData(1, "05:00")]
	[InlineData(2, "05:00")]
	[InlineData(8, "10:00")]
	public void EachKindOfObjectiveFailsAtZeroWithTheClockHeldWhileTheObjectiveIsOpen(int level, string time) {
		Play play = Play.ToLevel(level, level);
		TextMesh clock = Play.Find("MainScript").GetComponent<MainScript>().TimeText;
		// Before OK the clock holds the level's full time for two seconds: five minutes for levels
		// one and two, ten for level eight.
		play.Host.Wait(2);
		Assert.Equal(time, clock.text);
		play.Host.Click("OK");
		// One car hit meets none of these goals, so after 301 or 601 seconds the clock reads
		// 00:00, the failure panel shows and the unlock stays at the level.
		play.Host.Hit("Car1");
		play.Host.Wait(level == 8 ? 601 : 301);
		Assert.NotNull(Play.Find("ObjFail"));
		Assert.Null(Play.Find("ObjSuccess"));
		Assert.Equal("00:00", clock.text);
		Assert.Equal(level, PlayerPrefs.GetInt("UnlockedLevels"));
	}

	[Fact]
	public void EachPropScoresItsPointsOnce() {
		Play play = Play.ToLevel(1);
		play.Host.Click("OK");
		// Each prop pairs with the points at the same index; the second hit on the same prop must
		// add nothing.
		string[] props = { "Container", "MailBox", "SignBoard", "LampPost", "Barrier", "Barrel", "BusStop", "Tree", "Pallet", "Trash", "Wall", "Hydrants", "GassBottle", "Fence", "MetalFence" };
		int[] points = { 15, 10, 10, 10, 10, 10, 10, 5, 5, 5, 5, 5, 5, 3, 3 };
		for(int i = 0; i < props.Length; i++) {
			int before = StaticVariables.mScore;
			play.Host.Hit(props[i] + 1);
			play.Host.Hit(props[i] + 1);
			Assert.Equal(before + points[i], StaticVariables.mScore);
		}
	}

	[Fact]
	public void LevelsFollowTheStoredUnlockAndALockedLevelIgnoresItsRelease() {
		Play play = new Play();
		play.Host.Wait(1.6f);
		PlayerPrefs.SetInt("UnlockedLevels", 3);
		play.Click("Play", "Select", "Challenge");
		play.Host.Wait(0.1f);
		Assert.Null(Play.Find("Dark3"));
		Assert.NotNull(Play.Find("Dark4"));
		Assert.True(Play.Find("Level3").GetComponent<BoxCollider>().enabled);
		Assert.False(Play.Find("Level4").GetComponent<BoxCollider>().enabled);
		// Level4's collider is turned on by hand so the click reaches the button, yet the scene
		// must still not change.
		Play.Find("Level4").GetComponent<BoxCollider>().enabled = true;
		play.Host.Click("Level4");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		play.Host.Click("Level3");
		Assert.Equal("Levels", Application.loadedLevelName);
		Assert.Equal(3, StaticVariables.LevelCounter);
	}

	[Fact]
	public void TouchStickTurnsFasterInTheOuterBandAndCreepsBackWhenPulledBack() {
		Play play = Play.ToFreeMode();
		Transform horse = Play.Find("Player").transform;
		play.Host.Touch(96, 72);
		play.Host.Touch(120, 72);
		// Turning keeps its rate at 30 frames a second.
		for(int i = 0; i < 30; i++)
			Engine.Step(1f / 30);
		// At (120, 72), 24 right of the start, the horse turns 26 to 29 degrees in that second.
		Assert.InRange(horse.eulerAngles.y, 26, 29);
		// At (136, 72), in the outer band, a further second adds 88 to 92 degrees.
		play.Host.Touch(136, 72);
		play.Host.Wait(1);
		Assert.InRange(horse.eulerAngles.y, 26 + 88, 29 + 92);
		play.Host.Untouch();
		play.Host.Wait(0.1f);

		Vector3 start = horse.position;
		play.Host.Touch(96, 72);
		// Pulled down to (96, 20), the horse moves only 0.35 to 0.45 units in a second while still
		// trotting.
		play.Host.Touch(96, 20);
		play.Host.Wait(1);
		Assert.InRange(Vector3.Distance(start, horse.position), 0.35f, 0.45f);
		Assert.True(horse.animation.IsPlaying("Trot"));
	}

	[Fact]
	public void MouseStickPulledBackRunsBackward() {
		Play play = Play.ToLevel(1);
		play.Host.Click("OK");
		Transform horse = Play.Find("Player").transform;
		play.Host.Mouse(96, 72, "down");
		play.Host.Mouse(96, 20, "move");
		play.Host.Wait(1);
		// The mouse stick pulled to the same spot runs the horse back to a z between -21 and -19
		// in one second.
		Assert.InRange(horse.position.z, -21, -19);
	}

	[Fact]
	public void NoJumpStandingStillNorAgainBeforeTheJumpEnds() {
		Play play = Play.ToFreeMode();
		Animation animation = Play.Find("Player").GetComponent<Animation>();
		// Standing still, neither the button nor space starts a jump.
		play.Host.Click("Jump");
		play.Host.Key("space");
		Assert.False(animation.IsPlaying("Jump"));
		play.Host.Touch(96, 72);
		play.Host.Touch(96, 110);
		play.Host.Click("Jump");
		play.Printed();
		// A second click during the jump meets the disabled collider, which the host reports in
		// the printed text, and 0.9 seconds later the first jump is still playing.
		play.Host.Click("Jump");
		Assert.Contains("Jump can't be clicked: collider off", play.Printed());
		play.Host.Wait(0.9f);
		Assert.True(animation.IsPlaying("Jump"));
	}
}
