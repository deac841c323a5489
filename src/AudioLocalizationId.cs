/// <summary>
/// Audio localization languages are numbered 1 to 13, and None (0) means no language is set.
/// </summary>
public enum AudioLocalizationId
{
    None = 0,
    English = 1,
    German = 2, 
    Spanish = 3, 
    French = 4,
    Italian = 5,
    Dutch = 6, 
    Portugese = 7,
    Swedish = 8, 
    Turkish = 9, 
    Chinese = 10,
    Russian = 11,
    Japanese = 12,
    Korean = 13,
}
