using UnityEngine;
using Spine.Unity;
using strange.extensions.mediation.impl;

/// <summary>
/// Applies a character skin to an existing skeleton, passing the whole data object to
/// SpineSkineUtils.
/// </summary>
public class PoliceCarDriverView : View 
{
	public SkeletonAnimation skeletonAnimation;

	public void SetUpSkin(CharacterSkinData data) 
	{
		SpineSkineUtils.SetCharacterSkin(skeletonAnimation.skeleton, data);
	}
}
