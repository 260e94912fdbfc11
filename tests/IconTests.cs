/*
 * Checks that each shift press makes the IconSwapper move to the next icon. The active and holding
 * targets swap, the BlockManipulator gets the one matching ability, and the last icon wraps back
 * to the first.
 */
using UnityEngine;
using Xunit;

public class IconTests : Play
{
	[Fact]
	public void Job05_ShiftSwapsToTheNextIconAndAbilityAndWrapsAround()
	{
		World(4);
		IconSwapper swapper = king.GetComponent<IconSwapper>();
		BlockManipulator hands = king.GetComponent<BlockManipulator>();
		IconControl push = swapper.icons[0], create = swapper.icons[1];

		Tap(KeyCode.LeftShift);
		Assert.Same(swapper.activeTarget, create.target);
		Assert.Same(swapper.holdingTarget, push.target);
		Assert.True(hands.canCreate && !hands.canMove && !hands.canDestroy);
		Run(1.5f);
		// After 1.5 s the push icon is within 0.1 of the holding target in x and y, since the
		// squared distance is at most 0.01.
		Vector3 gap = push.transform.position - swapper.holdingTarget.position;
		Assert.InRange(gap.x * gap.x + gap.y * gap.y, 0, 0.01f);

		Tap(KeyCode.RightShift);
		Assert.True(hands.canDestroy && !hands.canCreate);
		// The third press wraps to icon 0 and turns moving back on. Either shift key advances.
		Tap(KeyCode.LeftShift);
		Assert.Equal(0, swapper.currentIcon);
		Assert.True(hands.canMove && !hands.canCreate && !hands.canDestroy);
	}
}
