/*
 * Plays a splash and a sound whenever a truck wheel touches this puddle, by trigger or by solid
 * collision. Each hit takes a splash object from a pool, shows it at the puddle's centre for 1.5 s
 * and returns it; several hits run as separate overlapping coroutines.
 */
using System.Collections;
using UnityEngine;
using DorteTro.Shared.Pool;

[RequireComponent(typeof(BoxCollider2D))]
public class MissionPuddleController : MonoBehaviour {
    public PrefabInstancePool pool;
    public AudioId sound = AudioId.TruckPuddleWet;

    private void OnDisable() {
        // Disabling the puddle ends running splash coroutines before their wait finishes, so those
        // instances skip the steps after the wait.
        StopAllCoroutines();
    }

    private void OnTriggerEnter2D(Collider2D other) {
        TruckWheel wheel = other.GetComponent<TruckWheel>();
        if (wheel != null) {
            this.OnCollision(wheel);
        }
    }

    private void OnCollisionEnter2D(Collision2D col) {
        var wheel = col.gameObject.GetComponent<TruckWheel>();
        if (wheel != null) {
            this.OnCollision(wheel);
        }
    }

    private void OnCollision(TruckWheel wheel) {
        Debug.Log("[MissionPuddleController::OnCollision] Triggering puddle");
        StartCoroutine(this.ShowSplash());

        Singleton.Get<AudioService>().PlayEffect(this.sound);
    }

	private IEnumerator ShowSplash() {
        // get item from pool and enable it
        GameObject instance = this.pool.Get();
        instance.transform.SetParent(this.transform);
		instance.transform.localScale = Vector3.one;
        instance.transform.localPosition = Vector3.zero;
        instance.SetActive(true);

        // wait few moment
        yield return new WaitForSeconds(1.5f);

        // disable this instance & return it to pool
        instance.SetActive(false);
        pool.Return(instance);
    }
}
