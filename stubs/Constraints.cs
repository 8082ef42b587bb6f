// Stand-in for the look-at constraint components: LookAtConstraint turns its object (upright, about the
// vertical axis) to face `target` when enabled and each LateUpdate; SmoothLookAtConstraint turns toward it at `speed`.
using UnityEngine;

public class LookAtConstraint : MonoBehaviour
{
	public Transform target;

	void OnEnable () { Face(); }

	void LateUpdate () { Face(); }

	void Face ()
	{
		if (!target) return;
		Vector3 to = target.position - transform.position;
		to.y = 0;
		if (to.sqrMagnitude > 0) transform.rotation = Quaternion.LookRotation(to);
	}
}

public class SmoothLookAtConstraint : MonoBehaviour
{
	public Transform target;
	public float speed = 1f;

	void LateUpdate ()
	{
		if (!target || target.position == transform.position) return;
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.position - transform.position), speed * Time.deltaTime);
	}
}
