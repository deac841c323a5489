// Plain engine stand-in (not Unity's code): a texture knows its size in pixels; it has no pixels.
namespace UnityEngine
{
    public sealed class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; }

        public int height { get; }
    }
}
