/*
 * On entry sets or clears one of the IndicatorFader's two flags, canFadeIn or canFadeOut, as
 * chosen by control. The other flag is left as it was.
 */
using UnityEngine;
 
public class ControlIndicatorAction : StateComponent
{
	public enum Control
	{
		CanFadeIn,
		CannotFadeIn,
		CanFadeOut,
		CannotFadeOut
	}
	
	public IndicatorFader indicatorFader;
	public Control control;
	
	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		if (control == Control.CanFadeIn)
			indicatorFader.canFadeIn = true;
		else if (control == Control.CannotFadeIn)
			indicatorFader.canFadeIn = false;
		else if (control == Control.CanFadeOut)
			indicatorFader.canFadeOut = true;
		else if (control == Control.CannotFadeOut)
			indicatorFader.canFadeOut = false;
	}
}
