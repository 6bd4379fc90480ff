/*
 * Drives the leopard from an on-screen touch joystick. The script sits on the knob object and
 * follows the first finger that lands on the knob's GUITexture. It moves the knob toward that
 * finger, up to maxJoyDelta away, and turns the offset into a turn rate, a forward or backward
 * move through the player's CharacterController, and an integer for the Animator. Start must run
 * first, since it caches the knob's rest position, the two z-scale signs, the controller and the
 * jump-button handler. A jump is accepted only while the knob is held and raises playerSpeed until
 * JumpOver restores it.
 */
using UnityEngine;

public class PlayerJoyStick : MonoBehaviour
{
	
	/// <summary>
	/// Enum order gives the Animator integer: idle 0, walk 1, creep 2, run 3, jump 4, then attack,
	/// eat and eat2.
	/// </summary>
	public enum LeopardControls { idle, walk, creep, run, jump, attack, eat, eat2};
	public LeopardControls animControls;
	
	/// <summary>
	/// Set by moveJoyStick each frame, 0.5 when walking and 2 when running; it scales both turning
	/// and forward movement.
	/// </summary>
	float speed = 3;
	public Transform player;
	public float playerSpeed = 0.5f;
	public float maxJoyDelta = 0.05f;
	
	CharacterController controller;
	
	public GameObject MainCamera;
	
	 bool isMovingBackWard;
	 
	 
	
	
	/// <summary>
	/// -1 means no touch index is tracked this frame.
	/// </summary>
	private int touchToWatch = -1;
	private int fingerToWatch = -1;
	/// <summary>
	/// Rest position of the knob, read in Start; knob offsets and the reset on release are measured
	/// from it.
	/// </summary>
	Vector3 joystickOriginalPos;
	/// <summary>
	/// x holds the negated vertical knob offset and z the horizontal one; only z is used, as the
	/// turn input.
	/// </summary>
	Vector3 joyDelta;
	Transform joyTrans;
	private bool isJoyStickTouched;
	
	float distanceSpeed;
	int animIndex = 3;
	
	bool isAnimation = true;
	
	/// <summary>
	/// fwdScale is the player's starting z scale and bckScale its negative; swapping between them
	/// mirrors the model when it moves backward.
	/// </summary>
	float fwdScale;
	float bckScale;
	
	private string[] AnimationClipsIdle;
	private string[] AnimationClipsWalk;
	
	public GameObject jumpButton; 
	bool isJump;
	
	/// <summary>
	/// playerSpeed as it was in Start, restored by JumpOver after a jump's +3 boost.
	/// </summary>
	private float tempPlayerSpeed;

    MusicSoundState MSState;

	public Animator leopardAnimator;
	
	// Use this for initialization
	void Start ()
	{
		
		// Needs an object named HUDCamera with a MusicSoundState, which plays the jump sound.
		MSState = GameObject.Find("HUDCamera").GetComponent<MusicSoundState>();
		
		joyTrans = transform;

	
		joystickOriginalPos = transform.position;
		controller = player.gameObject.GetComponent<CharacterController>();
		
		// Ties the DialogButton's touch-down event to JumpButtonFunction.
		jumpButton.GetComponent<DialogButton>().TouchDown_Click_Event+= JumpButtonFunction;
		
		fwdScale = player.transform.localScale.z;
		bckScale = -player.transform.localScale.z;
		
		tempPlayerSpeed = playerSpeed;
		
	}

    // Update is called once per frame
    void Update ()
	{
		// Runs before the pause check, so a jump can end even while input is paused, once the
		// leoJump state passes 90% of its clip. The one-second Invoke may end it first.
		if(isJump)
		{
			   
			    if (leopardAnimator.GetCurrentAnimatorStateInfo(0).IsName ("leoJump"))
				{
					if (leopardAnimator.GetCurrentAnimatorStateInfo (0).normalizedTime >= 0.9f) {
				 
						JumpOver();
						 
					}
				}
		}
		
		// While paused, the knob and the player ignore touches and stay as they are.
		if (StaticVariables.game_Pause)
			return;
		
		// Looks for a touch only when none is held. touchToWatch keeps the index, and fingerToWatch
		// the fingerId, of the first touch that hits the knob's GUITexture.
		if (Input.touchCount > 0 && !isJoyStickTouched) // Control the JoyStick- used on all plaftofrms for multitouch
		{
			for (int i = 0; i < Input.touchCount; i++) {
			
				
				if (guiTexture != null) {
					 
					
					if (guiTexture.HitTest(Input.GetTouch(i).position)) {
						isJoyStickTouched = true;
						touchToWatch = i;
						fingerToWatch = Input.GetTouch(i).fingerId;
						break;
					}
				}
			}
		
		} 
		else if (Input.touchCount == 0 && isJoyStickTouched) {
			
			//will check if the joy stick its not being pressed
			isJoyStickTouched = false;
			// All fingers are up, so the knob returns to rest, the shared moving flag is cleared
			// and idle plays.
			joyTrans.position = joystickOriginalPos;
			touchToWatch = -1;
			StaticVariables.isHorseMoving = false;
			runIdleAnim();
			print("JoystickTouch");
		}
		else if (isJoyStickTouched) {
			// An earlier finger lifting shifts the touches down the list, so the held finger is found
			// again by its fingerId. While that finger is off the screen the knob stays where it is.
			touchToWatch = -1;
			for (int i = 0; i < Input.touchCount; i++)
				if (Input.GetTouch(i).fingerId == fingerToWatch) touchToWatch = i;
		}
		
		if (isJoyStickTouched && touchToWatch >= 0) {
			
				// This bound test reads touch 0, not the watched touch. If its x reaches
				// Screen.width, the knob is let go and idle plays, while touchToWatch and
				// isHorseMoving keep their values.
				if (Input.GetTouch(0).position.x < Screen.width)
				{

				// Order matters: moveJoyStick sets joyDelta and speed, which moveHorseWithRotation
				// reads in the same frame.
				joyTrans.position = moveJoyStick();
				moveHorseWithRotation();
			} else {
				isJoyStickTouched = false;
				joyTrans.position = joystickOriginalPos;
				runIdleAnim();
			}
		}
		
		
	}
	
	//Control Joystick BY horizontal and vertical
	Vector3 moveJoyStick()
	{
		// Touch position as a fraction of the screen, 0 to 1, the same space as the knob's
		// position.
		float h = Input.GetTouch(touchToWatch).position.x / Screen.width;
		float v = Input.GetTouch(touchToWatch).position.y / Screen.height;

		// The offset from rest is clamped to maxJoyDelta. Example: rest at (0.1, 0.1) and a touch
		// at (0.2, 0.1) give an offset of (0.1, 0), clamped to (0.05, 0), so tempPos is (0.15,
		// 0.1).
		Vector3 tempPos = Vector3.ClampMagnitude(new Vector3(h - joystickOriginalPos.x, v - joystickOriginalPos.y, 0), maxJoyDelta) + joystickOriginalPos;
		joyDelta = new Vector3(-1 * (tempPos.y - joystickOriginalPos.y), 0, tempPos.x - joystickOriginalPos.x);
		// In that example distanceSpeed is 0.05, above 0.04, so the running branch below is taken.
		distanceSpeed = Vector3.Distance(tempPos, joystickOriginalPos);
		
		// transform.position here is the knob's position from the previous frame, since the caller
		// sets it from this method's return value. Backward mode therefore follows the knob's last
		// spot: below rest, with x strictly between 0.12 and 0.15.
		if (transform.position.y < joystickOriginalPos.y)
		{
			if (transform.position.x > 0.12f)
			{
				if (transform.position.x < 0.15f)
				{
					isMovingBackWard = true;
					
				} else {
					isMovingBackWard = false;
				}
			} else {
				isMovingBackWard = false;
			}
		} else {
				isMovingBackWard = false;
			}
		
		// Up to 0.04 from rest walks at speed 0.5 (walk, Animator value 1); beyond that runs at
		// speed 2 (run, Animator value 3).
		if(distanceSpeed <= 0.04) //walking speed
		{
			speed = 0.5f;
			runWalkAnim(1);
		}
		else //running speed
		{
			speed = 2; 
			runWalkAnim(0);
			
		}
		
		return tempPos;
	}


	public void runIdleAnim()
	{
		// When setAnimationState has switched animations off, idle is not set; runWalkAnim does
		// not check this flag.
		if(!isAnimation) return;
		
		// Play idle Loop
		if (!StaticVariables.isHorseAnimatingJumporRearUp && !StaticVariables.isHorseDead)
		{
			animControls = LeopardControls.idle;
			leopardAnimator.SetInteger("LeopardControls",(int)animControls);
		}
	}
	 
	  
	/// <summary>
	/// Maps a request code to an enum value: 0 run, 1 walk, 2 creep, 3 jump, anything else idle.
	/// Calls are ignored during a jump, so the walk and run requests sent each frame don't replace
	/// the jump state. They are also ignored while the shared jump/rear-up or dead flags are set.
	/// </summary>
	public void runWalkAnim(int animIndexX)
	{
		if(isJump)return;
		
		if(!StaticVariables.isHorseAnimatingJumporRearUp && !StaticVariables.isHorseDead)
		{
			if(animIndexX == 0)
			{
				animControls = LeopardControls.run;
				leopardAnimator.SetInteger("LeopardControls",(int)animControls);
			}
			else if(animIndexX == 1)
			{
				animControls = LeopardControls.walk;
				leopardAnimator.SetInteger("LeopardControls",(int)animControls);
			}
			else if(animIndexX == 2)
			{
				animControls = LeopardControls.creep;
				leopardAnimator.SetInteger("LeopardControls",(int)animControls);
			}
			else if(animIndexX == 3)
			{
				animControls = LeopardControls.jump;
				leopardAnimator.SetInteger("LeopardControls",(int)animControls);
			}
			else
			{
				
				animControls = LeopardControls.idle;
				leopardAnimator.SetInteger("LeopardControls",(int)animControls);
			}
			
		}
		
	}
	
 
	
	public void moveHorseWithRotation()
	{
		// Turning and moving are skipped while the stand animation runs or the animal is dead, but
		// isHorseMoving is still set true after this block.
		if(!StaticVariables.isStandAnimRunning && !StaticVariables.isHorseDead)
		{
		// The turn is applied per frame, not scaled by Time.deltaTime. Example: a z offset of 0.05
		// at run speed 2 gives 0.05 × 2 × 50 = 5 degrees per frame.
		player.Rotate(player.up * joyDelta.z * speed * 50);
		if (isMovingBackWard) {
			
			
			
			// Backward mirrors the model with a negative z scale and moves it back at a fixed 20
			// units per second, ignoring playerSpeed and speed.
			player.localScale = new Vector3(player.transform.localScale.x,player.transform.localScale.y,bckScale);
			controller.Move(player.TransformDirection(Vector3.forward * Time.deltaTime * 20 * -1));
			
		} else {
			
			
			player.localScale = new Vector3(player.transform.localScale.x,player.transform.localScale.y,fwdScale);
			// Forward distance per second is playerSpeed × speed: 0.5 × 2 = 1 when running, and
			// 3.5 × 2 = 7 during a jump's boost.
			controller.Move(player.TransformDirection(Vector3.forward * Time.deltaTime * playerSpeed * speed));
		}
		
		
		}
		
		//Horse Move Condition
		
		    StaticVariables.isHorseMoving = true;
		 
	}
	
	void JumpButtonFunction(GameObject sender)
	{
		// Ignored unless the knob is held; presses during a running jump are dropped.
		if(!isJoyStickTouched || isJump) return;
		
		
	    
	
		
		// Must come before isJump is set, since runWalkAnim returns early once isJump is true.
		runWalkAnim(3);
		
			MSState.AudioCheckSound(1);
		
		isJump = true;
		
		// JumpOver undoes the +3 boost, called either by the Invoke or by the Update check.
		// Whichever comes second just sets the same values again.
		playerSpeed = playerSpeed + 3;
		
		Invoke("JumpOver",1f);
		
	}
	void JumpOver()
	{
		isJump = false;
		playerSpeed = tempPlayerSpeed;
	}
	
	void setAnimationState(bool animationState)
	{
		// Read only by runIdleAnim.
		isAnimation = animationState;
	}
}
