// Plain engine stand-in (not Unity's code): a renderer that keeps the sprite it shows.
namespace UnityEngine
{
    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }
}
