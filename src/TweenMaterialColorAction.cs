/*
 * Fades objectToTween's material color from startColor to endColor over tweenTime. By default it
 * goes from opaque white to transparent white.
 */
using UnityEngine;

public class TweenMaterialColorAction : StateComponent
{
	public GameObject objectToTween;
	
	public Color startColor = Color.white;
	public Color endColor = new Color(1,1,1,0);
	
	public float tweenTime;
	public bool startWithCurrentColor;
	
	private UTimer timer;
	
	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		timer = new UTimer(tweenTime);
		
		if (startWithCurrentColor)
		{
			// Overwrites the serialized startColor, so the current color is read again on each
			// entry.
			startColor = objectToTween.renderer.material.color;
		}
	}
	
	public override void UpdateState (GameObject target, StateMachine machine, float delta)
	{
		timer.Update(delta);
		
		objectToTween.renderer.material.color = Color.Lerp(startColor, endColor, timer.u_clamped);
		
	}
}
