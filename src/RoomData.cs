/*
 * Room record built from parsed JSON. FromJson reads id and unlocked directly and converts two
 * strings to enums through ToEnum.
 */
using LitJson;
using UnityEngine;
	
public class RoomData 
{
    public string id;
    public bool unlocked;
    public CharacterId characterId;
    public CharacterJobId characterJob;

    public static RoomData FromJson(JsonData data)
    {
        RoomData result = new RoomData();

        // Each key must be present with the matching JSON type, or the lookup or cast throws.
        result.id = (string) data["id"];
        result.unlocked = (bool) data["unlocked"];
        result.characterId = ((string)(data["characterId"])).ToEnum<CharacterId>();
        result.characterJob = ((string)(data["characterJob"])).ToEnum<CharacterJobId>();
        
        return result;
    }
}
