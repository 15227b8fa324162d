/*
 * Shows the mode-selection menu. Each of its three buttons plays the click sound on touch-down and
 * loads a scene on touch-up: FreeMode loads FreeModeScene, Challenge loads LevelSelection, and
 * Back loads HorseSelection. Escape also returns to HorseSelection, but on key-down, so it fires
 * on press, unlike the menus that use GetKeyUp.
 */
using UnityEngine;

public class ModeSelection : MonoBehaviour {
	
	// Inspector Var
	public GameObject FreeMode;
	public GameObject Challenge;
	public GameObject Back;
	
	// Local Var
	AudioScript mAudioScript;

	void Start () {
		// Set back to 1 so this menu runs at normal speed whatever scale an earlier scene left
		// set.
		Time.timeScale = 1;
		mAudioScript = GameObject.Find("Main Camera").GetComponent<AudioScript>();
		FreeMode.GetComponent<DialogButton>().TouchDown_Click_Event += FreeModeClickListener;
		FreeMode.GetComponent<DialogButton>().TouchUp_Click_Event += FreeModeUpClickListener;
		
		Challenge.GetComponent<DialogButton>().TouchDown_Click_Event += ChallengeClickListener;
		Challenge.GetComponent<DialogButton>().TouchUp_Click_Event += ChallengeUpClickListener;
		
		Back.GetComponent<DialogButton>().TouchDown_Click_Event += BackClickListener;
		Back.GetComponent<DialogButton>().TouchUp_Click_Event += BackUpClickListener;
		
		mAudioScript.playMusic(-1);
	}
	
	void FreeModeClickListener(GameObject sender) {
		mAudioScript.playButtonClickSound();
	}
	
	void FreeModeUpClickListener(GameObject sender) {
		Application.LoadLevel("FreeModeScene");
	}
	
	void ChallengeClickListener(GameObject sender) {
		mAudioScript.playButtonClickSound();
	}
	
	void ChallengeUpClickListener(GameObject sender) {
		Application.LoadLevel("LevelSelection");
	}
	
	void BackClickListener(GameObject sender) {
		mAudioScript.playButtonClickSound();
	}
	
	void BackUpClickListener(GameObject sender) {
		Application.LoadLevel("HorseSelection");
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.LoadLevel("HorseSelection");
		}	
	}
}
