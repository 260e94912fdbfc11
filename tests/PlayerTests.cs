/*
 * Checks the king's Player and EntityMotor: walking, turning, jumping and landing with their
 * animator states, and returning to the start. It also covers jump level impulses, the damage
 * stun, ground detection against walls, buffered jump presses, jump cuts and speed clipping.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : Play
{
	EntityMotor motor => king.GetComponent<EntityMotor>();

	[Fact]
	public void Job01_TheKingWalksTurnsJumpsLandsAndGoesBackToHisStart()
	{
		World(4);
		Animator animator = king.GetComponent<Animator>();
		Assert.True(motor.grounded);

		// 0.2 s of walking right takes him 1.5 to 2.5 past x 4. A short left hold turns him to
		// face 180 degrees about y.
		Hold(KeyCode.RightArrow, 0.2f);
		Assert.InRange(king.transform.position.x, 5.5f, 6.5f);
		Assert.Equal("run", animator.stateName);
		Hold(KeyCode.LeftArrow, 0.1f);
		Assert.Equal(180, king.transform.rotation.eulerAngles.y, 1);

		Host.Press(KeyCode.Space);
		Run(0.2f);
		Assert.False(motor.grounded);
		Assert.Equal("jump", animator.stateName);
		Host.Release(KeyCode.Space);
		Run(1.5f);
		Assert.True(motor.grounded);
		Assert.Equal("idle", animator.stateName);

		// P puts him back at his start, (4, 1.9).
		Tap(KeyCode.P);
		Assert.Equal(new Vector3(4, 1.9f, 0), king.transform.position);
		// The jump impulse is read from jumpStartLevels at jumpLevel, so level 1 gives 15 on the
		// next frame.
		king.jumpStartLevels = new[] { 5f, 15f };
		king.jumpLevel = 1;
		Run(0.02f);
		Assert.Equal(15, motor.jumpStartImpulse);
	}

	[Fact]
	public void Job14_DamageStunsBlinksAndMovesTheKingToTheDamagedLayerUntilTheStunEnds()
	{
		World(4);
		MeshRenderer body = king.GetComponent<MeshRenderer>();

		// Damage turns off input and the Player component, lifts the speed limit, hides the body
		// and moves him to the damaged layer.
		king.gameObject.SendMessage("TakeDamage", 1f, SendMessageOptions.DontRequireReceiver);
		Assert.False(king.GetComponent<InputController>().enabled);
		Assert.False(king.enabled);
		Assert.False(motor.limitSpeed);
		Assert.False(body.enabled);
		Assert.Equal(CollisionLayerManager.DamagedPlayer, king.gameObject.layer);
		Run(0.3f);
		// By 0.3 s the body shows again. By 2.6 s every effect of the stun has been undone.
		Assert.True(body.enabled);

		Run(2.3f);
		Assert.True(king.GetComponent<InputController>().enabled);
		Assert.True(king.enabled);
		Assert.True(motor.limitSpeed);
		Assert.True(body.enabled);
		Assert.Equal(CollisionLayerManager.Player, king.gameObject.layer);
	}

	[Fact]
	public void TouchingAWallIsNotGroundOnlyTheFloorBelowIs()
	{
		World(4, () =>
		{
			// The wall spans x 5.5..6.5 and y 1..17, beside the king as he falls from y 12.
			Scenery.Solid("Wall", room.transform, 6, 9, 1, 16);
			king.transform.position = new Vector3(5, 12, 0);
		});

		Host.Press(KeyCode.RightArrow);
		Run(0.5f);
		// Pushing into the wall keeps him at x 5 without counting as ground. Only the floor below
		// grounds him.
		Assert.Equal(5, king.transform.position.x, 2);
		Assert.False(motor.grounded);
		Run(1.5f);
		Assert.True(motor.grounded);
	}

	[Fact]
	public void AJumpPressedJustBeforeLandingStillJumpsButAnOlderPressDoesNot()
	{
		// The first press comes 2 units above the floor and is too early: he lands at 1.9 and
		// stays.
		World(4, () => king.transform.position = new Vector3(4, 3.9f, 0));
		Tap(KeyCode.Space);
		Run(0.5f);
		Assert.True(motor.grounded);
		Assert.Equal(1.9f, king.transform.position.y, 2);

		king.transform.position = new Vector3(4, 3.9f, 0);
		// After 0.3 s of falling he is near the floor, so the tap now counts and he rises past
		// 2.5.
		Run(0.3f);
		Tap(KeyCode.Space);
		Run(0.2f);
		Assert.True(king.transform.position.y > 2.5f);
	}

	[Fact]
	public void ReleasingJumpCutsTheRiseExceptDuringAStarJumpAndSpeedsAreClipped()
	{
		World(4, () => king.transform.position = new Vector3(4, 12, 0));
		// With input off, only the direct motor calls below change his speed.
		king.GetComponent<InputController>().canRecieveInput = false;

		// A release cuts an upward speed of 10 down to 2.
		motor.yVel = 10;
		motor.StopJump();
		Assert.Equal(2, motor.yVel, 3);

		// During a star jump the release leaves the speed at jumpStartImpulse. After 0.6 s the
		// motor is no longer holding.
		motor.StarJump(0.5f);
		motor.StopJump();
		Assert.Equal(motor.jumpStartImpulse, motor.yVel, 3);
		Run(0.6f);
		Assert.False(motor.holding);

		// Speeds past both limits are clipped within one frame. x drops to maxWalkSpeed, and y
		// sits at most one unit below minFallSpeed.
		king.rigidbody.velocity = new Vector3(30, -55, 0);
		Run(0.02f);
		Assert.Equal(motor.maxWalkSpeed, king.rigidbody.velocity.x);
		Assert.InRange(king.rigidbody.velocity.y, motor.minFallSpeed - 1, motor.minFallSpeed);
	}
}
