/*
 * Handles the failure screen. Pressing either button plays the click sound; releasing Main Menu
 * loads MainMenuScene and releasing Retry reloads the current level.
 */
using UnityEngine;

public class GameFailerClickListeners : MonoBehaviour {

	public GameObject MainMenuButton;
	public GameObject RetryButton;
	private AudioScript mAudioScript;
	// Use this for initialization
	void Start () {
		mAudioScript = GameObject.Find("Main Camera").GetComponent<AudioScript>();
		MainMenuButton.GetComponent<DialogButton>().TouchDown_Click_Event+=MainMenuClickListener;
		MainMenuButton.GetComponent<DialogButton>().TouchUp_Click_Event+=MainMenuUpClickListener;
		RetryButton.GetComponent<DialogButton>().TouchDown_Click_Event+=RetryButtonClickListener;
		RetryButton.GetComponent<DialogButton>().TouchUp_Click_Event+=RetryButtonUpClickListener;
	}
	void MainMenuClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound();    
	}
  void MainMenuUpClickListener(GameObject sender)
	{
		// The pause flag is static and would otherwise carry into the menu, so it is cleared
		// before the load.
		StaticVariables.game_Pause = false;
			Application.LoadLevel("MainMenuScene");					 
	}
	void RetryButtonClickListener(GameObject sender)
	{
			mAudioScript.playButtonClickSound();  
	}
  void RetryButtonUpClickListener(GameObject sender)
	{
		
		// Reloads by build index, so Retry works for whichever level is loaded.
		Application.LoadLevel(Application.loadedLevel);				 
	}
}
