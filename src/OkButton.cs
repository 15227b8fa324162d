/*
 * Closes a dialog: touch-down on OKbutton plays the click sound and touch-up deactivates the
 * Objective object. The listeners are attached only when OKbutton is assigned.
 */
using UnityEngine;

public class OkButton : MonoBehaviour {

	public GameObject OKbutton;
	public GameObject Objective;
	
	AudioScript mAudioScript;
	
	void Start () {
		mAudioScript = GameObject.Find("Main Camera").GetComponent<AudioScript>();
		if (OKbutton != null) {
			OKbutton.GetComponent<DialogButton>().TouchDown_Click_Event += OKbuttonClickListener;
			OKbutton.GetComponent<DialogButton>().TouchUp_Click_Event += OKbuttonUpClickListener;
		}
	}
	
	void OKbuttonClickListener(GameObject sender) {
		mAudioScript.playButtonClickSound();
	}
	
	void OKbuttonUpClickListener(GameObject sender) {
		Objective.SetActive(false);
	}
}
