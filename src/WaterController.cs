/*
 * Spawns pooled water particles at the spawn point at emissionRate per second. Each particle is
 * tweened toward the follower's position over duration, and WaterParticle returns it to the pool
 * once that lifetime ends. Start spawns the first particle at once.
 */
using DG.Tweening;
using DorteTro.Shared.Pool;
using UnityEngine;
public class WaterController : MonoBehaviour
{
      public float emissionRate;
      public float duration;
      public TouchFollower targetFollower;
      public GameObject spawnPoint;
      public GameObject prefab;
      public PrefabInstancePool pool;

      private float _currentDelay;
      
      // Use this for initialization
      void Start ()
      {
            SpawnParticle();
      }
	
      // Update is called once per frame
      void Update ()
      {
            _currentDelay += Time.deltaTime;

            // The interval is 1 / emissionRate, e.g. 20 gives one particle every 0.05 s. At most
            // one spawns per frame, and the counter resets to zero, so leftover time is dropped.
            // An emissionRate of 0 gives an infinite interval, so only the Start particle appears.
            if (_currentDelay > 1f / emissionRate)
            {
                  SpawnParticle();
                  _currentDelay = 0f;
            }
      }

      private void SpawnParticle()
      {
            GameObject particle = pool.Get();
            // Hands over the pool and lifetime so the particle can return itself.
            particle.GetComponent<WaterParticle>().pool = pool;
            particle.GetComponent<WaterParticle>().lifetime = duration;
            particle.transform.SetParent(spawnPoint.transform);
            particle.transform.localPosition = Vector3.zero;
            particle.transform.localScale = Vector3.one;


            Debug.Log("point: " + targetFollower.position.x);
            // The different eases on x and y bend the path into an arc. The target is sampled once
            // at spawn, not tracked afterwards.
            particle.transform.DOMoveX(targetFollower.position.x, duration).SetEase(Ease.InCubic);
            particle.transform.DOMoveY(targetFollower.position.y, duration).SetEase(Ease.InBack);

            particle.SetActive(true);

      }
}
