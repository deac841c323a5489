/*
 * On each enable, stops and clears every particle system in the hierarchy, then plays them all
 * again one frame later, so they restart empty.
 */
using System.Collections;
using UnityEngine;

public class CFX_ShurikenThreadFix : MonoBehaviour
{
    private ParticleSystem[] systems;
    void OnEnable()
    {
        // Refreshed on each enable, so WaitFrame replays the same systems that were cleared.
        systems = GetComponentsInChildren<ParticleSystem>();
        foreach(ParticleSystem ps in systems)
        {
            ps.Stop(true);
            ps.Clear(true);
        }
        StartCoroutine("WaitFrame");
    }

    IEnumerator WaitFrame()
    {
        yield return null;
        foreach(ParticleSystem ps in systems)
        {
            ps.Play(true);
        }
    }
}
