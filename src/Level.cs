/*
 * Adds one to collected for each OnCollected call, whatever Collectable is passed.
 */
using UnityEngine;

public class Level : MonoBehaviour 
{
	public int numCollectables = 0;
	public int collected = 0;
	
	public void OnCollected(Collectable c)
	{
		collected++;
	}
}
