/*
 * Shows only the localized content entries that match a language and hides all the others.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalizedContent : MonoBehaviour {
    public string language;
}

public class LocalizedContentContainer : MonoBehaviour {
    public string defaultLanguage;
    public List<LocalizedContent> content;
    public List<LocalizedContent> activeContent = new List<LocalizedContent>();

    public void SetLanguage(string language) {
        activeContent.Clear();
        SetUpContent(language, activeContent);

        // When nothing matches, the first pass has already hidden every entry, and the entries for
        // defaultLanguage are shown instead. activeContent then lists the entries that ended up
        // visible.
        if (activeContent.Count == 0) {
            SetUpContent(defaultLanguage, activeContent);
        }
    }

    void SetUpContent(string language, List<LocalizedContent> active) {
        foreach (LocalizedContent c in content) {
            if (c.language == language) {
                c.gameObject.SetActive(true);
                active.Add(c);
            } else {
                c.gameObject.SetActive(false);
            }
        }
    }
}
