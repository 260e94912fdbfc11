/*
 * Switches to transitionTo after a left mouse button press. Update latches the press, and
 * UpdateState checks it.
 */
using UnityEngine;

public class PressTransition : StateComponent
{
	public GameObject transitionTo;
	
	private bool pressed;
	
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
			pressed = true;
	}
	
	public override void UpdateState (GameObject target, StateMachine machine, float delta)
	{
		if (pressed)
		{
			machine.SetState(transitionTo);
		}
	}
}
