/*
 * Checks moving between rooms: warps with a fade or a plain transition, warps with target points,
 * and putting the king back after a move through a wall. It also covers hints, scene exits through
 * RoomTransitionOld, the timing of FadeAndTweenRoomTransition, the stages of CameraTransitioner,
 * and which room owns a created block after a warp. Most tests use TwoRooms, whose second room
 * puts the camera at x 48, against 16 in the first.
 */
using UnityEngine;
using Xunit;

public class RoomTests : Play
{
	/// <summary>
	/// Set by TwoRooms so tests can reach the second room and both warps.
	/// </summary>
	Room second;
	RoomWarp toSecond, toFirst;

	/// <summary>The first room and a second beside it, warps between them at x 31..33, and the king at x.</summary>
	void TwoRooms(float x, bool fade, System.Action more = null) => World(x, () =>
	{
		second = Scenery.MakeRoom("Room2", 48, room.movableBlockType);
		(toSecond, toFirst) = Scenery.Warps(room, second, fade);
		more?.Invoke();
	});

	[Fact]
	public void Job06_WalkingIntoAWarpFadesOverToTheNextRoom()
	{
		// A block placed in the second room is checked after arrival to be where it was put.
		TwoRooms(29, true, () => Scenery.Block(Scenery.Obj("Block", second.transform, 44.5f, 2.5f), "MovableBlock"));

		// 0.3 s of walking from x 29 reaches the warp and pauses the game for the fade. Two
		// seconds later it is done.
		Hold(KeyCode.RightArrow, 0.3f);
		Assert.True(game.paused);
		Run(2);

		Assert.False(game.paused);
		Assert.Equal(toSecond.nextPosition.x, king.transform.position.x, 3);
		Assert.Same(second, king.currentRoom);
		Assert.False(room.transform.Find("Floor").gameObject.activeSelf);
		Assert.True(second.transform.Find("Floor").gameObject.activeSelf);
		Assert.Equal(new Vector3(44.5f, 2.5f, 0), Find("MovableBlock").transform.position);
		Assert.Equal(second.cameraArea, Camera.main.GetComponent<CameraFollow>().cameraArea);

		// The warp back is instant and takes the camera with the king.
		Hold(KeyCode.LeftArrow, 0.4f);
		Run(1);
		Assert.Same(room, king.currentRoom);
		Assert.Equal(16, Camera.main.transform.position.x, 3);
	}

	[Fact]
	public void AWarpWithTargetPointsAndAPlainTransitionMovesAtOnceToTheSideFaced()
	{
		RoomWarpWithTargetPoints warp = null;
		TwoRooms(25, false, () =>
		{
			// The door trigger at x 28.5 comes before the warp at 31, so the king meets it first.
			GameObject g = Scenery.Obj("Door", room.transform, 28.5f, 3, 1, 4);
			g.AddComponent<Collider>().isTrigger = true;
			warp = g.AddComponent<RoomWarpWithTargetPoints>();
			warp.room = room;
			warp.jumpTo = toFirst;
			warp.doTransition = true;
			warp.transition = g.AddComponent<RoomTransition>();
			warp.leftTargetPoint = new Vector3(-10, 0, 0);
			warp.rightTargetPoint = new Vector3(12, -1, 0);
		});

		Hold(KeyCode.RightArrow, 0.3f);

		// The plain transition finishes within the 0.3 s hold, with no pause.
		Assert.False(game.paused);
		Assert.Same(second, king.currentRoom);
		Assert.Equal(40.5f, king.transform.position.x, 0.5f);
	}

	[Fact]
	public void AMoveThroughAWallIsPutBackButATeleportAfterResetIsNot()
	{
		World(4, () => Scenery.Solid("Wall", room.transform, 8, 9, 1, 16));
		DontGoThroughThings guard = king.GetComponent<DontGoThroughThings>();

		king.transform.position = new Vector3(12, 1.9f, 0);
		// Reset after a teleport makes the new spot stand.
		guard.Reset();
		Run(0.1f);
		Assert.Equal(12, king.transform.position.x, 3);

		king.transform.position = new Vector3(4, 1.9f, 0);
		// A move from 12 to 4 across the wall at 7.5..8.5 without a reset puts him back at 9, on
		// the side he came from.
		Run(0.1f);
		Assert.Equal(9, king.transform.position.x, 3);
	}

	[Fact]
	public void Job15_AHintFadesInWhileTheKingStandsByItOutOnItsKeyAndGoesAtTheSecondReset()
	{
		IndicatorFader hint = null;
		World(4, () =>
		{
			// The hint area is centred on (4, 3) and is 4x4, so the king at (4, 1.9) is inside it
			// from the start.
			hint = Scenery.Obj("Hint", room.transform, 4, 6).AddComponent<IndicatorFader>();
			hint.keys = new[] { KeyCode.RightArrow };
			hint.fadeTime = 0.2f;
			hint.canFadeOut = true;
			Scenery.Obj("Arrow", hint.transform, 4, 6).AddComponent<MeshRenderer>();
			GameObject area = Scenery.Obj("HintArea", room.transform, 4, 3, 4, 4);
			area.AddComponent<Collider>().isTrigger = true;
			area.AddComponent<IndicatorFaderTrigger>().indicator = hint;
		});
		Material arrow = hint.GetComponentInChildren<MeshRenderer>().material;

		Run(0.3f);
		// The hint is fully shown after 0.3 s, and holding its key half fades it out.
		Assert.Equal(1, arrow.color.a);
		Hold(KeyCode.RightArrow, 0.1f);
		Assert.InRange(arrow.color.a, 0.3f, 0.7f);

		// World's entry was the first, so this one is the second and removes the hint.
		room.EnterRoom(room);
		Run(0.02f);
		Assert.False(hint);
	}

	[Fact]
	public void Job16_ASceneExitPutsTheKingAtTheSameRelativeSpotOfTheNamedEntry()
	{
		RoomTransitionOld entry = null;
		World(4, () =>
		{
			GameObject exit = Scenery.Obj("ExitA", room.transform, 8, 2.5f, 2, 3);
			exit.AddComponent<Collider>().isTrigger = true;
			RoomTransitionOld exitA = exit.AddComponent<RoomTransitionOld>();
			exitA.exitToRoom = "Level2";
			exitA.exitToArea = "EntryB";
			entry = Scenery.Obj("EntryB", room.transform, 20, 6, 4, 6).AddComponent<RoomTransitionOld>();
			entry.gameObject.AddComponent<Collider>().isTrigger = true;
			Scenery.Solid("Wall", room.transform, 13, 9, 1, 16);
		});

		Host.Press(KeyCode.RightArrow);
		// Walks for up to 1 s, stopping once the exit has named EntryB.
		for (int i = 0; i < 50 && king.roomTransition != "EntryB"; i++)
			Run(0.02f);

		Assert.InRange(king.normalizedOffset.x, -1, -0.5f);
		// The king lands at the entry's position plus his offset scaled by the entry's size. With
		// x offset -1..-0.5 and width 4, that gives 20 - 4..20 - 2 = 16..18.
		Assert.Equal(entry.transform.position + Vector3.Scale(king.normalizedOffset, entry.transform.localScale), king.transform.position);
		Assert.True(entry.entering);

		// The wall between the exit and the entry does not put him back.
		Host.Release(KeyCode.RightArrow);
		Run(0.02f);
		Assert.InRange(king.transform.position.x, 16, 18);
	}

	[Fact]
	public void FadeAndTweenWaitsOnItsOwnWait2AndFadeInTimes()
	{
		TwoRooms(30, true);
		// The wait and fade-in times are changed to check that the transition uses these two
		// fields.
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
	public void AWarpThroughTheCameraTransitionerFadesOutMovesShowsTheMessageAndFadesIn()
	{
		TwoRooms(29, true);
		// The warp goes through the CameraTransitioner with its times shortened.
		toSecond.transition = view;
		view.fadeTime = view.moveTime = 0.1f;
		view.messageTime = 0.2f;
		view.messageNum = 1;

		// Records each new state seen after a frame, starting from Idle.
		var stages = new System.Collections.Generic.List<CameraTransitioner.State> { view.state };
		Host.Press(KeyCode.RightArrow);
		for (int i = 0; i < 50; i++)
		{
			// Letting go once paused stops the king walking on after he arrives.
			if (game.paused)
				Host.Release(KeyCode.RightArrow);
			Run(0.02f);
			if (view.state != stages[^1])
				stages.Add(view.state);
			if (view.state == CameraTransitioner.State.Messaging)
				Assert.Equal(TransitionMessages.Instance.messages[1], view.textMesh.text);
		}

		Assert.Equal(new[] { CameraTransitioner.State.Idle, CameraTransitioner.State.FadingOut, CameraTransitioner.State.Moving,
			CameraTransitioner.State.Messaging, CameraTransitioner.State.FadingIn, CameraTransitioner.State.Idle }, stages);
		// The message text is cleared afterwards, and the camera ends at the second room's x 48.
		Assert.Equal(string.Empty, view.textMesh.text);
		Assert.Same(second, king.currentRoom);
		Assert.False(game.paused);
		Assert.Equal(48, Camera.main.transform.position.x, 3);
	}

	[Fact]
	public void ABlockCreatedAfterAWarpBelongsToTheRoomEntered()
	{
		TwoRooms(29, false);
		BlockManipulator hands = king.GetComponent<BlockManipulator>();
		// Create only, so Z raises a block instead of pushing.
		hands.canMove = false;
		hands.canCreate = true;

		Host.Press(KeyCode.RightArrow);
		// 0.4 s of walking reaches the plain warp, and 0.3 s more lets the move finish before Z.
		Run(0.4f);
		Host.Release(KeyCode.RightArrow);
		Run(0.3f);
		Tap(KeyCode.Z);

		Assert.Same(second, king.currentRoom);
		Assert.Same(second.transform, GameObject.FindGameObjectWithTag("CreatedBlock").transform.parent);
	}
}
