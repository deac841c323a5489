/*
 * Plain mission-location record with id, an always-created options map, gangster capture flag and
 * extra loot.
 */
using System.Collections.Generic; 

public class MissionLocationData 
{
    public string id;
    
    public Dictionary<string, string> options = new Dictionary<string, string>();

    public bool capturesGangster;

    public LootTypeId extraLoot;
}
