/*
 * Counts calls to `OnTouch` and deactivates `container` once the count reaches the configured
 * threshold.
 */
using UnityEngine;

public class DeactivateAfterTouch : MonoBehaviour
{
    public int amountTouchesToDeactivate;
    public GameObject container;

    private int _amountTouches;

    public void OnTouch()
    {
        _amountTouches++;
        
        // With a threshold of 0 or 1 the first touch deactivates. Touches after the threshold call
        // `SetActive(false)` again.
        if (_amountTouches >= amountTouchesToDeactivate)
        {
            container.SetActive(false);
        }
    }
}
