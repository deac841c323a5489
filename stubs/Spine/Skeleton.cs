// Spine stand-in (own code, written from the game's callers): a skeleton with its skin and flip.
// There are no bones or slots: nothing is drawn.
namespace Spine
{
    public class Skeleton
    {
        internal SkeletonData data;
        internal bool flipX;
        private Skin skin;

        public Skeleton(SkeletonData data)
        {
            this.data = data;
        }

        public SkeletonData Data
        {
            get { return data; }
        }

        public bool FlipX
        {
            get { return flipX; }
            set { flipX = value; }
        }

        /// <summary>
        /// The skin last set, null before the first SetSkin.
        /// </summary>
        public Skin Skin
        {
            get { return skin; }
        }

        public void SetSkin(string skinName)
        {
            SetSkin(data.FindSkin(skinName));
        }

        public void SetSkin(Skin newSkin)
        {
            skin = newSkin;
        }

        /// <summary>
        /// The setup pose of a skeleton without bones or slots is the skeleton as it is.
        /// </summary>
        public void SetToSetupPose()
        {
        }
    }
}
