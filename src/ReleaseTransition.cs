/*
 * Switches to transitionTo after the left mouse button is released. Update latches the release,
 * and UpdateState checks it.
 */
using UnityEngine;

public class ReleaseTransition : StateComponent
{
	public GameObject transitionTo;
	
	private bool released;
	
	void Update()
	{
		if (Input.GetMouseButtonUp(0))
			released = true;
	}
	
	public override void UpdateState (GameObject target, StateMachine machine, float delta)
	{
		if (released)
		{
			machine.SetState(transitionTo);
		}
	}
}
