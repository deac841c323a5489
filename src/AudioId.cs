/// <summary>
/// Sound identifiers with explicit values grouped into numeric ranges: music 50–60, UI 100–140,
/// doors 200–231, household and station sounds 300–700, truck 1000s, helicopter 1500s, boat 1700s,
/// fire and cat 2000s, accidents 2500s, general effects 5000s, and gangster, police and arrest
/// sounds 7000–7400. Paired sounds sit one apart, for example TruckDoorOpen 1000 and TruckDoorClose
/// 1001. The gaps leave room to add a sound inside its group without moving any existing value, so
/// saved or mapped numbers stay valid. None (0) means no sound.
/// </summary>
public enum AudioId
{
    None = 0,

    // Background music
    BackgroundMusicMain         = 50,
    MusicHouse02                = 51,
    MusicHouse03                = 52,
    BackgroundMusicPatrol       = 53,
    BackgroundMusicAction       = 54,
    MusicMission01              = 60,

    // Sounds
    UIButtonClickedStandard     = 100,
    UICollectionSuccess         = 110,
    UICollectionComplete        = 120,
    UITransitionIn              = 130,
    UITransitionOut             = 131,
    UIHomeRunningAnimation      = 140,

    ClosetDoorOpen              = 200,
    ClosetDoorClose             = 201,
    KitchenClosetDoorOpen       = 205,
    KitchenClosetDoorClose      = 206,
    FridgeDoorOpen              = 210,
    FridgeDoorClose             = 211,

    LockerDoorOpen              = 230,
    LockerDoorClose             = 231,

    LightOn                     = 300,
    LightOff                    = 301,
    ToiletFlushing              = 320,
    
    ShowerOn                    = 350,
    ChangeRadioStation          = 400,
    StaffTickle                 = 430,
    StaffTickleLong             = 440,
    TelephoneRings              = 600,
    TelephonePickUp             = 601,
    TelephonePutDown            = 602,
    TelephoneTalk               = 603,
    StationAlert                = 700,
    TruckDoorOpen               = 1000,
    TruckDoorClose              = 1001,
    TruckDriving                = 1002,
    TruckAccelerate             = 1003,
    TruckAlarm                  = 1004,
    TruckAlarmSilly             = 1006,
    TruckAlarmEU                = 1007,
    TruckPuddleWet              = 1020,
    TruckTrunkDoorOpen          = 1030,
    TruckTrunkDoorClose         = 1031,
    HelicopterTakeOff           = 1500,
    HelicopterAccelerate        = 1510,
    HelicopterAlarm             = 1520,
    HelicopterAlarmEU           = 1521,
    BoatAlarm                   = 1700,
    BoatAlarmUS                 = 1701,
    BoatAlarmEU                 = 1702,
    BoatDriveFast               = 1710,

    FireBurning                 = 2000,
    FireBurningStart            = 2010,
    WaterHoseSpraying           = 2020,

    CatMewing                   = 2030,
    CatJumping                  = 2031,
    Break                       = 2040,
    KidsCheer                   = 2050,
	
    AccidentAirplane            = 2500,
    AccidentBicycle             = 2510,
    AccidentIcecream            = 2520, 
    AccidentPlayground          = 2530, 
    AccidentHalfpipe            = 2540, 
    AccidentTree                = 2550, 
    ActionCloud                 = 2560,

    CarSwitchSound              = 5000,
    Jalousie                    = 5010,
    Fail                        = 5020,
    CrookGrunt                  = 5030, 
    CrookLaugh                  = 5040, 
    Explosion                   = 5050, 
    Jump                        = 5060, 

    NitroCollected              = 7000, 
    NitroBoost                  = 7001, 
    
    GangsterShocked             = 7100,
    GansterEnterVehicle         = 7110,
    GangsterCarBreakDown        = 7120,
    GangsterTouched             = 7130, 

    PoliceExitVehicle           = 7200,
    PoliceEnterVehicle          = 7201, 
    PoliceStumble               = 7210,
    PoliceArestCloud            = 7220,
    PoliceRadioCall             = 7230, 
    PoliceEnjoyDonut            = 7240, 
    CarStartFast                = 7250, 

    SpotTheBurglarArrest        = 7300,

    UIMostWantedArrestPopup     = 7400,
    
    

}
