using UnityEngine;

/// <summary>
/// One room of the burglar mansion; its children hold the room's CameraNode and BurglarHidingSpots.
/// </summary>
public class MansionRoom : MonoBehaviour
{
}
