/*
 * Puts one accident scenery prefab, chosen from prefabIds and loaded from Resources, under this
 * object as a child, then builds any spline meshes it still lacks. SetUp runs from Start when
 * setUpOnStart is set, and can be called again to swap the scenery.
 */
using UnityEngine;
using System.Collections.Generic;
using DorteTro.Shared.Extensions;

public class AccidentLocationLoader : MonoBehaviour 
{
    private const string ASSET_BASE_PATH = "Prefabs/Locations/Accident/";

    public List<string> prefabIds;
    public bool setUpOnStart;

    public GameObject currentLocation;


    void Start()
    {
        if(setUpOnStart)
            SetUp();
    }

    public void SetUp()
    {
        // The previous instance is destroyed first, so only one location stays under this
        // transform.
        if(currentLocation != null)
            Destroy(currentLocation.gameObject);

        // Calls the Shuffle extension and then loads the id that sits at index 0; an empty list
        // throws here.
        prefabIds.Shuffle();
        
        Debug.LogFormat("[AccidentLocationLoader] Loading asset from path {0}",PathForAssetId(prefabIds[0]));
        var asset = Resources.Load(PathForAssetId(prefabIds[0]));

        currentLocation = Instantiate(asset, transform) as GameObject;


        // Inactive children are included, and a spline that already has a mesh keeps it.
        var splines = currentLocation.GetComponentsInChildren<SplineToMeshGenerator>(true);

        foreach(var spline in splines)
        {
            if(spline.mesh == null)
                spline.GenerateMesh();
        }
    }

    private string PathForAssetId(string assetId)
    {
        // For id A1 the path is Prefabs/Locations/Accident/A1.
        return string.Format("{0}{1}",ASSET_BASE_PATH,assetId);
    }
}
