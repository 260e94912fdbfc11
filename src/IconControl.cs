/*
 * Moves an icon after its target in the x-y plane, with z fixed at zOverride, and yaws it by its
 * side relative to the target's parent. When not floating, it sits on the target as a child at
 * zero local offset. StopFloating saves the current parent, and StartFloating restores it.
 */
using UnityEngine;

public class IconControl : MonoBehaviour {
	
	
	public Transform 	target;
	public bool floating = true;
	public bool following = true;
	public float moveVel;
	public float turnRange;
	public float maxDistance = 2.0f;
	
	public float zOverride = -5.0f;
	
	private Transform _oldParent;
	
	private void Update()
	{
		if(following)
		{
			if(floating)
			{
				Vector3 dif = target.position - transform.position;
				dif.z = 0;
				
				Vector3 dir = dif.normalized;
				
				
				Vector3 delta = transform.position - target.parent.transform.position;
				delta.z = 0;
				// An icon left of the target's parent gets a negative normalized x, so it yaws
				// toward −turnRange degrees.
				transform.rotation = Quaternion.Euler(0, turnRange * delta.normalized.x, 0);
				
				if(dif.magnitude > maxDistance)
				{
					
					// Past maxDistance, the icon snaps to the point exactly maxDistance from the
					// target, on its own side.
					Vector3 trans = target.position + dir * -1 * maxDistance;
					trans.z = zOverride;
					
					//just set position
					transform.position = trans;
				}
				else
				{
					// Speed scales with distance: at 1 out of a maxDistance of 2, it moves at half
					// moveVel.
					float percentDistance = dif.magnitude / maxDistance;
					
					Vector3 trans = transform.position + dir * percentDistance * moveVel * Time.deltaTime;
					trans.z = zOverride;
					
					//lerp position
					transform.position = trans;
				}
				
				
				
			}
			else
			{
				transform.localPosition = Vector3.zero;
			}
		}
	}
	
	public void StopFloating()
	{
		Debug.Log(gameObject.name + ": StopFloating");
		_oldParent = transform.parent;
		floating = false;
		transform.parent = target;
	}
	
	public void StartFloating()
	{
		Debug.Log(gameObject.name + ": StartFloating");
		floating = true;
		// If StopFloating never ran, _oldParent is null and the icon is unparented.
		transform.parent = _oldParent;
	}
}
