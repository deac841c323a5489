/*
 * Loads a police car prefab from Resources by looking up the car id in a serialized id-to-asset
 * list, instantiates it under this object and announces it through onNewCarLoaded. Any previous
 * vehicle is destroyed first, and skinning applies only while a vehicle is loaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PoliceCarView : strange.extensions.mediation.impl.View
{
    [Serializable]
    public class PoliceCarIdAssetIdPair
    {
        public PoliceCarId carId;
        public string assetId;
    }

    private const string ASSET_BASE_PATH = "Prefabs/Vehicles/PoliceCars/";

    /// <summary>
    /// The empty default delegate lets the event be raised when nothing has subscribed.
    /// </summary>
    public event Action<PoliceCarView> onNewCarLoaded = delegate { };

    public List<PoliceCarIdAssetIdPair> carIdToAssetIdMap;

    public VehicleData currentVehicleData;
    
    public void Setup(PoliceCarId id)
    {
        if (currentVehicleData != null)
        {
            Destroy(currentVehicleData.gameObject);
        }

        var matches = carIdToAssetIdMap.FindAll(delegate (PoliceCarIdAssetIdPair item) {

            return item.carId == id;
        });

        // Exactly one mapping per car id is required.
        if (matches.Count != 1)
        {
            Debug.LogErrorFormat("[PoliceCarView] Failed to find matching asset for id={0}", id);
            return;
        }

        Debug.LogFormat("[PoliceCarView] Loading asset from path {0}", PathForAssetId(matches[0].assetId));

        UnityEngine.Object loaded = Resources.Load(PathForAssetId(matches[0].assetId));
        GameObject instance = Instantiate(loaded, transform) as GameObject;
        currentVehicleData = instance.GetComponent<VehicleData>();

        onNewCarLoaded(this);
    }

    public void SetUpSkin(VehicleSkinData data)
    {
        if (currentVehicleData != null)
        {
            var skeleton = currentVehicleData.spineController.skeletonAnimation.skeleton;
            SpineSkineUtils.SetVehicleSkin(skeleton, data);
        }
    }
    
    private string PathForAssetId(string assetId)
    {
        // An asset id "Cruiser" yields "Prefabs/Vehicles/PoliceCars/Cruiser".
        return $"{ASSET_BASE_PATH}{assetId.ToString()}";
    }
}
