// The project's start. It plays the engine's part for the game's scripts: builds one small scene in code, as a
// scene file would hold it (blank placeholder art), turns typed lines into keys, runs the frames on the engine
// stand-in in stubs/, and prints one line of what the game does after each input line.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Program
{
	const int TerrainLayer = 23;
	const float FrameTime = 0.02f;

	static readonly List<GameObject> roots = new List<GameObject>();
	static int frame;
	static Player player;
	static StateMachine title;
	static FadeMessage message;

	/// <summary>An object placed in world units; a root stays asleep until the whole scene is built.</summary>
	static GameObject Obj(string name, Transform parent, float x, float y, float width = 1, float height = 1)
	{
		var g = new GameObject(name);
		if (parent == null)
		{
			g.SetActive(false);
			roots.Add(g);
		}
		g.transform.parent = parent;
		g.transform.position = new Vector3(x, y, 0);
		g.transform.localScale = new Vector3(width, height, 1);
		return g;
	}

	static GameObject Prefab(string name)
	{
		var g = new GameObject(name);
		Host.Prefab(g);
		return g;
	}

	static GameObject Solid(string name, Transform room, float x, float y, float width, float height)
	{
		GameObject g = Obj(name, room, x, y, width, height);
		g.layer = TerrainLayer;
		g.AddComponent<Collider>();
		g.AddComponent<MeshRenderer>();
		return g;
	}

	/// <summary>A block body on the Terrain layer, its 3 × 3 box and a particle system as children.</summary>
	static GameObject Block(GameObject g, string tag)
	{
		g.tag = tag;
		g.layer = TerrainLayer;
		g.AddComponent<Rigidbody>();
		g.AddComponent<MovableBlock>();
		foreach (string part in new[] { "Box", "Sparks" })
		{
			var child = new GameObject(part) { layer = TerrainLayer };
			child.transform.parent = g.transform;
			child.transform.localPosition = Vector3.zero;
			child.transform.localScale = part == "Box" ? new Vector3(3, 3, 1) : Vector3.one;
		}
		g.transform.Find("Box").gameObject.AddComponent<Collider>();
		g.transform.Find("Box").gameObject.AddComponent<MeshRenderer>();
		g.transform.Find("Sparks").gameObject.AddComponent<ParticleSystem>();
		return g;
	}

	static RoomWarp Warp(string name, Room room, float x, float direction, bool fade)
	{
		GameObject g = Obj(name, room.transform, x, 3, 1, 4);
		g.AddComponent<Collider>().isTrigger = true;
		RoomWarp warp = g.AddComponent<RoomWarp>();
		warp.room = room;
		warp.doTransition = fade;
		warp.direction = new Vector2(direction, 0);
		warp.translate = new Vector3(2 * direction, 0, 0);
		return warp;
	}

	static Room MakeRoom(string name, float x, GameObject blockPrefab)
	{
		GameObject g = Obj(name, null, x, 9);
		g.tag = "Room";
		Room room = g.AddComponent<Room>();
		room.gridSquares = new Vector2(0.5f, 0.5f);
		room.movableBlockType = blockPrefab;
		room.roomCamera = GameObject.FindGameObjectWithTag("MainCamera");
		Solid("Floor", g.transform, x, 0.5f, 32, 1);
		return room;
	}

	static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

	static void BuildScene()
	{
		string here = AppContext.BaseDirectory;

		GameObject game = Obj("GameManager", null, 0, 0);
		GameManager manager = game.AddComponent<GameManager>();
		manager.defaultTransition = game.AddComponent<FadeAndTweenRoomTransition>();
		game.AddComponent<GridManager>().gridLayer = new LayerMask { value = 1 << TerrainLayer };
		game.AddComponent<TransitionMessages>().messagesText = new TextAsset(File.ReadAllText(Path.Combine(here, "Messages.txt")));
		game.AddComponent<QuitOnEscape>();

		AudioManager audio = Obj("AudioManager", null, 0, 0).AddComponent<AudioManager>();
		audio.source1 = audio.gameObject.AddComponent<AudioSource>();
		audio.source2 = audio.gameObject.AddComponent<AudioSource>();
		audio.otherSources = new[] { audio.gameObject.AddComponent<AudioSource>(), audio.gameObject.AddComponent<AudioSource>() };

		GameObject faderPrefab = Prefab("CameraFader");
		faderPrefab.AddComponent<MeshRenderer>();
		faderPrefab.AddComponent<CameraFader>();

		GameObject cameraObject = Obj("Main Camera", null, 16, 9);
		cameraObject.tag = "MainCamera";
		cameraObject.transform.position = new Vector3(16, 9, -10);
		cameraObject.AddComponent<Camera>().orthographicSize = 9;
		cameraObject.AddComponent<CameraFollow>();
		CameraTransitioner transitioner = cameraObject.AddComponent<CameraTransitioner>();
		transitioner.cameraFaderPrefab = faderPrefab;
		GameObject text = Obj("FadeMessage", cameraObject.transform, 16, 9);
		transitioner.textMesh = text.AddComponent<TextMesh>();
		text.AddComponent<MeshRenderer>().enabled = false;
		message = text.AddComponent<FadeMessage>();
		message.fadeTime = 0.3f;
		message.spellOutSpeed = 0.05f;
		message.spellOutSpeedMultiplier = 4;

		GameObject movablePrefab = Block(Prefab("MovableBlock"), "MovableBlock");
		GameObject createdPrefab = Block(Prefab("CreatedBlock"), "CreatedBlock");

		GameObject king = Obj("Player", null, 4, 1.9f, 1, 1.8f);
		king.tag = "Player";
		king.layer = CollisionLayerManager.Player;
		king.AddComponent<MeshRenderer>();
		king.AddComponent<Collider>();
		// Heavier than the default so the held jump's hang force stays below gravity.
		king.AddComponent<Rigidbody>().mass = 2;
		EntityMotor motor = king.AddComponent<EntityMotor>();
		motor.jumpStartImpulse = 10;
		motor.jumpHangImpulse = 10;
		king.AddComponent<InputController>().canRecieveInput = false;
		king.AddComponent<EntityAnimator>();
		king.AddComponent<Animator>();
		player = king.AddComponent<Player>();
		BlockManipulator hands = king.AddComponent<BlockManipulator>();
		hands.createdBlockType = createdPrefab;
		hands.moveCooldownTime = 0.3f;
		hands.createCooldownTime = 0.5f;
		hands.destroyCooldownTime = 0.5f;
		king.AddComponent<DamageTaker>();
		king.AddComponent<Blinker>();
		king.AddComponent<Entity>();
		king.AddComponent<DontGoThroughThings>().layerMask = new LayerMask { value = 1 << TerrainLayer };
		IconSwapper swapper = king.AddComponent<IconSwapper>();
		swapper.activeTarget = Obj("IconPosition", king.transform, 4, 3.5f).transform;
		swapper.holdingTarget = Obj("IconHold", king.transform, 3, 3.5f).transform;
		swapper.canSwap = true;
		string[] iconNames = { "PushIcon", "CreateIcon", "DestroyIcon" };
		swapper.icons = new IconControl[iconNames.Length];
		for (int i = 0; i < iconNames.Length; i++)
		{
			GameObject icon = Obj(iconNames[i], null, 4 - i, 3.5f, 0.5f, 0.5f);
			icon.tag = "Icon";
			icon.AddComponent<MeshRenderer>();
			swapper.icons[i] = icon.AddComponent<IconControl>();
			swapper.icons[i].target = i == 0 ? swapper.activeTarget : swapper.holdingTarget;
			swapper.icons[i].moveVel = 5;
			swapper.icons[i].turnRange = 30;
		}

		Room first = MakeRoom("Room1", 16, movablePrefab);
		Solid("WallLeft", first.transform, 0.5f, 9, 1, 18);
		Solid("Pillar", first.transform, 16.5f, 2.5f, 1, 3);
		Block(Obj("Block", first.transform, 12.5f, 2.5f), "MovableBlock");
		GameObject level = Obj("Level", first.transform, 2, 1.5f);
		level.AddComponent<Level>().numCollectables = 1;
		GameObject coin = Obj("Coin", level.transform, 2, 1.5f, 0.5f, 0.5f);
		coin.AddComponent<Collider>().isTrigger = true;
		coin.AddComponent<MeshRenderer>();
		Collectable collectable = coin.AddComponent<Collectable>();
		collectable.collectTweenTime = 0.3f;
		collectable.messageNum = 0;
		collectable.sound = Clip("chime", 0.5f);

		Room second = MakeRoom("Room2", 48, movablePrefab);
		Solid("WallRight", second.transform, 63.5f, 9, 1, 18);
		Block(Obj("Block", second.transform, 44.5f, 2.5f), "MovableBlock");
		RoomWarp toSecond = Warp("WarpRight", first, 31.5f, 1, true);
		RoomWarp toFirst = Warp("WarpLeft", second, 32.5f, -1, false);
		toSecond.jumpTo = toFirst;
		toFirst.jumpTo = toSecond;

		GameObject machine = Obj("Title", null, 0, 0);
		title = machine.AddComponent<StateMachine>();
		machine.AddComponent<StateMachineRunner>().stateMachine = title;
		GameObject start = Obj("Start", machine.transform, 0, 0);
		GameObject newGame = Obj("NewGame", machine.transform, 0, 0);
		GameObject continueGame = Obj("Continue", machine.transform, 0, 0);
		GameObject intro = Obj("Intro", machine.transform, 0, 0);
		ContinueEnabledTransition check = start.AddComponent<ContinueEnabledTransition>();
		check.continueEnabledState = continueGame;
		check.continueDisabledState = newGame;
		StartNewGameAction startNew = newGame.AddComponent<StartNewGameAction>();
		startNew.introMachine = title;
		startNew.introState = intro;
		ContinueGameAction resume = continueGame.AddComponent<ContinueGameAction>();
		resume.introMachine = title;
		resume.introState = intro;
		intro.AddComponent<EnableContinueAction>();
		intro.AddComponent<SaveGameAction>().saveState = SaveGameAction.SaveState.Intro;
		intro.AddComponent<ControlPlayerAction>().control = ControlPlayerAction.Control.RelinquishControl;
		AudioCrossfadeAction music = intro.AddComponent<AudioCrossfadeAction>();
		music.manager = audio;
		music.clip = Clip("theme", 120);
		music.crossfadeTime = 1;
		title.currentState = start;

		foreach (GameObject root in roots)
			root.SetActive(true);
	}

	static string Show(Vector3 v) => string.Format("({0:0.0}, {1:0.0})", v.x, v.y);

	static string State()
	{
		BlockManipulator hands = player.GetComponent<BlockManipulator>();
		var blocks = new List<string>();
		foreach (string tag in new[] { "MovableBlock", "CreatedBlock" })
			foreach (GameObject block in GameObject.FindGameObjectsWithTag(tag))
				blocks.Add(Show(block.transform.position));
		return string.Format("frame {0} | king {1} {2} | room {3} | push {4} create {5} destroy {6} | blocks {7} | fader {8} | message \"{9}\" | paused {10} | title {11}",
			frame, Show(player.transform.position), player.GetComponent<EntityMotor>().grounded ? "grounded" : "in the air",
			player.currentRoom ? player.currentRoom.name : "-", hands.canMove, hands.canCreate, hands.canDestroy,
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
