/*
 * Holds the house's State value, its current background music and sky background, and the tutorial
 * room ids still to unveil.
 */
using System.Collections.Generic;

public class House
{
    public enum State
    {
        None,
        HiddenObject,
        AlertAccepted,
        ReadyForMissionLaunch,
        TransitionToMission,
        TransitionToHome,
        TutorialNonInteractive,
    }

    public State state;
    public AudioId currentBackgroundMusic = AudioId.BackgroundMusicMain;
    public SkyBackgroundId currentSkyBackground = SkyBackgroundId.Blue;

    // ---------------------------------------
    // Tutorial
    // ---------------------------------------
    public List<string> roomsToUnveil = new List<string>();

    /// <summary>
    /// Returns to HiddenObject, not None, and leaves the music, the sky and the tutorial list
    /// unchanged.
    /// </summary>
    public void Reset()
    {
        state = State.HiddenObject;
    }
}
