/*
 * Holds one world skeleton and one UI skeleton per atlas type and switches between them. Each Set
 * method activates the object of the entry whose type matches, deactivates all the others, and
 * returns the matching component.
 */
using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

public class CharacterSpineSkeletonController : MonoBehaviour
{
    [Serializable]
    public class GenderSkeletonData
    {
        public AtlasTypeId type;
        public SkeletonAnimation skeletonAnimation;
        public SkeletonGraphic skeletonAnimationUI;
    }

    public List<GenderSkeletonData> skeletons;

    public SkeletonAnimation SetSkeleton(AtlasTypeId type)
    {
        SkeletonAnimation result = null;
        foreach(var data in skeletons)
        {
            // Every entry is toggled, not only the match. If nothing matches, all are hidden and
            // null is returned. If several match, all are shown and the last one is returned.
            data.skeletonAnimation.gameObject.SetActive(data.type == type);
            if (data.type == type)
            {
                result = data.skeletonAnimation;
            }
        }
        return result;
    }

    public SkeletonGraphic SetSkeletonUI(AtlasTypeId type)
    {
        SkeletonGraphic result = null;
        foreach (var data in skeletons)
        {
            data.skeletonAnimationUI.gameObject.SetActive(data.type == type);
            if (data.type == type)
            {
                result = data.skeletonAnimationUI;
            }
        }
        return result;
    }
}
