/*
 * Switches to targetState once the machine's target comes within distance of a goal. The goal is
 * targetTransform's position when one is set, and otherwise the fixed targetPoint.
 */
using UnityEngine;

public class ProximityTransition : StateComponent
{
	public Transform targetTransform;
	public Vector3 targetPoint;
	public GameObject targetState;
	public float distance;
	
	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		// A Transform passed as entry data becomes the goal; any other data leaves the goal
		// unchanged.
		Transform t = data as Transform;
		if (t)
		{
			targetTransform = t;
		}
	}
	
	public override void UpdateState (GameObject target, StateMachine machine, float delta)
	{
		Vector3 toCheck = targetPoint;
		if (targetTransform != null)
			toCheck = targetTransform.position;
		
		if (Vector3.Distance(target.transform.position, toCheck) < distance)
		{
			machine.SetState(targetState);
		}
	}
}
