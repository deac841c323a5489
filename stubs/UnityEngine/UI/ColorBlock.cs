// Plain engine stand-in (not Unity's code): the tints a selectable UI element would show in its states, a value.
namespace UnityEngine.UI
{
    public struct ColorBlock
    {
        public Color normalColor { get; set; }

        /// <summary>
        /// The tint while the element is not interactable.
        /// </summary>
        public Color disabledColor { get; set; }
    }
}
