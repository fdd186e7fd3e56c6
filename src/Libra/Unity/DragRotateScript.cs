/*
 * Rotates a target transform by mouse drags; the target defaults to this object. OnMouseDown
 * stores the cursor position, and each OnMouseDrag turns the pixel delta since the last stored
 * position into Euler angle changes before storing the new position.
 */
using UnityEngine;

namespace Libra.Unity
{
    public class DragRotateScript : MonoBehaviour
    {
        public Transform targetObject;
        public float sensitivity = 1.0f;
        public bool forbidHorizontal = false;
        public bool inverseHorizontal = false;
        public bool forbidVertical = false;
        public bool inverseVertical = false;
        private Vector3 mLastMousePos;

        void Awake()
        {
            if (targetObject == null)
                targetObject = this.transform;
        }

        void OnMouseDown()
        {
            mLastMousePos = Input.mousePosition;
        }

        void OnMouseDrag()
        {
            Vector3 delta = Input.mousePosition - mLastMousePos;
            // Horizontal motion turns about Y and vertical motion about X; for example, a 10-pixel
            // move to the right with sensitivity 0.5 adds 5 degrees of Y rotation.
            float hor = forbidHorizontal ? 0 : delta.x * sensitivity;
            hor = inverseHorizontal ? -hor : hor;
            float ver = forbidVertical ? 0 : delta.y * sensitivity;
            ver = inverseVertical ? -ver : ver;
            targetObject.localEulerAngles += new Vector3(ver, hor, 0);
            mLastMousePos = Input.mousePosition;
        }
    }
}
