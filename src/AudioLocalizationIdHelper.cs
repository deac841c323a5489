/// <summary>
/// Extension method that maps a lowercase two-letter language code to an AudioLocalizationId
/// through an exact, case-sensitive switch over thirteen codes. A null string, an unlisted code,
/// another casing such as "EN" or a longer tag such as "en-US" falls through to
/// AudioLocalizationId.None. Callers therefore get None, not an exception, for any input that
/// doesn't match.
/// </summary>
public static class AudioLocalizationIdHelper
{
    public static AudioLocalizationId ToAudioLocalizationId(this string languageString)
    {
        if (languageString != null)
        {
            switch (languageString)
            {
                case "en":
                    return AudioLocalizationId.English;

                case "de":
                    return AudioLocalizationId.German;

                case "es":
                    return AudioLocalizationId.Spanish;

                case "fr":
                    return AudioLocalizationId.French;

                case "it":
                    return AudioLocalizationId.Italian;

                case "nl":
                    return AudioLocalizationId.Dutch;

                case "pt":
                    return AudioLocalizationId.Portugese;

                case "sv":
                    return AudioLocalizationId.Swedish;

                case "tr":
                    return AudioLocalizationId.Turkish;

                case "zh":
                    return AudioLocalizationId.Chinese;

                case "ru":
                    return AudioLocalizationId.Russian;

                case "ja":
                    return AudioLocalizationId.Japanese;

                case "ko":
                    return AudioLocalizationId.Korean;
            }
        }

        return AudioLocalizationId.None;
    }
}
