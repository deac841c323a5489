// Plain engine stand-in (not Unity's code): the mesh a UI graphic fills; nothing is drawn here, so it stays empty.
namespace UnityEngine.UI
{
    public class VertexHelper
    {
        /// <summary>
        /// Empties the mesh.
        /// </summary>
        public void Clear()
        {
        }
    }
}
