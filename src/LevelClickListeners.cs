/*
 * Builds the level-select screen from the saved unlock count and sends each button press to a
 * scene load. Start reads UnlockedLevels from PlayerPrefs, where a missing key reads as 0 and is
 * saved as 1. It deactivates the first UnlockedLevels children of DarkButtons, turns BrightButtons
 * colliders on or off, then wires each button's touch-down and touch-up events. Touch-down
 * handlers play the click sound. Touch-up handlers check the unlock count again, store the chosen
 * level in StaticVariables.LevelCounter and the SelectedLevel key, and load the Levels scene;
 * MainScript reads both values.
 */
using UnityEngine;
using ChartboostSDK;

public class LevelClickListeners : MonoBehaviour {

	// Inspector Var
	public GameObject Level1;
	public GameObject Level2;
	public GameObject Level3;
	public GameObject Level4;
	public GameObject Level5;
	public GameObject Level6;
	public GameObject Level7;
	public GameObject Level8;
	public GameObject Level9;
	public GameObject Level10;
	public GameObject Back;
	
	// Local Var
	AudioScript mAudioScript;
	
	/// <summary>
	/// Time.timeScale is set back to 1 so this menu runs at normal speed whatever scale an earlier
	/// scene left set. A Chartboost interstitial is requested at the default location each time
	/// this screen starts.
	/// </summary>
	void Start () {
		Time.timeScale = 1;
		CBExternal.showInterstitial(CBLocation.Default);


		// Example: with UnlockedLevels stored as 3, children 0–2 of DarkButtons are deactivated,
		// children 0–2 of BrightButtons get enabled colliders, and children 3 through MaxLevels-1
		// get disabled ones. A first run reads 0, which is raised to 1 and saved, so level 1 is
		// open from the first visit.
		int UnlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
		if(UnlockedLevels == 0) {
			UnlockedLevels = 1;
			PlayerPrefs.SetInt("UnlockedLevels", UnlockedLevels);
		}

		// Child order must match level order, and DarkButtons needs at least UnlockedLevels
		// children, because GetChild with an index past the last child fails.
		GameObject DB = GameObject.Find ("DarkButtons");
		for(int i = 0; i < UnlockedLevels; i++) {
			GameObject g = DB.transform.GetChild(i).gameObject;
			if(i < UnlockedLevels) {
				g.SetActive(false);
			}
		}

		GameObject BB = GameObject.Find ("BrightButtons");
		// This loop runs to MaxLevels rather than UnlockedLevels, so every slot's collider is set
		// explicitly to on or off. BrightButtons therefore needs at least MaxLevels children.
		for(int i = 0; i < StaticVariables.MaxLevels; i++) {
			GameObject g = BB.transform.GetChild(i).gameObject;
			if(i < UnlockedLevels) {
				g.GetComponent<BoxCollider>().enabled = true;
			} else {
				g.GetComponent<BoxCollider>().enabled = false;
			}
		}
		
		// AudioScript is fetched from the object named Main Camera before any subscription, so no
		// handler can run before mAudioScript is set. Each DialogButton's TouchDown event gives
		// feedback and its TouchUp event performs the action.
		mAudioScript = GameObject.Find("Main Camera").GetComponent<AudioScript>();
		Level1.GetComponent<DialogButton>().TouchDown_Click_Event += Level1ClickListener;
		Level1.GetComponent<DialogButton>().TouchUp_Click_Event += Level1UpClickListener;
		
		Level2.GetComponent<DialogButton>().TouchDown_Click_Event += Level2ClickListener;
		Level2.GetComponent<DialogButton>().TouchUp_Click_Event += Level2UpClickListener;

		Level3.GetComponent<DialogButton>().TouchDown_Click_Event += Level3ClickListener;
		Level3.GetComponent<DialogButton>().TouchUp_Click_Event += Level3UpClickListener;

		Level4.GetComponent<DialogButton>().TouchDown_Click_Event += Level4ClickListener;
		Level4.GetComponent<DialogButton>().TouchUp_Click_Event += Level4UpClickListener;
		
		Level5.GetComponent<DialogButton>().TouchDown_Click_Event += Level5ClickListener;
		Level5.GetComponent<DialogButton>().TouchUp_Click_Event += Level5UpClickListener;

		Level6.GetComponent<DialogButton>().TouchDown_Click_Event += Level6ClickListener;
		Level6.GetComponent<DialogButton>().TouchUp_Click_Event += Level6UpClickListener;

		Level7.GetComponent<DialogButton>().TouchDown_Click_Event += Level7ClickListener;
		Level7.GetComponent<DialogButton>().TouchUp_Click_Event += Level7UpClickListener;

		Level8.GetComponent<DialogButton>().TouchDown_Click_Event += Level8ClickListener;
		Level8.GetComponent<DialogButton>().TouchUp_Click_Event += Level8UpClickListener;

		Level9.GetComponent<DialogButton>().TouchDown_Click_Event += Level9ClickListener;
		Level9.GetComponent<DialogButton>().TouchUp_Click_Event += Level9UpClickListener;

		Level10.GetComponent<DialogButton>().TouchDown_Click_Event += Level10ClickListener;
		Level10.GetComponent<DialogButton>().TouchUp_Click_Event += Level10UpClickListener;

		Back.GetComponent<DialogButton>().TouchDown_Click_Event += BackClickListener;
		Back.GetComponent<DialogButton>().TouchUp_Click_Event += BackUpClickListener;

		mAudioScript.playMusic(-1);
	}

	void AddClickListenerToButton(GameObject button) {
		int UnlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");

	}
	
	/// <summary>
	/// Only level 1's touch-down also writes the currentLevel key; the other touch-down handlers
	/// only play the click sound.
	/// </summary>
	void Level1ClickListener(GameObject sender) {
		PlayerPrefs.SetInt ("currentLevel", 1);
		mAudioScript.playButtonClickSound();
	}
	/// <summary>
	/// Every touch-up handler follows this pattern with its own number N. It returns without effect
	/// when fewer than N levels are unlocked; otherwise it sets LevelCounter and SelectedLevel to N
	/// and loads Levels. For example, level 4 with UnlockedLevels 3 does nothing.
	/// </summary>
	void Level1UpClickListener(GameObject sender) {
		int UnlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
		if(UnlockedLevels < 1)
			return;
		StaticVariables.LevelCounter = 1;
		PlayerPrefs.SetInt("SelectedLevel", 1);
		Application.LoadLevel("Levels");

	}

	void Level2ClickListener(GameObject sender) {
		mAudioScript.playButtonClickSound();
	}
	void Level2UpClickListener(GameObject sender) {
		int UnlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
		if(UnlockedLevels < 2)
			return;
		StaticVariables.LevelCounter = 2;
		PlayerPrefs.SetInt("SelectedLevel", 2);
		Application.LoadLevel("Levels");
	}
	
	void Level3ClickListener(GameObject sender) {
		mAudioScript.playButtonClickSound();
	}
	
	void Level3UpClickListener(GameObject sender) {
		int UnlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
		if(UnlockedLevels < 3)
			return;
		StaticVariables.LevelCounter = 3;
		PlayerPrefs.SetInt("SelectedLevel", 3);
		Application.LoadLevel("Levels");
	}
	
	void Level4ClickListener(GameObject sender) {
		mAudioScript.playButtonClickSound();
	}
	
	void Level4UpClickListener(GameObject sender) {
		int UnlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
		if(UnlockedLevels < 4)
			return;
		StaticVariables.LevelCounter = 4;
		PlayerPrefs.SetInt("SelectedLevel", 4);
		Application.LoadLevel("Levels");
	}

	void Level5ClickListener(GameObject sender) {
		mAudioScript.playButtonClickSound();
	}

	void Level5UpClickListener(GameObject sender) {
		int UnlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
		if(UnlockedLevels < 5)
			return;
		StaticVariables.LevelCounter = 5;
		PlayerPrefs.SetInt("SelectedLevel", 5);
		Application.LoadLevel("Levels");
	}

	void Level6ClickListener(GameObject sender) {
		mAudioScript.playButtonClickSound();
	}
	
	void Level6UpClickListener(GameObject sender) {
		int UnlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
		if(UnlockedLevels < 6)
			return;
		StaticVariables.LevelCounter = 6;
		PlayerPrefs.SetInt("SelectedLevel", 6);
		Application.LoadLevel("Levels");
	}

	void Level7ClickListener(GameObject sender) {
		mAudioScript.playButtonClickSound();
	}
	
	void Level7UpClickListener(GameObject sender) {
		int UnlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
		if(UnlockedLevels < 7)
			return;
		StaticVariables.LevelCounter = 7;
		PlayerPrefs.SetInt("SelectedLevel", 7);
		Application.LoadLevel("Levels");
	}

	void Level8ClickListener(GameObject sender) {
		mAudioScript.playButtonClickSound();
	}
	
	void Level8UpClickListener(GameObject sender) {
		int UnlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
		if(UnlockedLevels < 8)
			return;
		StaticVariables.LevelCounter = 8;
		PlayerPrefs.SetInt ("SelectedLevel", 8);
		Application.LoadLevel("Levels");
	}

	void Level9ClickListener(GameObject sender) {
		mAudioScript.playButtonClickSound();
	}
	
	void Level9UpClickListener(GameObject sender) {
		int UnlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
		if(UnlockedLevels < 9)
			return;
		StaticVariables.LevelCounter = 9;
		PlayerPrefs.SetInt ("SelectedLevel", 9);
		Application.LoadLevel("Levels");
	}

	void Level10ClickListener(GameObject sender) {
		mAudioScript.playButtonClickSound();
	}
	
	void Level10UpClickListener(GameObject sender) {
		int UnlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
		if(UnlockedLevels < 10)
			return;
		StaticVariables.LevelCounter = 10;
		PlayerPrefs.SetInt ("SelectedLevel", 10);
		Application.LoadLevel("Levels");
	}

	void BackClickListener(GameObject sender) {
		mAudioScript.playButtonClickSound();
	}
	
	void BackUpClickListener(GameObject sender) {
		Application.LoadLevel("ModeSelection");
	}

	/// <summary>
	/// GetKeyUp fires on release, matching the touch-up timing of the on-screen Back button. On
	/// Android the back button reports as Escape.
	/// </summary>
	void Update() {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			Application.LoadLevel("ModeSelection");
		}	
	}
}
