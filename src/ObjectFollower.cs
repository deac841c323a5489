/*
 * Each frame copies the chosen axes of the target's world position plus offset onto this object;
 * unchecked axes keep their own value.
 */
using UnityEngine;

public class ObjectFollower : MonoBehaviour
{
	public bool x, y, z;
	public GameObject target;
	public Vector3 offset = Vector3.zero;

	private void Update ()
	{
		// With all flags off, no work is done and target is never read; with any flag on, target
		// must be set.
		if (x || y || z)
		{
			Vector3 newPosition = transform.position;
			if (x) newPosition.x = target.transform.position.x + offset.x;
			if (y) newPosition.y = target.transform.position.y + offset.y;
			if (z) newPosition.z = target.transform.position.z + offset.z;
			transform.position = newPosition;
		}
	}

	private void Reset()
	{
		offset = Vector3.zero;
		x = y = z = false;
	}
}
