/*
 * Mesh buffers handed to MeshGeneratorDelegate callbacks: vertex positions, UVs and colours,
 * together with vertexCount and the MeshGenerator that filled them.
 */
namespace Spine.Unity
{
    public delegate void MeshGeneratorDelegate(MeshGeneratorBuffers buffers);

    public struct MeshGeneratorBuffers
    {
        public int vertexCount;
        public UnityEngine.Vector3[] vertexBuffer;
        public UnityEngine.Vector2[] uvBuffer;
        public UnityEngine.Color32[] colorBuffer;
        public MeshGenerator meshGenerator;
    }
}
