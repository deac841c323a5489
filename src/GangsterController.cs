using Spine.Unity;
using UnityEngine;

/// <summary>
/// A crook on screen: Setup swaps in the skeleton of the crook's atlas and dresses it in his skin.
/// </summary>
public class GangsterController : MonoBehaviour
{
    public CharacterSpineSkeletonController characterSpineSkeletonController;
    public SkeletonAnimation skeletonAnimation;

    public virtual void Setup(GangsterData data)
    {
        skeletonAnimation = characterSpineSkeletonController.SetSkeleton(data.characterId.GetAtlasTypeId());
        skeletonAnimation.Initialize(false);
        SpineSkineUtils.SetCharacterSkin(skeletonAnimation.skeleton, data.characterId);
    }
}
