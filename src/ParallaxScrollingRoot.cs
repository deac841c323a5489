/*
 * Gives each plane its starting x in Awake; each LateUpdate then sends the current x, so planes
 * follow this frame's movement.
 */
using UnityEngine;

public class ParallaxScrollingRoot : MonoBehaviour
{
    public ParallaxScrollingPlane[] planes;

    void Awake()
    {
        for(var i = 0; i < planes.Length; i++)
        {
            planes[i].Init(transform.position.x);
        }
    }

    void LateUpdate()
    {
        for(var i = 0; i < planes.Length; i++)
        {
            planes[i].OnPositionUpdated(transform.position.x);
        }
    }
}
