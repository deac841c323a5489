/*
 * Moves a cloud endlessly. It starts at a random point within the start collider's extent around
 * its position, moves 40 units right at constant speed, then restarts at a new random point.
 */
using DG.Tweening;
using UnityEngine;

public class CloudMover : MonoBehaviour
{
    public BoxCollider start;

    private void Start()
    {
        ResetPosition();
    }

    private void ResetPosition()
    {
        float x = start.transform.position.x;
        float y = start.transform.position.y;
        float h = start.bounds.size.y / 2;
        float w = start.bounds.size.x / 2;

        x = Random.Range(x - w, x + w);
        y = Random.Range(y - h, y + h);

        transform.position = new Vector3(x, y, 0f);

        // Random.Range with ints excludes the maximum, so each trip lasts 60 to 79 seconds.
        transform.DOMoveX(x + 40f, Random.Range(60, 80)).OnComplete(() =>
        {
            ResetPosition();
        }).SetEase(Ease.Linear);
    }
}
