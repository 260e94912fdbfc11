// The pieces of the start's scene, built in code as a scene file would hold them (blank placeholder art):
// every root stays asleep until Wake, so each script has its fields before its Awake. The tests build their
// scenes from the same pieces.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Scenery
{
	public const int TerrainLayer = 23;
	public static readonly LayerMask Terrain = new LayerMask { value = 1 << TerrainLayer };

	static readonly List<GameObject> asleep = new List<GameObject>();

	/// <summary>Starts an empty scene.</summary>
	public static void Clear()
	{
		asleep.Clear();
		Host.Clear();
	}

	/// <summary>An object placed in world units; a root stays asleep until Wake.</summary>
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float width = 1, float height = 1)
	{
		var g = new GameObject(name);
		if (parent == null)
		{
			g.SetActive(false);
			asleep.Add(g);
		}
		g.transform.parent = parent;
		g.transform.position = new Vector3(x, y, 0);
		g.transform.localScale = new Vector3(width, height, 1);
		return g;
	}

	/// <summary>Wakes every root built since the last Wake, in the order they were built.</summary>
	public static void Wake()
	{
		foreach (GameObject root in asleep.ToArray())
			root.SetActive(true);
		asleep.Clear();
	}

	public static GameObject Prefab(string name)
	{
		var g = new GameObject(name);
		Host.Prefab(g);
		return g;
	}

	public static GameObject Solid(string name, Transform parent, float x, float y, float width, float height)
	{
		GameObject g = Obj(name, parent, x, y, width, height);
		g.layer = TerrainLayer;
		g.AddComponent<Collider>();
		g.AddComponent<MeshRenderer>();
		return g;
	}

	/// <summary>A block body on the Terrain layer, its 3 × 3 box and a particle system as children.</summary>
	public static GameObject Block(GameObject g, string tag)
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

	/// <summary>A trigger 1 × 4 over the floor that warps what walks into it in direction.</summary>
	public static RoomWarp Warp(string name, Room room, float x, float direction, bool fade)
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

	/// <summary>Warps both ways where the first room meets the second: right into it (fading if fade), and back at once.</summary>
	public static (RoomWarp toSecond, RoomWarp toFirst) Warps(Room first, Room second, bool fade)
	{
		RoomWarp toSecond = Warp("WarpRight", first, 31.5f, 1, fade);
		RoomWarp toFirst = Warp("WarpLeft", second, 32.5f, -1, false);
		toSecond.jumpTo = toFirst;
		toFirst.jumpTo = toSecond;
		return (toSecond, toFirst);
	}

	/// <summary>A room 32 × 18 centred at (x, 9): a floor whose top is at y = 1, and the point its camera looks from.</summary>
	public static Room MakeRoom(string name, float x, GameObject blockPrefab)
	{
		GameObject g = Obj(name, null, x, 9);
		g.tag = "Room";
		Room room = g.AddComponent<Room>();
		room.gridSquares = new Vector2(0.5f, 0.5f);
		room.movableBlockType = blockPrefab;
		room.roomCamera = Obj("RoomCamera", g.transform, x, 9);
		Solid("Floor", g.transform, x, 0.5f, 32, 1);
		return room;
	}

	/// <summary>A level holding one collectable at x on the floor, with a sound and a message to show.</summary>
	public static Level Level(Transform room, float x, int messageNum)
	{
		Level level = Obj("Level", room, x, 1.5f).AddComponent<Level>();
		level.numCollectables = 1;
		GameObject coin = Obj("Coin", level.transform, x, 1.5f, 0.5f, 0.5f);
		coin.AddComponent<Collider>().isTrigger = true;
		coin.AddComponent<MeshRenderer>();
		Collectable collectable = coin.AddComponent<Collectable>();
		collectable.collectTweenTime = 0.3f;
		collectable.messageNum = messageNum;
		collectable.sound = Clip("chime", 0.5f);
		return level;
	}

	public static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

	/// <summary>GameManager (its default transition a FadeAndTweenRoomTransition), GridManager, TransitionMessages, QuitOnEscape.</summary>
	public static GameManager Game()
	{
		GameObject game = Obj("GameManager");
		GameManager manager = game.AddComponent<GameManager>();
		manager.defaultTransition = game.AddComponent<FadeAndTweenRoomTransition>();
		game.AddComponent<GridManager>().gridLayer = Terrain;
		game.AddComponent<TransitionMessages>().messagesText =
			new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Messages.txt")));
		game.AddComponent<QuitOnEscape>();
		return manager;
	}

	/// <summary>On an object named "AudioManager": two music sources and two others.</summary>
	public static AudioManager Audio()
	{
		AudioManager audio = Obj("AudioManager").AddComponent<AudioManager>();
		audio.source1 = audio.gameObject.AddComponent<AudioSource>();
		audio.source2 = audio.gameObject.AddComponent<AudioSource>();
		audio.otherSources = new[] { audio.gameObject.AddComponent<AudioSource>(), audio.gameObject.AddComponent<AudioSource>() };
		return audio;
	}

	/// <summary>The main camera over the first room, with CameraFollow, a CameraTransitioner and its fader, and a FadeMessage child.</summary>
	public static CameraTransitioner MainCamera()
	{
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
		FadeMessage message = text.AddComponent<FadeMessage>();
		message.fadeTime = 0.3f;
		message.spellOutSpeed = 0.05f;
		message.spellOutSpeedMultiplier = 4;
		return transitioner;
	}

	/// <summary>The king, 1 × 1.8, standing at x on the floor, with his three ability icons (push, create, destroy).</summary>
	public static Player King(float x, GameObject createdBlockPrefab)
	{
		GameObject king = Obj("Player", null, x, 1.9f, 1, 1.8f);
		king.tag = "Player";
		king.layer = CollisionLayerManager.Player;
		king.AddComponent<MeshRenderer>();
		king.AddComponent<Collider>();
		// Heavier than the default so the held jump's hang force stays below gravity.
		king.AddComponent<Rigidbody>().mass = 2;
		EntityMotor motor = king.AddComponent<EntityMotor>();
		motor.jumpStartImpulse = 10;
		motor.jumpHangImpulse = 10;
		king.AddComponent<InputController>();
		king.AddComponent<EntityAnimator>();
		king.AddComponent<Animator>();
		Player player = king.AddComponent<Player>();
		BlockManipulator hands = king.AddComponent<BlockManipulator>();
		hands.createdBlockType = createdBlockPrefab;
		hands.moveCooldownTime = 0.3f;
		hands.createCooldownTime = 0.5f;
		hands.destroyCooldownTime = 0.5f;
		king.AddComponent<DamageTaker>();
		king.AddComponent<Blinker>();
		king.AddComponent<Entity>();
		king.AddComponent<DontGoThroughThings>().layerMask = Terrain;
		IconSwapper swapper = king.AddComponent<IconSwapper>();
		swapper.activeTarget = Obj("IconPosition", king.transform, x, 3.5f).transform;
		swapper.holdingTarget = Obj("IconHold", king.transform, x - 1, 3.5f).transform;
		swapper.canSwap = true;
		string[] iconNames = { "PushIcon", "CreateIcon", "DestroyIcon" };
		swapper.icons = new IconControl[iconNames.Length];
		for (int i = 0; i < iconNames.Length; i++)
		{
			GameObject icon = Obj(iconNames[i], null, x - i, 3.5f, 0.5f, 0.5f);
			icon.tag = "Icon";
			icon.AddComponent<MeshRenderer>();
			swapper.icons[i] = icon.AddComponent<IconControl>();
			swapper.icons[i].target = i == 0 ? swapper.activeTarget : swapper.holdingTarget;
			swapper.icons[i].moveVel = 5;
			swapper.icons[i].turnRange = 30;
		}
		return player;
	}

	/// <summary>
	/// The title machine: Start goes to Continue when a save has enabled it, else to NewGame; there Return or
	/// Space goes to Intro, which enables continue, saves, gives the king control and starts the music.
	/// </summary>
	public static StateMachine Title(AudioManager audio)
	{
		GameObject machine = Obj("Title");
		StateMachine title = machine.AddComponent<StateMachine>();
		machine.AddComponent<StateMachineRunner>().stateMachine = title;
		GameObject start = Obj("Start", machine.transform);
		GameObject newGame = Obj("NewGame", machine.transform);
		GameObject continueGame = Obj("Continue", machine.transform);
		GameObject intro = Obj("Intro", machine.transform);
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
		return title;
	}
}
