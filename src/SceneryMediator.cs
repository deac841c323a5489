using UnityEngine;
using strange.extensions.mediation.impl;
using DorteTro.Shared.Extensions;

public class SceneryMediator : EventMediator
{
    [Inject]
    public SceneryView view { get; set; }

    [Inject]
    public Mission mission {get; set;}

    public override void OnRegister()
    {
        base.OnRegister();

        // None means no scenery was chosen, so the view keeps whatever it already has.
        if(mission.selectedScenery != SceneryId.None)
        {
            view.Setup(mission.selectedScenery);
        }
    }

    void OnDestroy()
    {
        
    }
}
