/*
 * Holds a list of audio items and, in Awake, merges the items of each child library into its own
 * list, skipping items it already holds.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioLibrary : MonoBehaviour
{
    [System.Serializable]
    public class Item
    {
        public AudioId id;
        public AudioClip clip;
        public AudioLocalizationId localization;
        public float volume = 1;
    }

    public List<Item> items;
    public List<AudioLibrary> subLibraries;

    private void Awake()
    {
        foreach (var subLibrary in this.subLibraries)
        {
            AddItems(subLibrary);
        }
    }

    public void AddItems(AudioLibrary library)
    {
        foreach (var item in library.items)
        {
            // Contains uses reference equality here because Item defines no equality of its own,
            // so two separate items with the same id are both kept.
            if (!items.Contains(item))
            {
                items.Add(item);
            }
        }
    }

    public void RemoveItems(AudioLibrary library)
    {
        foreach (var item in library.items)
        {
            if (items.Contains(item))
            {
                items.Remove(item);
            }
        }
    }
}
