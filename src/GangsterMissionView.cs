using UnityEngine;
using Spine.Unity;
using strange.extensions.mediation.impl;

/// <summary>
/// Applies a character skin in a fixed order: it picks the skeleton from the id's atlas type,
/// initializes it, then sets the skin on that new skeleton.
/// </summary>
public class GangsterMissionView : View 
{

	public CharacterSpineSkeletonController characterSpineSkeletonController;
	public SkeletonAnimation skeletonAnimation;

	public void SetUpSkin(CharacterSkinData data){
		// The returned SkeletonAnimation replaces the field, so later calls use the new skeleton.
		skeletonAnimation = characterSpineSkeletonController.SetSkeleton(data.id.GetAtlasTypeId());
		skeletonAnimation.Initialize(false);
		SpineSkineUtils.SetCharacterSkin(skeletonAnimation.skeleton,data.id);
	}
}
