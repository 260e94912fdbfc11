/*
 * Keeps a list of colliders that entered this trigger and have not left; the space is empty when
 * the list is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class GridSpace : MonoBehaviour 
{
	
	public List<Collider> overlappingColliders = new List<Collider>();
	
	private void OnTriggerEnter(Collider other)
	{
		overlappingColliders.Add(other);
	}
	
	private void OnTriggerExit(Collider other)
	{
		overlappingColliders.Remove(other);
	}
	
	public bool IsEmpty()
	{
		return overlappingColliders.Count == 0;
	}
	
	/// <summary>
	/// Empties the list without waiting for any exit events.
	/// </summary>
	public void ClearSpace()
	{
		overlappingColliders.Clear();
	}
}
