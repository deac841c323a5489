/// <summary>
/// Numbers the cross-promoted apps, with None as 0 for no app. Every value is set explicitly, so
/// stored or sent numbers keep their meaning if members are reordered or new ones are appended.
/// </summary>
public enum AppId
{
    None = 0,
    AnimalDoctor = 1,
    Chomp = 2,
    Dinotrux = 3,
    DreamworksFriends = 4,
    HatMonkey = 5,
    LittleBuilders = 6,
    LittleFarmers = 7,
    LittleFoxMusicBox = 8,
    LittleFriendsPopstars = 9,
    LittleKitten = 10,
    LittleKittenAdventure = 11,
    LucyPogo = 12,
    MovieCreator = 13,
    NightyNight = 14,
    NighyNightCircus = 15,
    NightyNightForrest = 16,
    Orchard = 17,
    PettingZoo = 18,
    PonyStyleBox = 19,
    RhinoHero = 20,
    ShakeTheTree = 21,
    Unicorn = 22,
    LittleFireStation = 23,
    LittleHospital = 24,
    LittlePolicestation = 25,
}
