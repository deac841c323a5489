/*
 * Shows one burst from a particle system, restarting it from the beginning each time.
 */
using UnityEngine;

public class GangsterBurstParticleSystem : MonoBehaviour {

	public ParticleSystem burstParticleSystem;

	public void RunBurst() {
		burstParticleSystem.gameObject.SetActive(true);
		// Resets the system and its children to time zero first, so a repeated burst starts fresh.
		burstParticleSystem.Simulate(0, true, true);
		burstParticleSystem.Play();
	}

}
