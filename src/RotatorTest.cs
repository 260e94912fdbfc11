/*
 * Transform.Rotate takes Euler degrees, so rotationVelocity is degrees per second, scaled by frame
 * time.
 */
using UnityEngine;

public class RotatorTest : MonoBehaviour {
    public Vector3 rotationVelocity;
    
    void Update() {
        // rotate
        transform.Rotate(rotationVelocity*Time.deltaTime);
    }
}
