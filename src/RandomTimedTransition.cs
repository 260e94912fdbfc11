/*
 * Waits a random time between minTime and maxTime, drawn again on each entry, then switches to
 * targetState.
 */
using UnityEngine;

public class RandomTimedTransition : StateComponent
{
	public GameObject targetState;
	
	public float minTime;
	public float maxTime;
	
	private UTimer timer;
	
	public bool debug;
	
	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		timer = new UTimer(Random.Range(minTime, maxTime));
	}
	
	public override void UpdateState (GameObject target, StateMachine machine, float delta)
	{
		timer.Update(delta);
		
		if (debug)
		{
			// Logs the seconds elapsed on each update when debug is on.
			Debug.Log(timer.elapsed);
		}
		
		if (timer.complete)
		{
			machine.SetState(targetState);
		}
	}
}
