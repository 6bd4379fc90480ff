/*
 * Tests both joystick scripts through the example host's Level: touch mode builds PlayerJoyStick
 * and mouse mode builds PlayerJoyStickMouse. Most tests drive the one pointer with Level's Down,
 * Move, Up, Jump and Wait, then read the player transform, the knob position and the Animator's
 * LeopardControls value. A few tests skip Level's pointer and use the local Frame helper to feed
 * several fingers in one frame. LevelTest resets StaticVariables before each test, and some tests
 * set StaticVariables or Application.platform before they build the level, because the scripts
 * read them from their first frame.
 */
using UnityEngine;
using Xunit;

public class JoystickTests : LevelTest
{
	/// <summary>
	/// Replaces the touches and plays one frame. The mouse position and button keep whatever Level
	/// last set, and Level's own pointer is not added.
	/// </summary>
	static void Frame(params Touch[] touches)
	{
		Input.touches = touches;
		Application.PlayFrame(Level.FrameTime);
	}

	// Takes the stick at rest and drags it straight up, as far as it goes.
	static Level Dragged(bool touch)
	{
		Level level = new Level("L1", touch);
		// The pointer starts on the knob's rest point, then goes 0.1 of the screen height (48
		// pixels) straight up.
		level.Down(0.13f, 0.2f);
		level.Move(0.13f, 0.3f);
		return level;
	}

	// A finger away from the knob and then one on it; the first one lifts.
	static Touch KnobFingerAfterAnEarlierOneLifts()
	{
		// The knob finger at (104, 116) lies inside the knob's box, x 72 to 136 and y 64 to 128.
		// The other finger, at (400, 300), lies outside it.
		Touch other = new Touch { position = new Vector2(400, 300), fingerId = 7, phase = TouchPhase.Began };
		Touch knob = new Touch { position = new Vector2(104, 116), fingerId = 5, phase = TouchPhase.Began };
		Frame(other, knob);
		other.phase = TouchPhase.Ended;
		Frame(other, knob);
		return knob;
	}

	static void AssertReleasedOnUp(Level level)
	{
		level.Up();
		Assert.Equal(0.2f, level.knob.transform.position.y);
		Assert.False(StaticVariables.isHorseMoving);
		Assert.Equal((int)PlayerJoyStick.LeopardControls.idle, Controls(level));
	}

	[Fact]
	public void TouchStickTurnsAndMovesThePlayerAndReturnsOnRelease()
	{
		Level level = new Level("L1", true);
		level.Down(0.13f, 0.2f);
		level.Move(0.2f, 0.3f);
		level.Wait(1);
		Vector3 knob = level.knob.transform.position;
		// The finger is about 0.122 away (0.07 across, 0.1 up), yet the knob is expected to stop
		// 0.05 from its rest.
		Assert.Equal(0.05f, Vector3.Distance(knob, new Vector3(0.13f, 0.2f, 0)), 4);
		Assert.True(level.player.transform.forward.x > 0.3f);
		Assert.True(level.player.transform.position.magnitude > 0.8f);
		Assert.Equal((int)PlayerJoyStick.LeopardControls.run, Controls(level));
		AssertReleasedOnUp(level);
	}

	[Fact]
	public void DragWalksNearRestRunsBeyondAndGoesBackwardBelowIt()
	{
		Level level = new Level("L1", true);
		level.Down(0.13f, 0.2f);
		level.Move(0.13f, 0.23f);
		level.Wait(1);
		Assert.Equal((int)PlayerJoyStick.LeopardControls.walk, Controls(level));
		Assert.InRange(level.player.transform.position.z, 0.2f, 0.3f);
		level.Move(0.13f, 0.1f);
		level.Wait(1);
		Assert.True(level.player.transform.position.z < -15);
		// A z scale of -1 is what the test takes as facing backward. It expects the scale back at
		// 1 within 0.1 s of dragging above the rest point again.
		Assert.Equal(-1, level.player.transform.localScale.z);
		level.Move(0.13f, 0.3f);
		level.Wait(0.1f);
		Assert.Equal(1, level.player.transform.localScale.z);
	}

	[Fact]
	public void TouchStickFollowsItsFingerWhenAnEarlierFingerLifts()
	{
		Level level = new Level("L1", true);
		Touch knob = KnobFingerAfterAnEarlierOneLifts();
		// y = 144 is 0.3 of the 480-pixel height. The knob is expected at 0.25, 0.05 above its
		// rest.
		knob.position = new Vector2(104, 144);
		Frame(knob);
		Assert.Equal(0.25f, level.knob.transform.position.y, 4);
	}

	[Fact]
	public void PauseKeepsTheTouchStickStill()
	{
		// Set before the level is built, so the stick sees the pause from its first frame.
		StaticVariables.game_Pause = true;
		Level level = Dragged(true);
		level.Wait(1);
		Assert.Equal(0f, level.player.transform.position.z);
		Assert.Equal(0.2f, level.knob.transform.position.y);
	}

	[Fact]
	public void MouseStickTakesALeftPressOnTheKnobOnly()
	{
		Level level = new Level("L1", false);
		// (0.5, 0.5) is pixel (400, 240), far outside the knob's box, so this press is expected to
		// move nothing.
		level.Down(0.5f, 0.5f);
		level.Move(0.13f, 0.3f);
		level.Wait(0.5f);
		Assert.Equal(0f, level.player.transform.position.z);
		level.Up();
		level.Down(0.13f, 0.2f);
		level.Move(0.13f, 0.3f);
		level.Wait(1);
		Assert.True(level.player.transform.position.z > 0.9f);
		Assert.True(StaticVariables.isHorseMoving);
		AssertReleasedOnUp(level);
	}

	[Fact]
	public void MouseStickOnDevicesFollowsTheKnobFingerUntilItLifts()
	{
		// The mouse script is built, but on Android the test expects it to follow fingers rather
		// than the mouse.
		Application.platform = RuntimePlatform.Android;
		Level level = new Level("L1", false);
		Touch knob = KnobFingerAfterAnEarlierOneLifts();
		Assert.Equal((int)PlayerJoyStickMouse.LeopardControls.run, Controls(level));
		knob.phase = TouchPhase.Ended;
		Frame(knob);
		Assert.False(StaticVariables.isHorseMoving);
		Assert.Equal((int)PlayerJoyStickMouse.LeopardControls.idle, Controls(level));
		Assert.Equal(0.2f, level.knob.transform.position.y);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void JumpPlaysAndSpeedsUpUntilJumpOver(bool touch)
	{
		Level level = Dragged(touch);
		AudioSource jumpSound = GameObject.Find("HUDCamera").GetComponent<MusicSoundState>().sounds[1];
		level.Jump();
		Assert.Equal((int)PlayerJoyStick.LeopardControls.jump, Controls(level));
		Assert.Equal(touch, jumpSound.isPlaying);
		float z = level.player.transform.position.z;
		level.Wait(0.5f);
		// Half a second during the jump is expected to cover about 3.5 units. The same time at a
		// run afterward covers about 0.5.
		Assert.Equal(3.5f, level.player.transform.position.z - z, 1);
		level.Wait(0.5f);
		Assert.Equal((int)PlayerJoyStick.LeopardControls.run, Controls(level));
		z = level.player.transform.position.z;
		level.Wait(0.5f);
		Assert.Equal(0.5f, level.player.transform.position.z - z, 1);
	}

	[Fact]
	public void JumpIsHeldOffWhileTheStickIsFree()
	{
		Level level = new Level("L1", true);
		level.Wait(0.1f);
		level.Jump();
		Assert.Equal((int)PlayerJoyStick.LeopardControls.idle, Controls(level));
		Assert.False(GameObject.Find("HUDCamera").GetComponent<MusicSoundState>().sounds[1].isPlaying);
	}

	[Fact]
	public void JumpEndsOnceLeoJumpIsNinetyPercentPlayed()
	{
		Level level = Dragged(true);
		level.Jump();
		Animator animator = level.player.GetComponent<Animator>();
		// The test sets the animator's state itself, since this Animator has no controller to
		// advance it.
		animator.stateName = "leoJump";
		animator.normalizedTime = 0.9f;
		level.Wait(Level.FrameTime);
		Assert.Equal((int)PlayerJoyStick.LeopardControls.run, Controls(level));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AnimationLockKeepsTheStickFromSwitchingToIdle(bool touch)
	{
		Level level = Dragged(touch);
		// Goes through the host's event parser. "false" fails int.TryParse and is sent to the
		// Joystick object as the bool false.
		level.Play("send Joystick setAnimationState false");
		level.Up();
		Assert.Equal((int)PlayerJoyStick.LeopardControls.run, Controls(level));
	}
}
