using UnityEngine;

public class Entity : MonoBehaviour {
	
	//make the object draw in same layer for all children
	public void MoveToLayer(int l)
	{
		// Trigger colliders in children keep their own layer; only solid colliders follow the new
		// layer.
		gameObject.layer = l;
		Collider[] colliders = GetComponentsInChildren<Collider>();
		for (int i = 0; i < colliders.Length; i++)
			if (!colliders[i].isTrigger)
				colliders[i].gameObject.layer = l;
	}
	
	//get direction to position - used by enemies and entities
	public float GetDirectionTo(Vector3 position)
	{
		if (transform.position.x > position.x)
			return -1;
		// Equal x counts as to the right, so this never returns zero.
		return 1;
	}
	
	//get direction to position - used by enemies and entities
	public float GetDirectionFrom(Vector3 position)
	{
		return GetDirectionTo(position) * -1;
	}
	
}
