/*
 * On Awake, shows one randomly chosen entry of items and hides all the others.
 */
using UnityEngine;

public class RandomItemDecoration : MonoBehaviour
{
    public GameObject[] items;

    void Awake()
    {
        int rand = Random.Range(0, items.Length);
        for (int i = 0; i < items.Length; i++)
        {
            items[i].SetActive(i == rand);
        }
    }
}
