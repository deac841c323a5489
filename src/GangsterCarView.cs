/*
 * Replaces the shown gangster car: a car id is looked up in an inspector list, the matching prefab
 * is loaded from Resources and instantiated under this object, then onNewCarLoaded is raised.
 * SetUpSkin applies a Spine skin to the current car and activates the particle toggles whose loot
 * type matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using strange.extensions.mediation.impl;
using UnityEngine;

public class GangsterCarView : View {
	const string ASSET_BASE_PATH = "Prefabs/Vehicles/GangsterCars/";

	[Serializable]
	public class PoliceCarIdAssetIdPair {
		public GangsterCarId carId;
		public string assetId;
	}

	public List<PoliceCarIdAssetIdPair> carIdToAssetIdMap;
	public VehicleData currentVehicleData;

	public event Action<GangsterCarView> onNewCarLoaded = (a) => {};

	public void Setup(GangsterCarId id) {
		if (this.currentVehicleData != null) {
			Destroy(this.currentVehicleData.gameObject);
		}
		List<PoliceCarIdAssetIdPair> pairs = this.carIdToAssetIdMap.FindAll(item => item.carId == id);
		// Zero or several entries for the id are both errors; the old car is already destroyed by
		// then, and no event is raised.
		if (pairs.Count != 1) {
			Debug.LogErrorFormat("[GangsterCarView] Failed to find matching asset for id={0}", id);
			return;
		}
		Debug.LogFormat("[GangsterCarView] Loading asset from path {0}", PathForAssetId(pairs[0].assetId));
		var prefab = Resources.Load(PathForAssetId(pairs[0].assetId));
		var instance = Instantiate(prefab, this.transform) as GameObject;
		this.currentVehicleData = instance.GetComponent<VehicleData>();
		this.onNewCarLoaded(this);
	}

	public void SetUpSkin(VehicleSkinData data) {
		if (this.currentVehicleData != null) {
			var skeleton = this.currentVehicleData.spineController.skeletonAnimation.skeleton;
			SpineSkineUtils.SetVehicleSkin(skeleton, data);
		}
        if( this.currentVehicleData.carParticles == null ){
            return;
        }
		foreach (var carParticle in this.currentVehicleData.carParticles) {
			if (carParticle.LootType == data.lootTypeId) {
				carParticle.gameObject.SetActive(true);
			}
		}
	}

	private string PathForAssetId(string assetId) {
		// Example: asset id "Van" gives "Prefabs/Vehicles/GangsterCars/Van".
		return $"{ASSET_BASE_PATH}{assetId.ToString()}";
	}
}
