/// <summary>
/// Sceneries are numbered 1 to 7, with None as 0 for no scenery.
/// </summary>
public enum SceneryId
{
    None        = 0,
    Countryside = 1,
    Forest      = 2, 
    City        = 3, 
    Florida     = 4, 
    Night       = 5,
    NYC         = 6,
    Desert      = 7,
}
