/*
 * Turns this object into a mouse-driven cursor. Each frame it follows the scaled mouse position
 * and reports that position to VRInputModule. It relays trigger enter, trigger exit and left
 * clicks on the touched collider to VRInputModule as pointer events.
 */
using UnityEngine;

namespace UnityEngine.UI.Extensions
{
    [AddComponentMenu("UI/Extensions/VR Cursor")]
    public class VRCursor : MonoBehaviour
    {

        public float xSens;
        public float ySens;
        Collider currentCollider;


        void Update()
        {
            // Mouse pixels are multiplied by the sensitivities, y is lowered by 1 and z is kept.
            // For example, mouse (200, 300) with both sensitivities at 0.01 gives (2, 2).
            Vector3 pos = new Vector3(Input.mousePosition.x * xSens, Input.mousePosition.y * ySens - 1, transform.position.z);
            transform.position = pos;

            VRInputModule.cursorPosition = transform.position;

            if (Input.GetMouseButtonDown(0) && currentCollider)
            {
                VRInputModule.PointerSubmit(currentCollider.gameObject);
            }
        }

        void OnTriggerEnter(Collider other)
        {
            VRInputModule.PointerEnter(other.gameObject);
            currentCollider = other;
        }

        void OnTriggerExit(Collider other)
        {
            VRInputModule.PointerExit(other.gameObject);
            // Any exit clears the stored collider, so a later click only submits after a new
            // trigger enter.
            currentCollider = null;
        }

    }
}
