/*
 * Returns true only for the five listed language codes. Any other value, null included, leaves the
 * switch and returns false.
 */
using UnityEngine;

public static class AudioIdHelper
{
    public static bool UseEuropeanSound(this string languageId)
    {
        switch (languageId)
        {
            case "de":
            case "fr":
            case "it":
            case "nl":
            case "sv":
                return true;
        }

        return false;
    }
}
