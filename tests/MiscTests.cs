/*
 * Checks GameManager pausing and its messages to every object, quitting on Escape, RotatorTest
 * spinning, GridSpace tracking trigger overlaps, and UTimer arithmetic. The rotator and grid test
 * builds its objects without World, so it wakes them itself.
 */
using UnityEngine;
using Xunit;

public class MiscTests : Play
{
	/// <summary>Counts the pause messages that GameManager sends to every object.</summary>
	class PauseListener : MonoBehaviour
	{
		public int pauses, unpauses;
		void HandleGamePause() => pauses++;
		void HandleGameUnpause() => unpauses++;
	}

	[Fact]
	public void Job17_PausingStopsTimeAndTellsEveryObjectAndEscapeQuits()
	{
		PauseListener listener = null;
		World(4, () => listener = Scenery.Obj("Listener").AddComponent<PauseListener>());

		game.PauseGame();
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, listener.pauses);
		// With the time scale at 0, holding right leaves the king at x 4. After unpausing, the
		// same hold takes him past 5.
		Hold(KeyCode.RightArrow, 0.2f);
		Assert.Equal(4, king.transform.position.x);

		game.UnpauseGame();
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, listener.unpauses);
		Hold(KeyCode.RightArrow, 0.2f);
		Assert.True(king.transform.position.x > 5);

		Assert.False(Host.quit);
		Tap(KeyCode.Escape);
		Assert.True(Host.quit);
	}

	[Fact]
	public void Job18_ARotatorSpinsAndAGridSpaceTracksTheCollidersInsideIt()
	{
		RotatorTest spinner = Scenery.Obj("Spinner").AddComponent<RotatorTest>();
		spinner.rotationVelocity = new Vector3(0, 0, 90);
		GameObject space = Scenery.Obj("Space", null, 0, 0, 2, 2);
		space.AddComponent<Collider>().isTrigger = true;
		GridSpace grid = space.AddComponent<GridSpace>();
		// The ball starts at y 3 above the 2x2 space, which spans -1..1. It is outside at 0.5 s,
		// inside at 0.7 s and out again by 1.2 s.
		GameObject ball = Scenery.Obj("Ball", null, 0, 3);
		ball.AddComponent<Rigidbody>();
		Collider ballCollider = ball.AddComponent<Collider>();
		// Without World nothing else wakes these objects.
		Scenery.Wake();

		Run(0.5f);
		// 90 degrees a second for 0.5 s gives 45.
		Assert.Equal(45, spinner.transform.rotation.eulerAngles.z, 0);
		Assert.True(grid.IsEmpty());
		Run(0.2f);
		Assert.Equal(new[] { ballCollider }, grid.overlappingColliders);
		Run(0.5f);
		Assert.True(grid.IsEmpty());
	}

	[Fact]
	public void ATimerCarriesOverExtraTimeStaysInRangeWhenAskedAndNeverCompletesWithNoDuration()
	{
		var timer = new UTimer(1);
		// Elapsed 1.3 against a duration of 1: TimedReset keeps the 0.3 overshoot and clears
		// complete.
		timer.Update(1.3f);
		timer.TimedReset();
		Assert.Equal(0.3f, timer.elapsed, 4);
		Assert.False(timer.complete);

		// With noExtrapolate, elapsed is held within 0..duration. 0.3 + 5 is held to 1, then 1 - 9
		// is held to 0.
		timer.noExtrapolate = true;
		timer.Update(5);
		Assert.Equal(1, timer.elapsed);
		timer.Update(-9);
		Assert.Equal(0, timer.elapsed);

		// A timer with zero duration does not report complete.
		Assert.False(new UTimer(0).complete);
	}
}
