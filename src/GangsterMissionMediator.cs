using strange.extensions.mediation.impl;
using UnityEngine;

/// <summary>
/// When registered, passes the injected Mission's selected gangster id to the view as skin data.
/// </summary>
public class GangsterMissionMediator : Mediator 
{
	public GangsterMissionMediator() {
	}

	[Inject]
	public GangsterMissionView view { get; set; }

	[Inject]
	public Mission mission {get;set;}

	public override void OnRegister() {
		base.OnRegister();
		view.SetUpSkin(new CharacterSkinData(){id = mission.selectedMissionGangster});
	}
}
