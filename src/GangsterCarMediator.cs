/*
 * Loads the mission's selected gangster car into the view on registration, unless it is None, and
 * skins each loaded car with the mission gangster's character and loot type.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class GangsterCarMediator : EventMediator {
	[Inject] public GangsterCarView view { get; set; }
	[Inject] public Mission mission { get; set; }

	public override void OnRegister() {
		base.OnRegister();
		this.view.onNewCarLoaded += this.HandleNewCarLoaded;
		if (this.mission.selectedGangsterCar != GangsterCarId.None) {
			view.Setup(this.mission.selectedGangsterCar);
		}
	}

	void OnDestroy() {
		this.view.onNewCarLoaded -= this.HandleNewCarLoaded;
	}

	void HandleNewCarLoaded(GangsterCarView obj) {
		this.view.SetUpSkin(new VehicleSkinData {
			characterId = this.mission.selectedMissionGangster,
			lootTypeId = this.mission.selectedMissionGangster.GetLootTypeId()
		});
	}
}
