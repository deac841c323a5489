/*
 * Base vehicle with empty virtual hooks for stopping, leaving, speed and touch input, for
 * subclasses to override.
 */
using UnityEngine;

public class MissionVehicleController : MonoBehaviour
{
    public enum Speed
    {
        None, Normal, Fast, Zero, Nitro
    }

    public virtual bool acceptingTouchInput { get ; set; }

    public virtual void StopAtMission()
    {

    }

    public virtual void LeaveMission()
    {
        
    }

    public virtual void SetSpeed(Speed speed)
    {
        
    }
}
