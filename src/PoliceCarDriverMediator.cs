using strange.extensions.mediation.impl;
using UnityEngine;

/// <summary>
/// When registered, passes the injected Mission's selected police car driver id to the view as skin
/// data.
/// </summary>
public class PoliceCarDriverMediator : Mediator
{
    public PoliceCarDriverMediator() {
	}

	[Inject]
	public PoliceCarDriverView view { get; set; }

	[Inject]
	public Mission mission { get;set;}

	public override void OnRegister() {
		base.OnRegister();
		view.SetUpSkin(new CharacterSkinData(){id = mission.selectedPoliceCarDriver});
	}
}
