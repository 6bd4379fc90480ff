/*
 * Tests how LevelController ends a level, through the host. Kill builds a level, plays 0.1 s so
 * every Start has run, sends setKilledValue with a kill count to the LevelController object, then
 * waits. The tests then read StaticVariables, PlayerPrefs, which HUD objects are active, and how
 * many videos the UnityAds stub was asked for.
 */
using UnityEngine;
using Xunit;

public class LevelControllerTests : LevelTest
{
	static Level Kill(string scene, int killCount, float seconds)
	{
		Level level = new Level(scene, false);
		// 0.1 s is three frames; the first of them calls Start.
		level.Play("wait 0.1");
		level.Play("send LevelController setKilledValue " + killCount);
		level.Wait(seconds);
		return level;
	}

	[Theory]
	[InlineData("L4", 4)]
	[InlineData("Menu", 7)]
	public void LevelStartSetsCurrentLevelFromTheSceneName(string scene, int expected)
	{
		// The preset 7 is expected to remain for "Menu" and to become 4 for "L4".
		StaticVariables.currentLevel = 7;
		new Level(scene, false).Play("wait 0.1");
		Assert.Equal(expected, StaticVariables.currentLevel);
	}

	[Fact]
	public void StageCompleteUnlocksTheNextAndShowsLevelCompleteAfterThreeSeconds()
	{
		// The panel is expected to be hidden at 2.8 s after the kill and shown by 3.0 s.
		Level level = Kill("L1", 2, 2.8f);
		Assert.Equal(2, StaticVariables.unlockedLevel);
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.False(level.levelComplete.activeSelf);
		level.Play("wait 0.2");
		string time = Text("TimeText");
		Assert.True(level.levelComplete.activeSelf);
		Assert.False(Shown("Controls") || Shown("HowlButton") || Shown("HomePause"));
		Assert.Equal(1, VideosAsked());
		level.Play("wait 2");
		// The time text is expected to stay unchanged two seconds later.
		Assert.Equal(time, Text("TimeText"));
	}

	[Fact]
	public void StageEightCompletesAfterTwoSeconds()
	{
		StaticVariables.unlockedLevel = 8;
		Level level = Kill("L8", 4, 2.1f);
		Assert.True(level.levelComplete.activeSelf);
		Assert.Equal(9, StaticVariables.unlockedLevel);
	}

	[Fact]
	public void LastStageCompletesTheGameWithoutUnlockOrNextButton()
	{
		StaticVariables.unlockedLevel = 10;
		Level level = Kill("L10", 4, 3.1f);
		Assert.Equal(10, StaticVariables.unlockedLevel);
		Assert.True(StaticVariables.isGameComplete);
		Assert.True(level.levelComplete.activeSelf);
		Assert.False(level.levelComplete.transform.FindChild("Next_CButton").gameObject.activeSelf);
		Assert.False(Shown("Controls") || Shown("HowlButton") || Shown("HomePause"));
		Assert.Equal(0, VideosAsked());
	}

	[Fact]
	public void ReplayingAnEarlierStageUnlocksNothing()
	{
		StaticVariables.unlockedLevel = 3;
		Level level = Kill("L2", 3, 3.1f);
		Assert.Equal(3, StaticVariables.unlockedLevel);
		Assert.True(level.levelComplete.activeSelf);
	}

	[Fact]
	public void KillsCountOnlyAtTheTargetInTheSceneOfTheCurrentLevel()
	{
		// Wait(0) plays no frames, so the first message is sent and nothing further happens before
		// currentLevel changes.
		Level level = Kill("L2", 2, 0);
		StaticVariables.currentLevel = 3;
		level.Play("send LevelController setKilledValue 3");
		level.Play("wait 3.1");
		Assert.Equal(1, StaticVariables.unlockedLevel);
		Assert.False(level.levelComplete.activeSelf);
	}
}
