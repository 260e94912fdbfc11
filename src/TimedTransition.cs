/*
 * Switches to targetState once time seconds of state updates have built up; the count restarts on
 * each entry.
 */
using UnityEngine;

public class TimedTransition : StateComponent
{
	public GameObject targetState;
	public float time;
	
	private UTimer timer;
	
	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		timer = new UTimer(time);
	}
	
	public override void UpdateState (GameObject target, StateMachine machine, float delta)
	{
		timer.Update(delta);
		
		if (timer.complete)
		{
			machine.SetState(targetState);
		}
	}
}
