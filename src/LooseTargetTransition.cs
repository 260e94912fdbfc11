/*
 * Switches to transitionTo once this object is farther than distance from targetTransform.
 */
using UnityEngine;

public class LooseTargetTransition : StateComponent
{
	public Transform targetTransform;
	public float distance;
	
	public GameObject transitionTo;
	
	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		// A GameObject passed as entry data replaces the target; any other data keeps the
		// configured one.
		GameObject d = data as GameObject;
		if (d)
			targetTransform = d.transform;
	}
	
	public override void UpdateState (GameObject target, StateMachine machine, float delta)
	{
		if (Vector3.Distance(targetTransform.position, transform.position) > distance)
		{
			machine.SetState(transitionTo);
		}
	}
}
