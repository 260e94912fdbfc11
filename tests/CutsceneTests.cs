/*
 * Checks the components that cutscene states carry. When a StateMachineRunner enters a state, each
 * component attached to that state's child object acts on the king, camera, icons, hint,
 * renderers, tweens, particles, collectables, placeholder objects or rooms. Each test builds a
 * machine with Machine inside its World callback and attaches components through Action. It then
 * calls SetState and asserts the effects, running frames only where an effect takes time. The
 * machine starts in "Idle", which carries nothing, so nothing acts until the first SetState.
 */
using UnityEngine;
using Xunit;

public class CutsceneTests : Play
{
	/// <summary>
	/// Set inside each test's World callback, before any Action call uses it.
	/// </summary>
	StateMachineRunner scene;

	/// <summary>
	/// Adds a component of type T to the named state's child of the current machine, so scene must
	/// already be set.
	/// </summary>
	T Action<T>(string state) where T : StateComponent => State(scene, state).AddComponent<T>();

	[Fact]
	public void Job11_CutsceneStatesTakeAndHandBackTheKingTheCameraTheIconsAndAHint()
	{
		IndicatorFader hint = null;
		Transform mark = null;
		IconControl[] icons = null;
		World(4, () =>
		{
			scene = Machine("Idle", "Take", "Give");
			hint = Scenery.Obj("Hint").AddComponent<IndicatorFader>();
			mark = Scenery.Obj("Mark", null, 10, 5).transform;
			icons = king.GetComponent<IconSwapper>().icons;
			// "Take" takes input and the camera from the player and stops icon 0 floating. It also
			// puts icon 1 on the mark, raises the king's render queue to 4000 and lets the hint
			// fade in.
			Action<ControlPlayerAction>("Take").control = ControlPlayerAction.Control.AssumeControl;
			Action<ControlCameraAction>("Take").control = ControlCameraAction.Control.AssumeControl;
			ControlIconAction stop = Action<ControlIconAction>("Take");
			stop.control = ControlIconAction.Control.StopFloating;
			stop.icon = icons[0];
			PlaceIconOnObjectAction place = Action<PlaceIconOnObjectAction>("Take");
			place.icon = icons[1].gameObject;
			place.objectToPlaceOn = mark;
			SetRenderQueue queue = Action<SetRenderQueue>("Take");
			queue.targetRenderer = king.renderer;
			queue.newRenderQueue = 4000;
			ControlIndicatorAction canFade = Action<ControlIndicatorAction>("Take");
			canFade.indicatorFader = hint;
			canFade.control = ControlIndicatorAction.Control.CanFadeIn;

			// "Give" carries two ControlPlayerAction components: one hands input back, and the
			// other leaves destroy as the only ability.
			Action<ControlPlayerAction>("Give").control = ControlPlayerAction.Control.RelinquishControl;
			Action<ControlPlayerAction>("Give").control = ControlPlayerAction.Control.GrantDestroyBlocks;
			Action<ControlCameraAction>("Give").control = ControlCameraAction.Control.RelinquishControl;
			ControlIconAction start = Action<ControlIconAction>("Give");
			start.control = ControlIconAction.Control.StartFloating;
			start.icon = icons[0];
			ControlIndicatorAction cannotFade = Action<ControlIndicatorAction>("Give");
			cannotFade.indicatorFader = hint;
			cannotFade.control = ControlIndicatorAction.Control.CannotFadeIn;
		});
		CameraFollow follow = Camera.main.GetComponent<CameraFollow>();
		BlockManipulator hands = king.GetComponent<BlockManipulator>();

		// Entering a state applies its effects at once, so the assertions follow without running
		// frames.
		scene.SetState("Take");
		Assert.False(king.GetComponent<InputController>().canRecieveInput);
		Assert.True(follow.holdPosition);
		Assert.False(icons[0].floating);
		// A stopped icon is parented to its own target, and starting it floating again clears the
		// parent.
		Assert.Same(icons[0].target, icons[0].transform.parent);
		Assert.Same(mark, icons[1].target);
		Assert.Equal(mark.position, icons[1].transform.position);
		Assert.Equal(4000, king.renderer.material.renderQueue);
		Assert.True(hint.canFadeIn);

		scene.SetState("Give");
		Assert.True(king.GetComponent<InputController>().canRecieveInput);
		Assert.True(hands.canDestroy && !hands.canCreate && !hands.canMove);
		Assert.False(follow.holdPosition);
		Assert.True(icons[0].floating);
		Assert.Null(icons[0].transform.parent);
		Assert.False(hint.canFadeIn);
	}

	[Fact]
	public void Job11_CutsceneStatesTweenHoldExplodeBurstAndShowTheCollectables()
	{
		GameObject star = null, held = null;
		Transform shelf = null;
		World(4, () =>
		{
			scene = Machine("Idle", "Show", "After");
			// The star starts at (0, 10) with scale 0.5. It gets a renderer for the colour fade
			// and a particle system for the burst.
			star = Scenery.Obj("Star", null, 0, 10, 0.5f, 0.5f);
			star.AddComponent<MeshRenderer>();
			star.AddComponent<ParticleSystem>();
			held = Scenery.Obj("Held");
			shelf = Scenery.Obj("Shelf", null, 20, 10).transform;
			Level level = Scenery.Obj("Level").AddComponent<Level>();
			// With 2 collectables and 1 collected, the shelf should get one collected and one
			// uncollected copy.
			level.numCollectables = 2;
			level.collected = 1;

			TweenObjectToPointAction tween = Action<TweenObjectToPointAction>("Show");
			tween.toTween = star;
			tween.useLocalSpace = false;
			tween.endPosition = new Vector3(4, 10, 0);
			tween.time = 0.2f;
			HoldObjectAtPointAction hold = Action<HoldObjectAtPointAction>("Show");
			hold.toHold = held;
			hold.holdPosition = new Vector3(3, 3, 0);
			TweenMaterialColorAction fade = Action<TweenMaterialColorAction>("Show");
			fade.objectToTween = star;
			fade.tweenTime = 0.2f;
			ExplodeStarAction explode = Action<ExplodeStarAction>("Show");
			explode.star = star;
			explode.explodeTime = 0.2f;
			explode.explodeScale = 3;
			ParticleBurstAction burst = Action<ParticleBurstAction>("Show");
			burst.emitController = star.AddComponent<ParticleEmitController>();
			burst.numParticles = 25;
			ShowCollectablesAction show = Action<ShowCollectablesAction>("Show");
			show.level = level;
			show.timeToShowAll = 0.2f;
			show.range = 4;
			show.collectedType = Scenery.Prefab("Got");
			show.uncollectedType = Scenery.Prefab("Missing");
			show.collectableParent = shelf;
		});

		scene.SetState("Show");
		Run(0.02f);
		Assert.Equal(0.75f, star.transform.localScale.x, 3);
		// By 0.35 s each 0.2 s effect has finished: the star is at its end point, fully
		// transparent, grown past 3, and has emitted all 25 particles.
		Run(0.33f);
		Assert.Equal(new Vector3(4, 10, 0), star.transform.position);
		Assert.Equal(0, star.renderer.material.color.a);
		Assert.InRange(star.transform.localScale.x, 3, 5);
		Assert.Equal(25, star.particleSystem.particleCount);
		Assert.Equal(new Vector3(3, 3, 0), held.transform.position);
		// GetComponentsInChildren lists the shelf's own transform first, and [1..] drops it. That
		// leaves the collected copy ahead of the uncollected one.
		Assert.Equal(new[] { "Got(Clone)", "Missing(Clone)" }, System.Array.ConvertAll(shelf.GetComponentsInChildren<Transform>(), t => t.name)[1..]);
		Assert.Equal(new Vector3(22, 10, 0), shelf.Find("Missing(Clone)").position);

		// Entering a state without the show action clears the shelf within a frame.
		scene.SetState("After");
		Run(0.02f);
		Assert.Single(shelf.GetComponentsInChildren<Transform>());
	}

	[Fact]
	public void Job11_CutsceneStatesSwapTheKingWithAPlaceholderAndTakeHimIntoTheNextRoom()
	{
		GameObject placeholder = null, spare = null;
		Room next = null;
		World(4, () =>
		{
			scene = Machine("Idle", "Out", "Back", "Slide", "Enter");
			next = Scenery.MakeRoom("Room2", 48, room.movableBlockType);
			// The offscreen point at (-50, -50) is where the king and the hidden spare are both
			// sent.
			Scenery.Obj("OffscreenPosition", null, -50, -50);
			// The placeholder starts at x 10 with an IconPosition child. Swapping puts it where
			// the king stood, at x 4, and points the icon at that child.
			placeholder = Scenery.Obj("Placeholder", null, 10, 1.9f);
			Scenery.Obj("IconPosition", placeholder.transform, 10, 3.5f);
			spare = Scenery.Obj("Spare", null, 12, 1.9f);
			Action<SwapPlayerWithPlaceholder>("Out").placeholder = placeholder;
			Action<HidePlaceholderAction>("Out").placeholder = spare;
			Action<SwapPlaceholderWithPlayer>("Back").placeholder = placeholder;
			PlaceObjectAtPosition place = Action<PlaceObjectAtPosition>("Back");
			place.transformToPlace = spare.transform;
			place.targetPosition = placeholder.transform;
			RoomTransitionTweenAction slide = Action<RoomTransitionTweenAction>("Slide");
			slide.startRoom = room;
			slide.finishRoom = next;
			slide.finishPosition = new Vector3(40, 1.9f, 0);
			slide.tweenTime = 0.21f;
			TransitionToRoom enter = Action<TransitionToRoom>("Enter");
			enter.roomToExit = room;
			enter.roomToEnter = next;
		});
		IconControl icon = king.GetComponent<IconSwapper>().icons[0];

		scene.SetState("Out");
		Assert.Equal(new Vector3(4, 1.9f, 0), placeholder.transform.position);
		Assert.Equal(new Vector3(-50, -50, 0), king.transform.position);
		Assert.Same(placeholder.transform.Find("IconPosition"), icon.target);
		Assert.Equal(new Vector3(-50, -50, 0), spare.transform.position);

		// Swapping back puts the king at the placeholder's spot and returns the icon to his own
		// IconPosition. The spare is placed on the placeholder.
		scene.SetState("Back");
		Assert.Equal(new Vector3(4, 1.9f, 0), king.transform.position);
		Assert.Same(king.transform.Find("IconPosition"), icon.target);
		Assert.Equal(placeholder.transform.position, spare.transform.position);

		// Two seconds let the camera settle before its position is used.
		Run(2);
		// The finish is as far from the camera as x 40 is from the second room's camera, at x 48.
		float finish = Camera.main.transform.position.x + 40 - 48;
		scene.SetState("Slide");
		// The 0.21 s slide is finished after 0.3 s.
		Run(0.3f);
		Assert.Equal(finish, king.transform.position.x, 3);
		// Entering the next room makes it the king's current room, turns off the first room's
		// floor and hands its camera area to the camera.
		scene.SetState("Enter");
		Assert.Same(next, king.currentRoom);
		Assert.False(room.transform.Find("Floor").gameObject.activeSelf);
		Assert.Equal(next.cameraArea, Camera.main.GetComponent<CameraFollow>().cameraArea);
	}
}
