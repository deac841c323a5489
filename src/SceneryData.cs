/*
 * Lists the parts of a scenery prefab that the connectors hand to the mission or chase.
 */
using UnityEngine;

public class SceneryData : MonoBehaviour
{
    public ParallaxScrollingPlane[] planes;
    public SceneryElementSpawner[] spawners;
    public SceneryMover[] movers;
    public SceneryElementSpawner groundSpawner;
    public SceneryElementSpawner foregroundSpawner;
    public SceneryElement missionTrack;
}
