/*
 * Groups the character ids into cops and crooks and maps each character to its atlas type, loot
 * type and skin name. The three lists are public static fields. The mapping methods are plain
 * switches that return None, or a default suffix, for ids they do not list.
 */
using System.Collections.Generic;

using UnityEngine;

public static class CharacterIdExtensions
{
    /// <summary>
    /// All ten cops, including the three that use the big and tall atlas types.
    /// </summary>
    public static List<CharacterId> COPS = new List<CharacterId> { CharacterId.Berta, CharacterId.Brock, CharacterId.Pam, CharacterId.Parker, CharacterId.Paul, CharacterId.Pedro, CharacterId.Petra, CharacterId.Pina, CharacterId.Polly, CharacterId.Tim };
    /// <summary>
    /// The seven cops whose atlas type is RegularCop; the trailing comma adds no entry.
    /// </summary>
    public static List<CharacterId> COPS_REGULAR = new List<CharacterId> { CharacterId.Pam, CharacterId.Parker, CharacterId.Paul, CharacterId.Pedro, CharacterId.Petra, CharacterId.Pina, CharacterId.Polly, };
    /// <summary>
    /// The five crooks; each of them also has a loot type below.
    /// </summary>
    public static List<CharacterId> GANGSTERS = new List<CharacterId> { CharacterId.Gustav, CharacterId.Garry, CharacterId.Gisela, CharacterId.Gerd, CharacterId.Guy };

    /// <summary>
    /// Cops and crooks both map here; any id not listed returns AtlasTypeId.None.
    /// </summary>
    public static AtlasTypeId GetAtlasTypeId(this CharacterId myCharacter)
    {
        switch (myCharacter)
        {
            case (CharacterId.Brock):
            case (CharacterId.Berta):
                return AtlasTypeId.BigCop;

            case (CharacterId.Pam):
            case (CharacterId.Parker):
            case (CharacterId.Paul):
            case (CharacterId.Pedro):
            case (CharacterId.Petra):
            case (CharacterId.Pina):
            case (CharacterId.Polly):
                return AtlasTypeId.RegularCop;

            case (CharacterId.Tim):
                return AtlasTypeId.TallCop;

            case (CharacterId.Gustav):
                return AtlasTypeId.BigCrook;

            case (CharacterId.Garry):
                return AtlasTypeId.BossCrook;

            case (CharacterId.Gisela):
                return AtlasTypeId.RegularCrookFemale;

            case (CharacterId.Guy):
            case (CharacterId.Gerd):
                return AtlasTypeId.RegularCrookMale;
        }

        return AtlasTypeId.None;
    }

    /// <summary>
    /// Only crooks carry loot, with Gisela and Guy sharing Paintings. Every cop and any unlisted id
    /// gets LootTypeId.None.
    /// </summary>
    public static LootTypeId GetLootTypeId(this CharacterId myCharacter)
    {
        switch (myCharacter)
        {
            case (CharacterId.Gustav):
                return LootTypeId.Donuts;

            case (CharacterId.Garry):
                return LootTypeId.Dollars;

            case (CharacterId.Gisela):
            case (CharacterId.Guy):
                return LootTypeId.Paintings;

            case (CharacterId.Gerd):
                return LootTypeId.Goldbars;
        }

        return LootTypeId.None;
    }
    
    /// <summary>
    /// A vehicle skin uses the same name as the character skin.
    /// </summary>
    public static string ToVehicleSkinString(this CharacterId myCharacter)
    {
        return ToSkinString(myCharacter);
    }

    public static string ToSkinString(this CharacterId myCharacter)
    {
        // The result is the upper-cased enum name plus a one-letter suffix. For example, Pam
        // becomes PAMx and Tim becomes TIMy.
        string newSkinString = myCharacter.ToString().ToUpper();
        string endChar = string.Empty;

        switch (myCharacter)
        {
            case (CharacterId.Brock):
            case (CharacterId.Parker):
            case (CharacterId.Paul):
            case (CharacterId.Pedro):
            case (CharacterId.Tim):
            case (CharacterId.Gustav):
            case (CharacterId.Garry):
            case (CharacterId.Guy):
            case (CharacterId.Gerd):
            // default shares this branch, so any character not listed in the x group gets the y
            // suffix.
            default:
                endChar = "y";
                break;

            case (CharacterId.Berta):
            case (CharacterId.Pam):
            case (CharacterId.Petra):
            case (CharacterId.Pina):
            case (CharacterId.Polly):
            case (CharacterId.Gisela):
                endChar = "x";
                break;

        }

        newSkinString = string.Format("{0}{1}", newSkinString, endChar);

        return newSkinString;
    }
}
