/*
 * Checks that StaticVariables.reset puts every round flag and counter back to its starting value.
 * It first sets each flag to true and each counter to 9, so any value that still matches a
 * starting value afterwards must have been changed by reset.
 */
using Xunit;

public class StaticVariablesTests
{
	[Fact]
	public void ResetPutsEveryRoundValueBack()
	{
		// Chained assignment gives every flag in the line the same value, true.
		StaticVariables.isGameComplete = StaticVariables.isHorseMoving = StaticVariables.isHorseDead = true;
		StaticVariables.game_Pause = StaticVariables.isHorseAnimatingJumporRearUp = StaticVariables.isStandAnimRunning = true;
		StaticVariables.mScore = StaticVariables.mHealth = StaticVariables.score_increment = StaticVariables.health_decrement = 9;
		StaticVariables.ColliderCounter = StaticVariables.CrossHurdle = StaticVariables.CarrotCount = StaticVariables.TreeCount = 9;
		StaticVariables.wolfNumber = StaticVariables.currentLevel = StaticVariables.unlockedLevel = 9;
		StaticVariables.reset();
		Assert.False(StaticVariables.isGameComplete || StaticVariables.isHorseMoving || StaticVariables.isHorseDead);
		Assert.False(StaticVariables.game_Pause || StaticVariables.isHorseAnimatingJumporRearUp || StaticVariables.isStandAnimRunning);
		// Expected values follow the array order: score 0, health 100, score increment 5, health
		// decrement 10, four counters 0, then wolf number, current level and unlocked level all 1.
		Assert.Equal(new[] { 0, 100, 5, 10, 0, 0, 0, 0, 1, 1, 1 }, new[] { StaticVariables.mScore, StaticVariables.mHealth,
			StaticVariables.score_increment, StaticVariables.health_decrement, StaticVariables.ColliderCounter, StaticVariables.CrossHurdle,
			StaticVariables.CarrotCount, StaticVariables.TreeCount, StaticVariables.wolfNumber, StaticVariables.currentLevel, StaticVariables.unlockedLevel });
	}
}
