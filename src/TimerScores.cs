/*
 * Counts a minutes:seconds timer down once per whole second of level time and shows it, along with
 * a score, on two TextMesh objects. Update calls timeUpdate each time the whole-second part of
 * Time.timeSinceLevelLoad changes. When the timer reaches 0:0, timeUpdate stops it and calls
 * callGameOver, which shows the game-over object, hides the controls and buttons, and asks a
 * UnityAds object to show a video.
 */
using UnityEngine;

public class TimerScores : MonoBehaviour {
		
	public GameObject timeText;
	public GameObject socreText;
	public int minutes;
	public int seconds;
	/// <summary>
	/// Whole seconds since level load at the last tick; a tick happens when the current count moves
	/// past this.
	/// </summary>
	private int oldT;
	private int newT;
	public int totalTime= 120;
	private bool stopTime;
	private int score ;
	
	// game over
	public GameObject GameOver;
	
	public GameObject controls;
	
	
	public GameObject inGamePause;
	public GameObject inGameHome;
	public GameObject howlButton;
	private bool isGameOver;

    MusicSoundState MSState;
	
	
	GameObject playerChar;
	
	void Start () {
		
		MSState = GameObject.Find("HUDCamera").GetComponent<MusicSoundState>();
		playerChar = GameObject.Find("Snow Leopard");
		
		isGameOver = false;
		
		timeText.GetComponent<TextMesh>().text = string.Format("{0}:{1}",minutes,seconds);
		socreText.GetComponent<TextMesh>().text = string.Format("{0}",score);
		oldT = (int)Time.timeSinceLevelLoad;

	}
	
	// Update is called once per frame
	void Update () {
		
		newT = (int)Time.timeSinceLevelLoad;
		if (oldT < newT)
	        {
	        // oldT jumps straight to the current second, so a long frame still gives one tick, not
	        // several; it keeps updating after the timer stops.
	        oldT = (int)Time.timeSinceLevelLoad;
	            if (stopTime)
	            {
		            return;
	            }
	           
				timeUpdate();
				
	        }
 
	}
	
	void timeUpdate()
	{
	
	
	
		newT = (int)Time.timeSinceLevelLoad;
		
		// A seconds value of 60 steps to 59. Example from 2:0: the zero branch gives seconds 60
		// and minutes 1, shown as 1:60, and the next tick shows 1:59.
		if(seconds % 60 == 0 && seconds>=60)
		{
			
			seconds--;
			
		}
		else if(seconds > 0 && seconds <=59)
		{
			seconds--;
		}
		else if(seconds == 0)
		{		
			// At 0:0 the timer stops, shows 0:0 and ends the game, so minutes is never taken below
			// zero here.
			if(minutes == 0 && seconds == 0)
			{
				setStopTime(true);
				timeText.GetComponent<TextMesh>().text = string.Format("{0}:{1}",0,0);
				
				callGameOver();
				return;
				
			}
			seconds = 60;
			minutes--;
		}
		
		// No zero padding: one minute and five seconds shows as 1:5.
		timeText.GetComponent<TextMesh>().text = string.Format("{0}:{1}",minutes,seconds);
		
	}
	
	void setStopTime(bool stop)
	{
	 stopTime = stop;
	}
	
	void setScore(int inGameScore)
	{
		// Adds to the running total and mirrors it into StaticVariables.mScore for other scripts.
		score = score + inGameScore;
		StaticVariables.mScore = score;
		socreText.GetComponent<TextMesh>().text = string.Format("{0}",StaticVariables.mScore);
		
	}
	
	//disable all other interactivity
	void callGameOver()
	{
		
		// Cleared when the game ends.
		StaticVariables.isPointers = false;
		
		// Needs an object named UnityAds with a ShowUnityVideo method; if Find returns null, this
		// line throws and the panel changes below don't run.
		GameObject.Find("UnityAds").SendMessage("ShowUnityVideo");
		GameOver.SetActive(true);
		howlButton.SetActive(false);
		controls.SetActive(false);
		inGamePause.SetActive(false);
		inGameHome.SetActive(false);
	}
	
}
