/*
 * Each frame copies the chosen Euler angles of the target plus offset onto this object, keeping
 * the current angles on unchecked axes.
 */
using UnityEngine;

public class RotationFollower : MonoBehaviour
{
	public bool x, y, z;
	public GameObject target;
	public Vector3 offset = Vector3.zero;

	private void Update ()
	{
		// As in ObjectFollower, target must be set whenever any flag is on.
		if (x || y || z)
		{
			Vector3 euler = transform.eulerAngles;
			if (x) euler.x = target.transform.eulerAngles.x + offset.x;
			if (y) euler.y = target.transform.eulerAngles.y + offset.y;
			if (z) euler.z = target.transform.eulerAngles.z + offset.z;
			transform.eulerAngles = euler;
		}
	}

	private void Reset()
	{
		offset = Vector3.zero;
		x = y = z = false;
	}
}
