/*
 * LoadConfigFiles must run before any getter. It parses four JSON files into fields that the
 * getters read, and a getter called earlier indexes a null field and throws. Each getter builds a
 * new collection on every call, so callers may keep and change the result. Dictionaries are keyed
 * by the id read from each entry, so a later entry with a repeated id replaces an earlier one.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Reads the config files under Resources/config and serves their sections. A file that is
/// missing or broken makes LoadConfigFiles throw; InitConfigCommand logs that.
/// </summary>
public class ConfigService
{
    private const string CONFIG_PATH = "config/";

    private JsonData _globals;
    private JsonData _hiddenObjects;
    private JsonData _missions;
    private JsonData _purchases;

    public void LoadConfigFiles()
    {
        _globals = LoadFile("globals");
        _hiddenObjects = LoadFile("hiddenObjects");
        _missions = LoadFile("missions");
        _purchases = LoadFile("purchases");

        Debug.Log("[ConfigService] Config loaded");
    }

    private static JsonData LoadFile(string name)
    {
        // Resources.Load takes the path without extension, and the as-cast gives null when the
        // asset is not a TextAsset, which ends in the same exception as a missing file.
        var file = Resources.Load(CONFIG_PATH + name, typeof(TextAsset)) as TextAsset;
        if (file == null)
        {
            // Throwing stops LoadConfigFiles at the first bad file, leaving the fields of the
            // files after it unchanged.
            throw new System.IO.FileNotFoundException("Config file not found: " + CONFIG_PATH + name);
        }
        // JsonMapper.ToObject throws on malformed text, which likewise ends the load.
        return JsonMapper.ToObject(file.text);
    }

    // ------------------------
    // Hidden objects
    // ------------------------
    public Dictionary<string, RoomData> GetRooms()
    {
        var result = new Dictionary<string, RoomData>();
        foreach (JsonData data in _hiddenObjects["rooms"])
        {
            var room = RoomData.FromJson(data);
            result[room.id] = room;
        }
        return result;
    }

    public Dictionary<string, HiddenObjects.Item> GetItems()
    {
        var result = new Dictionary<string, HiddenObjects.Item>();
        foreach (JsonData data in _hiddenObjects["items"])
        {
            var item = HiddenObjects.Item.FromJson(data);
            result[item.id] = item;
        }
        return result;
    }

    /// <summary>
    /// Room id to the ids of the items collected in that room.
    /// </summary>
    public Dictionary<string, List<string>> GetCollections()
    {
        var result = new Dictionary<string, List<string>>();
        var collections = _hiddenObjects["collections"];
        foreach (var roomId in collections.Keys)
        {
            var itemIds = new List<string>();
            foreach (var itemId in collections[roomId])
            {
                // ToString gives the text of a JSON string and the digits of a JSON number, so
                // both kinds of id arrive as strings.
                itemIds.Add(itemId.ToString());
            }
            result[roomId] = itemIds;
        }
        return result;
    }

    /// <summary>
    /// Indexed by collection upgrade level.
    /// </summary>
    public List<int> GetDrawProbabilities()
    {
        var result = new List<int>();
        foreach (JsonData probability in _hiddenObjects["drawProbabilities"])
        {
            // The explicit cast needs whole-number values; a value such as 12.5 makes it throw.
            result.Add((int)probability);
        }
        return result;
    }

    // ------------------------
    // Globals
    // ------------------------
    public int GetGlobalInt(string key, int defaultValue)
    {
        // A missing key gives the default, but a present key whose value is not an integer makes
        // the cast throw instead of falling back.
        return _globals.Keys.Contains(key) ? (int)_globals[key] : defaultValue;
    }

    public float GetGlobalFloat(string key, float defaultValue)
    {
        if (!_globals.Keys.Contains(key))
        {
            return defaultValue;
        }
        var value = _globals[key];
        // JSON numbers without a decimal point are parsed as ints, so both forms are accepted: 3
        // gives 3f and 0.5 gives 0.5f.
        return value.IsInt ? (int)value : (float)(double)value;
    }

    // ------------------------
    // Missions and purchases
    // ------------------------
    public Dictionary<string, Configuration.Mission.MissionScene> GetMissionScenes()
    {
        var result = new Dictionary<string, Configuration.Mission.MissionScene>();
        foreach (JsonData data in _missions["missionScenes"])
        {
            var scene = Configuration.Mission.MissionScene.FromJsonData(data);
            result[scene.id] = scene;
        }
        return result;
    }

    public List<Configuration.Purchase.Package> GetPurchasePackages()
    {
        // Packages keep the file's order because they go into a list rather than a dictionary.
        var result = new List<Configuration.Purchase.Package>();
        foreach (JsonData data in _purchases["packages"])
        {
            result.Add(Configuration.Purchase.Package.FromJson(data));
        }
        return result;
    }
}
