/// <summary>
/// Character atlas types: cops are 1 to 3, crooks are 4 to 7, and None (0) means unset.
/// </summary>
public enum AtlasTypeId
{
    None = 0,
    RegularCop = 1,
    BigCop = 2,
    TallCop = 3,
    BigCrook = 4,
    BossCrook = 5,
    RegularCrookMale = 6,
    RegularCrookFemale = 7,
}
