// A small working replacement for the follow-camera script, which is not here: after every
// Update it puts its object `distance` behind its target, along the target's rotation, and
// `height` above it.
using UnityEngine;

public class SmoothFollowCSharp : MonoBehaviour {
	public Transform target;
	public float distance = 10f;
	public float height = 5f;

	void LateUpdate() {
		if (target != null)
			transform.position = target.position - target.forward * distance + Vector3.up * height;
	}
}
