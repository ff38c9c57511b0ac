/*
 * Keeps the camera facing target while drifting sideways around it, or only facing lookTarget when
 * no target is set.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {
	public Transform target;
	public Transform lookTarget;
	public float speed = 10.0f;
	void Update () {
		if (target != null) {
			transform.LookAt(target);
			transform.Translate(Vector3.right / speed * Time.deltaTime);
		} else if (lookTarget != null) {
			transform.LookAt(lookTarget);
		}
	}
}
