/*
 * Runs the horse selection screen. Forward and Backward change the shared StaticVariables.HorseId
 * on release. Update reacts by showing only the arrows that lead to another horse and by easing
 * the Main Camera toward that horse's fixed x position. Select moves on to ModeSelection and Back
 * returns to MainMenuScene, each playing the click sound on press. ClickListeners later reads
 * HorseId to pick the horse texture.
 */
using UnityEngine;

public class HorseSelection : MonoBehaviour {

	public GameObject Back;
	public GameObject Select;
	
	public GameObject Forward;
	public GameObject Backward;
		private AudioScript mAudioScript;
	// Use this for initialization
	void Start () {
			// Restores normal time in case a paused scene left timeScale at 0.
			Time.timeScale =1;
			Select.GetComponent<DialogButton>().TouchDown_Click_Event+=SelectClickListener;
		   Select.GetComponent<DialogButton>().TouchUp_Click_Event+=SelectUpClickListener;
		   Back.GetComponent<DialogButton>().TouchDown_Click_Event+=BackClickListener;
		   Back.GetComponent<DialogButton>().TouchUp_Click_Event+=BackUpClickListener;
		
			Forward.GetComponent<DialogButton>().TouchDown_Click_Event+=ForwardClickListener;
		   Forward.GetComponent<DialogButton>().TouchUp_Click_Event+=ForwardUpClickListener;
		  
			Backward.GetComponent<DialogButton>().TouchDown_Click_Event+=BackwardClickListener;
		   Backward.GetComponent<DialogButton>().TouchUp_Click_Event+=BackwardUpClickListener;

		    mAudioScript = GameObject.Find("Main Camera").GetComponent<AudioScript>();
		
		
		    mAudioScript.playMusic(-1);
		
	}
	void BackClickListener(GameObject sender)
	{
	mAudioScript.playButtonClickSound();    
	}
    void BackUpClickListener(GameObject sender)
	{
	Application.LoadLevel("MainMenuScene");	 
	}
	void SelectClickListener(GameObject sender)
	{
	mAudioScript.playButtonClickSound();    
	}
   void SelectUpClickListener(GameObject sender)
	{
	Application.LoadLevel("ModeSelection");	 
	}
	void ForwardClickListener(GameObject sender)
	{
	mAudioScript.playButtonClickSound();      
	}
  void ForwardUpClickListener(GameObject sender)
	{
            // Update hides Forward at 4 and Backward at 1, so the buttons stop offering a step
            // past either end.
            StaticVariables.HorseId++;
			
	}
	void BackwardClickListener(GameObject sender)
	{
	mAudioScript.playButtonClickSound();    
	}
  void BackwardUpClickListener(GameObject sender)
	{
           StaticVariables.HorseId--; 
	}
	
	// Update is called once per frame
	void Update () {
		if(StaticVariables.HorseId == 1)
			{
				Forward.SetActive(true);
				Backward.SetActive(false);
				// Lerp by Time.deltaTime moves the camera a fraction of the remaining gap each
				// frame, about 1/60 at 60 fps, so it slows as it nears the target. Only x differs
				// between horses, roughly 10 to 12 units apart.
				GameObject.Find("Main Camera").transform.localPosition = Vector3.Lerp(GameObject.Find("Main Camera").transform.localPosition, new Vector3(188.4f,2.89f,428.35f), Time.deltaTime);
		
			}
		if(StaticVariables.HorseId == 2)
		    {
				
				Forward.SetActive(true);
				Backward.SetActive(true);
					 GameObject.Find("Main Camera").transform.localPosition = Vector3.Lerp(GameObject.Find("Main Camera").transform.localPosition, new Vector3(176.66f,2.89f,428.35f), Time.deltaTime);


			}
			if(StaticVariables.HorseId == 3)
				{
				Forward.SetActive(true);
				Backward.SetActive(true);
					 GameObject.Find("Main Camera").transform.localPosition = Vector3.Lerp(GameObject.Find("Main Camera").transform.localPosition, new Vector3(166.29f,2.89f,428.35f), Time.deltaTime);
		
			}
		// With HorseId 4 only Backward stays visible.
		if(StaticVariables.HorseId == 4)
			{
				Forward.SetActive(false);
				Backward.SetActive(true);
					 GameObject.Find("Main Camera").transform.localPosition = Vector3.Lerp(GameObject.Find("Main Camera").transform.localPosition, new Vector3(154.53f,2.89f,428.35f), Time.deltaTime);
		
			}

	}
}
