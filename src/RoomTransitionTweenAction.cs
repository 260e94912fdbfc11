/*
 * Slides the Player-tagged object from where it stands to a goal tied to the finish room over
 * tweenTime. The goal is worked out once, on entry.
 */
using UnityEngine;

public class RoomTransitionTweenAction : StateComponent
{
	public Room startRoom;
	public Room finishRoom;
	
	public Vector3 finishPosition;
	public float tweenTime;
	
	private Vector3 _startPosition;
	private Vector3 _finishPosition;
	
	private GameObject _player;
	private GameObject _camera;
	
	private UTimer _timer;
	
	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		_player = GameObject.FindGameObjectWithTag("Player");
		_camera = Camera.main.gameObject;
		
		_startPosition = _player.transform.position;
		
		// The goal is the camera's current position plus finishPosition, minus where CameraFollow
		// would clamp finishPosition inside finishRoom's area. For example, camera at 0 with
		// finishPosition 10 clamped to 8 gives 2.
		_finishPosition = _camera.transform.position + finishPosition - 
			_camera.GetComponent<CameraFollow>().ClampPositionForArea(finishPosition, finishRoom.cameraArea);
		
		_timer = new UTimer(tweenTime);
	}
	
	public override void UpdateState (GameObject target, StateMachine machine, float delta)
	{
		// The update that completes the timer puts the player on the finish; later ones write nothing.
		if (!_timer.complete)
		{
			_timer.Update(delta);
			_player.transform.position = Vector3.Lerp(_startPosition, _finishPosition, _timer.u_clamped);
		}
	}
}
