/*
 * Holds short string keys that mark the home screen visit and three tutorial steps.
 */
using UnityEngine;

public class ProgressMarkerId
{
    public const string HOME_SCREEN_VISITED = "prhmvst";

    public const string STATION_TUTORIAL_FINISHED = "tuts0f";
    public const string ZOOM_OUT_TUTORIAL_FINISHED = "tutz0f";
    public const string TUTORIAL_MISSION_HOUSE_BUTTON = "tutm0h";
}
