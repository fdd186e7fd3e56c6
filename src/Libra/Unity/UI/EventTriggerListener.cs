/*
 * Static entry point for the listener components. Each Get method returns the GameObject's
 * existing listener of that type or adds one, so repeated calls share one component and their
 * delegates pile up on it. The nested delegate types are the callback signatures those components
 * invoke.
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
    public class EventTriggerListener
    {
        public static EventTriggerClickListener GetClickEvent(GameObject go)
        {
            var listener = go.GetComponent<EventTriggerClickListener>();
            if (listener == null)
            {
                listener = go.AddComponent<EventTriggerClickListener>();
            }
            return listener;
        }

        public static EventTriggerDragListener GetDragEvent(GameObject go)
        {
            var listener = go.GetComponent<EventTriggerDragListener>();
            if (listener == null)
            {
                listener = go.AddComponent<EventTriggerDragListener>();
            }
            return listener;
        }
        public static void RemoveDragEvent(GameObject go)
        {
            var listener = go.GetComponent<EventTriggerDragListener>();
            if (listener != null)
            {
                // Object.Destroy waits until after the current Update loop, so a GetDragEvent call
                // in the same frame still returns this component.
                GameObject.Destroy(listener);
            }
        }

        public static EventTriggerSelectListener GetSelectEvent(GameObject go)
        {
            var listener = go.GetComponent<EventTriggerSelectListener>();
            if (listener == null)
            {
                listener = go.AddComponent<EventTriggerSelectListener>();
            }
            return listener;
        }

        public static EventTriggerDropListener GetDropEvent(GameObject go)
        {
            var listener = go.GetComponent<EventTriggerDropListener>();
            if (listener == null)
            {
                listener = go.AddComponent<EventTriggerDropListener>();
            }
            return listener;
        }

        /// <summary>
        /// BoolDelegate serves select and deselect, GameObjectDelegate drop, VectorDelegate the
        /// drag events and VoidDelegate the click-style events; go is always the GameObject
        /// carrying the listener.
        /// </summary>
        public delegate void BoolDelegate(GameObject go, bool state);
        public delegate void GameObjectDelegate(GameObject go, GameObject target);
        public delegate void VectorDelegate(GameObject go, Vector2 delta);
        public delegate void VoidDelegate(GameObject go);
    }
}
