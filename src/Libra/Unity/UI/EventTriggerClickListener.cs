/*
 * Turns pointer events on its GameObject into optional delegates that receive that GameObject, and
 * adds a long press. OnPointerDown stamps the time and clears the flag, Update fires onLongPress
 * once the press has lasted over 0.4 seconds, and OnPointerClick then skips onClick for that
 * press. Only the next press resets the flag, so the click that follows release still sees it set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Libra.Unity.UI
{
    /// <summary>
    /// 通过射线的点击更灵活
    /// 
    /// 替换ugui的按钮，使用事件监听器OnClick, OnPress等
    /// 好处是像NGUI那样自定义点击范围, 而不是依赖 Image.raycastTarget
    /// </summary>
    public class EventTriggerClickListener : MonoBehaviour,
        IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public EventTriggerListener.VoidDelegate onClick;
        public EventTriggerListener.VoidDelegate onDown;
        public EventTriggerListener.VoidDelegate onEnter;
        public EventTriggerListener.VoidDelegate onExit;
        public EventTriggerListener.VoidDelegate onUp;
        public EventTriggerListener.VoidDelegate onLongPress;
        /// <summary>
        /// Not read by this class; BaseUGUI stores and returns it.
        /// </summary>
        public object parameter;

        bool mIsPressDown;
        // 长按
        bool mIsLongPress;
        float mStartPressTime; //持续按的时间

        public void OnPointerClick(PointerEventData eventData)
        {
            if (onClick != null && !mIsLongPress)
            {
                onClick(gameObject);
            }
        }
        public void OnPointerDown(PointerEventData eventData)
        {
            if (onDown != null) onDown(gameObject);
            mIsPressDown = true;
            mStartPressTime = Time.time;
            mIsLongPress = false;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (onEnter != null) onEnter(gameObject);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (onExit != null) onExit(gameObject);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (onUp != null) onUp(gameObject);
            mIsPressDown = false;
        }

		void Update()
		{
		    // 长按逻辑
            if (!mIsLongPress && mIsPressDown)
            {
                // 计算按下去的时间
                if (Time.time - mStartPressTime > 0.4f) // 设定为长安的时间
                {
                    mIsLongPress = true;
                    if (onLongPress != null) onLongPress(gameObject);
                }
            }
		}
    }
}
