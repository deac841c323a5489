// Plain engine stand-in (not Unity's code): a renderer that keeps the sprite it shows and its tint.
namespace UnityEngine
{
    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        /// <summary>
        /// The tint; white for a new renderer.
        /// </summary>
        public Color color { get; set; } = Color.white;
    }
}
