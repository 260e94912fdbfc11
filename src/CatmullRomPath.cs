/*
 * Holds a path of positions copied from editor transforms at Start, after which editorPath is
 * emptied. The gizmo draws the editor points through iTween, and GetPathWithStartPoint returns a
 * copy with a given point prepended.
 */
using UnityEngine;
using System.Collections.Generic;

public class CatmullRomPath : MonoBehaviour {

	public List<Transform> editorPath;
	
	List<Vector3> _path;

	public Vector3[] path
	{
	    get
	    {
	        return _path.ToArray();
	    }
	}

	void Start () 
	{
		_path = new List<Vector3>();
		foreach(Transform p in editorPath)
		{
			_path.Add(p.position);
		}
		editorPath.Clear();
	}

	void OnDrawGizmos()
	{
		if(editorPath.Count > 1 && !editorPath.Contains(null))
		{
			Transform[] newPath = new List<Transform>(editorPath).ToArray();
			iTween.DrawPath(newPath);
		}
	}

	public void AddPoint(GameObject p)
	{
		editorPath.Add(p.transform);
	}

	public Vector3[] GetPathWithStartPoint(Vector3 startPoint)
	{
		List<Vector3> tempPath = new List<Vector3>(_path);
		tempPath.Insert(0, startPoint);
		return tempPath.ToArray();
	}
	
}
