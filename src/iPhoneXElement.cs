/*
 * Hides its own GameObject as soon as it wakes up.
 */
using UnityEngine;

public class iPhoneXElement : MonoBehaviour
{
    void Awake()
    {
        gameObject.SetActive(false);
    }
}
