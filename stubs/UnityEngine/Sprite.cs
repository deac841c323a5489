// Plain engine stand-in (not Unity's code): a sprite knows its size in world units; it has no pixels.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        private Sprite()
        {
        }

        /// <summary>
        /// In the sprite's local space, around its pivot.
        /// </summary>
        public Bounds bounds { get; private set; }

        /// <summary>
        /// A sprite of the rect's size in pixels, pixelsPerUnit pixels a world unit; the pivot is
        /// relative to the rect: (0.5, 0.5) is its center, (0, 0) its bottom left corner.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            float width = rect.width / pixelsPerUnit;
            float height = rect.height / pixelsPerUnit;
            var center = new Vector3((0.5f - pivot.x) * width, (0.5f - pivot.y) * height, 0f);
            return new Sprite { bounds = new Bounds(center, new Vector3(width, height, 0f)) };
        }
    }
}
