/*
 * Copies the main camera's local Euler rotation onto this object's local rotation once at Start,
 * in edit mode as well, and does nothing when there is no main camera.
 */
using UnityEngine;

namespace Libra.Unity
{
    [ExecuteInEditMode]
    public class LookAtCameraScript : MonoBehaviour
    {
        protected Transform cameraTransform;

        void Start()
        {
            if (Camera.main != null)
            {
                cameraTransform = Camera.main.transform;
                this.transform.localRotation = Quaternion.Euler(cameraTransform.localEulerAngles.x, cameraTransform.localEulerAngles.y, cameraTransform.localEulerAngles.z);
            }
        }
    }
}
