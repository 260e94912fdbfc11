/*
 * On entry copies targetPosition's world position onto transformToPlace once; rotation is left
 * untouched.
 */
using UnityEngine;

public class PlaceObjectAtPosition : StateComponent
{
	public Transform transformToPlace;
	public Transform targetPosition;

	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		transformToPlace.position = targetPosition.position;
	}
}
