/*
 * On entry hands iTween a move of objectToTween along tweenPath's points. iTween then animates it
 * without further calls from this state's updates.
 */
using UnityEngine;

public class TweenOnPath : StateComponent
{
	public GameObject objectToTween;
	public CatmullRomPath tweenPath;
	public float tweenTime;
	public bool orientToPath;
	
	public iTween.EaseType easeType = iTween.EaseType.linear;
	public iTween.LoopType loopType;
	
	public override void EnterState (GameObject target, StateMachine machine, object data)
	{
		iTween.MoveTo(
			objectToTween,
			iTween.Hash(
				"path",
				tweenPath.path,
				"orientToPath",
				orientToPath,
				"time",
				tweenTime,
				"easeType",
				easeType,
				"loopType",
				loopType)
		);
	}
}
