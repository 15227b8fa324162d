/*
 * Knocks a prop loose when the player hits it. The prop's own tag picks a sound, a point award and
 * a label for the Score text, and the tag is then set to Untagged so later hits match no branch.
 * Outside FreeModeScene the points go to StaticVariables.mScore, and TextVanish clears the label a
 * second later. Tree and GassBottle clear their tag only outside FreeModeScene, so in free mode
 * they play their sound again on each hit. Vehicle tags instead count StaticVariables.VehicleHits
 * and are destroyed after three seconds.
 */
using UnityEngine;
public class CollisionWithObjects : MonoBehaviour {
	public TextMesh Score;
	private AudioScript mAudioScript;
	void Start () {
		  	// Needs an object named Main Camera that carries an AudioScript. It is looked up once
		  	// here and reused for every hit.
		  	mAudioScript = GameObject.Find("Main Camera").GetComponent<AudioScript>();
}
		void OnCollisionEnter(Collision col)
	  {
		
		// Only collisions with a Player-tagged object count. The tags tested below are this
		// object's own, not the other object's.
		if(col.gameObject.tag == "Player")
		{
	if(gameObject.tag == "Tree")
		  {
			// Clearing isKinematic hands the prop to the physics engine, so the impact can push it
			// over.
			gameObject.GetComponent<Rigidbody>().isKinematic = false;
			mAudioScript.playMusic(1);
			// In FreeModeScene a tree falls and plays its sound, but awards nothing and keeps its
			// Tree tag.
			if(Application.loadedLevelName != "FreeModeScene")
			{
			gameObject.tag = "Untagged";
			Score.text = "Tree  + 5";
			StaticVariables.mScore = StaticVariables.mScore + 5;
			// Invoke calls TextVanish by name one second later, in scaled time, which blanks the
			// label.
			Invoke("TextVanish",1);
			}
			}
	if(gameObject.tag == "MailBox")
	  		{
			mAudioScript.playMusic(0);
			gameObject.GetComponent<Rigidbody>().isKinematic = false;
			gameObject.tag = "Untagged";
			if(Application.loadedLevelName != "FreeModeScene")
				{
				Score.text = "Mail Box  + 10";
				StaticVariables.mScore = StaticVariables.mScore + 10;
				Invoke("TextVanish",1);
				}
			}
	  if(gameObject.tag == "SignBoard")
		{
			gameObject.GetComponent<Rigidbody>().isKinematic = false;
			mAudioScript.playMusic(0);
			gameObject.tag = "Untagged";
			if(Application.loadedLevelName != "FreeModeScene")
				{
					Score.text = "Sign Board  + 10";
					StaticVariables.mScore = StaticVariables.mScore + 10;
					Invoke("TextVanish",1);
				}
			}
	  if(gameObject.tag == "LampPost")
		{
			mAudioScript.playMusic(0);
			gameObject.GetComponent<Rigidbody>().isKinematic = false;
			gameObject.tag = "Untagged";
			if(Application.loadedLevelName != "FreeModeScene")
				{
					Score.text = "Lamp Post  + 10";
					StaticVariables.mScore = StaticVariables.mScore + 10;
					Invoke("TextVanish",1);
				}
			}
	 if(gameObject.tag == "Fence")
	 		{
		    mAudioScript.playMusic(1);
			gameObject.GetComponent<Rigidbody>().isKinematic = false;
			gameObject.tag = "Untagged";
			if(Application.loadedLevelName != "FreeModeScene")
				{
					Score.text = "Fence  + 3";
					StaticVariables.mScore = StaticVariables.mScore +3;
					Invoke("TextVanish",1);
				}
			}
	// Shows the same "Fence" label and 3 points as Fence. Only the sound index differs.
	if(gameObject.tag == "MetalFence")
		{
			mAudioScript.playMusic(8);
			gameObject.GetComponent<Rigidbody>().isKinematic = false;
			gameObject.tag = "Untagged";
			if(Application.loadedLevelName != "FreeModeScene")
				{
					Score.text = "Fence  + 3";
					StaticVariables.mScore = StaticVariables.mScore +3;
					Invoke("TextVanish",1);
				}
			}
	  if(gameObject.tag == "Barrier")
	 		{
		        gameObject.GetComponent<Rigidbody>().isKinematic = false;	
				mAudioScript.playMusic(0);
				gameObject.tag = "Untagged";
			if(Application.loadedLevelName != "FreeModeScene")
				{
				Score.text = "Barrier  + 10";
				StaticVariables.mScore = StaticVariables.mScore + 10;
				Invoke("TextVanish",1);
				}
			}
	 if(gameObject.tag == "Barrel")
	  		{
			mAudioScript.playMusic(0);
			gameObject.GetComponent<Rigidbody>().isKinematic = false;
			gameObject.tag = "Untagged";
			if(Application.loadedLevelName != "FreeModeScene")
				{
				Score.text = "Barrel  + 10";
				StaticVariables.mScore = StaticVariables.mScore + 10;
				Invoke("TextVanish",1);
				}
			}
	// Container gives the largest award here, 15 points.
	if(gameObject.tag == "Container")
	 		{
				mAudioScript.playMusic(4);
				gameObject.GetComponent<Rigidbody>().isKinematic = false;
				gameObject.tag = "Untagged";
			if(Application.loadedLevelName != "FreeModeScene")
				{
					Score.text = "Container  + 15";						
					StaticVariables.mScore = StaticVariables.mScore + 15;
					Invoke("TextVanish",1);
				}
			}
	if(gameObject.tag == "Pallet")
	  		{
			mAudioScript.playMusic(1);
			gameObject.GetComponent<Rigidbody>().isKinematic = false;
			gameObject.tag = "Untagged";
			if(Application.loadedLevelName != "FreeModeScene")
				{
					Score.text = "Pallet  + 5";
					StaticVariables.mScore = StaticVariables.mScore + 5;
					Invoke("TextVanish",1);
				}
			
			}
	if(gameObject.tag == "Trash")
	 	   {
			mAudioScript.playMusic(8);
			gameObject.GetComponent<Rigidbody>().isKinematic = false;
			gameObject.tag = "Untagged";
			if(Application.loadedLevelName != "FreeModeScene")
				{
					Score.text = "Trash  + 5";
					StaticVariables.mScore =  StaticVariables.mScore + 5;
					Invoke("TextVanish",1);
				}
			
			}
	if(gameObject.tag == "Wall")
	 		 { 
			mAudioScript.playMusic(1);
			gameObject.GetComponent<Rigidbody>().isKinematic = false;
			gameObject.tag = "Untagged";
			if(Application.loadedLevelName != "FreeModeScene")
				{
					Score.text = "Wall  + 5";
					StaticVariables.mScore = StaticVariables.mScore + 5;
					Invoke("TextVanish",1);
				}
			
			}
	 if(gameObject.tag == "Hydrants")
	 		 {
				mAudioScript.playMusic(0);
				gameObject.GetComponent<Rigidbody>().isKinematic = false;
				gameObject.tag = "Untagged";
			if(Application.loadedLevelName != "FreeModeScene")
				{
					Score.text = "Hydrant  + 5";
					StaticVariables.mScore = StaticVariables.mScore + 5;
					Invoke("TextVanish",1);
				}
			
			}
	// Here the tag is cleared inside the mode check, unlike the other props.
	if(gameObject.tag == "GassBottle")
	  		 {
				mAudioScript.playMusic(0);
				gameObject.GetComponent<Rigidbody>().isKinematic = false;
			
			if(Application.loadedLevelName != "FreeModeScene")
				{
					gameObject.tag = "Untagged";
					Score.text = "Gass Bottle  + 5";
					StaticVariables.mScore = StaticVariables.mScore + 5;
					Invoke("TextVanish",1);
				}
			
			
			}
	if(gameObject.tag == "BusStop")
		   {
			mAudioScript.playMusic(4);
			gameObject.GetComponent<Rigidbody>().isKinematic = false;
			gameObject.tag = "Untagged";
			if(Application.loadedLevelName != "FreeModeScene")
				{
					Score.text = "Bus Stop  + 10";
					StaticVariables.mScore =  StaticVariables.mScore + 10;
					Invoke("TextVanish",1);
				}
			
			}
	// Vehicles score no points. In every mode they count up VehicleHits, hide their first child
	// and are destroyed after 3 seconds.
	if(gameObject.tag == "Plane" || gameObject.tag == "Car" ||  gameObject.tag == "Heli"||  gameObject.tag == "Tank")
		  	{
				mAudioScript.playMusic(0);
				gameObject.GetComponent<Rigidbody>().isKinematic = false;
			
				// Hides the first child, so a vehicle needs at least one child or GetChild(0)
				// throws.
				gameObject.transform.GetChild(0).gameObject.SetActive(false);
				gameObject.tag = "Untagged";
				StaticVariables.VehicleHits++;
				
			// The Untagged tag set above keeps further hits in these 3 seconds from counting the
			// vehicle again.
			Invoke("DestroyNow",3);
		 
		  			
		
		   }
		
		}
			
	  }
	/// <summary>
	/// Shared by every scoring branch. It blanks whatever label is showing.
	/// </summary>
	void TextVanish()
	 {
		Score.text = string.Empty;
		
	 }
	void DestroyNow()
	 {
		
		Destroy(gameObject);
		
	 }
		
}
