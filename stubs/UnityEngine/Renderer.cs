// Plain engine stand-in (not Unity's code): what draws an object keeps its settings; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        /// <summary>
        /// Order within the sorting layer; higher is drawn on top.
        /// </summary>
        public int sortingOrder { get; set; }

        public string sortingLayerName { get; set; } = "Default";

        /// <summary>
        /// Off hides what it draws; its object's scripts keep running.
        /// </summary>
        public bool enabled { get; set; } = true;
    }
}
