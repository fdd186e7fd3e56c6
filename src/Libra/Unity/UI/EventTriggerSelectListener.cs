/*
 * Reports selection changes of its GameObject through one delegate, with true on select and false
 * on deselect.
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
    public class EventTriggerSelectListener : MonoBehaviour, ISelectHandler, IDeselectHandler
    {
        public EventTriggerListener.BoolDelegate onSelect;
        public object parameter;

        public void OnSelect(BaseEventData eventData)
        {
            // Both events share onSelect, so one handler sees every transition and must branch on
            // the bool.
            if (onSelect != null) onSelect(gameObject, true);
        }

        public void OnDeselect(BaseEventData eventData)
        {
            if (onSelect != null) onSelect(gameObject, false);
        }

    }
}
