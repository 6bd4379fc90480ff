/*
 * Holds game-wide state in static fields that the joystick, timer and other scripts read and write
 * directly, so values carry across scenes until reset is called. Flags such as game_Pause,
 * isHorseDead, isStandAnimRunning and isHorseAnimatingJumporRearUp gate player input, movement and
 * animation. The counters track score, health and level progress.
 */
using UnityEngine;

public class StaticVariables
{
	public static bool soundsEnabled = true;

	public static bool isPointers = true;

	/// <summary>
	/// The joystick scripts set this true while moving and false on release.
	/// </summary>
	public static bool isHorseMoving; // check if rider is walking 
	public static bool isHorseDead;
	public static bool game_Pause;
	public static bool isHorseAnimatingJumporRearUp;

	 
	public static bool isStandAnimRunning;
	public static bool isGameComplete;
	public static bool isTouchJoy;
	
	
	public static int mScore;
	
	public static int mHealth = 100;
	public static int score_increment = 5;
	public static int health_decrement = 10;
	public static int MaxLevels = 10; 
	

	
	public static int ColliderCounter;
	public static int CrossHurdle;
	
	
	//Carrot value
	public static int CarrotCount;
	
	// tree value
	public static int TreeCount;
	
	// wolf Value
	public static int wolfNumber = 1;
	
	
	//Levels
	public static int currentLevel = 1; 
	public static int unlockedLevel = 1; 
	
	
    /// <summary>
    /// Restores score, health, flags, counters and level numbers to their starting values, so
    /// unlockedLevel drops back to 1. soundsEnabled, isPointers, isTouchJoy and MaxLevels keep
    /// their current values.
    /// </summary>
    public static void reset() {
        isGameComplete = false;
        isHorseMoving = false;
        mScore = 0;
        mHealth = 100;
        isHorseDead = false;
        score_increment = 5;
        health_decrement = 10;
        game_Pause = false;
		isHorseAnimatingJumporRearUp = false;
		
		isStandAnimRunning = false;
 
		ColliderCounter = 0;
		CrossHurdle = 0;
		CarrotCount = 0;
		TreeCount = 0;
 		wolfNumber = 1;
 		currentLevel = 1;
		unlockedLevel = 1;
 	 	
	}
	 
	
}
