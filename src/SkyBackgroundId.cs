/// <summary>
/// Sky colours are numbered 1 to 3, with None as 0 for no background.
/// </summary>
public enum SkyBackgroundId
{
    None = 0,
    Blue = 1,
    Yellow = 2, 
    Pink = 3,
}
