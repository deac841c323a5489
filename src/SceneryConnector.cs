/*
 * Wires newly loaded scenery into the driving mission. It builds missing spline meshes, anchors
 * and enables the spawners, and gives the parallax planes to the scrolling root. MissionView takes
 * the scenery's ground and foreground spawners and its track. Start connects any scenery already
 * loaded, then repeats for each new one.
 */
using UnityEngine;

public class SceneryConnector : MonoBehaviour
{
    public SceneryView sceneryView;
    public Transform positionAnchor;
    public ParallaxScrollingRoot parallaxScrollingRoot;
    public MissionView missionView;
    
    void Start()
    {
        if(sceneryView.currentSceneryData != null)
        {
            ConnectScenery(sceneryView.currentSceneryData);
        }

        sceneryView.onNewSceneryLoaded += HandleOnNewSceneryLoaded;
    }

    void OnDestroy()
    {
        sceneryView.onNewSceneryLoaded -= HandleOnNewSceneryLoaded;
    }

    void HandleOnNewSceneryLoaded(SceneryView obj)
    {
        ConnectScenery(obj.currentSceneryData);
    }

    void ConnectScenery(SceneryData data) 
    {
        var generators = data.GetComponentsInChildren<SplineToMeshGenerator>(true);
        foreach(var generator in generators)
        {
            if(generator.mesh == null)
            {
                generator.GenerateMesh();
            }
        }

        foreach(var spawner in data.spawners)
        {
            spawner.positionAnchor = positionAnchor;
            spawner.enabled = true;
        }

        parallaxScrollingRoot.planes = data.planes;
        
        missionView.mainSpawner = data.groundSpawner;
        missionView.foregroundSpawner = data.foregroundSpawner;
        
        missionView.missionTrack = data.missionTrack;
        // The track mesh is regenerated every time, even when it already has one.
        data.missionTrack.GetComponent<SplineToMeshGenerator>().GenerateMesh();

        // Null when no location is selected yet; in that case MissionView.SetLocation picks up
        // missionTrack itself.
        if(missionView.selectedLocation != null)
        {
            missionView.selectedLocation.SetTrackElement(data.missionTrack);
        }
    }
}
