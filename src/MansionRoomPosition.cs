using UnityEngine;

/// <summary>
/// Marks a place in the mansion where a room or a roof is put.
/// </summary>
public class MansionRoomPosition : MonoBehaviour
{
}
