using UnityEngine;
using Xunit;

public class RoomTests : Play
{
	GameManager game;
	CameraTransitioner view;
	Player king;
	Room first, second;
	RoomWarp toSecond, toFirst;

	/// <summary>Two rooms side by side, warps between them at x 31..33, and the king at x.</summary>
	void TwoRooms(float x, bool fade)
	{
		game = Scenery.Game();
		view = Scenery.MainCamera();
		GameObject blockPrefab = Scenery.Block(Scenery.Prefab("MovableBlock"), "MovableBlock");
		king = Scenery.King(x, Scenery.Block(Scenery.Prefab("CreatedBlock"), "CreatedBlock"));
		first = Scenery.MakeRoom("Room1", 16, blockPrefab);
		second = Scenery.MakeRoom("Room2", 48, blockPrefab);
		toSecond = Scenery.Warp("WarpRight", first, 31.5f, 1, fade);
		toFirst = Scenery.Warp("WarpLeft", second, 32.5f, -1, false);
		toSecond.jumpTo = toFirst;
		toFirst.jumpTo = toSecond;
		Scenery.Wake();
		Run(0.1f);
	}

	[Fact]
	public void FadeAndTweenWaitsOnItsOwnWait2AndFadeInTimes()
	{
		TwoRooms(30, true);
		var transition = (FadeAndTweenRoomTransition)game.defaultTransition;
		transition.wait2Time = 0;
		transition.fadeinTime = 0.1f;
		toSecond.player = king.gameObject;
		toSecond.DoTransitionOut();

		// Fade out 0.5 s, wait 0, tween 0.5 s, wait 0, fade in 0.1 s.
		Run(1.3f);
		Assert.False(game.paused);
		Assert.Equal(FadeAndTweenRoomTransition.State.Idle, transition.state);
	}

	[Fact]
	public void CameraTransitionerFadesOutMovesShowsTheMessageAndFadesIn()
	{
		TwoRooms(30, true);
		view.fadeTime = view.moveTime = 0.1f;
		view.messageTime = 0.2f;
		view.messageNum = 1;
		toSecond.player = king.gameObject;
		toSecond.CalcOffset();
		view.toNotify = toSecond;
		view.toWarp = toFirst;
		game.PauseGame();
		view.StartFadeOut();

		Run(0.3f);
		Assert.Equal(CameraTransitioner.State.Messaging, view.state);
		Assert.Equal(TransitionMessages.Instance.messages[1], view.textMesh.text);

		Run(0.4f);
		Assert.Equal(CameraTransitioner.State.Idle, view.state);
		Assert.Equal(string.Empty, view.textMesh.text);
		Assert.Equal(toSecond.nextPosition, king.transform.position);
		Assert.Same(second, king.currentRoom);
		Assert.False(game.paused);
	}

	[Fact]
	public void ABlockCreatedAfterAWarpBelongsToTheRoomEntered()
	{
		TwoRooms(29, false);
		BlockManipulator hands = king.GetComponent<BlockManipulator>();
		hands.canMove = false;
		hands.canCreate = true;

		Host.Press(KeyCode.RightArrow);
		Run(0.4f);
		Host.Release(KeyCode.RightArrow);
		Run(0.3f);
		Tap(KeyCode.Z);

		Assert.Same(second, king.currentRoom);
		Assert.Same(second.transform, GameObject.FindGameObjectWithTag("CreatedBlock").transform.parent);
	}
}
