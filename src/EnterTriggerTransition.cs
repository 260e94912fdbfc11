/*
 * Switches to transitionTo while a Player-tagged collider is inside this object's trigger. The
 * physics callbacks set and clear a flag that UpdateState checks.
 */
using UnityEngine;

public class EnterTriggerTransition : StateComponent
{
	public GameObject transitionTo;
	
	private bool willTransitionNextUpdate;
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			Debug.Log ("player Enter");
			willTransitionNextUpdate = true;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			willTransitionNextUpdate = false;
		}
	}
	
	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		// Clears the flag on entry, so only a trigger entry after this point counts.
		willTransitionNextUpdate = false;
	}
	
	public override void UpdateState (GameObject target, StateMachine machine, float delta)
	{
		if (willTransitionNextUpdate)
		{
			machine.SetState(transitionTo);
		}
	}
}
