/*
 * Swaps the displayed scenery by id. Setup destroys the current scenery and looks up the single
 * map entry for the id. It loads that prefab from Resources, instantiates it under this view and
 * keeps its SceneryData. It then raises onNewSceneryLoaded so the connectors can wire it in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneryView : strange.extensions.mediation.impl.View
{
    [Serializable]
    public class SceneryIdAssetIdPair
    {
        public SceneryId sceneryId;
        public string assetId;
    }

    private const string ASSET_BASE_PATH = "Prefabs/Scenery/";
    public List<SceneryIdAssetIdPair> sceneryIdToAssetIdMap;
    public SceneryData currentSceneryData;

    public event Action<SceneryView> onNewSceneryLoaded = a => {};

    public void Setup(SceneryId id)
    {
        if(currentSceneryData != null) {
            Destroy(currentSceneryData.gameObject);
        }

        var sceneryItems = sceneryIdToAssetIdMap.FindAll(item => item.sceneryId == id);
        // Zero or several entries for the id log an error and return without loading, after the
        // old scenery has already been passed to Destroy.
        if(sceneryItems.Count != 1)
        {
            Debug.LogErrorFormat("[SceneryView] Failed to find matching asset for id={0}", id);
            return;
        }

        Debug.LogFormat("[SceneryView] Loading asset from path {0}", PathForAssetId(sceneryItems[0].assetId));
        var asset = Resources.Load(PathForAssetId(sceneryItems[0].assetId));
        var go = Instantiate(asset, transform) as GameObject;
        currentSceneryData = go.GetComponent<SceneryData>();

        onNewSceneryLoaded(this);
    }

    private string PathForAssetId(string assetId)
    {
        // An assetId of City gives the path Prefabs/Scenery/City.
        return String.Format("{0}{1}", ASSET_BASE_PATH, assetId);
    }
}
