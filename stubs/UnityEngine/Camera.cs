// Plain engine stand-in (not Unity's code): an orthographic camera that converts between screen and world points.
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Every camera here is orthographic, as the game's are: it sees orthographicSize world units
    /// above and below its position and as far to the sides as the screen's aspect gives, looking
    /// along its transform's z axis. Nothing is rendered.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        /// <summary>
        /// Half the height of the view in world units; 5 for a new camera, as in Unity.
        /// </summary>
        public float orthographicSize { get; set; } = 5f;

        /// <summary>
        /// Width over height, from the screen.
        /// </summary>
        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>
        /// The first enabled camera on an active object tagged "MainCamera", or null.
        /// </summary>
        public static Camera main
        {
            get
            {
                return Engine.AllGameObjects()
                    .Where(go => go.activeInHierarchy && go.tag == "MainCamera")
                    .SelectMany(go => go.components.OfType<Camera>())
                    .FirstOrDefault(camera => camera.enabled);
            }
        }

        /// <summary>
        /// A screen point in pixels, (0, 0) at the bottom left, to the world; z is the distance in
        /// front of the camera. The screen's center is the camera's position.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var inView = new Vector3(
                (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                (position.y / Screen.height * 2f - 1f) * orthographicSize,
                position.z);
            return transform.position + transform.rotation * inView;
        }

        /// <summary>
        /// The reverse of ScreenToWorldPoint: z is the distance in front of the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var inView = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(
                (inView.x / (orthographicSize * aspect) + 1f) * 0.5f * Screen.width,
                (inView.y / orthographicSize + 1f) * 0.5f * Screen.height,
                inView.z);
        }
    }
}
