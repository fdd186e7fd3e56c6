/*
 * Drags a UI element as a scaled copy. Pressing clones the object under m_Parent and hides the
 * original through its CanvasGroup, and dragging moves the copy by the pointer delta. Releasing
 * destroys the copy, shows the original again and calls onDrop with the first raycast hit that
 * carries a DragMeTarget. Awake must run first, since it fills m_Parent and the CanvasGroup the
 * handlers use.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections.Generic;

namespace Libra.Unity.UI
{
    /// <summary>
    /// 脚本使用方法:组件挂到可拖动的UI对象上, 在 useRootRT 填写UI中最上层的对象, 用于拖到整个UI之外
    /// </summary>
    public class DragMe : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
    {
        [SerializeField]
        private Transform m_Parent;
        private RectTransform m_DragObjRT;              // 被拖动的物体实例
        private CanvasGroup m_CanvasGroup;

        /// <summary>
        /// Starts as an empty lambda, so OnPointerUp can call it without a null check.
        /// </summary>
        public UnityAction<GameObject> onDrop = (GameObject go) => { };

        [SerializeField]
        private float m_DragScaleMul = 0.6f;

        public void OnPointerDown(PointerEventData eventData)
        {
            GameObject go2 = GameObject.Instantiate(this.gameObject);
            m_DragObjRT = (RectTransform)go2.transform;
            m_DragObjRT.SetParent(m_Parent, false);
            m_DragObjRT.SetAsLastSibling();
            m_DragObjRT.position = this.gameObject.transform.position;
            // With the default m_DragScaleMul of 0.6, an original at scale 1 gives a copy at scale
            // 0.6.
            m_DragObjRT.localScale = this.gameObject.transform.localScale * m_DragScaleMul;

            // 用这种方式实现拖隐藏
            m_CanvasGroup.alpha = 0;
            var cg = m_DragObjRT.gameObject.GetComponent<CanvasGroup>();
            // The copy inherits the CanvasGroup that Awake ensured on the original. Turning off
            // blocksRaycasts lets the release raycast reach the target under the copy.
            cg.blocksRaycasts = false;
        }
        public void OnDrag(PointerEventData eventData)
        {
            m_DragObjRT.anchoredPosition = m_DragObjRT.anchoredPosition + eventData.delta;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            m_CanvasGroup.alpha = 1;
            GameObject.Destroy(m_DragObjRT.gameObject);

            var results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(eventData, results);
            foreach (var item in results)
            {
                // Only the hit object itself is checked, not its parents, and the loop stops at
                // the first match in RaycastAll's order.
                var target = item.gameObject.GetComponent<DragMeTarget>();
                if (target != null)
                {
                    // 找到了目标
                    onDrop(target.gameObject);
                    break;
                }
            }
        }

        void Awake()
        {
            if (m_Parent == null)
            {
                m_Parent = transform.parent;
            }
            m_CanvasGroup = this.gameObject.GetComponent<CanvasGroup>();
            if (m_CanvasGroup == null)
            {
                m_CanvasGroup = this.gameObject.AddComponent<CanvasGroup>();
            }
        }
    }
}
