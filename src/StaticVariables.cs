using UnityEngine;

/// <summary>
/// Game state that outlives a scene load: the chosen horse and level, the level's points and hits,
/// the horse's play state and the sound setting.
/// </summary>
public class StaticVariables {

	public static int HorseId = 1;
	public static int LevelCounter;
	public static int MaxLevels = 10;

	// Points and vehicle hits of the level being played
	public static int mScore;
	public static int VehicleHits;

	public static bool game_Pause;
	public static bool isHorseMoving;
	public static bool isHorseAnimatingJumpOrRearUp;
	public static bool isStandAnimRunning;
	public static bool isTouch;

	public static bool soundsEnabled = true;

	/// <summary>
	/// A level starts from zero points and hits and no leftover play state. The horse, the level
	/// and the sound setting stay.
	/// </summary>
	public static void reset() {
		mScore = 0;
		VehicleHits = 0;
		game_Pause = false;
		isHorseMoving = false;
		isHorseAnimatingJumpOrRearUp = false;
		isStandAnimRunning = false;
		isTouch = false;
	}
}
