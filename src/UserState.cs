/*
 * Stores the player's persistent profile for LitJson: settings, usage counters, loot totals,
 * progress per collection, purchases and story markers. The two constants carry JsonIgnore for
 * both serializing and deserializing. Update copies every stored field from another state, and the
 * helper methods keep duplicate ids out of collections and markers.
 */
using System.Collections.Generic;
using LitJson;

public class UserState
{
    // The 'id' is the key for storage access
    [JsonIgnore(JsonIgnoreWhen.Serializing | JsonIgnoreWhen.Deserializing)]
    public const string STORAGE_ID = "user_state";

    // This number defines the storage format version.
    [JsonIgnore(JsonIgnoreWhen.Serializing | JsonIgnoreWhen.Deserializing)]
    public const int FORMAT_VERSION = 1;

    public class Collection
    {
        public string id;
        public List<string> collectedItems = new List<string>();
        public int upgradeLevel;

        public CharacterHelmetId GetHelmetId()
        {
            // Maps upgrade levels 0 to 3 to Default, Bronze, Silver and Gold; any other level,
            // negative or above 3, also yields Gold.
            switch (upgradeLevel)
            {
                case 0: return CharacterHelmetId.Default;
                case 1: return CharacterHelmetId.Bronze;
                case 2: return CharacterHelmetId.Silver;
                case 3: return CharacterHelmetId.Gold;
            }
            return CharacterHelmetId.Gold;
        }
    }

    public class Purchases
    {
        public List<string> boughtPackages = new List<string>();
        public List<string> unlockedIds = new List<string>();
    }

    /// <summary>
    /// Starts at FORMAT_VERSION; Update overwrites it with the other state's value.
    /// </summary>
    public int formatVersion = FORMAT_VERSION;
    public string language;
    public CharacterUniformId uniform;

    // Usage
    public int sessions;
    public int gameStarts;

    // Settings
    public bool musicActive = true;
    public bool sfxActive = true;

    // Inventory items
    public int dollars;
    public int goldbars;
    public int paintings;
    public int donuts;
    public bool showSlideIn;
    public int popupAt;
    public int slideInAt;

    // Collections
    public List<Collection> collections = new List<Collection>();

    // Purchases
    public Purchases purchases = new Purchases();

    // Story Progress
    public List<string> progressMarker  = new List<string>();

    public void AddProgressMarker(string id)
    {
        // Adds an id only once, so markers added through this method are never duplicated.
        if (!progressMarker.Contains(id))
        {
            progressMarker.Add(id);
        }
    }

    public bool HasProgressMarker(string id)
    {
        return progressMarker.Contains(id);
    }

    // -----------------------
    // Service logic
    // -----------------------
    public int GetCollectionUpgradeLevel(string collectionId)
    {
        // Returns 0 when no collection, or more than one, has this id; only a single match reports
        // its upgradeLevel.
        int result = 0;

        var collectionLists = collections.FindAll((obj) => obj.id == collectionId);

        if (collectionLists.Count == 1)
        {
            result = collectionLists[0].upgradeLevel;
        }

        return result;
    }

    public void AddItemToCollection(string itemId, string collectionId)
    {
        var collectionLists = collections.FindAll((obj) => obj.id == collectionId);

        Collection collection;
        // Creates and registers the collection the first time it is used; with several matches the
        // first one is used.
        if (collectionLists.Count == 0)
        {
            collection = new Collection();
            collection.id = collectionId;
            collections.Add(collection);
        }
        else
        {
            collection = collectionLists[0];
        }

        // Each item id is stored once per collection.
        if (!collection.collectedItems.Contains(itemId))
        {
            collection.collectedItems.Add(itemId);
        }
    }

    public void AddLoot(LootTypeId lootType)
    {
        // Adds one unit of the given loot type; any value outside the four cases handled here
        // changes nothing.
        switch (lootType)
        {
            case LootTypeId.Donuts:
                donuts++;
                break;
            case LootTypeId.Dollars:
                dollars++;
                break;
            case LootTypeId.Goldbars:
                goldbars++;
                break;
            case LootTypeId.Paintings:
                paintings++;
                break;
        }
    }

    /// <summary>
    /// Reference-type fields are assigned, not cloned, so afterwards this state and newState share
    /// the same collections, purchases and progressMarker objects.
    /// </summary>
    public void Update(UserState newState)
    {
        formatVersion = newState.formatVersion;
        language = newState.language;
        uniform = newState.uniform;
        sessions = newState.sessions;
        gameStarts = newState.gameStarts;
        musicActive = newState.musicActive;
        sfxActive = newState.sfxActive;
        dollars = newState.dollars;
        goldbars = newState.goldbars;
        paintings = newState.paintings;
        donuts = newState.donuts;
        collections = newState.collections;
        purchases = newState.purchases;
        progressMarker = newState.progressMarker;
        showSlideIn = newState.showSlideIn;
        popupAt = newState.popupAt;
        slideInAt = newState.slideInAt;
    }
}
