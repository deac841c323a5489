/// <summary>
/// Plain record linking a character name and id with its job, uniform, helmet and region.
/// </summary>
public class CharacterSkinData 
{
    public string character;
    public CharacterId id;
    public CharacterJobId job;
    public CharacterUniformId uniform;
    public CharacterHelmetId helmet;
    public LocalizationRegionId region;
}
