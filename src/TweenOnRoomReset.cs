/*
 * Starts the same iTween path move as TweenOnPath, with the same settings, but when ResetRoom is
 * called rather than on state entry.
 */
using UnityEngine;

public class TweenOnRoomReset : MonoBehaviour
{
	public GameObject objectToTween;
	public CatmullRomPath tweenPath;
	public float tweenTime;
	public bool orientToPath;
	
	public iTween.EaseType easeType = iTween.EaseType.linear;
	public iTween.LoopType loopType;
	
	public void ResetRoom()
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
