using UnityEngine;

/// <summary>
/// Keeps a fast body from passing through colliders between physics steps: when the way from its last
/// position to where it is now crosses a collider on layerMask, the body goes back just short of the hit.
/// </summary>
public class DontGoThroughThings : MonoBehaviour {

	public LayerMask layerMask;

	Vector3 lastPosition;

	void Start () {
		lastPosition = rigidbody.position;
	}

	void FixedUpdate () {
		Vector3 movement = rigidbody.position - lastPosition;
		RaycastHit hit;

		if(movement.magnitude > 0 && Physics.Raycast(new Ray(lastPosition, movement), out hit, movement.magnitude, layerMask.value))
		{
			// 0.01 units short of the hit point, so the body is not left on the collider's face.
			rigidbody.position = hit.point - movement.normalized * 0.01f;
		}

		lastPosition = rigidbody.position;
	}

	/// <summary>
	/// Takes the current position as the last one, so a teleport is not treated as movement.
	/// </summary>
	public void Reset()
	{
		lastPosition = rigidbody.position;
	}
}
