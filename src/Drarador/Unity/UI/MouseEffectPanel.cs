/*
 * Forwards left-button press, hold and release to the current mouse effect, each time with the
 * pointer converted from screen pixels into UI-canvas units. Nothing is forwarded until
 * SetMouseEffect has been given a non-null effect.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;

namespace Drarador.Unity.UI
{
    public class MouseEffectPanel : MonoBehaviour
    {

        private IMouseEffect m_MouseEffect;

        public void SetMouseEffect(IMouseEffect mouseEffect)
        {
            m_MouseEffect = mouseEffect;
        }

        void Update()
        {
            if (m_MouseEffect != null)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    m_MouseEffect.OnMouseDown(_GetUIMousePos());
                }
                // GetMouseButton is also true in the press frame, so one frame can call
                // OnMouseDown and then OnMouseMove.
                if (Input.GetMouseButton(0))
                {
                    m_MouseEffect.OnMouseMove(_GetUIMousePos());
                }
                if (Input.GetMouseButtonUp(0))
                {
                    m_MouseEffect.OnMouseUp(_GetUIMousePos());
                }
            }
        }


        /// <summary>
        /// 根据UI屏幕坐标计算位置
        /// </summary>
        /// <returns>The UI mouse position.</returns>
        Vector2 _GetUIMousePos()
        {
            Vector3 uiMousePos = Input.mousePosition;
            // Rescales each axis on its own. With a 1920-pixel-wide screen and a UI width of 960,
            // a pointer at x 480 becomes 240.
            Vector2 targetUIPos = new Vector2(uiMousePos.x * UIRootScript.UIScreenWidth / Screen.width, uiMousePos.y * UIRootScript.UIScreenHeight / Screen.height);
            return targetUIPos;
        }

    }
}
