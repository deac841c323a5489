// Plain engine stand-in (not Unity's code): a UI text keeps the string it shows.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        private string shownText = string.Empty;

        /// <summary>
        /// Empty for a new text; null is kept as empty, as in Unity.
        /// </summary>
        public virtual string text
        {
            get { return shownText; }
            set
            {
                shownText = value ?? string.Empty;
                SetVerticesDirty();
            }
        }
    }
}
