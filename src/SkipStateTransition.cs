/*
 * Calls SetState with transitionTo from UpdateState while firstUpdate is true, as it is initially.
 */
using UnityEngine;

public class SkipStateTransition : StateComponent
{
	public GameObject transitionTo;
	
	private bool firstUpdate = true;
	
	public override void UpdateState (GameObject target, StateMachine machine, float delta)
	{
		if (firstUpdate)
			machine.SetState(transitionTo);
	}
}
