using UnityEngine;

/// <summary>
/// Marks a truck wheel's collider, so that puddles know a wheel touched them.
/// </summary>
public class TruckWheel : MonoBehaviour
{
}
