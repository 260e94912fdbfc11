/*
 * On entry moves the placeholder to the object named OffscreenPosition, which is looked up by name
 * each time.
 */
using UnityEngine;

public class HidePlaceholderAction : StateComponent
{
	public GameObject placeholder;
	
	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		placeholder.transform.position = 
			GameObject.Find("OffscreenPosition").transform.position;
	}
}
