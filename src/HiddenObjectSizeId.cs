/// <summary>
/// Hidden object sizes run from Small (1) to Large (3), with None as 0.
/// </summary>
public enum HiddenObjectSizeId
{
    None = 0,
    Small = 1,
    Medium = 2, 
    Large = 3,
}
