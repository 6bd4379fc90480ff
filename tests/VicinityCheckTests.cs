/*
 * Moves the player to set positions around the prey in level L1 and checks how VicinityCheck
 * responds. From far away the prey stays idle and silent. When the player comes near, it runs
 * along its path with its AudioSource on and a larger ScareDist. When the player leaves, it
 * returns to idle, and stopTweenState freezes it in place.
 */
using UnityEngine;
using Xunit;

public class VicinityCheckTests : LevelTest
{
	[Fact]
	public void PreyIdlesFarRunsAlongItsPathNearAndStopsOnceThePlayerIsGone()
	{
		Level level = new Level("L1", false);
		VicinityCheck prey = level.prey.GetComponent<VicinityCheck>();
		AudioSource scare = level.prey.GetComponent<AudioSource>();
		level.Wait(0.5f);
		// Before the player comes near, the prey stands at z 40 playing idle.
		Assert.Equal(40f, level.prey.transform.position.z);
		Assert.True(prey.animation.IsPlaying("idle"));
		// At z 65 the player is 25 units from the prey, which starts running forward past z 42,
		// turns its sound on and raises ScareDist from 30 to 50.
		level.player.transform.position = new Vector3(0, 0, 65);
		level.Wait(0.5f);
		Assert.True(level.prey.transform.position.z > 42);
		Assert.True(prey.animation.IsPlaying("run"));
		Assert.True(scare.enabled);
		Assert.Equal(50f, prey.ScareDist);
		// Moving the player out to z 120 brings back idle, silence and a ScareDist of 30.
		level.player.transform.position = new Vector3(0, 0, 120);
		level.Wait(0.1f);
		Assert.True(prey.animation.IsPlaying("idle"));
		Assert.False(scare.enabled);
		Assert.Equal(30f, prey.ScareDist);
	}

	[Fact]
	public void PreyTurnsBackWhenThePlayerComesUpBehindAndFreezesOnStopTweenState()
	{
		Level level = new Level("L1", false);
		VicinityCheck prey = level.prey.GetComponent<VicinityCheck>();
		// The player starts at z 15, behind the prey at z 40. Within half a second the prey is 90
		// to 99 percent along its path and has moved to positive x.
		level.player.transform.position = new Vector3(0, 0, 15);
		level.Wait(0.5f);
		Assert.InRange(prey.percentage, 0.9f, 0.99f);
		Assert.True(level.prey.transform.position.x > 0);
		level.Play("send Prey stopTweenState true");
		// The position is saved so the check after the wait can show that stopTweenState froze the
		// prey.
		Vector3 at = level.prey.transform.position;
		level.Wait(0.5f);
		Assert.Equal(at, level.prey.transform.position);
	}
}
