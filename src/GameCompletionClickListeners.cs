/*
 * Handles the completion screen's Next button: pressing plays the click sound and releasing loads
 * LevelSelection. If no NextButton is assigned, nothing is wired.
 */
using UnityEngine;

public class GameCompletionClickListeners : MonoBehaviour {

	public GameObject NextButton;
	private AudioScript mAudioScript;
	// Use this for initialization
	void Start () {
		mAudioScript = GameObject.Find("Main Camera").GetComponent<AudioScript>();
	
	if(NextButton != null)
	{
		NextButton.GetComponent<DialogButton>().TouchDown_Click_Event+=NextButtonClickListener;
		NextButton.GetComponent<DialogButton>().TouchUp_Click_Event+=NextButtonUpClickListener;
	}
	}
	void NextButtonClickListener(GameObject sender)
	{
		mAudioScript.playButtonClickSound();    
	}
  void NextButtonUpClickListener(GameObject sender)
	{
		Application.LoadLevel("LevelSelection");	 
	}
}
