// The project's start. It plays the engine's part for the game's scripts: builds one small scene in code, as a
// scene file would hold it (blank placeholder art), turns typed lines into keys, runs the frames on the engine
// stand-in in stubs/, and prints one line of what the game does after each input line.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	const float FrameTime = 0.02f;

	static int frame;
	static Player player;
	static StateMachine title;
	static FadeMessage message;

	/// <summary>
	/// Two rooms side by side, each with a floor, a wall, a block and a warp to the other; in the first a
	/// pillar and a level with a collectable. Then the king, the camera, the audio and the title machine.
	/// </summary>
	static void BuildScene()
	{
		Scenery.Game();
		AudioManager audio = Scenery.Audio();
		message = Scenery.MainCamera().GetComponentInChildren<FadeMessage>();
		GameObject movablePrefab = Scenery.Block(Scenery.Prefab("MovableBlock"), "MovableBlock");
		player = Scenery.King(4, Scenery.Block(Scenery.Prefab("CreatedBlock"), "CreatedBlock"));
		player.GetComponent<InputController>().canRecieveInput = false;

		Room first = Scenery.MakeRoom("Room1", 16, movablePrefab);
		Scenery.Solid("WallLeft", first.transform, 0.5f, 9, 1, 18);
		Scenery.Solid("Pillar", first.transform, 16.5f, 2.5f, 1, 3);
		Scenery.Block(Scenery.Obj("Block", first.transform, 12.5f, 2.5f), "MovableBlock");
		Scenery.Level(first.transform, 2, 0);

		Room second = Scenery.MakeRoom("Room2", 48, movablePrefab);
		Scenery.Solid("WallRight", second.transform, 63.5f, 9, 1, 18);
		Scenery.Block(Scenery.Obj("Block", second.transform, 44.5f, 2.5f), "MovableBlock");
		Scenery.Warps(first, second, true);

		title = Scenery.Title(audio);

		Scenery.Wake();
	}

	static string Show(Vector3 v) => string.Format("({0:0.0}, {1:0.0})", v.x, v.y);

	static string State()
	{
		BlockManipulator hands = player.GetComponent<BlockManipulator>();
		var blocks = new List<string>();
		foreach (string tag in new[] { "MovableBlock", "CreatedBlock" })
			foreach (GameObject block in GameObject.FindGameObjectsWithTag(tag))
				blocks.Add(Show(block.transform.position));
		return string.Format("frame {0} | king {1} {2} | room {3} | camera {4} | push {5} create {6} destroy {7} | blocks {8} | fader {9} | message \"{10}\" | paused {11} | title {12}",
			frame, Show(player.transform.position), player.GetComponent<EntityMotor>().grounded ? "grounded" : "in the air",
			player.currentRoom ? player.currentRoom.name : "-", Show(Camera.main.transform.position), hands.canMove, hands.canCreate, hands.canDestroy,
			string.Join(" ", blocks), Camera.main.GetComponent<CameraTransitioner>().fader.state,
			message.messageText && message.messageText.renderer.enabled ? message.messageText.text : "", GameManager.Instance.paused, title.currentState.name);
	}

	/// <summary>Each line names keys to hold and, last, how many frames to run (one if none); "wait" holds no key.</summary>
	public static void Main()
	{
		BuildScene();
		Host.Frame(FrameTime);
		frame++;
		Console.WriteLine(State());
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			var keys = new List<KeyCode>();
			int frames = 1;
			foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			{
				if (int.TryParse(word, out int count))
					frames = count;
				else if (Enum.TryParse(word, true, out KeyCode key))
					keys.Add(key);
				else if (word != "wait")
					Console.WriteLine("unknown key: " + word);
			}
			keys.ForEach(Host.Press);
			for (int i = 0; i < frames && !Host.quit; i++, frame++)
				Host.Frame(FrameTime);
			keys.ForEach(Host.Release);
			Console.WriteLine(State());
		}
	}
}
