// Plain engine stand-in (not Unity's code): a UI element the player can use; it keeps its settings, nothing is tinted.
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        private Image targetImage;

        public bool interactable { get; set; } = true;

        public ColorBlock colors { get; set; }

        /// <summary>
        /// The image the element tints: the one on its own object unless another is set.
        /// </summary>
        public Image image
        {
            get { return targetImage != null ? targetImage : GetComponent<Image>(); }
            set { targetImage = value; }
        }
    }
}
