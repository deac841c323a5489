/*
 * Exposes its position as x, y and z, and marks the spot in the editor with an icon.
 */
using UnityEngine;

public class CharacterMovementPosition : MonoBehaviour {
    public float x => transform.position.x;
    public float y => transform.position.y;
    public float z => transform.position.z;

    private void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "CharacterMovementPositionIcon.png");
    }
}
