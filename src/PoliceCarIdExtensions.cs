/*
 * Builds unlock ids such as policeCarBeetle from car ids and lists every car id except None. The
 * purchase commands compare these ids with the user's unlock ids.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;

public static class PoliceCarIdExtensions
{
    public static string ToUnlockId(this PoliceCarId id)
    {
        return string.Format("policeCar{0}", id.ToString());
    }

    public static List<PoliceCarId> GetIds()
    {
        var ids = new List<PoliceCarId>(Enum.GetValues(typeof(PoliceCarId)).Cast<PoliceCarId>());
        ids.Remove(PoliceCarId.None);
        return ids;
    }
}
