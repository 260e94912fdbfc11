/*
 * Checks CameraFollow and CameraFader. The camera follows the king inside the room's camera area,
 * letterboxes to a 16:9 pixel rect, and holds at a set point. The fader still fades while paused,
 * and a position can be clamped to an area.
 */
using UnityEngine;
using Xunit;

public class CameraTests : Play
{
	[Fact]
	public void Job07_TheCameraFollowsTheKingInItsRoomLetterboxesHoldsAndFadesWhilePaused()
	{
		// A 1920x1200 screen is taller than 16:9, so the 1080-pixel view is centred with (1200 -
		// 1080) / 2 = 60 pixels above and below.
		Screen.height = 1200;
		World(20, () => room.gridSquares = new Vector2(1, 0.5f));
		Transform cameraTransform = Camera.main.transform;
		CameraFollow follow = cameraTransform.GetComponent<CameraFollow>();

		Run(2);
		Assert.Equal(20, cameraTransform.position.x, 1);
		Assert.Equal(new Rect(0, 60, 1920, 1080), Camera.main.pixelRect);
		Hold(KeyCode.RightArrow, 2);
		Run(2);
		Assert.Equal(32, cameraTransform.position.x, 1);

		follow.HoldAtPosition(new Vector2(20, 9));
		Hold(KeyCode.LeftArrow, 0.5f);
		Assert.Equal(20, cameraTransform.position.x);

		game.PauseGame();
		// With time paused the fade still finishes within 0.4 s.
		view.fader.FadeOut();
		Run(0.4f);
		Assert.Equal(CameraFader.State.FadedOut, view.fader.state);
		Assert.Equal(1, view.fader.renderer.material.color.a);
	}

	[Fact]
	public void ClampingKeepsTheViewInsideTheAreaAndCentresOnASmallerOne()
	{
		World(4);
		CameraFollow follow = Camera.main.GetComponent<CameraFollow>();

		// The view is 32x18. In a 64x36 area, the centre is kept within x 16..48 and y 9..27, and
		// z is always set to -10. A 10x10 area smaller than the view is centred at (5, 2 + 5 = 7).
		Assert.Equal(new Vector3(48, 27, -10), follow.ClampPositionForArea(new Vector3(100, 50, 3), new Rect(0, 0, 64, 36)));
		Assert.Equal(new Vector3(16, 9, -10), follow.ClampPositionForArea(new Vector3(-5, -5, 0), new Rect(0, 0, 64, 36)));
		Assert.Equal(new Vector3(5, 7, -10), follow.ClampPositionForArea(new Vector3(100, 50, 0), new Rect(0, 2, 10, 10)));
	}
}
