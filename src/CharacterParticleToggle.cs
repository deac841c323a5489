/*
 * Keeps the particle emission off until the parent's Spine skeleton plays the named animation.
 * Update only checks while emission is off, so once it is switched on this component never turns
 * it off again.
 */
using UnityEngine;
using Spine.Unity;

[RequireComponent(typeof(ParticleSystem))]
public class CharacterParticleToggle : MonoBehaviour
{
    public string AnimationName;
    private SkeletonAnimation skeleton;
    private ParticleSystem particleSystem;

    void Awake()
    {
        skeleton = transform.parent.GetComponent<SkeletonAnimation>();
        particleSystem = GetComponent<ParticleSystem>();
        var emission = particleSystem.emission;
        emission.enabled = false;
    }

    void Update()
    {
        if(skeleton != null && particleSystem != null)
        {
            var emission = particleSystem.emission;
            if(!emission.enabled)
            {
                emission = particleSystem.emission;
                emission.enabled = skeleton.AnimationName == AnimationName;
            }
        }
    }
}
