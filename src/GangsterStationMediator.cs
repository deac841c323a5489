/*
 * Shows the gangster at this station only if the mission has caught one for the station's index,
 * skinned as that character. Otherwise the station's object is hidden.
 */
using System;
using strange.extensions.mediation.impl;

public class GangsterStationMediator : Mediator
{
    [Inject]
    public GangsterStationView view { get; set; }

    [Inject]
    public Mission mission { get; set; }
    
    public override void OnRegister()
    {
        base.OnRegister();

        // gangsterId counts from zero, so station 2 needs at least three caught gangsters.
        if (view.gangsterId < mission.gangstersCaught.Count)
        {
            CharacterId character = mission.gangstersCaught[view.gangsterId];
            view.SetUpSkin(new CharacterSkinData {
                id = character
            });
        }
        else
        {
            view.HideGangster();
        }
    }
}
