/*
 * Keeps a nitro pickup hidden and non-colliding at start, then reveals it after a random delay of
 * 0 to 10 seconds.
 */
using UnityEngine;

public class Nitro : MonoBehaviour
{
    public bool isCollected;

    void Start()
    {
        SetActive(false);
        this.ExecuteDelayed(Random.Range(0f, 10f), delegate
        {
            SetActive(true);
        });
    }

    void SetActive(bool isActive)
    {
        // Only the children are toggled; the root object itself stays active.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(isActive);
        }

        GetComponent<BoxCollider2D>().enabled = isActive;
        GetComponent<Rigidbody2D>().simulated = isActive;
    }
}
