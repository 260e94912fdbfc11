/*
 * Moves an object in a straight line from its position on entry to endPosition over time, in local
 * or world space.
 */
using UnityEngine;

public class TweenObjectToPointAction : StateComponent
{
	public bool useLocalSpace = true;
	
	public GameObject toTween;
	
	public Vector3 endPosition;
	public float time;
	
	private Vector3 startPosition;
	
	private UTimer timer;
	
	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		if (!toTween)
		{
			// With no object configured, the machine's target is tweened instead; that fallback is
			// stored and kept for later entries.
			toTween = target;
		}
		
		if (useLocalSpace)
			startPosition = toTween.transform.localPosition;
		else
			startPosition = toTween.transform.position;
		
		timer = new UTimer(time);
	}
	
	public override void UpdateState (GameObject target, StateMachine machine, float delta)
	{
		timer.Update(delta);
		
		// Uses u_clamped, so the object stops at endPosition.
		if (useLocalSpace)
			toTween.transform.localPosition =
				Vector3.Lerp(startPosition, endPosition, timer.u_clamped);
		else
			toTween.transform.position = 
				Vector3.Lerp(startPosition, endPosition, timer.u_clamped);
	}
}
