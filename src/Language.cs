/*
 * Keeps localized texts in a static table that maps language codes to key-to-text maps;
 * InjectLanguage fills it. A lazily created single instance holds the current language. SetCurrent
 * picks that language and falls back to English for codes outside supportedLanguages. GetText then
 * returns the text for a key, optionally with ${name} placeholders replaced.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Language
{
    public const string DEFAULT_LANGUAGE = "en";
    
	private static Dictionary<string, Dictionary<string, string>> languageKeys = new Dictionary<string, Dictionary<string, string>> ();
    public static List<string> supportedLanguages = new List<string>() { "en", "de", "es", "fr", "it", "nl", "pt", "sv", "tr", "zh", "ru", "ja", "ko" };

    public static Action OnLanguageChanged;

    public string currentLanguage = DEFAULT_LANGUAGE;

    private static Language instance;

    private Language() { }

    public static Language Instance()
    {
        if(instance == null)
        {
            instance = new Language();
        }

        return instance;
    }

    /// <summary>
    /// An empty key, an unknown key or an empty text all return an empty string. There is no
    /// fallback to another language, and a miss logs the stack trace.
    /// </summary>
    public static string GetText(string key, Dictionary<string, string> replacements = null)
    {
        if (key == string.Empty)
        {
            return string.Empty;
        }

        if (Instance().HasText(key))
        {
            return replacements == null ? languageKeys[Instance().currentLanguage][key] : Substitute(languageKeys[Instance().currentLanguage][key], replacements);
        }

        Debug.Log("StackTraceUtility.ExtractStackTrace (): " + UnityEngine.StackTraceUtility.ExtractStackTrace());
        return string.Empty;
    }

    public static string GetCurrent()
    {
        return Instance().currentLanguage;
    }

    /// <summary>
    /// Returns the language actually set: SetCurrent("pl") returns "en". It does not check that
    /// texts were injected for that language.
    /// </summary>
    public static string SetCurrent(string locale)
    {
        string newLanguage = DEFAULT_LANGUAGE;

        if (supportedLanguages.Contains(locale))
        {
            newLanguage = locale;
        }

        return Instance().currentLanguage = newLanguage;
    }

	private bool HasText(string key)
	{
        if (languageKeys != null && languageKeys.ContainsKey(currentLanguage) && languageKeys[currentLanguage].ContainsKey(key) && languageKeys[currentLanguage][key] != null && 0 < languageKeys[currentLanguage][key].Length)
		{
			return true;
		}

		return false;
	}

    /// <summary>
    /// Replaces each "${key}" with its value: "Coins: ${count}" with count = "3" gives "Coins: 3".
    /// </summary>
    private static string Substitute(string text, Dictionary<string, string> replacements)
    {
        if (text == null)
        {
            return string.Empty;
        }

        foreach (var pair in replacements)
        {
            text = text.Replace("${" + pair.Key + "}", pair.Value);
        }

        return text;
    }

	/// <summary>
	/// Replaces any table already injected for the same language.
	/// </summary>
	public void InjectLanguage (string language, Dictionary<string, string> values)
    {
        languageKeys[language] = values;
	}

    /// <summary>
    /// Throws KeyNotFoundException when no table was injected for the language.
    /// </summary>
    public Dictionary<string, string> GetTextMap(string language)
    {
        return languageKeys[language];
    }
}
