/*
 * A joystick for both touch, on Android and iOS, and mouse, elsewhere. On mobile the grab is found
 * again each frame from the knob's GUITexture and the remembered fingerId. With the mouse, a press
 * on the knob holds until the button comes up. While the stick is held, moveJoyStick clamps the
 * knob offset and picks a speed tier and clip. moveHorseWithRotation then turns the horse and
 * moves it along its own forward axis, or backward at a fixed rate when the knob is low. It shares
 * StaticVariables flags with ClickListeners.
 */
using UnityEngine;
public class PlayerJoyStickMouse : MonoBehaviour {
		public Transform player;
		private CharacterController controller;
		private int fingerId = -1;
		public GameObject MainCamera;
		public bool isMovingBackWard;
		
		private Vector3 joystickOriginalPos;
		private Vector3 joyDelta;
			
		private Transform joyTrans;
		private bool isJoyStickTouched;
		private float speed=1;
		public float playerSpeed = 0.5f;
		public float maxJoyDelta = 0.05f;
		private float distanceSpeed;
		private string[] AnimationClipsIdle;
		private string[] AnimationClipsWalk;
  private int animIndex=3;
		private Vector3 TouchPosition;
		 private ClickListeners mClickListener;
		 private AudioScript mAudioScript;
		void Start() {
			mClickListener = player.GetComponent<ClickListeners>();
			joyTrans = transform;
			joystickOriginalPos = transform.position;
			AnimationClipsIdle = new string[]{"Idle","Idle","Idle","Idle","Idle","Idle"};
			AnimationClipsWalk = new string[]{"Trot","Trot","Gallop"};
			
		}
	
		void Update () {
			controller = player.GetComponent<CharacterController>();
			if(player.animation.IsPlaying("Gallop"))
			{
				player.animation["Gallop"].speed = 1.3f;
			}
			if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				// On mobile the grab is worked out again each frame, so the stick is live only in
				// frames where a touch is over the knob or is the finger that holds it.
				isJoyStickTouched =false;
		
		
			for(int i=0;i<Input.touchCount;i++)
			{
				
					if(guiTexture!=null)
					{
							// The first matching touch in a frame wins, since the
							// !isJoyStickTouched check stops later touches from replacing it.
							if((guiTexture.HitTest(Input.GetTouch(i).position) || Input.GetTouch(i).fingerId == fingerId) && !isJoyStickTouched)
							{
								// TouchPosition follows the holding finger, also past the edge of
								// the knob's texture.
								TouchPosition = Input.GetTouch(i).position;
								isJoyStickTouched = true;
								fingerId = Input.GetTouch(i).fingerId;
							}
					}
						
					// A touch that ends lets go of the stick only if it is the finger that grabbed
					// it. fingerId is -1 while no finger holds it.
					if(Input.GetTouch(i).phase == TouchPhase.Ended)
					{
								if(Input.GetTouch(i).fingerId == fingerId)
								{
									isJoyStickTouched = false;
									joyTrans.position = joystickOriginalPos;
									fingerId = -1;
									StaticVariables.isHorseMoving = false;
									runIdleAnim();
								}
					}
		
			}
		}
		else
		{
				// GetMouseButtonDown is true only in the press frame, so the grab stays set until
				// the release frame without the knob being checked again.
				if(Input.GetMouseButtonDown(0))
				{
					if(guiTexture!=null)
					{
						if(guiTexture.HitTest(Input.mousePosition)) 
						{
							isJoyStickTouched = true;
						}
					}
				}
				else if(Input.GetMouseButtonUp(0))
				{
					isJoyStickTouched = false;
					joyTrans.position = joystickOriginalPos;
					StaticVariables.isHorseMoving = false;
					runIdleAnim();
				}
			
	}
				if(isJoyStickTouched) 
				{ 
					joyTrans.position = moveJoyStick();
					moveHorseWithRotation();
				}
			}
			
		Vector3 moveJoyStick() {
			// Mouse position by default. On mobile the TouchPosition stored during the grab is
			// used instead.
			float actualPositionX = Input.mousePosition.x / Screen.width;
			float actualPositionY = Input.mousePosition.y / Screen.height;
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
			actualPositionX = TouchPosition.x / Screen.width;
			actualPositionY = TouchPosition.y / Screen.height;
			}
			Vector3 newPosition = Vector3.ClampMagnitude(new Vector3(actualPositionX - joystickOriginalPos.x,
																	actualPositionY - joystickOriginalPos.y, 
																	0) , maxJoyDelta) 
										+ joystickOriginalPos;
			joyDelta = new Vector3(
									-1 * (newPosition.y - joystickOriginalPos.y),
									0,
									newPosition.x - joystickOriginalPos.x
									);
			distanceSpeed = Vector3.Distance(newPosition,joystickOriginalPos);
			// Same pull-back threshold as the touch-only stick.
			if(joyTrans.position.y < 0.11)
			{
				isMovingBackWard = true;
			}
			else
			{
				isMovingBackWard = false;
			}
			// The lower tiers use speed 0.5 and 1.5. For example, distance 0.05 gives speed 1.5
			// with Trot.
			if(distanceSpeed < 0.04 || isMovingBackWard == true)
			{
				speed = 0.5f;
				runWalkAnim(1);
			}
			else if(distanceSpeed >=0.04 && distanceSpeed <= 0.07)
			{
				speed = 1.5f;
				runWalkAnim(0);
			}
			else if(distanceSpeed > 0.07)
			{
				speed = 3;
				runWalkAnim(2);
			}
			return newPosition;
		}

		/// <summary>
		/// Cycles animIndex 3, 4, 5, then 1 to 5, skipping index 0.
		/// </summary>
		public void runIdleAnim()
		{
			if(StaticVariables.isHorseAnimatingJumpOrRearUp == false)
			{			player.animation.Play(AnimationClipsIdle[animIndex]);
				animIndex++;
				if(animIndex >5)
					animIndex =1;
					
				
			}
			
		}
		public void runWalkAnim(int walkIndex)
		{
			if(StaticVariables.isHorseAnimatingJumpOrRearUp == false)
			{
					player.animation.Play(AnimationClipsWalk[walkIndex]);
					
					 
			}
			
		}
		public void moveHorseWithRotation()
		{
				if(StaticVariables.isStandAnimRunning == false)
				{
						// At 60 fps, joyDelta.z 0.05 at speed 1.5 turns 0.05*1.5*15 = 1.125
						// degrees a frame.
						player.Rotate(player.up * joyDelta.z*speed*15*Time.deltaTime*60);
						 if(isMovingBackWard == true)
			   			{
					  		 // Pulling back ignores speed and playerSpeed and always moves 20
					  		 // units a second along -forward.
					  		 controller.Move(player.TransformDirection(Vector3.forward * Time.deltaTime* 20 * -1));
						}
						else
						{
							
							 	// Forward motion takes only the tier into account, not the offset.
							 	// playerSpeed 0.5 at speed 3 gives 1.5 units a second.
							 	controller.Move(player.TransformDirection( Vector3.forward * Time.deltaTime * playerSpeed  * speed ));
						}
						StaticVariables.isHorseMoving = true;
				}
		}
}
