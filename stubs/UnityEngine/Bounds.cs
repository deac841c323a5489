// Plain engine stand-in (not Unity's code): an axis-aligned box given by its center and size.
namespace UnityEngine
{
    public struct Bounds
    {
        private Vector3 boundsCenter;
        private Vector3 boundsExtents;

        public Bounds(Vector3 center, Vector3 size)
        {
            boundsCenter = center;
            boundsExtents = size * 0.5f;
        }

        public Vector3 center
        {
            get { return boundsCenter; }
            set { boundsCenter = value; }
        }

        /// <summary>
        /// The full width, height and depth: twice the extents.
        /// </summary>
        public Vector3 size
        {
            get { return boundsExtents * 2f; }
            set { boundsExtents = value * 0.5f; }
        }

        /// <summary>
        /// Half the size.
        /// </summary>
        public Vector3 extents
        {
            get { return boundsExtents; }
            set { boundsExtents = value; }
        }

        public override string ToString()
        {
            return string.Format("Center: {0}, Extents: {1}", boundsCenter, boundsExtents);
        }
    }
}
