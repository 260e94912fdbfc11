/*
 * Checks the king's block abilities from the BlockManipulator, and the GridManager queries behind
 * where a block goes and whether it fizzles. Each test builds the first room through World and may
 * add blocks or solids inside its callback. It then sets the ability flags and drives key presses
 * and frames before asserting positions, scales and whether objects still exist.
 */
using UnityEngine;
using Xunit;

public class BlockTests : Play
{
	BlockManipulator hands => king.GetComponent<BlockManipulator>();

	/// <summary>
	/// Puts a block in the room at x, y under the "MovableBlock" tag that Find uses to fetch it
	/// back.
	/// </summary>
	void Block(float x, float y) => Scenery.Block(Scenery.Obj("Block", room.transform, x, y), "MovableBlock");

	/// <summary>
	/// Moving is on only when neither create nor destroy is on, so a test can pick one ability with
	/// a single call.
	/// </summary>
	void Ability(bool create, bool destroy)
	{
		hands.canMove = !create && !destroy;
		hands.canCreate = create;
		hands.canDestroy = destroy;
	}

	[Fact]
	public void Job02_PushingSlidesTheBlockUntilTheNextColumnIsFilledAndThenItStays()
	{
		World(8, () =>
		{
			Block(12.5f, 2.5f);
			Scenery.Solid("Pillar", room.transform, 16.5f, 2.5f, 1, 3);
		});
		Transform block = Find("MovableBlock").transform;

		// The right arrow stays pressed for the whole test, so the king keeps pushing the block.
		Host.Press(KeyCode.RightArrow);
		Run(0.5f);
		// Half a second in, the push has taken the king's input away.
		Assert.False(king.GetComponent<InputController>().canRecieveInput);
		Run(0.3f);
		Assert.Equal(new Vector3(14.5f, 2.5f, 0), block.position);
		// Another 0.8 s of pushing leaves the block where it stopped, one slide short of the
		// pillar at 16.5.
		Run(0.8f);
		Assert.Equal(new Vector3(14.5f, 2.5f, 0), block.position);
	}

	[Fact]
	public void Job03_CreatingRaisesABlockUnderTheKingAndTheNextOneFizzlesTheFirst()
	{
		World(7);
		Ability(true, false);

		// Z with create on raises a block under the king at x 7. After 0.6 s it is full height and
		// a child of the room, and the king stands on it at y 4.9. That is 3 above his floor
		// height of 1.9.
		Tap(KeyCode.Z);
		Run(0.6f);
		GameObject block = Find("CreatedBlock");
		Assert.Equal(new Vector3(7.5f, 2.5f, 0), block.transform.position);
		Assert.Equal(1, block.transform.localScale.y);
		Assert.Same(room.transform, block.transform.parent);
		Assert.Equal(4.9f, king.transform.position.y, 2);

		// A second creation destroys the first block, and exactly one CreatedBlock is left.
		Tap(KeyCode.Z);
		Run(1);
		Assert.False(block);
		Assert.Single(GameObject.FindGameObjectsWithTag("CreatedBlock"));
	}

	[Fact]
	public void Job04_DestroyingSinksAndRemovesTheBlockTheKingStandsOn()
	{
		World(7, () =>
		{
			Block(7.5f, 2.5f);
			// The king is set on top of the block at the same height he stands on a created block.
			king.transform.position = new Vector3(7, 4.9f, 0);
		});
		Ability(false, true);
		GameObject block = Find("MovableBlock");

		Tap(KeyCode.Z);
		Run(0.2f);
		// After 0.2 s the block is partway down and shrunk. By 1 s it is gone and the king is back
		// at floor height 1.9.
		Assert.InRange(block.transform.position.y, 1, 2.4f);
		Assert.InRange(block.transform.localScale.y, 0.01f, 0.9f);
		Run(0.8f);
		Assert.False(block);
		Assert.Equal(1.9f, king.transform.position.y, 2);
	}

	[Fact]
	public void TheGridSeesOnlyItsLayerAndPlacesANewBlockAwayFromAFilledSide()
	{
		GameObject ghost = null;
		World(7.5f, () =>
		{
			Scenery.Solid("Right", room.transform, 8.5f, 1.5f, 1, 1);
			ghost = Scenery.Obj("Ghost", room.transform, 6.5f, 1.5f);
			// The ghost has a collider but keeps its default layer, so the grid ignores it until
			// it moves to the terrain layer below.
			ghost.AddComponent<Collider>();
		});
		GridManager grid = GridManager.Instance;

		// CheckSquare takes whole cell coordinates, so the solid centred at 8.5, 1.5 fills cell
		// (8, 1).
		Assert.True(grid.CheckSquare(8, 1));
		Assert.False(grid.CheckSquare(6, 1));
		// With the right side filled, the space shifts left to 6.5. Once the ghost fills the left
		// side too, it goes back to the king's own column at 7.5.
		Assert.Equal(new Vector3(6.5f, 2.5f, 0), grid.GetMeA3x3Space(king.transform.position, room));
		ghost.layer = Scenery.TerrainLayer;
		Assert.Equal(new Vector3(7.5f, 2.5f, 0), grid.GetMeA3x3Space(king.transform.position, room));

		Transform probe = Scenery.Obj("Probe", null, 8.5f, 0.5f).transform;
		Assert.False(grid.ShouldIFizzle(probe));
		probe.position = new Vector3(8.5f, -0.5f, 0);
		Assert.True(grid.ShouldIFizzle(probe));
	}

	[Fact]
	public void ABlockCreatedBetweenTwoFilledSidesFizzles()
	{
		World(7.5f, () =>
		{
			Scenery.Solid("Left", room.transform, 6.5f, 1.5f, 1, 1);
			Scenery.Solid("Right", room.transform, 8.5f, 1.5f, 1, 1);
		});
		Ability(true, false);

		// With both sides filled, the block is marked to fizzle right after the tap and is gone
		// within a second.
		Tap(KeyCode.Z);
		Assert.True(Find("CreatedBlock").GetComponent<MovableBlock>().shouldFizzle);
		Run(1);
		Assert.Null(Find("CreatedBlock"));
	}

	[Fact]
	public void ABlockRefusesAPushWhileMovingOrFallingAndResetPutsItBackOrRemovesIt()
	{
		World(7, () => Block(12.5f, 2.5f));
		MovableBlock block = Find("MovableBlock").GetComponent<MovableBlock>();

		// Move reports whether the push was taken, and a second push during the first slide is
		// refused.
		Assert.True(block.Move(1));
		Assert.False(block.Move(1));
		Run(0.4f);
		// One Move(1) carries the block 3 units, from 12.5 to 15.5, in 0.4 s.
		Assert.Equal(15.5f, block.transform.position.x);
		// A reset returns a placed block to where it started within two frames.
		block.ResetRoom();
		Run(0.04f);
		Assert.Equal(new Vector3(12.5f, 2.5f, 0), block.transform.position);

		// Lifted to y 12, the block is falling, and falling blocks refuse a push.
		block.transform.position = new Vector3(12.5f, 12, 0);
		Run(0.2f);
		Assert.False(block.Move(1));

		Ability(true, false);
		Tap(KeyCode.Z);
		GameObject created = Find("CreatedBlock");
		// A created block has no placed start, so a reset removes it.
		created.GetComponent<MovableBlock>().ResetRoom();
		Run(0.02f);
		Assert.False(created);
	}
}
