// Example host: plays a level in place of Unity. It loads the level, builds its scene in code with
// the game's scripts joined as a level holds them, and plays the host events read from standard
// input, one a line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class Level
{
	/// <summary>
	/// Thirty frames a second. Wait(1) plays Math.Round(1 / (1/30)) = 30 frames, and Wait(0.5f)
	/// plays 15.
	/// </summary>
	public const float FrameTime = 1f / 30;
	public readonly GameObject player, knob, jumpButton, controls, levelComplete, gameOver, scoreTime, prey;
	/// <summary>
	/// The objects whose activeInHierarchy State reports under "shown", in this order.
	/// </summary>
	readonly GameObject[] hud;
	readonly TextMesh timeText, scoreText;
	readonly bool touch;
	/// <summary>
	/// The single pointer (finger 0 or the mouse) lives between host events, so that Move and Up
	/// change the touch that Down began.
	/// </summary>
	Touch pointer;
	/// <summary>
	/// Chooses what Frame puts into Input: with touch, the pointer goes into Input.touches; without
	/// it, Input.leftButtonHeld is set.
	/// </summary>
	bool held;

	public Level(string name, bool touch)
	{
		this.touch = touch;
		// This must come first. It empties Application.scene and the pending Invokes, so any
		// object made before it would drop out of the scene.
		Application.LoadLevel(name);

		GameObject hudCamera = new GameObject("HUDCamera");
		// Two sources. The tests treat sounds[1] as the jump sound.
		hudCamera.AddComponent<MusicSoundState>().sounds = new AudioSource[] { hudCamera.AddComponent<AudioSource>(), hudCamera.AddComponent<AudioSource>() };

		player = new GameObject("Snow Leopard");
		player.AddComponent<CharacterController>();
		controls = new GameObject("Controls");
		jumpButton = Button("JumpButton", 0.88f, 0.2f);
		jumpButton.AddComponent<DialogButton>();
		knob = Button("Joystick", 0.13f, 0.2f);
		knob.transform.parent = controls.transform;
		// dynamic lets one set of field assignments serve whichever stick class the touch flag
		// picks.
		dynamic stick = touch ? (object)knob.AddComponent<PlayerJoyStick>() : knob.AddComponent<PlayerJoyStickMouse>();
		stick.player = player.transform;
		stick.leopardAnimator = player.AddComponent<Animator>();
		stick.jumpButton = jumpButton;

		GameObject howlButton = new GameObject("HowlButton"), homePause = new GameObject("HomePause");
		GameObject inGamePause = new GameObject("InGamePause"), inGameHome = new GameObject("InGameHome");
		levelComplete = new GameObject("LevelComplete");
		new GameObject("Next_CButton").transform.parent = levelComplete.transform;
		// Starts hidden. Its child Next_CButton counts as inactive through activeInHierarchy until
		// the panel is activated.
		levelComplete.SetActive(false);
		gameOver = new GameObject("GameOver");
		gameOver.SetActive(false);
		timeText = new GameObject("TimeText").AddComponent<TextMesh>();
		scoreText = new GameObject("ScoreText").AddComponent<TextMesh>();
		hud = new GameObject[] { controls, howlButton, homePause, inGamePause, inGameHome, levelComplete, gameOver };

		scoreTime = new GameObject("ScoreTime");
		TimerScores timer = scoreTime.AddComponent<TimerScores>();
		timer.minutes = 2;
		timer.seconds = 0;
		timer.timeText = timeText.gameObject;
		timer.socreText = scoreText.gameObject;
		timer.GameOver = gameOver;
		timer.controls = controls;
		timer.inGamePause = inGamePause;
		timer.inGameHome = inGameHome;
		timer.howlButton = howlButton;

		LevelController levelController = new GameObject("LevelController").AddComponent<LevelController>();
		levelController.Controls = controls;
		levelController.HowlButton = howlButton;
		levelController.HomePause = homePause;
		levelController.LevelComplete = levelComplete;
		levelController.scoreTime = scoreTime;

		new GameObject("UnityAds").AddComponent<UnityAds>();

		// A loop some 40 units ahead of the player; the prey stands at its start, facing along it.
		GameObject path = new GameObject("PreyPath");
		path.AddComponent<iTweenPath>().nodes.AddRange(new Vector3[] {
			new Vector3(0, 0, 40), new Vector3(0, 0, 60), new Vector3(10, 0, 60), new Vector3(10, 0, 40), new Vector3(0, 0, 40) });
		prey = new GameObject("Prey");
		prey.transform.position = new Vector3(0, 0, 40);
		prey.transform.LookAt(new Vector3(0, 0, 60));
		prey.AddComponent<Animation>().Play("idle");
		prey.AddComponent<AudioSource>().enabled = false;
		VicinityCheck vicinity = prey.AddComponent<VicinityCheck>();
		vicinity.IdleAnimation = new AnimationClip { name = "idle" };
		vicinity.RunningAnimation = new AnimationClip { name = "run" };
		vicinity.player = player;
		vicinity.pathGameObj = path;
	}

	static GameObject Button(string name, float x, float y)
	{
		GameObject button = new GameObject(name);
		button.transform.position = new Vector3(x, y, 0);
		// A 64-pixel box centred on the viewport point. The knob at (0.13, 0.2) sits at pixel
		// (104, 96) on the 800 by 480 screen, so it covers x 72 to 136 and y 64 to 128.
		button.AddComponent<GUITexture>().pixelInset = new Rect(-32, -32, 64, 64);
		return button;
	}

	// The pointer at the fraction x, y of the screen: the left mouse button, or finger 0 with touch.
	public void Down(float x, float y)
	{
		held = true;
		// The fractions scale to pixels, so (0.13, 0.2) becomes (104, 96). Began holds for this
		// one frame only, because Frame then sets the phase to Stationary.
		pointer = new Touch { position = new Vector2(x * Screen.width, y * Screen.height), phase = TouchPhase.Began };
		Frame();
	}

	public void Move(float x, float y)
	{
		pointer.position = new Vector2(x * Screen.width, y * Screen.height);
		pointer.phase = TouchPhase.Moved;
		Frame();
	}

	public void Up()
	{
		// Two frames are needed. The first still holds the pointer with phase Ended, and the mouse
		// button is still reported down. The second frame drops both, so GetMouseButtonUp is true
		// in it.
		pointer.phase = TouchPhase.Ended;
		Frame();
		held = false;
		Frame();
	}

	// A second finger taps the jump button.
	public void Jump()
	{
		Vector3 at = jumpButton.transform.position;
		// The tap goes in beside the held pointer, at the button's centre: (0.88, 0.2) becomes
		// pixel (704, 96). In mouse mode too, it arrives as a touch.
		Touch tap = new Touch { position = new Vector2(at.x * Screen.width, at.y * Screen.height), fingerId = 1, phase = TouchPhase.Began };
		Frame(tap);
		tap.phase = TouchPhase.Ended;
		Frame(tap);
	}

	public void Wait(float seconds)
	{
		// Rounds to whole frames. A Wait shorter than half a frame plays none, and
		// Wait(Level.FrameTime) plays one.
		for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
			Frame();
	}

	void Frame(params Touch[] taps)
	{
		List<Touch> touches = new List<Touch>();
		// The pointer counts as a touch only while held. Taps from Jump are added after it.
		if (touch && held) touches.Add(pointer);
		touches.AddRange(taps);
		Input.touches = touches.ToArray();
		// The mouse position follows the pointer even in touch mode. After Up it stays where the
		// pointer was last.
		Input.mousePosition = pointer.position;
		Input.leftButtonHeld = held && !touch;
		Application.PlayFrame(FrameTime);
		// Began and Moved last a single frame. The next frame sees the pointer as Stationary
		// unless another event changes it.
		pointer.phase = TouchPhase.Stationary;
	}

	public string State()
	{
		// The heading in degrees from atan2(x, z): forward (0, 0, 1) gives 0 and (1, 0, 0) gives
		// 90.
		Vector3 heading = player.transform.forward;
		Animation clips = prey.GetComponent<Animation>();
		List<string> shown = new List<string>();
		foreach (GameObject o in hud)
			if (o.activeInHierarchy) shown.Add(o.name);
		return string.Format(CultureInfo.InvariantCulture,
			"time {0} score {1} player {2} heading {3:F0} LeopardControls {4} prey {5} {6} shown {7} currentLevel {8} unlockedLevel {9} isGameComplete {10}",
			timeText.text, scoreText.text, player.transform.position, Math.Atan2(heading.x, heading.z) * 180 / Math.PI,
			player.GetComponent<Animator>().GetInteger("LeopardControls"), prey.transform.position,
			clips.IsPlaying("run") ? "run" : clips.IsPlaying("idle") ? "idle" : "still", string.Join(",", shown),
			StaticVariables.currentLevel, StaticVariables.unlockedLevel, StaticVariables.isGameComplete);
	}

	// Plays one host event line; see README.md for the events.
	public void Play(string line)
	{
		// A null separator array splits on whitespace. Removing empty entries makes a blank line
		// return without output.
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		float x, y;
		if (w.Length == 0) return;
		// A wrong word count or a number that fails to parse falls through to "unknown event".
		if (w[0] == "down" && w.Length == 3 && Number(w[1], out x) && Number(w[2], out y)) Down(x, y);
		else if (w[0] == "move" && w.Length == 3 && Number(w[1], out x) && Number(w[2], out y)) Move(x, y);
		else if (w[0] == "up" && w.Length == 1) Up();
		else if (w[0] == "jump" && w.Length == 1) Jump();
		else if (w[0] == "wait" && w.Length == 2 && Number(w[1], out x))
		{
			Wait(x);
			// Only wait prints the state, after all of its frames have played.
			Console.WriteLine(State());
		}
		else if (w[0] == "send" && (w.Length == 3 || w.Length == 4)) Send(w);
		else Console.WriteLine("unknown event: " + line);
	}

	static bool Number(string word, out float value)
	{
		// The invariant culture makes "0.5" parse the same whatever the machine's locale.
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	static void Send(string[] w)
	{
		int number;
		bool flag;
		// Find skips inactive objects, so a message to a hidden panel reports that no active
		// object has that name.
		GameObject target = GameObject.Find(w[1]);
		if (target == null) Console.WriteLine("no active object named " + w[1]);
		else if (w.Length == 3) target.SendMessage(w[2]);
		else if (int.TryParse(w[3], out number)) target.SendMessage(w[2], number);
		else if (bool.TryParse(w[3], out flag)) target.SendMessage(w[2], flag);
		else Console.WriteLine("unknown value: " + w[3]);
	}
}

static class Program
{
	static int Main(string[] args)
	{
		// Takes one level name and an optional literal "touch"; anything else exits with 2.
		if (args.Length < 1 || args.Length > 2 || (args.Length == 2 && args[1] != "touch"))
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- LEVEL [touch]");
			return 2;
		}
		Level level = new Level(args[0], args.Length == 2);
		string line;
		// Plays events until standard input ends, then exits with 0.
		while ((line = Console.ReadLine()) != null)
			level.Play(line);
		return 0;
	}
}
