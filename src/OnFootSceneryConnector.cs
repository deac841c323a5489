/*
 * Adapts loaded scenery for the on-foot chase. It builds missing spline meshes, turns the spawners
 * off and runs the scenery movers instead, shows chase obstacles, hides Nitro objects and hands
 * the movers to ChaseOnFootView. Start connects any scenery already loaded and then follows each
 * newly loaded one.
 */
using System.Collections.Generic;
using UnityEngine;

public class OnFootSceneryConnector : MonoBehaviour
{
    public SceneryView sceneryView;
    public ChaseOnFootView chaseOnFootView;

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
        GenerateMeshes(data.gameObject);

        foreach(var spawner in data.spawners)
        {
            spawner.enabled = false;
        }

        foreach(var mover in data.movers)
        {
            // Pads each non-empty mover to three items by cloning its first item under the mover:
            // 1 item becomes 3, 5 stay 5, and an empty mover stays empty.
            while(mover.items.Count > 0 && mover.items.Count < 3)
            {
                var newItem = Instantiate(mover.items[0], mover.transform).GetComponent<SceneryElement>();
                mover.items.Add(newItem);
            }
            
            foreach(var item in mover.items) {
                item.enabled = true;
            }
            mover.enabled = true;
        }

        // The true argument includes inactive children, so hidden obstacles and Nitro objects are
        // reached too.
        foreach(var obj in data.gameObject.GetComponentsInChildren<ChaseObstacle>(true)) {
            obj.gameObject.SetActive(true);
        }

        foreach(var obj in data.gameObject.GetComponentsInChildren<Nitro>(true)) {
            obj.gameObject.SetActive(false);
        }

        chaseOnFootView.sceneryMovers = new List<SceneryMover>(data.movers);
    }

    void GenerateMeshes(GameObject go)
    {
        var generators = go.GetComponentsInChildren<SplineToMeshGenerator>(true);
        foreach(var generator in generators)
        {
            if(generator.mesh == null)
            {
                generator.GenerateMesh();
            }
        }
    }
}
