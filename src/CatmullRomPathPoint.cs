/*
 * Shows a path point as a gizmo sphere and removes it from parentPath's list when destroyed.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CatmullRomPathPoint : MonoBehaviour {

	public CatmullRomPath parentPath;

	void OnDrawGizmos()
	{
		Gizmos.DrawSphere(transform.position, 0.5f);
	}
	
	void OnDestroy()
	{
		parentPath.editorPath.Remove(transform);
	}
	
}
