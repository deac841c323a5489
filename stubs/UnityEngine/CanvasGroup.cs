// Plain engine stand-in (not Unity's code): the group settings of a UI subtree; it keeps its opacity, nothing is drawn.
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        private float groupAlpha = 1f;

        /// <summary>
        /// 1 for a new group; kept between 0 and 1, as in Unity.
        /// </summary>
        public float alpha
        {
            get { return groupAlpha; }
            set { groupAlpha = Mathf.Clamp01(value); }
        }
    }
}
