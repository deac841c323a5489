// Plain engine stand-in (not Unity's code): a UI element that would be drawn on a canvas; there is no canvas here.
namespace UnityEngine.UI
{
    /// <summary>
    /// Keeps its colour. Nothing is rebuilt or drawn, so marking the graphic dirty asks for
    /// nothing; subclasses may override those calls and the mesh they would fill.
    /// </summary>
    public abstract class Graphic : MonoBehaviour
    {
        private Color graphicColor = Color.white;

        /// <summary>
        /// White for a new graphic.
        /// </summary>
        public virtual Color color
        {
            get { return graphicColor; }
            set
            {
                graphicColor = value;
                SetVerticesDirty();
            }
        }

        public virtual void SetMaterialDirty()
        {
        }

        public virtual void SetVerticesDirty()
        {
        }

        /// <summary>
        /// Would fill the mesh when the canvas rebuilds the graphic; leaves it empty.
        /// </summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
        }
    }
}
