/*
 * Same leopard joystick logic as PlayerJoyStick, but the input source depends on the platform. On
 * Android and iPhone it rescans the touches each frame and drives the knob from a touch lying on
 * the knob's GUITexture. Elsewhere it uses a left-button press on the knob and the cursor
 * position. Update ends jumps from the leoJump state, then refreshes isJoyStickTouched. After
 * that, moveJoyStick sets joyDelta and speed before moveHorseWithRotation turns and moves the
 * player. Unlike PlayerJoyStick, Update does not read StaticVariables.game_Pause.
 */
using UnityEngine;

public class PlayerJoyStickMouse : MonoBehaviour
{
	public enum LeopardControls { idle, walk, creep, run, jump, attack, eat, eat2};
	public LeopardControls animControls;

	float speed = 3;
	public Transform player;
	public float playerSpeed = 0.5f;
	public float maxJoyDelta = 0.05f;
	
	
	CharacterController controller;
	
	public GameObject MainCamera;
	
	 /// <summary>
	 /// Set by moveJoyStick; when true, moveHorseWithRotation mirrors the player and moves it in
	 /// reverse.
	 /// </summary>
	 public bool isMovingBackWard;
	 
	 
	bool isAnimation = true;
	
	int animIndex = 3;
	 
	Vector3 joystickOriginalPos;
	Vector3 joyDelta;
	Transform joyTrans;
	
	bool isJoyStickTouched;
	float distanceSpeed;
	/// <summary>
	/// fingerId of the touch that grabbed the knob on mobile, or -1 after it ends; compared against
	/// touches in the Ended phase.
	/// </summary>
	private int fingerId;
	
	private string[] AnimationClipsIdle;
	private string[] AnimationClipsWalk;

	/// <summary>
	/// Screen position of the touch found on the knob, used by moveJoyStick on mobile instead of
	/// the mouse.
	/// </summary>
	Vector3 TouchPosition;
	
	public GameObject jumpButton;
	bool isJump;
	
	private float tempPlayerSpeed;
	
	float fwdScale;
	float bckScale;
	
	
	private MusicSoundState MSState;

	public Animator leopardAnimator;


	// Use this for initialization
	void Start ()
	{
		
		MSState = GameObject.Find("HUDCamera").GetComponent<MusicSoundState>();
		
		joyTrans = transform;

		joystickOriginalPos = transform.position;
		controller = player.GetComponent<CharacterController>();
		
		jumpButton.GetComponent<DialogButton>().TouchDown_Click_Event+= JumpButtonFunction;
		
		tempPlayerSpeed = playerSpeed;
		fwdScale = player.transform.localScale.z;
		bckScale = -player.transform.localScale.z;
		
	}

    // Update is called once per frame
    void Update ()
	{
		
		// A jump ends when the leoJump state is 90% done or when the one-second Invoke fires,
		// whichever comes first.
		if(isJump)
		{
			   
			    if (leopardAnimator.GetCurrentAnimatorStateInfo(0).IsName ("leoJump"))
				{
					if (leopardAnimator.GetCurrentAnimatorStateInfo (0).normalizedTime >= 0.9f) {
				 
						JumpOver();
						 
					}
				}
		}
		
		
		if (Application.platform == RuntimePlatform.Android ||
		    Application.platform == RuntimePlatform.IPhonePlayer) {
			// Recomputed from scratch each frame, so the knob counts as held only while some touch
			// lies on its GUITexture. A finger sliding off leaves the knob where it last was until
			// an Ended phase arrives for the stored fingerId.
			isJoyStickTouched = false;


			for (int i = 0; i < Input.touchCount; i++) {
				if (guiTexture != null) {
					 
					
					if (guiTexture.HitTest(Input.GetTouch(i).position)) {
						// When several touches hit the knob, only the first one is kept.
						if (!isJoyStickTouched) {
							TouchPosition = Input.GetTouch(i).position;
							isJoyStickTouched = true;
							fingerId = Input.GetTouch(i).fingerId;
						}
					}
					 
				}

				// Checked after the hit test for the same touch, so a finger that lands and lifts
				// in one frame is set and then cleared.
				if (Input.GetTouch(i).phase == TouchPhase.Ended) {
					if (Input.GetTouch(i).fingerId == fingerId) {
						isJoyStickTouched = false;
						joyTrans.position = joystickOriginalPos;
						fingerId = -1;
						StaticVariables.isHorseMoving = false;
						runIdleAnim();

					}
				}
			}

		} else {
			// A press on the knob grabs it, and any left-button release lets it go, resetting the
			// knob and playing idle.
			if(Input.GetMouseButtonDown(0))
			{
				if(guiTexture != null)
				if (guiTexture.HitTest(Input.mousePosition))
					isJoyStickTouched = true;
			}
			else if(Input.GetMouseButtonUp(0))
			{
				 
				isJoyStickTouched = false;
				joyTrans.position = joystickOriginalPos;
				StaticVariables.isHorseMoving = false;
				runIdleAnim();
			}
		}
		
		if (isJoyStickTouched)
		{
			// This bound check reads the mouse x on every platform, mobile included.
			if (Input.mousePosition.x < Screen.width)
			{
				joyTrans.position = moveJoyStick();  
				moveHorseWithRotation();
			}
			else
			{
				isJoyStickTouched = false;
			joyTrans.position = joystickOriginalPos;
			runIdleAnim();
			}
		}
		 
	}
	
	Vector3 moveJoyStick()
	{
		float h = Input.mousePosition.x / Screen.width;
		float v = Input.mousePosition.y / Screen.height;
		
		// On mobile the knob follows the touch found on it rather than the mouse.
		if (Application.platform == RuntimePlatform.Android
		    || Application.platform == RuntimePlatform.IPhonePlayer) {
			h = TouchPosition.x / Screen.width;
			v = TouchPosition.y / Screen.height;
		}
		

		// Example: rest at (0.1, 0.1) and input at (0.1, 0.3) give an offset of (0, 0.2), clamped
		// to (0, 0.05). joyDelta becomes (-0.05, 0, 0), so there is no turn, and the distance of
		// 0.05 means running.
		Vector3 tempPos = Vector3.ClampMagnitude(new Vector3(h - joystickOriginalPos.x, v - joystickOriginalPos.y, 0), maxJoyDelta) + joystickOriginalPos;
		joyDelta = new Vector3(-1 * (tempPos.y - joystickOriginalPos.y), 0, tempPos.x - joystickOriginalPos.x);
		distanceSpeed = Vector3.Distance(tempPos, joystickOriginalPos);
		 
		// Uses the knob's position from the previous frame: backward only when it sits below rest
		// with x strictly between 0.12 and 0.15.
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
		
		// 0.04 splits walking (speed 0.5, Animator value 1) from running (speed 2, Animator value
		// 3).
		if(distanceSpeed <= 0.04f) //walking speed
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
		if(!isAnimation) return;
		
		// Play idle Loop
		if (!StaticVariables.isHorseAnimatingJumporRearUp && !StaticVariables.isHorseDead)
		{
			animControls = LeopardControls.idle;
			leopardAnimator.SetInteger("LeopardControls",(int)animControls);
		}
	}
	 
	
	
	/// <summary>
	/// 0 run, 1 walk, 2 creep, 3 jump, any other code idle; skipped during a jump so the jump state
	/// stays until JumpOver.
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
		
	 
		
		// Here isHorseMoving is set inside this block, so it keeps its value while the stand
		// animation runs or the animal is dead.
		if(!StaticVariables.isStandAnimRunning && !StaticVariables.isHorseDead)
		{
			
			
			
			// Per-frame turn of joyDelta.z × speed × 50 degrees, not scaled by Time.deltaTime.
			player.Rotate(player.up * joyDelta.z * speed * 50);
		if (isMovingBackWard) {
			
			
			
			player.localScale = new Vector3(player.transform.localScale.x,player.transform.localScale.y,bckScale);
			// Backward moves at a fixed 20 units per second with the z scale negated.
			controller.Move(player.TransformDirection(Vector3.forward * Time.deltaTime * 20 * -1));
			
		} else {
			
			
			player.localScale = new Vector3(player.transform.localScale.x,player.transform.localScale.y,fwdScale);
			// Forward speed is playerSpeed × speed, for example 0.5 × 0.5 = 0.25 units per second
			// when walking.
			controller.Move(player.TransformDirection(Vector3.forward * Time.deltaTime * playerSpeed * speed));
		}
		
		//Horse Move Condition
		
		    StaticVariables.isHorseMoving = true;
		 
		
		}
		
	}
	
	void JumpButtonFunction(GameObject sender)
	{
		// Accepted only while the knob is held and no jump is running.
		if(!isJoyStickTouched || isJump) return;
		
		// Must precede isJump = true, since runWalkAnim returns early during a jump.
		runWalkAnim(3);
		
		isJump = true;
		
		// JumpOver restores the value saved in Start.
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
		// Gates only runIdleAnim.
		isAnimation = animationState;
	}
}
