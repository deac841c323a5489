/*
 * Loads and shows one police car prefab at a time from Resources, mapping each car id to an asset
 * name under the station vehicles folder. Setup destroys the previous vehicle, instantiates the
 * new one under the container and raises onNewCarLoaded. TweenOutCar and TweenInCar move the
 * container down and back up over half a second each, then run the callback.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using strange.extensions.mediation.impl;
using UnityEngine;

public class GarageView : View
{
    [Serializable]
    public class PoliceCarIdAssetIdPair
    {
        public PoliceCarId carId;
        public string assetId;
    }

    private const string ASSET_BASE_PATH = "Prefabs/Vehicles/Station/";

    public GameObject carContainer;
    public List<PoliceCarIdAssetIdPair> carIdToAssetIdMap;
    public GameObject currentVehicle;
    public PoliceCarIdAssetIdPair currentCarAssetPair;

    public event Action<PoliceCarId> onNewCarLoaded = a => { };

    public event Action onNextCar = () => { };

    public void Setup(PoliceCarId id)
    {
        if (currentVehicle != null)
        {
            Destroy(currentVehicle);
        }

        // The id must match exactly one map entry. With zero or several matches, Setup logs an
        // error and returns without loading anything or raising onNewCarLoaded, and the previous
        // vehicle is already destroyed.
        List<PoliceCarIdAssetIdPair> matches = carIdToAssetIdMap.FindAll(item => item.carId == id);
        currentCarAssetPair = matches.Count > 0 ? matches[0] : null;

        if (matches.Count != 1)
        {
            Debug.LogErrorFormat("[GarageView] Failed to find matching asset for id={0}", id);
            return;
        }

        Debug.LogFormat("[GarageView] Loading asset from path {0}", PathForAssetId(matches[0].assetId));
        UnityEngine.Object resource = Resources.Load(PathForAssetId(matches[0].assetId));

        currentVehicle = Instantiate(resource, carContainer.transform) as GameObject;

        // Releases assets that no longer have references after the previous vehicle was destroyed.
        Resources.UnloadUnusedAssets();

        onNewCarLoaded(currentCarAssetPair.carId);
    }

    public void SetUpSkin(VehicleSkinData data)
    {
        // Does nothing when no vehicle is loaded.
        if (currentVehicle != null)
        {
            SkeletonAnimation skeleton = currentVehicle.GetComponent<SkeletonAnimation>();
            SpineSkineUtils.SetVehicleSkin(skeleton.skeleton, data);
        }
    }

    /// <summary>
    /// Forwards the touch to the onNextCar subscribers.
    /// </summary>
    public void OnCarTrigger()
    {
        onNextCar();
    }

    public void TweenOutCar(Action onFinished)
    {
        carContainer.transform.DOLocalMoveY(-8f, 0.5f)
                    .SetEase(Ease.InBack)
                    .OnComplete(() => { onFinished(); });
    }

    public void TweenInCar(Action onFinished)
    {
        carContainer.transform.DOLocalMoveY(0f, 0.5f)
                    .SetEase(Ease.OutBack)
                    .OnComplete(() => { onFinished(); });
    }

    private string PathForAssetId(string assetId)
    {
        return string.Format("{0}{1}", ASSET_BASE_PATH, assetId);
    }
}
