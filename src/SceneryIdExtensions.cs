/*
 * Builds unlock ids such as sceneryFlorida from scenery ids and lists every scenery id except
 * None.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;

public static class SceneryIdExtensions 
{

    public static string ToUnlockId(this SceneryId id)
    {
        return string.Format("scenery{0}", id.ToString());
    }
    public static List<SceneryId> GetIds()
    {
        var ids = new List<SceneryId>(Enum.GetValues(typeof(SceneryId)).Cast<SceneryId>());
        ids.Remove(SceneryId.None);
        return ids;
    }
}
