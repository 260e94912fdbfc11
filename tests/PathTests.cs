/*
 * Checks three path tweens. TweenOnPath follows a CatmullRomPath and turns the bird along it,
 * while TweenToTransform moves the cart to a target. TweenOnRoomReset starts on a ResetRoom
 * message, and the next reset sets the boat off from where it stopped.
 */
using UnityEngine;
using Xunit;

public class PathTests : Play
{
	[Fact]
	public void Job12_ObjectsFollowAPathMoveToATransformAndSetOffOnARoomReset()
	{
		StateMachineRunner runner = Machine("Idle", "Fly");
		GameObject pathObject = Scenery.Obj("Path");
		CatmullRomPath path = pathObject.AddComponent<CatmullRomPath>();
		// Each point knows its path and is added in order: (0, 0), then (4, 4), then (8, 0).
		foreach (Vector3 at in new[] { new Vector3(0, 0, 0), new Vector3(4, 4, 0), new Vector3(8, 0, 0) })
		{
			GameObject point = Scenery.Obj("Point", pathObject.transform, at.x, at.y);
			point.AddComponent<CatmullRomPathPoint>().parentPath = path;
			path.AddPoint(point);
		}
		GameObject bird = Scenery.Obj("Bird"), cart = Scenery.Obj("Cart"), boat = Scenery.Obj("Boat");
		TweenOnPath fly = State(runner, "Fly").AddComponent<TweenOnPath>();
		fly.objectToTween = bird;
		fly.tweenPath = path;
		fly.tweenTime = 1;
		fly.orientToPath = true;
		TweenToTransform roll = State(runner, "Fly").AddComponent<TweenToTransform>();
		roll.objectToTween = cart;
		roll.targetPosition = Scenery.Obj("Dock", null, 5, 2).transform;
		roll.tweenTime = 0.5f;
		TweenOnRoomReset sail = boat.AddComponent<TweenOnRoomReset>();
		sail.objectToTween = boat;
		sail.tweenPath = path;
		sail.tweenTime = 0.5f;
		Scenery.Wake();
		// One frame after waking lets the components start before the state change.
		Run(0.02f);

		runner.SetState("Fly");
		boat.SendMessage("ResetRoom", SendMessageOptions.DontRequireReceiver);
		Run(0.12f);
		// The cart moves in proportion to time. After 0.12 of 0.5 s it is 0.24 of the way to (5,
		// 2): 0.24 × 5 = 1.2 and 0.24 × 2 = 0.48.
		Assert.Equal(new Vector3(1.2f, 0.48f, 0), cart.transform.position);
		Run(0.38f);
		// Halfway through its 1 s tween the bird is at the middle point (4, 4), turned 90 degrees
		// about y by orientToPath. The boat's 0.5 s tween has ended at (8, 0).
		Assert.Equal(4, bird.transform.position.x, 1);
		Assert.Equal(4, bird.transform.position.y, 1);
		Assert.Equal(90, bird.transform.rotation.eulerAngles.y, 0);
		Assert.Equal(new Vector3(5, 2, 0), cart.transform.position);
		Assert.Equal(new Vector3(8, 0, 0), boat.transform.position);
		// After 1.1 s the bird rests at the path's end.
		Run(0.6f);
		Assert.Equal(new Vector3(8, 0, 0), bird.transform.position);

		// On the next entry the boat sets off from where it stopped.
		boat.SendMessage("ResetRoom", SendMessageOptions.DontRequireReceiver);
		Run(0.02f);
		Assert.InRange(boat.transform.position.x, 7, 8);
	}
}
