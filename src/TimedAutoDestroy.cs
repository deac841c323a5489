/*
 * Destroys its object once the set number of seconds after Start has passed.
 */
using UnityEngine;

public class TimedAutoDestroy : MonoBehaviour {

	public int secondsUntilRemove = -1;

	private float _killTimeStamp = -1;

	private void Start() {
		if (secondsUntilRemove > 0) {
			_killTimeStamp = Time.time + secondsUntilRemove;
		}
	}
	
	private void FixedUpdate() {
		// If secondsUntilRemove is 0 or less, the stamp stays -1 and removal happens on the first
		// step.
		if (Time.time > _killTimeStamp) {
			GameObject.Destroy(gameObject);
		}
	}

}
