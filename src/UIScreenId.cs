/// <summary>
/// Screen identifiers are numbered 1 to 5, with None as 0 for no screen.
/// </summary>
public enum UIScreenId
{
    None = 0,
    ParentArea = 1, 
    Shop = 2,
    Home = 3, 
    RateUs = 4,
    Settings = 5,
}
