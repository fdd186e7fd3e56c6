/*
 * Ignores clicks that land on UI under the current EventSystem: GetMouseButtonDown is true only
 * when the button went down this frame and the pointer is not over a UI object.
 */
using UnityEngine;
using UnityEngine.EventSystems;


namespace Libra.Unity
{
    public class LIBInput
    {
        ///   回返false  是ui层，点击了ui部分
        public static bool GetMouseButtonDown(int button)
        {
            if (CheckUI() && Input.GetMouseButtonDown(button))
            {
                return true;
            }
            return false;
        }

        private static bool CheckUI()
        {
            // -1 is the mouse pointer id; on a mobile device with at least one touch, the first
            // touch's fingerId is tested instead.
            int pointerId = -1;
            if (Application.isMobilePlatform && Input.touchCount > 0)
            {
                pointerId = Input.GetTouch(0).fingerId;
            }
            if (EventSystem.current.IsPointerOverGameObject(pointerId))
            {
                return false;
            }
            return true;
        }
    }
}
