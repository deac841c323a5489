/*
 * Builds a vehicle skin name by prefixing loot, so Donuts gives lootDonuts.
 */
using UnityEngine;

public static class LootTypeIdExensions
{
    public static string ToVehicleSkinString(this LootTypeId id)
    {
        return string.Format("loot{0}", id.ToString());
    }
}
