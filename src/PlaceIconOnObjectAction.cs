/*
 * On entry points the icon's IconControl at objectToPlaceOn and snaps the icon to that object's
 * position at once.
 */
using UnityEngine;

public class PlaceIconOnObjectAction : StateComponent
{
	public GameObject icon;
	public Transform objectToPlaceOn;

	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		icon.GetComponent<IconControl>().target = objectToPlaceOn;
		icon.transform.position = objectToPlaceOn.transform.position;
	}
}
