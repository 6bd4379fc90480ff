/*
 * Tracks which numbered level scene is loaded. When the kill count passed to setKilledValue hits
 * that level's target, it saves unlock progress and shows the completion screen after a delay.
 * Start maps the scene name to StaticVariables.currentLevel, and setKilledValue checks that value
 * and the stored scene name before acting. levelComp and lastLevelComp hide the play controls,
 * stop the score timer and show the completion panel.
 */
using UnityEngine;

public class LevelController : MonoBehaviour {
	
	public GameObject Controls;
	public GameObject HowlButton;
	public GameObject HomePause;
	public GameObject LevelComplete;
	public GameObject scoreTime;

	private string nameLevel;

	// Use this for initialization
	void Start () {

		// Scene names "L1" to "L10" map to levels 1 to 10; any other name leaves currentLevel at
		// its previous value.
		nameLevel = Application.loadedLevelName;

		if(nameLevel == "L1")
			StaticVariables.currentLevel=1;
		else if(nameLevel == "L2")
		    StaticVariables.currentLevel=2;
		else if(nameLevel == "L3")
		    StaticVariables.currentLevel=3;
		else if(nameLevel == "L4")
		    StaticVariables.currentLevel=4;
		else if(nameLevel == "L5")
		    StaticVariables.currentLevel=5;
		else if(nameLevel == "L6")
		    StaticVariables.currentLevel=6;
		else if(nameLevel == "L7")
		    StaticVariables.currentLevel=7;
		else if(nameLevel == "L8")
		    StaticVariables.currentLevel=8;
		else if(nameLevel == "L9")
		    StaticVariables.currentLevel=9;
		else if(nameLevel == "L10")
		    StaticVariables.currentLevel=10;

		print (nameLevel);
		print (StaticVariables.currentLevel);
	
	}

	void setKilledValue(int killCount)
	{

		// Targets are 2 kills on L1, 3 on L2–L4 and L9, and 4 on L5–L8 and L10; the count must
		// equal the target exactly.
		if (StaticVariables.currentLevel == 1 && nameLevel == "L1" && killCount == 2)
		{
			levelUp ();
			Invoke("levelComp",3.0f);
		}

		if (StaticVariables.currentLevel == 2 && nameLevel == "L2" && killCount == 3)
		{
			levelUp ();
			Invoke("levelComp",3.0f);
		}

		if (StaticVariables.currentLevel == 3 && nameLevel == "L3") {
			print("Kill Count "+killCount);
			if(killCount == 3)
			{
				levelUp ();
				Invoke("levelComp",3.0f);
		
			}
				
		}  
		if (StaticVariables.currentLevel == 4 && nameLevel == "L4" && killCount == 3)
		{
			levelUp ();
			Invoke("levelComp",3.0f);
		}

		if (StaticVariables.currentLevel == 5 && nameLevel == "L5" && killCount == 4)
		{
			levelUp ();
			Invoke("levelComp",3.0f);
		}

		if (StaticVariables.currentLevel == 6 && nameLevel == "L6" && killCount == 4)
		{
			levelUp ();
			Invoke("levelComp",3.0f);
		}

		if (StaticVariables.currentLevel == 7 && nameLevel == "L7" && killCount == 4)
		{
			levelUp ();
			Invoke("levelComp",3.0f);
		}

		if (StaticVariables.currentLevel == 8 && nameLevel == "L8" && killCount == 4)
		{
			levelUp ();
			// Level 8 shows its completion screen after 2 seconds instead of 3.
			Invoke("levelComp",2.0f);
		}

		if (StaticVariables.currentLevel == 9 && nameLevel == "L9" && killCount == 3)
		{
			levelUp ();
			Invoke("levelComp",3.0f);
		}

		if (StaticVariables.currentLevel == 10 && nameLevel == "L10" && killCount == 4)
		{
			// Level 10 calls no levelUp, so nothing further is unlocked.
			Invoke("lastLevelComp",3.0f);
		}
		      
	}

	void levelUp()
	{

		// Only finishing the highest unlocked level raises the unlock: with 4 unlocked, finishing
		// 2 keeps 4, while finishing 4 saves 5.
		if(StaticVariables.currentLevel == StaticVariables.unlockedLevel)
		{
			PlayerPrefs.SetInt("UnlockedLevel", StaticVariables.currentLevel+1);
			StaticVariables.unlockedLevel = PlayerPrefs.GetInt("UnlockedLevel");
		}

	}

	void levelComp()
	{
		Controls.SetActive(false);
		HowlButton.SetActive(false);
		HomePause.SetActive(false);

		scoreTime.SendMessage("setStopTime",true);
		LevelComplete.SetActive(true);		
		GameObject.Find("UnityAds").SendMessage("ShowUnityVideo");

	}
	void lastLevelComp()
	{
		Controls.SetActive(false);
		HowlButton.SetActive(false);
		HomePause.SetActive(false);

		scoreTime.SendMessage("setStopTime",true);
		
		StaticVariables.isGameComplete = true;

		LevelComplete.SetActive(true);
		// Hides the next-level button, since level 10 has no successor.
		Transform Next_C = LevelComplete.transform.FindChild("Next_CButton");
		Next_C.gameObject.SetActive(false);
	}
}
