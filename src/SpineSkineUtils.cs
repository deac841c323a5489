/*
 * Builds and applies Spine skins for characters, vehicles and drivers. It looks up named skins in
 * the skeleton data, copies a base skin and the attachments of extra skins into a new skin, then
 * calls SetSkin.
 * Skin names come from enum values: "char" plus the character's skin string, a loot skin string,
 * and uniform and gender codes for drivers. MergeSkins is the shared step; a later merge
 * overwrites attachments with the same key, so the order of merges decides which skin wins.
 */
using Spine;
using Spine.Unity;

public static class SpineSkineUtils
{
    public static void SetCharacterSkin(this Skeleton skeleton, CharacterSkinData data)
    {
        SetCharacterSkin(skeleton, data.id);
    }

    /// <summary>
    /// The character skin is the base, copied into a new skin so the skeleton data's skins stay as
    /// they are. The loot skin is merged only when a loot type is set, and its attachments replace
    /// the character's wherever both use the same key.
    /// </summary>
    public static void SetVehicleSkin(Skeleton skeleton, VehicleSkinData data)
    {
        var characterSkin = skeleton.data.FindSkin(GetCharacterSkinString(data.characterId));
        var mergedSkins = new Skin(characterSkin.Name);
        MergeSkins(characterSkin, mergedSkins);

        if (data.lootTypeId != LootTypeId.None)
        {
            var lootSkin = skeleton.data.FindSkin(data.lootTypeId.ToVehicleSkinString());
            MergeSkins(lootSkin, mergedSkins);
        }

        skeleton.SetSkin(mergedSkins);
    }

    public static void SetCharacterSkin(this Skeleton skeleton, CharacterId id)
    {
        var characterSkin = skeleton.data.FindSkin(GetCharacterSkinString(id));

        skeleton.SetSkin(characterSkin);
    }

    public static string GetCharacterSkinString(CharacterId character)
    {
        return string.Format("char{0}", character.ToSkinString());
    }

    public static void SetDriverSkin(SkeletonAnimation skeletonAnimation, CharacterSkinData data, string baseSkinId)
    {
        var baseSkin = skeletonAnimation.skeleton.data.FindSkin(baseSkinId);
        var mergedSkins = new Skin(baseSkin.Name);
        MergeSkins(baseSkin, mergedSkins);

        var uniformSkin = skeletonAnimation.skeleton.data.FindSkin(GetUniformId(data.uniform));
        MergeSkins(uniformSkin, mergedSkins);

        // finde für gender und uniform den richtigen breast skin
        string breastId = $"breast-{GetDriverGender(baseSkinId)}-{GetUniformIdShort(data.uniform)}";
	    // Example: base skin "figure-big2" with Uniform2 builds "breast-male-u2"; any base id
	    // other than figure-big2 or figure-big3 gives "female". Merged after the uniform, so
	    // breast attachments override the uniform's for shared keys.
	    var breastSkin = skeletonAnimation.skeleton.data.FindSkin(breastId);
        MergeSkins(breastSkin, mergedSkins);

        skeletonAnimation.skeleton.SetSkin(mergedSkins);
    }

    /// <summary>
    /// Copies every attachment of skin into merged by key, adding new keys and overwriting existing
    /// ones; skin itself is only read.
    /// </summary>
    private static void MergeSkins(Skin skin, Skin merged)
    {
        foreach (var item in skin.Attachments)
        {
            merged.Attachments[item.Key] = item.Value;
        }
    }

    /// <summary>
    /// None and any unlisted value fall back to uniform 1, the same choice GetUniformIdShort makes,
    /// so the uniform and breast skins stay in step.
    /// </summary>
    private static string GetUniformId(CharacterUniformId id)
    {
        switch (id)
        {
            case CharacterUniformId.None:
            case CharacterUniformId.Uniform1:
                return "uniform1";
            case CharacterUniformId.Uniform2:
                return "uniform2";
            case CharacterUniformId.Uniform3:
                return "uniform3";
            default:
                return "uniform1";
        }
    }

    private static string GetUniformIdShort(CharacterUniformId id)
    {
        switch (id)
        {
            case CharacterUniformId.None:
            case CharacterUniformId.Uniform1:
                return "u1";
            case CharacterUniformId.Uniform2:
                return "u2";
            case CharacterUniformId.Uniform3:
                return "u3";
            default:
                return "u1";
        }
    }

    private static string GetDriverGender(string skinId)
    {
        switch (skinId)
        {
            case "figure-big2":
            case "figure-big3":
                return "male";

            default:
                return "female";
        }
    }
}
