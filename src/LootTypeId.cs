/// <summary>
/// Loot kinds are numbered 1 to 4, with None as 0 for no loot.
/// </summary>
public enum LootTypeId
{
    None = 0,
    Dollars = 1,
    Donuts = 2, 
    Goldbars = 3, 
    Paintings = 4,
}
