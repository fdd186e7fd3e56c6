/*
 * Calls onDrop with this GameObject and eventData.pointerDrag, the object being dragged, when
 * something is dropped on it.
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
    public class EventTriggerDropListener : MonoBehaviour, IDropHandler
    {
        public EventTriggerListener.GameObjectDelegate onDrop;
        /// <summary>
        /// Nothing in this class reads parameter.
        /// </summary>
        public object parameter;

        public void OnDrop(PointerEventData eventData)
        {
            if (onDrop != null)
            {
                onDrop(gameObject, eventData.pointerDrag);
            }
        }
    }
}
