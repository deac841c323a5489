/*
 * Each time the object is enabled, polls every 0.5 s whether the particle system or any child
 * system is still alive. When none is, it deactivates or destroys the object, per OnlyDeactivate.
 */
using System.Collections;
using UnityEngine;
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;
    void OnEnable()
    {
        // Deactivating the object stops its coroutines, so enabling it again restarts the polling.
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive ()
    {
        ParticleSystem ps = GetComponent<ParticleSystem>();
        while(true && ps != null)
        {
            yield return new WaitForSeconds(0.5f);
            if(!ps.IsAlive(true))
            {
                if(OnlyDeactivate)
                {
                    gameObject.SetActive(false);
                }
                else
                {
                    Destroy(gameObject);
                }
                break;
            }
        }
    }
}
