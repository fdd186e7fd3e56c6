/*
 * Lets the mouse drag an object that receives mouse events. Pressing and releasing fire the
 * configured Animator triggers when an Animator is assigned. Each drag frame moves the object
 * under the cursor at the main camera's far clip distance.
 */
using UnityEngine;

namespace Libra.Unity
{
    public class DragAndMoveScript : MonoBehaviour
    {
        [SerializeField]
        private Animator m_Anim;
        [SerializeField]
        private string m_UpTransitionName = "Up";
        [SerializeField]
        private string m_DownTransitionName = "Down";

        void OnMouseDown()
        {
            if (m_Anim != null)
                m_Anim.SetTrigger(m_UpTransitionName);
        }

        void OnMouseUp()
        {
            if (m_Anim != null)
                m_Anim.SetTrigger(m_DownTransitionName);
        }

        void OnMouseDrag()
        {
            // The z component tells ScreenToWorldPoint how far in front of the camera to place the
            // point, here the far clip plane.
            Vector3 MousePosition2D = Input.mousePosition + new Vector3(0, 0, Camera.main.farClipPlane);
            transform.position = Camera.main.ScreenToWorldPoint(MousePosition2D);
        }
    }
}
