/*
 * Drives the player's horse controls during play. It wires the jump and pause buttons'
 * DialogButton events, starts the jump animation, and lets a coroutine restore idle and the button
 * near the end of the clip. Each frame it shows or hides the on-screen controls to match the pause
 * panel. Awake picks the horse texture from StaticVariables.HorseId before Start runs. Jumps are
 * gated by shared StaticVariables flags that the joystick scripts also set.
 */
using UnityEngine;
using System.Collections;
public class ClickListeners : MonoBehaviour {
	public Transform player;
	public GameObject JumpButton;
	public GameObject Controls;
	private bool isjumped;
	public GameObject Pause;
	public GameObject PauseObj;
	public bool isJoyStickTouched= false;
	private CharacterController controller;
	private int JumpAudioCount;
	private AudioScript mAudioScript;
	private Vector3 mainCameraActualPosition;
	void Start () {
		if(Application.loadedLevelName == "FreeModeScene")
		{
			AdMob.showInterstitial();
		}
		// A pause sets timeScale to 0, and that value carries into a newly loaded scene, so it is
		// set back to 1 on start.
		Time.timeScale = 1;
			controller = transform.GetComponent<CharacterController>();
		 	JumpButton.GetComponent<DialogButton>().TouchDown_Click_Event+=JumpButtonClickListener;
		   	Pause.GetComponent<DialogButton>().TouchDown_Click_Event+=PauseClickListener;
		   	Pause.GetComponent<DialogButton>().TouchUp_Click_Event+=PauseUpClickListener;
		    mAudioScript = GameObject.Find("Main Camera").GetComponent<AudioScript>();
		
		
		   mAudioScript.playMusic(-1);

	}
	public void JumpAnimStop()
	{
		StaticVariables.isHorseAnimatingJumpOrRearUp = false;
		JumpButton.GetComponent<BoxCollider>().enabled = true;
		animation.Play("Idle");
	}
	  IEnumerator JumpContinue()
	 {
		
		// WaitForSeconds uses scaled time, so while paused (timeScale 0) the jump state holds
		// until play resumes.
		yield return new WaitForSeconds(animation["Jump"].length-.15f);
	  	JumpAnimStop();
		isjumped = false;
		
	 }
	
	public void JumpButtonClickListener(GameObject Sender)
	{
	
		// A jump starts only when no stand animation runs, the horse is moving and the game isn't
		// paused.
		if(StaticVariables.isStandAnimRunning == false)
		{
			if(StaticVariables.isHorseMoving == true && StaticVariables.game_Pause == false)
			{
				StaticVariables.isHorseAnimatingJumpOrRearUp = true;
				animation.Stop();
				animation["Jump"].speed=1.3f;   
				animation.Play("Jump");
				// The button's collider stays off until JumpAnimStop, so it can't retrigger a jump
				// that is still running.
				JumpButton.GetComponent<BoxCollider>().enabled = false;
				isjumped = true;
				StartCoroutine(JumpContinue());
				
				
			}
		}
		
	}
		void PauseClickListener(GameObject sender)
	  {
			mAudioScript.playButtonClickSound();
	   }
	void PauseUpClickListener(GameObject sender)
	  {
		
			AdMob.showInterstitial();
			Time.timeScale = 0;
		 	PauseObj.SetActive(true);

	   }
		
	
	// Update is called once per frame
	 
	void Update () {
		 if(isjumped == true)
	 {
		isjumped = false;
		 
	 }
				
		
				// The space key calls the same listener as the touch button, so keyboard jumps
				// pass the same gates.
				if(Input.GetKeyDown( "space") )
				{
				if(!animation.IsPlaying("Jump"))
				{
					isjumped = true;
				}
				JumpButtonClickListener(JumpButton);
					isJoyStickTouched = true;
				}
				// Checked every frame: Controls, Pause and Jump are hidden while the pause panel
				// is active and shown again once it closes.
				if(PauseObj.activeInHierarchy)
				{
					Controls.SetActive(false);
					Pause.SetActive(false);
					JumpButton.SetActive(false);
				}
				else if(!PauseObj.activeInHierarchy)
				{
					Controls.SetActive(true);
					Pause.SetActive(true);
					JumpButton.SetActive(true);
				}
	
		  }

	/// <summary>
	/// HorseId 1 to 4 picks the texture for the first child's material. Any other value leaves its
	/// current texture.
	/// </summary>
	void Awake(){
		GameObject horseObj =  transform.GetChild(0).gameObject;
			if(StaticVariables.HorseId ==1)
			{
				horseObj.transform.renderer.material.mainTexture = Resources.Load("HorseTexture1",typeof(Texture)) as Texture;
			}
	
			if(StaticVariables.HorseId ==2)
				{horseObj.transform.renderer.material.mainTexture = Resources.Load("HorseTexture2",typeof(Texture)) as Texture;}
	
			if(StaticVariables.HorseId ==3)
				{horseObj.transform.renderer.material.mainTexture = Resources.Load("HorseTexture3",typeof(Texture)) as Texture;}
	
			if(StaticVariables.HorseId ==4)
				{horseObj.transform.renderer.material.mainTexture = Resources.Load("HorseTexture4",typeof(Texture)) as Texture;}
		}
}
