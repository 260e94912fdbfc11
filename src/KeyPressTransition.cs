/*
 * Switches to transitionToState while key is held. Update tracks the key going down and up, and
 * UpdateState checks the flag.
 */
using UnityEngine;
 
public class KeyPressTransition : StateComponent
{
	public GameObject transitionToState;
	public KeyCode key;
	
	private bool keyPressed;
	
	void Update()
	{
		if (Input.GetKeyDown(key))
			keyPressed = true;
		if (Input.GetKeyUp(key))
			keyPressed = false;
	}
	
	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		// A key already held on entry is ignored until it is pressed again.
		keyPressed = false;
	}
	
	public override void UpdateState (GameObject target, StateMachine machine, float delta)
	{
		if (keyPressed)
		{
			machine.SetState(transitionToState);
		}
	}
}
