/*
 * Redirects as soon as the state is entered. A ContinueEnabled value of 1 picks
 * continueEnabledState; any other value, or a missing key, picks the disabled state.
 */
using UnityEngine;

public class ContinueEnabledTransition : StateComponent
{
	public GameObject continueEnabledState;
	public GameObject continueDisabledState;

	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		Debug.Log ("Continue Enabled");

		if (PlayerPrefs.GetInt ("ContinueEnabled") == 1) {
			machine.SetState (continueEnabledState);
		} else {
			machine.SetState (continueDisabledState);
		}
	}
}
