/*
 * Relays a GameObject's begin-drag, drag and end-drag events to optional delegates, passing the
 * GameObject and the pointer's screen position.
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
    public class EventTriggerDragListener : MonoBehaviour,
        IDragHandler, IBeginDragHandler, IEndDragHandler
    {
        public EventTriggerListener.VectorDelegate onDragBegin;
        public EventTriggerListener.VectorDelegate onDrag;
        public EventTriggerListener.VectorDelegate onDragEnd;
        /// <summary>
        /// Nothing in this class reads parameter.
        /// </summary>
        public object parameter;

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (onDragBegin != null)
            {
                // eventData.position is the current screen point, so a handler that needs movement
                // must compare successive calls.
                onDragBegin(gameObject, eventData.position);
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (onDrag != null)
            {
                onDrag(gameObject, eventData.position);
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (onDragEnd != null)
            {
                onDragEnd(gameObject, eventData.position);
            }
        }
    }
}
