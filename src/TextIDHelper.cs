/*
 * Keeps a UI Text showing the localized string for textID. It sets the text when enabled and again
 * on each OnLanguageChanged while enabled. Unsubscribing on disable stops updates to hidden
 * objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextIDHelper : MonoBehaviour
{
    public string textID;

    private void OnEnable()
    {
        UpdateText();
        Language.OnLanguageChanged += UpdateText;
    }

    private void OnDisable()
    {
        Language.OnLanguageChanged -= UpdateText;
    }

    private void UpdateText()
    {
        // An empty textID leaves the text as it is; a key without a text sets it empty, since
        // GetText returns an empty string.
        if (textID == null || textID == string.Empty) return;
        var uiText = FindUIText();
        if (uiText != null)
        {
            uiText.text = Language.GetText(textID);
        }
    }

    private Text FindUIText()
    {
        var text = GetComponentInChildren<Text>();
        if (text == null)
        {
            text = GetComponent<Text>();
        }
        return text;
    }
}
