/*
 * Runs a room change as a timed sequence: fade out, slide the player, show a message, then fade
 * in. Update steps through State and resets the one timer at each stage. StartTransition stores
 * both warps and, on real time, pauses the game. When the message stage ends, FinishTransitionOut
 * sets the player's room and calls DoWarp on the starting warp. With useRealTime the timer is fed
 * from realtimeSinceStartup, so each stage's start method records a new baseline before resetting
 * the timer.
 */
using UnityEngine;

public class CameraTransitioner : RoomTransition {

	public Transform player;



	public GameObject cameraFaderPrefab;
	public CameraFader fader;
	public TextMesh textMesh;

	public RoomWarp toNotify;
	public RoomWarp toWarp;

	public State state = State.Idle;

	public bool useRealTime = true;

	public bool DEBUG = false;

	void Start()
	{
		if(player == null)
		{
			player = GameObject.FindGameObjectWithTag("Player").transform;
			
		}

		timer = new UTimer();
		if(!fader)
		{
			GameObject g = (GameObject)Instantiate(cameraFaderPrefab);
			g.transform.parent = transform;
			g.transform.localPosition = new Vector3(0,0,5);
			fader = g.GetComponent<CameraFader>();
			// The child FadeMessage also receives the new fader.
			gameObject.GetComponentInChildren<FadeMessage>().fader = g.GetComponent<CameraFader>();
		}

	}

	/// <summary>
	/// Moves the player and camera directly. It exits warp's room, places the player at
	/// warp.nextPosition, resets its movement state, enters the target room, and warps the camera
	/// within that room's cameraArea.
	/// </summary>
	public void StartTransitionOut(RoomWarp warp, RoomWarp warpTo)
	{		
		Room oldRoom = warpTo.room;
		warp.room.ExitRoom(oldRoom);

		player.transform.position = warp.nextPosition;
		player.GetComponent<DontGoThroughThings>().Reset();
		player.GetComponent<EntityMotor>().ClearGrounds();

		warpTo.room.EnterRoom(warp.room);

		
		GetComponent<CameraFollow>().cameraArea = warpTo.room.cameraArea;
		GetComponent<CameraFollow>().WarpToPosition(player.transform.position);
	}

	public enum State
	{
		FadingOut,
		Moving,
		Messaging,
		FadingIn,
		Idle
	}
	float _realTime;
	UTimer timer;

	public float fadeTime;
	public float moveTime;
	public float messageTime;

	void UpdateTimer()
	{
		if(!useRealTime)
		{
			timer.Update(Time.deltaTime);
		}
		
		else
		{
			float newRealTime = Time.realtimeSinceStartup;
			float diff = newRealTime - _realTime;
			timer.Update(diff);
			_realTime = newRealTime;
		}
	}



	/// <summary>
	/// Runs the staged change from startWarp into finishWarp's room, paused when on real time.
	/// </summary>
	public override void StartTransition(RoomWarp startWarp, RoomWarp finishWarp)
	{
		toNotify = startWarp;
		toWarp = finishWarp;
		if(useRealTime)
		{
			GameManager.Instance.PauseGame();
		}
		StartFadeOut();
	}

	public void StartFadeOut()
	{
		Debug.Log("start fade out");
		state = State.FadingOut;
		fader.FadeOut();
		
		if(useRealTime)
		{
			_realTime = Time.realtimeSinceStartup;
		}

		timer.ResetWithDuration(fadeTime);
	}

	public Vector3 currentPosition;
	public Vector3 warpedPosition;
	
	public void StartMove()
	{
		Debug.Log("start move");
		currentPosition = player.transform.position;

		// The destination is this camera's position shifted by the vector from the target room's
		// camera to the warp's next position.
		warpedPosition = transform.position + (toNotify.nextPosition - toWarp.room.roomCamera.transform.position);

		// Both ends share z -9, so the lerp moves the player only in x and y.
		currentPosition.z = -9f;
		warpedPosition.z = -9f;
		
		state = State.Moving;

		if(useRealTime)
		{
			_realTime = Time.realtimeSinceStartup;
		}

		timer.ResetWithDuration(moveTime);
	}


	public int messageNum = 0;

	public void StartMessage()
	{
		Debug.Log("starting message");
		state = State.Messaging;

		// A messageNum of -1 leaves the text mesh unchanged.
		if(messageNum != -1)
		{
			textMesh.text = TransitionMessages.Instance.messages[messageNum];
		}
		
		
		if(useRealTime)
		{
			_realTime = Time.realtimeSinceStartup;
		}

		timer.ResetWithDuration(messageTime);
	}

	public void FinishTransitionOut()
	{
		textMesh.text = string.Empty;
		player.GetComponent<Player>().currentRoom = toWarp.room;
		toNotify.DoWarp();
	}

	public void StartTransitionIn()
	{
		// The fader follows this object's time mode for the fade in.
		fader.realTime = useRealTime;
		StartFadeIn();
	}

	public void StartFadeIn()
	{
		state = State.FadingIn;
		fader.FadeIn();
		
		if(useRealTime)
		{
			_realTime = Time.realtimeSinceStartup;
		}

		timer.ResetWithDuration(fadeTime);
	}

	public void CompleteTransition()
	{
		Debug.Log("complete transition");
		state = State.Idle;

		if(useRealTime)
		{
			GameManager.Instance.UnpauseGame();
		}
	}



	void Update()
	{
		if(DEBUG)
		{
			Debug.Log(gameObject.name + "update: " + state);
		}

		if(state == State.FadingOut)
		{
			Debug.Log("fading out");

			UpdateTimer();



			if(timer.complete)
			{
				StartMove();
			}


		}
		else if(state == State.Moving)
		{
			
			UpdateTimer();

			player.position = Vector3.Lerp(currentPosition,warpedPosition,timer.u_clamped);

			if(timer.complete)
			{
				StartMessage();
			}
		}
		else if(state == State.Messaging)
		{
			UpdateTimer();

			if(timer.complete)
			{
				FinishTransitionOut();
				// The warp and the fade in both begin on the frame the message stage ends.
				StartTransitionIn();
			}
		}
		else if(state == State.FadingIn)
		{
			UpdateTimer();

			if(timer.complete)
			{
				CompleteTransition();
			}

		}
	}




}
