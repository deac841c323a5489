/// <summary>
/// Derives the staff uniform and the skin region from a language code: Asian languages get the
/// Asia region and uniform 3, the languages with European sounds uniform 2, all others uniform 1.
/// </summary>
public static class SpineSkinLocalizationUtils
{
    public static CharacterUniformId LanguageToUniform(string language)
    {
        if (LanguageToRegion(language) == LocalizationRegionId.Asia)
        {
            return CharacterUniformId.Uniform3;
        }

        return AudioIdHelper.UseEuropeanSound(language) ? CharacterUniformId.Uniform2 : CharacterUniformId.Uniform1;
    }

    public static LocalizationRegionId LanguageToRegion(string language)
    {
        switch (language)
        {
            case "zh":
            case "ja":
            case "ko":
                return LocalizationRegionId.Asia;
        }

        return LocalizationRegionId.World;
    }
}
