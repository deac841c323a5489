// Plain engine stand-in (not Unity's code): the trail left behind a moving object; it keeps its settings, nothing is drawn.
namespace UnityEngine
{
    public sealed class TrailRenderer : Renderer
    {
    }
}
