/// <summary>
/// There are two regions, and World is 0, which makes it the default value.
/// </summary>
public enum LocalizationRegionId
{
    World = 0,
    Asia = 1,
}
