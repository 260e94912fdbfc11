/*
 * Switches the machine to targetState on a named button's press or release. Update latches the
 * input event, and UpdateState consumes the latch.
 */
using UnityEngine;

public class ButtonTransition : StateComponent
{
	public GameObject targetState;
	
	public enum ButtonAction{ Press, Release,}
	public ButtonAction transitionOn = ButtonAction.Press;
	
	public bool activated;
	
	public string buttonName;
	
	void Update()
	{
		if (transitionOn == ButtonAction.Press && Input.GetButtonDown(buttonName))
		{
			activated = true;
		}
		else if (transitionOn == ButtonAction.Release && Input.GetButtonUp(buttonName))
		{
			activated = true;
		}
	}
	
	
	 
	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		// Drops any latch set before this state was entered, so an earlier press cannot trigger
		// it.
		activated = false;
	}
	
	public override void UpdateState (GameObject target, StateMachine machine, float delta)
	{
		if (activated)
		{
			machine.SetState(targetState);
			activated = false;
		}
	}
}
