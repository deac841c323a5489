// Plain engine stand-in (not Unity's code): a UI image keeps the sprite it shows and how much of it is filled.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        private float fill = 1f;

        public Sprite sprite { get; set; }

        /// <summary>
        /// 1 for a new image; kept between 0 and 1, as in Unity.
        /// </summary>
        public float fillAmount
        {
            get { return fill; }
            set
            {
                fill = Mathf.Clamp01(value);
                SetVerticesDirty();
            }
        }

        /// <summary>
        /// Would size the element to the sprite's pixels; there is no layout here, so nothing changes.
        /// </summary>
        public virtual void SetNativeSize()
        {
        }
    }
}
