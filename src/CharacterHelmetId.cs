/// <summary>
/// Helmet variants run from Default (1) to Gold (4), with None as 0.
/// </summary>
public enum CharacterHelmetId
{
    None = 0,
    Default = 1,
    Bronze = 2, 
    Silver = 3, 
    Gold = 4,
    
}
