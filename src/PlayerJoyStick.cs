/*
 * A touch joystick that drives the horse. A touch that grabs the knob's GUITexture holds the stick
 * while touch 0 stays in the left half of the screen. During that time moveJoyStick clamps the
 * knob's offset and picks a speed tier and walk clip from its length, and moveHorseWithRotation
 * turns and moves the CharacterController by that offset. Lifting every touch, or touch 0 moving
 * to the right half, recentres the knob, clears StaticVariables.isHorseMoving and plays idle.
 * Animation calls are skipped while a jump or rear-up runs.
 */
using UnityEngine;
public class PlayerJoyStick : MonoBehaviour {
		public Transform player;
		private CharacterController controller;
		public GameObject MainCamera;
		private bool isMovingBackWard;
		private Vector3 joystickOriginalPos;
		private Vector3 joyDelta;
		private Transform joyTrans;
		private bool isJoyStickTouched;
		private float speed=1;
		public float playerSpeed = 0.5f;
		public float maxJoyDelta = 0.05f;
		private float distanceSpeed;
		private int touchToWatch = -1;
		private string[] AnimationClipsIdle;
		private string[] AnimationClipsWalk;
        private int animIndex=3;
		private AudioScript mAudioScript;
		void Start() {
			joyTrans = transform;
			// The knob's rest point is kept in the same 0 to 1 screen units the touch is divided
			// into below.
			joystickOriginalPos = transform.position;
			AnimationClipsIdle = new string[]{"Idle","Idle","Idle","Idle","Idle","Idle"};
			AnimationClipsWalk = new string[]{"Trot","Trot","Gallop"};
		
		}
	
		void Update () {
			controller = player.gameObject.GetComponent<CharacterController>();
			if(player.animation.IsPlaying("Gallop"))
			{
				player.animation["Gallop"].speed = 1.3f;
			}
				if(!StaticVariables.game_Pause) {
					if(Input.touchCount > 0 && !isJoyStickTouched)
						{
						// The first touch that lands on the knob is the one followed. Its fingerId is
						// stored, as the indices shift when another finger lifts.
						for(int i=0; i<Input.touchCount; i++)
							{
								if(guiTexture!=null)
								{
									if(guiTexture.HitTest(Input.GetTouch(i).position))
									{
										isJoyStickTouched = true;
										StaticVariables.isTouch = true;
										touchToWatch = Input.GetTouch(i).fingerId;
										break;
									}
								}
							}
						
						}
					else if(Input.touchCount == 0 && isJoyStickTouched)
						{
								isJoyStickTouched = false;
								StaticVariables.isTouch = false;
								joyTrans.position = joystickOriginalPos;
								touchToWatch = -1;
								StaticVariables.isHorseMoving = false;
								runIdleAnim();
						}
				
				    if(isJoyStickTouched && Input.touchCount > 0)
					{
						// Touch index 0 decides the half. On the right half the stick is released
						// and the horse stops.
						if(Input.GetTouch(0).position.x < Screen.width/2)
						{
						joyTrans.position = moveJoyStick();
						moveHorseWithRotation();
						}
						else
						{
							isJoyStickTouched = false;
							joyTrans.position = joystickOriginalPos;
							StaticVariables.isHorseMoving = false;
							runIdleAnim();
						}
					}
				}
		}
		Vector3 moveJoyStick() {
			// Starts from touch 0 and switches to the watched finger's touch if that finger is
			// still down.
			Touch touch = Input.GetTouch(0);
			for(int i=0; i<Input.touchCount; i++)
				if(Input.GetTouch(i).fingerId == touchToWatch)
					touch = Input.GetTouch(i);
			float actualPositionX = touch.position.x / Screen.width;
			float actualPositionY = touch.position.y / Screen.height;
			// The offset is clamped to maxJoyDelta. With rest (0.1,0.1) and a touch at (0.2,0.1),
			// the raw offset of 0.1 is cut to 0.05, so the knob sits at (0.15,0.1).
			Vector3 newPosition = Vector3.ClampMagnitude(new Vector3(actualPositionX - joystickOriginalPos.x,
																	actualPositionY - joystickOriginalPos.y, 
																	0) , maxJoyDelta) 
										+ joystickOriginalPos;
			// Stick up or down maps to -x and left or right to z. Rotation uses z, and movement
			// uses both.
			joyDelta = new Vector3(
									-1 * (newPosition.y - joystickOriginalPos.y),
									0,
									newPosition.x - joystickOriginalPos.x
									);
			distanceSpeed = Vector3.Distance(newPosition,joystickOriginalPos);
			// A knob below height 0.11 counts as pulling back and always gets the slowest tier.
			if(joyTrans.position.y < 0.11)
			{
				isMovingBackWard = true;
			}
			else
			{
				isMovingBackWard = false;
			}
			// Tiers by distance: under 0.04 gives speed 1 with clip 1 (Trot), 0.04 to 0.07 gives
			// speed 2 with clip 0 (Trot), and above 0.07 gives speed 3 with Gallop.
			if(distanceSpeed < 0.04 || isMovingBackWard == true)
			{
				speed = 1;
				runWalkAnim(1);
			}
			else if(distanceSpeed >=0.04 && distanceSpeed <= 0.07)
			{
				speed = 2;
				runWalkAnim(0);
			}
			else if(distanceSpeed > 0.07)
			{
				speed = 3;
				runWalkAnim(2);
			}
			return newPosition;
		}

		public void runIdleAnim()
		{
			// animIndex plays 3, 4, 5, then wraps to 1, so index 0 is never used. Every entry is
			// Idle.
			if(StaticVariables.isHorseAnimatingJumpOrRearUp == false)
			{
				player.animation.Play(AnimationClipsIdle[animIndex]);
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
		/// <summary>
		/// Turning is scaled by the frame time. For example, joyDelta.z 0.05 at speed 3 turns
		/// 0.05*3*15 = 2.25 degrees a frame at 60 frames a second, 135 degrees a second.
		/// </summary>
		public void moveHorseWithRotation()
		{
				if(StaticVariables.isStandAnimRunning == false)
				{
						player.Rotate(player.up * joyDelta.z*speed*15*Time.deltaTime*60);
						// The two minus signs cancel, so pushing up moves forward and pushing
						// right moves right. Example: up 0.05, playerSpeed 0.5, speed 3, 60 fps
						// gives 0.05*0.5*3*15/60 ≈ 0.019 units a frame.
						controller.Move((player.forward * joyDelta.x - player.right * joyDelta.z) * playerSpeed * Time.deltaTime *-1*speed*15);
						StaticVariables.isHorseMoving = true;
				}
		}
}
