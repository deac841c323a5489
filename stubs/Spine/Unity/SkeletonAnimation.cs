// Spine stand-in (own code, written from the game's callers): the component that shows an animated
// skeleton in the scene. It is made when the component wakes (or by Initialize), and its animations
// move on by Time.deltaTime in each frame's Update; nothing is drawn.
using System;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour, ISkeletonComponent, IHasSkeletonDataAsset
    {
        public SkeletonDataAsset skeletonDataAsset;

        [NonSerialized]
        public Skeleton skeleton;

        public SkeletonDataAsset SkeletonDataAsset
        {
            get { return skeletonDataAsset; }
        }

        public Skeleton Skeleton
        {
            get { return skeleton; }
        }

        /// <summary>
        /// Makes the skeleton from the data asset; one without an asset gets a blank asset of its
        /// own. A skeleton already made is kept unless overwrite is set.
        /// </summary>
        public virtual void Initialize(bool overwrite)
        {
            if (skeleton != null && !overwrite)
            {
                return;
            }
            skeletonDataAsset = SkeletonDataAsset.OrBlank(skeletonDataAsset);
            skeleton = new Skeleton(skeletonDataAsset.GetSkeletonData(false));
        }

        public virtual void Awake()
        {
            Initialize(false);
        }
    }

    public class SkeletonAnimation : SkeletonRenderer, ISkeletonAnimation, IAnimationStateComponent
    {
        [NonSerialized]
        public AnimationState state;

        public event UpdateBonesDelegate UpdateLocal;
        public event UpdateBonesDelegate UpdateWorld;
        public event UpdateBonesDelegate UpdateComplete;

        public AnimationState AnimationState
        {
            get { return state; }
        }

        /// <summary>
        /// The name of the animation on track 0; null when it has none.
        /// </summary>
        public string AnimationName
        {
            get { return state?.GetCurrent(0)?.Animation.Name; }
        }

        /// <summary>
        /// A new skeleton comes with a new animation state, its tracks empty.
        /// </summary>
        public override void Initialize(bool overwrite)
        {
            if (skeleton != null && !overwrite)
            {
                return;
            }
            base.Initialize(overwrite);
            state = new AnimationState(new AnimationStateData(skeleton.data));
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
