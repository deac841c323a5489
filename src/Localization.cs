/// <summary>
/// uniformId starts as Uniform1 and is not derived from regionId in this class.
/// </summary>
public class Localization
{

    // LITERALS __________________________________________ TYPE ______
    public LocalizationRegionId regionId;

    // DERIVED ___________________________________________ TYPE ______
    public CharacterUniformId uniformId = CharacterUniformId.Uniform1;
}
