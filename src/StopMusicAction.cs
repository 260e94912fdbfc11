/*
 * On entry tells the AudioManager to stop its music.
 */
using UnityEngine;

public class StopMusicAction : StateComponent
{
	public AudioManager manager;
	
	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		manager.StopMusic();
	}
}
