/*
 * Loads level L1 and drives it with scripted Play commands, either waits or messages sent to
 * ScoreTime. It then reads the HUD text fields to check how the countdown clock ticks, pauses and
 * ends the round, and how score values add up.
 */
using UnityEngine;
using Xunit;

public class TimerScoresTests : LevelTest
{
	[Fact]
	public void CountdownStepsEachSecondAndEndsTheRoundAtZero()
	{
		Level level = new Level("L1", false);
		level.Play("wait 0.1");
		Assert.Equal("2:0", Text("TimeText"));
		level.Play("wait 1");
		// After the first full second the text reads 1:60, and one second later 1:59.
		Assert.Equal("1:60", Text("TimeText"));
		level.Play("wait 1");
		Assert.Equal("1:59", Text("TimeText"));
		// After 120 more seconds the text shows 0:0, but the round only ends on the next tick.
		level.Play("wait 120");
		Assert.Equal("0:0", Text("TimeText"));
		Assert.False(level.gameOver.activeSelf);
		level.Play("wait 1");
		Assert.True(level.gameOver.activeSelf);
		// At game over, pointers are off, exactly one video has been requested, and the howl
		// button, controls, pause and home buttons are all hidden.
		Assert.False(StaticVariables.isPointers);
		Assert.Equal(1, VideosAsked());
		Assert.False(Shown("HowlButton") || Shown("Controls") || Shown("InGamePause") || Shown("InGameHome"));
	}

	[Fact]
	public void StoppedTimerFreezesAndBuildsUpNoTicks()
	{
		Level level = new Level("L1", false);
		level.Play("wait 0.1");
		// The clock stays at 2:0 through five stopped seconds. After it restarts, one second shows
		// only one step, so the paused time is not counted up later.
		level.Play("send ScoreTime setStopTime true");
		level.Play("wait 5");
		Assert.Equal("2:0", Text("TimeText"));
		level.Play("send ScoreTime setStopTime false");
		level.Play("wait 1");
		Assert.Equal("1:60", Text("TimeText"));
	}

	[Fact]
	public void ScoreAddsUpIntoMScoreAndTheText()
	{
		Level level = new Level("L1", false);
		level.Play("wait 0.1");
		// setScore adds to the score instead of replacing it: 5 then 3 gives 8.
		level.Play("send ScoreTime setScore 5");
		level.Play("send ScoreTime setScore 3");
		Assert.Equal(8, StaticVariables.mScore);
		Assert.Equal("8", Text("ScoreText"));
	}
}
