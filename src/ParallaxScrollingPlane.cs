/*
 * Offsets a plane from its Awake x by followFactor times the root's x shift since Init; with
 * factor 0.5, a shift of 10 moves it 5.
 */
using UnityEngine;

public class ParallaxScrollingPlane : MonoBehaviour
{
    public float followFactor;

    float _xStart;
    float _x0;

    void Awake()
    {
        _xStart = transform.position.x;
    }

    public void Init(float x)
    {
        _x0 = x;
    }

    public void OnPositionUpdated(float x)
    {
        var pos = transform.position;
        pos.x = _xStart + (x - _x0) * followFactor;
        transform.position = pos;
    }
}
