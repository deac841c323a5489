using UnityEngine;

/// <summary>
/// Keeps strings by key in PlayerPrefs, so a reset that deletes all PlayerPrefs clears them too.
/// </summary>
public class StorageService
{
    /// <summary>
    /// Returns null for a key that was never saved.
    /// </summary>
    public string Load(string key)
    {
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : null;
    }

    public void Save(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }
}
