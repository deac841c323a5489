// Spine stand-in (own code, written from the game's callers): the asset a skeleton component
// names for its data. The exported art is not here, so it stands for a blank placeholder skeleton.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        private SkeletonData skeletonData;

        /// <summary>
        /// The same data each time, so all skeletons made from the asset share it.
        /// </summary>
        public SkeletonData GetSkeletonData(bool quiet)
        {
            if (skeletonData == null)
            {
                skeletonData = new SkeletonData();
            }
            return skeletonData;
        }

        /// <summary>
        /// The asset itself, or for a component that names none a new one of its own.
        /// </summary>
        internal static SkeletonDataAsset OrBlank(SkeletonDataAsset asset)
        {
            return asset != null ? asset : (SkeletonDataAsset)CreateInstance(typeof(SkeletonDataAsset));
        }
    }
}
