/*
 * Holds the mission location list; Reset gives a fresh empty list when the component is reset in
 * the editor.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionLocationsController : MonoBehaviour
{
    public List<MissionLocation> locations;

    private void Reset()
    {
        locations = new List<MissionLocation>();
    }
}
