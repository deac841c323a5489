/*
 * Starts or stops the attached particle system on each Toggle call, and Start applies the
 * inspector value.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ToggleParticleSystem : MonoBehaviour
{
    public bool active;
        
    void Start()
    {
        Toggle();
    }

    public void Toggle()
    {
        if (active)
        {
            GetComponent<ParticleSystem>().Play();
        }
        else
        {
            GetComponent<ParticleSystem>().Stop();
        }

        // The field is flipped after acting, so it holds what the next call will do: true means
        // that call plays.
        active = !active;
    }
}
