/*
 * Drives a cursor from the mouse, scaled by xSens and ySens, and shares its position through
 * VRInputModule.cursorPosition. Trigger contacts become pointer enter and exit, and a left click
 * submits the collider it is touching.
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
            // For example, mouse y 200 with ySens 0.01 gives 2, then minus 1 gives 1.
            transform.position = new Vector3(Input.mousePosition.x * xSens, Input.mousePosition.y * ySens-1, transform.position.z);
            VRInputModule.cursorPosition = transform.position;
            if (Input.GetMouseButtonDown(0) && currentCollider)
            {
                VRInputModule.PointerSubmit(currentCollider.gameObject);
            }
        }
        void OnTriggerEnter(Collider other)
        {
            VRInputModule.PointerEnter(other.gameObject);
            // Only the latest collider is kept; leaving any collider clears it even if another
            // still overlaps.
            currentCollider = other;
        }
        void OnTriggerExit(Collider other)
        {
            VRInputModule.PointerExit(other.gameObject);
            currentCollider = null;
        }
    }
}
