/*
 * On entry exits roomToExit toward roomToEnter, enters roomToEnter from roomToExit, then gives the
 * main camera's CameraFollow roomToEnter's area.
 */
using UnityEngine;

public class TransitionToRoom : StateComponent
{	
	public Room roomToExit;
	public Room roomToEnter;
	
	public float waitTime = 1;
	public float fadeTimer = .5f;
	
	private UTimer timer;
	
	private bool fadedIn;
	
	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		roomToExit.ExitRoom(roomToEnter);
		roomToEnter.EnterRoom(roomToExit);
		Camera.main.GetComponent<CameraFollow>().cameraArea = roomToEnter.cameraArea;
	}
}
