/*
 * Base MonoBehaviour for UI scripts that exposes the transform as a RectTransform and hooks
 * callbacks onto GameObjects. AddButtonListener goes through a uGUI Button's onClick. Each other
 * helper asks EventTriggerListener for the GameObject's listener component, which is added on
 * first use and reused after that, then adds or removes a delegate on one of its fields. Repeated
 * Add calls therefore stack handlers on the same component. Only the drag remover destroys a
 * component; the rest just change delegates.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

namespace Libra.Unity.UI
{
    public class BaseUGUI : MonoBehaviour
    {
        /// <summary>
        /// The cast throws InvalidCastException if this object's transform is not a RectTransform.
        /// </summary>
        public RectTransform rectTransform { get { return (RectTransform)transform; } }

        #region 按钮事件

        protected virtual void AddButtonListener(Button btn, UnityAction action)
        {
            // Because the action is wrapped in a new lambda, onClick.RemoveListener(action) finds
            // no match; RemoveAllListeners on the button is what clears it.
            btn.onClick.AddListener(() => { action.Invoke(); });
        }

        protected void RemoveAllBtnDelegateEvent(GameObject _btn)
        {
            // There is no null check here, and if _btn has no click listener yet, one is added.
            // Only onClick is cleared; onDown, onUp and onLongPress stay.
            EventTriggerClickListener triggerClick = EventTriggerListener.GetClickEvent(_btn);
            triggerClick.onClick = null;
        }

        [Obsolete("不推荐使用")]
        protected object GetClickParameter(GameObject _btn)
        {
            // Returns the value last stored by AddBtnDelegateEvent for this GameObject, or null.
            EventTriggerClickListener triggerClick = EventTriggerListener.GetClickEvent(_btn);
            return triggerClick.parameter;
        }


        [Obsolete("请用AddButtonListener代替")]
        protected void AddBtnDelegateEvent(GameObject _btn, EventTriggerListener.VoidDelegate _btnDelegate)
        {
            // Passing null wipes a parameter stored by an earlier three-argument call on the same
            // GameObject.
            AddBtnDelegateEvent(_btn, _btnDelegate, null);
        }

        [Obsolete("请用AddButtonListener代替")]
        protected void AddBtnDelegateEvent(GameObject _btn, EventTriggerListener.VoidDelegate _btnDelegate, object param)
        {
            // 暂时采用下面的方式
            if (_btn == null) return;
            EventTriggerClickListener triggerClick = EventTriggerListener.GetClickEvent(_btn);
            // Adding the same method twice makes it run twice per click.
            triggerClick.onClick += _btnDelegate;
            // parameter is one slot per GameObject, shared by all its click handlers, so the last
            // call decides what every handler reads.
            triggerClick.parameter = param;
        }
        /// <summary>
        /// 不推荐使用
        /// </summary>
        [Obsolete("不推荐使用")]
        protected void RemoveBtnDelegateEvent(GameObject _btn, EventTriggerListener.VoidDelegate _btnDelegate)
        {
            if (_btn == null) return;
            EventTriggerClickListener triggerClick = EventTriggerListener.GetClickEvent(_btn);
            // Subtracting removes the latest matching registration, and leaves onClick unchanged
            // if the method was never added.
            triggerClick.onClick -= _btnDelegate;
        }
        /// <summary>
        /// 不推荐使用
        /// </summary>
        [Obsolete("不推荐使用")]
        protected void AddBtnDownDelegateEvent(GameObject _btn, EventTriggerListener.VoidDelegate _btnDelegate)
        {
            // 暂时采用下面的方式
            if (_btn == null) return;
            EventTriggerClickListener triggerClick = EventTriggerListener.GetClickEvent(_btn);
            triggerClick.onDown += _btnDelegate;
        }

        [Obsolete("不推荐使用")]
        protected void RemoveBtnDownDelegateEvent(GameObject _btn, EventTriggerListener.VoidDelegate _btnDelegate)
        {
            // 暂时采用下面的方式
            if (_btn == null) return;
            EventTriggerClickListener triggerClick = EventTriggerListener.GetClickEvent(_btn);
            triggerClick.onDown -= _btnDelegate;
        }

        [Obsolete("不推荐使用")]
        protected void AddBtnUpDelegateEvent(GameObject _btn, EventTriggerListener.VoidDelegate _btnDelegate)
        {
            // 暂时采用下面的方式
            if (_btn == null) return;
            EventTriggerClickListener triggerClick = EventTriggerListener.GetClickEvent(_btn);
            triggerClick.onUp += _btnDelegate;
        }

        [Obsolete("不推荐使用")]
        protected void RemoveBtnUpDelegateEvent(GameObject _btn, EventTriggerListener.VoidDelegate _btnDelegate)
        {
            // 暂时采用下面的方式
            if (_btn == null) return;
            EventTriggerClickListener triggerClick = EventTriggerListener.GetClickEvent(_btn);
            triggerClick.onUp -= _btnDelegate;
        }
        [Obsolete("不推荐使用")]
        protected void AddBtnLongPressDelegateEvent(GameObject _btn, EventTriggerListener.VoidDelegate _btnDelegate)
        {
            if (_btn == null) return;
            EventTriggerClickListener triggerClick = EventTriggerListener.GetClickEvent(_btn);
            // onLongPress fires once per press after the pointer is held past 0.4 seconds, and
            // that press then produces no onClick.
            triggerClick.onLongPress += _btnDelegate;
        }

        [Obsolete("不推荐使用")]
        protected void RemoveBtnLongPressDelegateEvent(GameObject _btn, EventTriggerListener.VoidDelegate _btnDelegate)
        {
            if (_btn == null) return;
            EventTriggerClickListener triggerClick = EventTriggerListener.GetClickEvent(_btn);
            triggerClick.onLongPress -= _btnDelegate;
        }
        /// <summary>
        /// 不推荐使用
        /// </summary>
        [Obsolete("不推荐使用")]
        protected void AddBtnBeginDragDelegateEvent(GameObject _btn, EventTriggerListener.VectorDelegate _btnDelegate)
        {
            // 暂时采用下面的方式
            if (_btn == null) return;
            EventTriggerDragListener triggerDrag = EventTriggerListener.GetDragEvent(_btn);
            // The drag listener hands each handler the pointer's screen position,
            // eventData.position.
            triggerDrag.onDragBegin += _btnDelegate;
        }

        /// <summary>
        /// 不推荐使用
        /// </summary>
        [Obsolete("不推荐使用")]
        protected void AddBtnEndDragDelegateEvent(GameObject _btn, EventTriggerListener.VectorDelegate _btnDelegate)
        {
            // 暂时采用下面的方式
            if (_btn == null) return;
            EventTriggerDragListener triggerDrag = EventTriggerListener.GetDragEvent(_btn);
            triggerDrag.onDragEnd += _btnDelegate;
        }

        /// <summary>
        /// 不推荐使用
        /// </summary>
        [Obsolete("不推荐使用")]
        protected void AddBtnDragDelegateEvent(GameObject _btn, EventTriggerListener.VectorDelegate _btnDelegate)
        {
            // 暂时采用下面的方式
            if (_btn == null) return;
            EventTriggerDragListener triggerDrag = EventTriggerListener.GetDragEvent(_btn);
            triggerDrag.onDrag += _btnDelegate;
        }

        /// <summary>
        /// 不推荐使用
        /// </summary>
        [Obsolete("不推荐使用")]
        protected void RemoveBtnDragDelegateEvent(GameObject _btn)
        {
            if (_btn == null) return;
            // Destroys the whole drag listener, dropping the begin, drag and end handlers
            // together; Unity performs the destruction after the current Update loop.
            EventTriggerListener.RemoveDragEvent(_btn);
        }
        [Obsolete("不推荐使用")]
        protected void AddBtnDropDelegateEvent(GameObject _btn, EventTriggerListener.GameObjectDelegate _btnDelegate)
        {
            if (_btn == null) return;
            EventTriggerDropListener triggerDrag = EventTriggerListener.GetDropEvent(_btn);
            // The handler receives _btn and then the GameObject being dragged onto it
            // (eventData.pointerDrag).
            triggerDrag.onDrop += _btnDelegate;
        }
        #endregion
    }
}
