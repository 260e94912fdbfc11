/*
 * On each update while active, writes holdPosition into toHold's world position.
 */
using UnityEngine;

public class HoldObjectAtPointAction : StateComponent
{
	public GameObject toHold;
	public Vector3 holdPosition;
	
	public override void UpdateState (GameObject target, StateMachine machine, float delta)
	{
		toHold.transform.position = holdPosition;
	}
}
