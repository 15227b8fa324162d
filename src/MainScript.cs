/*
 * Runs one challenge level: it sets goals from StaticVariables.LevelCounter, counts down a clock,
 * and decides success or failure each frame. InitializeLevel sets targetScore, targetElements,
 * targetTime and the HUD for levels 1–10. Update compares these targets with
 * StaticVariables.mScore and VehicleHits. On success it saves the next level to UnlockedLevels and
 * schedules ObjectiveSuccess; when time reaches zero it calls ObjectiveFail. Both end paths share
 * the oneTimeAd flag, so whichever runs first shows the interstitial and its panel and the other
 * does nothing.
 */
using UnityEngine;

public class MainScript : MonoBehaviour
{
	//FOR INSPECTOR
	public GameObject[] Objectives;

	public GameObject Buttons;
	public GameObject Bars;
	public GameObject Player;
	public GameObject ScoreBar;
	public GameObject ElementBar;
	public GameObject Arrow;
	public GameObject PauseScreen;
	public GameObject ObjFail;
	public GameObject ObjSuccess;
	public GameObject Objective;
	public TextMesh TimeText;
	public TextMesh ObjText;
	public TextMesh ScoreTotalText;
	public TextMesh ScoreText;
	public TextMesh CarText;
	public TextMesh CarTotal;
	public TextMesh ObjText2;

	private float targetTime;
	int targetScore;
	int targetElements;
		
	AudioScript mAudioScript;
	/// <summary>
	/// Cleared by whichever of ObjectiveSuccess or ObjectiveFail acts first, so one level shows at
	/// most one ad and one end panel.
	/// </summary>
	bool oneTimeAd = true;

	void Start() {
		// reset runs before InitializeLevel and before the first Update reads the score and hit
		// counts.
		StaticVariables.reset ();
		InitializeLevel ();
		mAudioScript = GameObject.Find("Main Camera").GetComponent<AudioScript>();
		mAudioScript.playMusic(-1);
	}
	
	void InitializeLevel() {
		// Objectives is indexed from 0 and levels from 1, so level 3 activates Objectives[2] and
		// every other entry is deactivated. If LevelCounter is outside 1–10, no block below
		// matches: targets and targetTime stay 0 and no goal block in Update runs.
		for(int i = 0; i < Objectives.Length; i++) {
			if(i == StaticVariables.LevelCounter-1)
				Objectives[i].SetActive(true);
			else
				Objectives[i].SetActive(false);
		}

		// The current values are StaticVariables.mScore and VehicleHits. targetTime is in seconds:
		// 300 reads as 05:00 and 600 as 10:00.
		if(StaticVariables.LevelCounter == 1) {
			ObjText.text = "Get 200 Points";
			ScoreBar.SetActive(true);
			ElementBar.SetActive(false);
			Arrow.SetActive(false);
			ScoreTotalText.text = "/200";
			targetScore = 200;
			targetTime = 300.0F;
		}

		if(StaticVariables.LevelCounter == 2) {
			// Hit-only levels leave targetScore at 0 and score-only levels leave targetElements at
			// 0. Update checks only the target each level uses, apart from hiding Arrow.
			ObjText.text = "Hit 3 Cars";
			ScoreBar.SetActive(false);
			ElementBar.SetActive(true);
			Arrow.SetActive(true);
			CarTotal.text = "/3";
			targetElements = 3;
			ElementBar.GetComponent<SpriteRenderer>().sprite = Resources.Load("CarBar", typeof(Sprite)) as Sprite;
			targetTime = 300.0F;
		}

		if(StaticVariables.LevelCounter == 3) {
			ObjText.text = "Get 400 Points";
			ScoreBar.SetActive(true);
			ElementBar.SetActive(false);
			Arrow.SetActive(false);
			ScoreTotalText.text = "/400";
			targetScore = 400;
			targetTime = 300.0F;
		}

		if(StaticVariables.LevelCounter == 4) {
			ObjText.text = "Hit 5 Planes";
			ScoreBar.SetActive(false);
			ElementBar.SetActive(true);
			Arrow.SetActive(true);
			CarTotal.text = "/5";
			targetElements = 5;
			ElementBar.GetComponent<SpriteRenderer>().sprite = Resources.Load("PlaneBar", typeof(Sprite)) as Sprite;
			targetTime = 300.0F;
		}

		if(StaticVariables.LevelCounter == 5) {
			ObjText.text = "Hit 6 Helicopters";
			ScoreBar.SetActive(false);
			ElementBar.SetActive(true);
			CarTotal.text = "/6";
			Arrow.SetActive(true);
			targetElements = 6;
			ElementBar.GetComponent<SpriteRenderer>().sprite = Resources.Load("HeliBar", typeof(Sprite)) as Sprite;
			targetTime = 300.0F;
		}

		if(StaticVariables.LevelCounter == 6) {
			ObjText.text = "Get 600 Points";
			ScoreBar.SetActive(true);
			ElementBar.SetActive(false);
			Arrow.SetActive(false);
			ScoreTotalText.text = "/600";
			targetScore = 600;
			targetTime = 300.0F;
		}

		if(StaticVariables.LevelCounter == 7) {
			ObjText.text = "Get 700 Points";
			ScoreBar.SetActive(true);
			ElementBar.SetActive(false);
			Arrow.SetActive(false);
			ScoreTotalText.text = "/700";
			targetScore = 700;
			targetTime = 300.0F;
		}

		// Levels 8–10 set both targets, allow 600 seconds, and fill the second line ObjText2.
		if(StaticVariables.LevelCounter == 8) {
			ObjText.text = "Get 800 Points";
			ObjText2.text = "and Hit 5 Cars";
			ScoreBar.SetActive(true);
			ElementBar.SetActive(true);
			ScoreTotalText.text = "/800";
			Arrow.SetActive(true);
			targetScore = 800;
			CarTotal.text = "/5";
			targetElements = 5;
			ElementBar.GetComponent<SpriteRenderer>().sprite = Resources.Load("CarBar", typeof(Sprite)) as Sprite;
			targetTime = 600.0F;
		}

		if(StaticVariables.LevelCounter == 9) {
			ObjText.text = "Get 900 Points";
			ObjText2.text = "and Hit 5 Tanks";
			ScoreBar.SetActive(true);
			ElementBar.SetActive(true);
			ScoreTotalText.text = "/900";
			Arrow.SetActive(true);
			targetScore = 900;
			CarTotal.text = "/5";
			targetElements = 5;
			ElementBar.GetComponent<SpriteRenderer>().sprite = Resources.Load("TankBar", typeof(Sprite)) as Sprite;
			targetTime = 600.0F;
		}

		if(StaticVariables.LevelCounter == 10) {
			ObjText.text = "Get 1000 Points";
			ObjText2.text = "and Hit 7 Tanks";
			ScoreBar.SetActive(true);
			ElementBar.SetActive(true);
			ScoreTotalText.text = "/1000";
			Arrow.SetActive(true);
			targetScore = 1000;
			CarTotal.text = "/7";
			targetElements = 7;
			ElementBar.GetComponent<SpriteRenderer>().sprite = Resources.Load("TankBar", typeof(Sprite)) as Sprite;
			targetTime = 600.0F;
		}
	}
	
	void Update() {

		// While any of these four panels is active, the player idles and Buttons and Bars are
		// hidden. The same four panels also stop the clock below.
		if(ObjSuccess.activeInHierarchy || PauseScreen.activeInHierarchy || ObjFail.activeInHierarchy || Objective.activeInHierarchy) {
			Player.GetComponent<Animation>().Play ("Idle");
			Buttons.SetActive(false);
			Bars.SetActive(false);
		} else if(!ObjSuccess.activeInHierarchy || !PauseScreen.activeInHierarchy || !ObjFail.activeInHierarchy || !Objective.activeInHierarchy) {
			Buttons.SetActive(true);
			Bars.SetActive(true);
		}

		if(!PauseScreen.activeInHierarchy && !Objective.activeInHierarchy && !ObjSuccess.activeInHierarchy && !ObjFail.activeInHierarchy) {
			// Scaling by Time.deltaTime makes the countdown independent of frame rate. The clamp
			// keeps it at 0, so ToClockText never sees a negative value.
			targetTime -= Time.deltaTime;
		}
		if( targetTime <= 0.0f ) {
			targetTime = 0.0f;
		}
		TimeText.text = ToClockText(targetTime);

		// The score text updates on levels with a score goal and the hit text on levels with a hit
		// goal; levels 8–10 appear in both lists.
		if (StaticVariables.LevelCounter == 1 || StaticVariables.LevelCounter == 3 || StaticVariables.LevelCounter == 6 || StaticVariables.LevelCounter == 7 || StaticVariables.LevelCounter == 8 || StaticVariables.LevelCounter == 9 || StaticVariables.LevelCounter == 10) {
			ScoreText.text = StaticVariables.mScore.ToString ();
		}

		if (StaticVariables.LevelCounter == 2 || StaticVariables.LevelCounter == 4 || StaticVariables.LevelCounter == 5 || StaticVariables.LevelCounter == 8 || StaticVariables.LevelCounter == 9 || StaticVariables.LevelCounter == 10) {
			CarText.text = StaticVariables.VehicleHits.ToString ();
		}

		// Arrow hides as soon as the hit count reaches targetElements, on any level.
		if (targetElements <= StaticVariables.VehicleHits) {
			Arrow.SetActive(false);
		}
		
		if (StaticVariables.LevelCounter == 1 || StaticVariables.LevelCounter == 3 || StaticVariables.LevelCounter == 6 || StaticVariables.LevelCounter == 7) {
			if (targetScore <= StaticVariables.mScore && targetTime > 0.0f) {
				
				// SelectedLevel is the value LevelClickListeners wrote. Example: finishing level 3
				// with UnlockedLevels 3 stores 4. Replaying level 1 with UnlockedLevels 5 gives 2,
				// so the stored count stays 5.
				int SelectedLevel = PlayerPrefs.GetInt("SelectedLevel");
				int NextSelectedLevel = SelectedLevel + 1;
				int UnlockedLevels = PlayerPrefs.GetInt ("UnlockedLevels");
				
				// Unlocking stops at the last level (MaxLevels) and never lowers the stored count.
				if (NextSelectedLevel <= StaticVariables.MaxLevels &&  UnlockedLevels < NextSelectedLevel) {
					PlayerPrefs.SetInt("UnlockedLevels", NextSelectedLevel);
				}

				// Score levels report success after 1 second. Hit levels wait 3 seconds. A clock that
				// runs out meanwhile does not fail a goal already met.
				Invoke("ObjectiveSuccess", 1.0f);
				
			} else if (targetTime <= 0.0f && !IsInvoking("ObjectiveSuccess")) {
				// Failure needs the clock at 0 and no pending ObjectiveSuccess. It is checked
				// again every frame, but oneTimeAd lets ObjectiveFail act only once.
				Player.GetComponent<Animation>().Play ("Idle");
				ObjectiveFail();
			}
		}

		if (StaticVariables.LevelCounter == 2 || StaticVariables.LevelCounter == 4 || StaticVariables.LevelCounter == 5) {
			if (targetElements <= StaticVariables.VehicleHits && targetTime > 0.0f) {

				Arrow.SetActive(false);

				int SelectedLevel = PlayerPrefs.GetInt("SelectedLevel");
				int NextSelectedLevel = SelectedLevel + 1;
				int UnlockedLevels = PlayerPrefs.GetInt ("UnlockedLevels");
				
				if (NextSelectedLevel <= StaticVariables.MaxLevels &&  UnlockedLevels < NextSelectedLevel) {
					PlayerPrefs.SetInt("UnlockedLevels", NextSelectedLevel);
				}

				Invoke("ObjectiveSuccess", 3.0f);
				
			} else if (targetTime <= 0.0f && !IsInvoking("ObjectiveSuccess")) {
				Player.GetComponent<Animation>().Play ("Idle");
				ObjectiveFail();
			}
		}

		if (StaticVariables.LevelCounter == 8 || StaticVariables.LevelCounter == 9 || StaticVariables.LevelCounter == 10) {
			// Both goals must be met in the same frame before time runs out. Meeting only one of
			// them still fails when the clock reaches 0.
			if (targetElements <= StaticVariables.VehicleHits && targetScore <= StaticVariables.mScore && targetTime > 0.0f) {
				
				int SelectedLevel = PlayerPrefs.GetInt("SelectedLevel");
				int NextSelectedLevel = SelectedLevel + 1;
				int UnlockedLevels = PlayerPrefs.GetInt ("UnlockedLevels");
				
				if (NextSelectedLevel <= StaticVariables.MaxLevels &&  UnlockedLevels < NextSelectedLevel) {
					PlayerPrefs.SetInt("UnlockedLevels", NextSelectedLevel);
				}
				
				Invoke("ObjectiveSuccess", 3.0f);
				
			} else if (targetTime <= 0.0f && !IsInvoking("ObjectiveSuccess")) {
				Player.GetComponent<Animation>().Play ("Idle");
				ObjectiveFail();
			}
		}
	}
	
	/// <summary>
	/// Plays the idle animation on every call, but only the first call, while oneTimeAd is still
	/// set, shows the AdMob interstitial and the success panel.
	/// </summary>
	void ObjectiveSuccess() {
		Player.GetComponent<Animation>().Play ("Idle");
		if (oneTimeAd) {
			oneTimeAd = false;
			AdMob.showInterstitial();
			ObjSuccess.SetActive(true);
		}
	}
	
	/// <summary>
	/// Shares oneTimeAd with ObjectiveSuccess, so if success has already acted, a later fail call
	/// does nothing.
	/// </summary>
	void ObjectiveFail() {
		if (oneTimeAd) {
			oneTimeAd = false;
			AdMob.showInterstitial();
			ObjFail.SetActive(true);
		}
	}
	
	/// <summary>
	/// The cast applies before the division, so (int)seconds / 60 is integer division. Example:
	/// 299.5 gives 299 / 60 = 4 minutes and 299.5 % 60 = 59.5, truncated to 59, producing "04:59".
	/// </summary>
	string ToClockText(float seconds) {
		float remainingSeconds = seconds % 60;
		int minutes = (int) seconds / 60;

		return ToDualDigit (minutes) + ":" + ToDualDigit ((int)remainingSeconds);
	}
	
	/// <summary>
	/// Drops the seconds part when it is zero. Example: 300 gives "05Minutes" and 330 gives "05Min,
	/// 30Sec".
	/// </summary>
	string ToMinutesSeconds(float seconds) {
		float remainingSeconds = seconds % 60;
		int minutes = (int) seconds / 60;
		
		if( !ToDualDigit((int)remainingSeconds).Equals("00") ) {
			return ToDualDigit (minutes) + "Min, " + ToDualDigit ((int)remainingSeconds) + "Sec";
		}
		return ToDualDigit (minutes) + "Minutes";
	}
	
	/// <summary>
	/// Pads values below 10 with one leading zero, so 7 becomes "07". Values of 10 and up,
	/// including three-digit minutes such as 100, come back unchanged.
	/// </summary>
	string ToDualDigit(int value) {
		if( value < 10 ) {
			return "0" + value;
		}
		return string.Empty + value;
	}
}
