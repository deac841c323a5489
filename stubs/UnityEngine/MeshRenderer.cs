// Plain engine stand-in (not Unity's code): the renderer of a MeshFilter's mesh; it keeps its settings, nothing is drawn.
namespace UnityEngine
{
    public sealed class MeshRenderer : Renderer
    {
    }
}
