/*
 * Marks a mission destination. The first collision fires onLocationReached and moves the state
 * from None to LocationReached. ToData exports id, the capture flag and extra loot. The other
 * hooks are empty or, like StartMission, finish at once via onMissionFinished, for subclasses to
 * override.
 */
using System;
using UnityEngine;

public class MissionLocation : MonoBehaviour
{
    public string id;

    public SceneryElement scenery;
    public CameraNode cameraNode;
    public CameraNode celebrationCameraNode;

    public GameObject trackContainer;

    public bool continueMission = false;
    public string continueMissionSceneId;

    public bool capturesGangster = false;
    public LootTypeId extraLoot;

    protected State _state = State.None;

    /// <summary>
    /// Empty default delegates let OnCollision and StartMission invoke them without null checks,
    /// unless a caller assigns null.
    /// </summary>
    public Action onLocationReached = () => { };
    public Action onMissionFinished = () => { };

    public virtual void SetUp()
    {
    }

    public virtual void OnArrivedAtMissionLocation()
    {
    }

    public virtual void StartDrive()
    {
    }

    public virtual void StartMission(float missionDuration)
    {
        onMissionFinished();
    }

    public void OnCollision()
    {
        // The state guard ignores every later collision, and nothing here resets it to None.
        if (_state == State.None)
        {
            Debug.LogFormat("[MissionLocation::OnCollision] Reached location id={0}", id);

            onLocationReached();

            _state = State.LocationReached;
        }
    }

    public virtual void SetTrackElement(SceneryElement track)
    {
        // The track is reparented and reset to the container's origin at unit scale, so its
        // placement follows the container.
        track.transform.SetParent(trackContainer.transform);
        track.transform.localPosition = Vector3.zero;
        track.transform.localScale = Vector3.one;

        track.gameObject.SetActive(true);
    }

    public virtual MissionLocationData ToData()
    {
        var data = new MissionLocationData();
        data.id = this.id;
        data.capturesGangster = this.capturesGangster;
        data.extraLoot = this.extraLoot;

        return data;
    }

    protected enum State
    {
        None,
        LocationReached
    }
}
