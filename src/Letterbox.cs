using UnityEngine;

/// <summary>
/// This holds only the right and bottom flags; Start does nothing.
/// </summary>
public class Letterbox : MonoBehaviour 
{
	public bool right = false;
	public bool bottom = false;
	
		// Use this for initialization
	void Start () 
	{
	}
}
