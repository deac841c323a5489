/*
 * Waits `delay` seconds after the component starts, then activates `container` once.
 */
using UnityEngine;

public class ActivateAfterDelay : MonoBehaviour
{
    public float delay;
    public GameObject container;

    public void Start()
    {
        StartCoroutine(Activate(delay));
    }

    private System.Collections.IEnumerator Activate(float delay)
    {
        yield return new WaitForSeconds(delay);
        container.SetActive(true);
    }
}
