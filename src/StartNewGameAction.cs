/*
 * After Space or Return is pressed following entry, sets the separate introMachine, not the
 * calling machine, to introState.
 */
using UnityEngine;

public class StartNewGameAction : StateComponent
{
	public StateMachine introMachine;
	public GameObject introState;
	
	private bool _keyPressed;
	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
			_keyPressed = true;
	}
	
	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		_keyPressed = false;
	}
	
	public override void UpdateState (GameObject target, StateMachine machine, float delta)
	{
		if (_keyPressed)
			introMachine.SetState(introState);
	}
}
