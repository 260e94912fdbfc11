/*
 * On entry starts an iTween move of objectToTween to targetPosition's position over tweenTime,
 * using the chosen easing and loop type.
 */
using UnityEngine;

public class TweenToTransform : StateComponent
{
	public GameObject objectToTween;
	public Transform targetPosition;
	public float tweenTime;
	
	public iTween.EaseType easeType = iTween.EaseType.linear;
	public iTween.LoopType loopType;
	
	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		iTween.MoveTo(
			objectToTween,
			iTween.Hash(
				"position",
				targetPosition,
				"time",
				tweenTime,
				"easeType",
				easeType,
				"loopType",
				loopType
			)
		);
	}
}
