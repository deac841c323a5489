// Plain engine stand-in (not Unity's code): a mesh keeps its vertex data; nothing is drawn.
namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];

        public Vector2[] uv { get; set; } = new Vector2[0];

        public int[] triangles { get; set; } = new int[0];

        public Color[] colors { get; set; } = new Color[0];

        public int vertexCount => vertices.Length;

        /// <summary>
        /// Would fit the bounds that culling uses to the vertices; nothing is culled here.
        /// </summary>
        public void RecalculateBounds()
        {
        }

        /// <summary>
        /// Would compute the normals that lighting uses; nothing is lit here.
        /// </summary>
        public void RecalculateNormals()
        {
        }
    }
}
