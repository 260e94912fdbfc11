/*
 * On entry applies one configured change to an IconControl: start or stop floating, start or stop
 * following, set its follow target, or reparent its transform.
 */
using UnityEngine;

public class ControlIconAction : StateComponent
{
	public enum Control
	{
		StopFloating,
		StartFloating,
		StopFollowing,
		StartFollowing,
		SetFollowTarget,
		SetParent,
	}

	public Control control;
	public IconControl icon;
	/// <summary>
	/// Serves as the new follow target or as the new parent, depending on control.
	/// </summary>
	public Transform followTarget;
	public bool DEBUG;

	public override void EnterState(GameObject target, StateMachine machine, object data)
	{
		if (control == Control.StopFloating)
			icon.StopFloating();
		else if (control == Control.StartFloating)
			icon.StartFloating();
		else if (control == Control.StopFollowing)
		{
			icon.following = false;
			// Stopping following also resets the icon's world rotation to identity.
			icon.transform.rotation = Quaternion.identity;
		}
		else if (control == Control.StartFollowing)
			icon.following = true;
		else if (control == Control.SetFollowTarget)
			icon.target = followTarget;
		else if (control == Control.SetParent)
			icon.transform.parent = followTarget;
	}
}
