/*
 * On entry logs the material's current render queue, then sets it to newRenderQueue on the
 * renderer's material instance.
 */
using UnityEngine;

public class SetRenderQueue : StateComponent 
{
	public Renderer targetRenderer;
	public int newRenderQueue;
	
	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		Debug.Log(targetRenderer.material.renderQueue);
		targetRenderer.material.renderQueue = newRenderQueue;
	}
}
