/*
 * Draws numCollectables yellow spheres spaced range/numCollectables apart along x, e.g. 4 over
 * range 8 at offsets 0, 2, 4 and 6.
 */
using UnityEngine;

public class CollectableDisplayIndicator : MonoBehaviour {
    public int numCollectables;
    public float range;
	
	void OnDrawGizmos()
	{
        Gizmos.color = Color.yellow;

        for(int i = 0; i < numCollectables; i++)
        {
            Gizmos.DrawSphere(transform.position + new Vector3(i*range/numCollectables,0,0),0.5f);
        }
	}
}
