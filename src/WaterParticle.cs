/*
 * Counts its own age and, once lifetime is reached, deactivates and returns itself to the pool. It
 * resets the age first, so a reused instance starts fresh.
 */
using DorteTro.Shared.Pool;
using UnityEngine;

public class WaterParticle : MonoBehaviour
{
    public PrefabInstancePool pool;
    public float lifetime = 1f;
    
    private float _currentLifetime;
    
    // Update is called once per frame
    void Update ()
    {
        _currentLifetime += Time.deltaTime;
        if (_currentLifetime >= lifetime)
        {
            _currentLifetime = 0f;
            gameObject.SetActive(false);
            pool.Return(gameObject);
        }
    }
}
