// Spine stand-in (own code, written from the game's callers): an animated skeleton on a UI canvas.
// Like SkeletonAnimation it is made when it wakes (or by Initialize) and its animations move on by
// Time.deltaTime in each frame's Update; nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonGraphic : Graphic, ISkeletonComponent, IAnimationStateComponent, ISkeletonAnimation, IHasSkeletonDataAsset
    {
        public SkeletonDataAsset skeletonDataAsset;

        private Skeleton skeleton;
        private AnimationState state;

        public event UpdateBonesDelegate UpdateLocal;
        public event UpdateBonesDelegate UpdateWorld;
        public event UpdateBonesDelegate UpdateComplete;

        public SkeletonDataAsset SkeletonDataAsset
        {
            get { return skeletonDataAsset; }
        }

        public Skeleton Skeleton
        {
            get { return skeleton; }
        }

        public AnimationState AnimationState
        {
            get { return state; }
        }

        /// <summary>
        /// Makes the skeleton and a new animation state from the data asset; one without an asset
        /// gets a blank asset of its own. A skeleton already made is kept unless overwrite is set.
        /// </summary>
        public void Initialize(bool overwrite)
        {
            if (skeleton != null && !overwrite)
            {
                return;
            }
            skeletonDataAsset = SkeletonDataAsset.OrBlank(skeletonDataAsset);
            skeleton = new Skeleton(skeletonDataAsset.GetSkeletonData(false));
            state = new AnimationState(new AnimationStateData(skeleton.data));
        }

        private void Awake()
        {
            Initialize(false);
        }

        private void Update()
        {
            state.Update(Time.deltaTime);
            state.Apply(skeleton);
            UpdateLocal?.Invoke(this);
            UpdateWorld?.Invoke(this);
            UpdateComplete?.Invoke(this);
        }
    }
}
