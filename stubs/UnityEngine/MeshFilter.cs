// Plain engine stand-in (not Unity's code): holds the mesh that the object's MeshRenderer would draw.
namespace UnityEngine
{
    public sealed class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }
}
