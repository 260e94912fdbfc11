/*
 * Scales the star uniformly from its scale on entry to explodeScale over explodeTime seconds of
 * state updates.
 */
using UnityEngine;

public class ExplodeStarAction : StateComponent
{
	public GameObject star;
	public float explodeTime;
	public float explodeScale;
	
	private float startScale;
	
	private UTimer timer;
	
	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		// Only the x component is read, so a non-uniform starting scale becomes uniform.
		startScale = star.transform.localScale.x;
		timer = new UTimer(explodeTime);
	}
	
	public override void UpdateState (GameObject target, StateMachine machine, float delta)
	{
		timer.Update(delta);
		
		// Vector3.Lerp clamps timer.u to 0..1, so the scale stays at explodeScale once explodeTime
		// has passed.
		star.transform.localScale = 
			Vector3.Lerp(Vector3.one * startScale, Vector3.one * explodeScale, timer.u);
	}
}
