/*
 * On entry writes the ContinueEnabled preference that ContinueEnabledTransition reads: 0 when
 * disableContinue is set, otherwise 1.
 */
using UnityEngine;

public class EnableContinueAction : StateComponent
{
	public bool disableContinue;

	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		if (disableContinue)
			PlayerPrefs.SetInt ("ContinueEnabled", 0);
		else
			PlayerPrefs.SetInt ("ContinueEnabled", 1);
	}
}
