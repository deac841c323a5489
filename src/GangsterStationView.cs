/*
 * Sets up a station gangster. It activates the skeleton for the character's atlas type, builds it,
 * applies the character skin, passes that skeleton to the spine controller and enables the idle
 * controller.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using Spine.Unity;

public class GangsterStationView : View
{
    public CharacterSpineSkeletonController characterSpineSkeletonController;
    public SkeletonAnimation skeletonAnimation;
    public CharacterSpineController characterSpineController;
    public IdleCharacterController idleCharacterController;

    public int gangsterId;

    public void SetUpSkin(CharacterSkinData data)
    {
        skeletonAnimation = characterSpineSkeletonController.SetSkeleton(data.id.GetAtlasTypeId());
        skeletonAnimation.Initialize(false);
        SpineSkineUtils.SetCharacterSkin(skeletonAnimation.skeleton, data.id);
        // Replacing the controller's skeleton reference makes later SetState calls drive the newly
        // activated skeleton rather than the previous one.
        characterSpineController.skeletonAnimation = skeletonAnimation;
        idleCharacterController.enabled = true;
    }

    public void HideGangster()
    {
        this.gameObject.SetActive(false);
    }
}
