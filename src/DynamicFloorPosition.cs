/*
 * Draws an editor gizmo icon at this object's position and has no runtime behaviour.
 */
using UnityEngine;

public class DynamicFloorPosition : MonoBehaviour
{
    private void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "DynamicFloorPositionIcon.png");
    }
}
