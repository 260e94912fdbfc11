using System;
using UnityEngine;
using Xunit;

// The engine stand-in is one static scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene, builds what it needs from the start's Scenery pieces, and plays the
/// engine's part through the stand-in's host calls.
/// </summary>
public abstract class Play
{
	protected GameManager game;
	protected CameraTransitioner view;
	protected Player king;
	protected Room room;

	protected Play()
	{
		Scenery.Clear();
		Screen.width = 1920;
		Screen.height = 1080;
	}

	/// <summary>
	/// The start's first room (x 0..32, floor top at y 1) with the game's managers, the camera and the king
	/// standing at x; more builds the rest of the scene before all of it wakes. The room is entered at once.
	/// </summary>
	protected void World(float kingX, Action more = null)
	{
		game = Scenery.Game();
		view = Scenery.MainCamera();
		GameObject blockPrefab = Scenery.Block(Scenery.Prefab("MovableBlock"), "MovableBlock");
		king = Scenery.King(kingX, Scenery.Block(Scenery.Prefab("CreatedBlock"), "CreatedBlock"));
		room = Scenery.MakeRoom("Room1", 16, blockPrefab);
		more?.Invoke();
		Scenery.Wake();
		Run(0.1f);
	}

	/// <summary>Frames of 0.02 s, one fixed step each.</summary>
	protected static void Run(float seconds)
	{
		for (float t = 0; t < seconds - 1e-4f; t += 0.02f)
			Host.Frame(0.02f);
	}

	/// <summary>Holds the key for that long, then lets it go.</summary>
	protected static void Hold(KeyCode key, float seconds)
	{
		Host.Press(key);
		Run(seconds);
		Host.Release(key);
	}

	/// <summary>Presses the key for one frame, then releases it for another.</summary>
	protected static void Tap(KeyCode key)
	{
		Hold(key, 0.02f);
		Run(0.02f);
	}

	protected static GameObject Find(string tag) => GameObject.FindGameObjectWithTag(tag);

	/// <summary>A machine run by a StateMachineRunner on its fixed step, a child state per name; it starts in the first.</summary>
	protected static StateMachineRunner Machine(params string[] states)
	{
		GameObject g = Scenery.Obj("Machine");
		StateMachineRunner runner = g.AddComponent<StateMachineRunner>();
		runner.stateMachine = g.AddComponent<StateMachine>();
		foreach (string state in states)
			Scenery.Obj(state, g.transform);
		runner.stateMachine.currentState = g.transform.Find(states[0]).gameObject;
		return runner;
	}

	protected static GameObject State(StateMachineRunner runner, string name) => runner.transform.Find(name).gameObject;
}
