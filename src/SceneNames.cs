/*
 * String constants naming the scenes: the numbered startup, persistent UI, intro and home scenes,
 * then the station, mission, settings and tutorial scenes.
 */
using UnityEngine;

public class SceneNames
{
    public const string Init = "01_Init";
    public const string PERSISTENT_UI = "02_PersistentUI";
    public const string FoxIntro = "03_FoxIntro";
    public const string Home = "04_Home";

    public const string STATION = "Station";

    public const string CHASE_ON_FOOT = "ChaseOnFoot";
    public const string CAR_CHASE = "CarChase";
    public const string SPOT_THE_BURGLAR = "SpotTheBurglar";
    public const string WANTED = "Wanted";
    public const string PATROL = "Patrol";
    public const string SETTINGS = "Settings";

    public const string TUTORIAL_STATION = "TutorialStation";
    public const string TUTORIAL_PATROL = "TutorialPatrol";
}
