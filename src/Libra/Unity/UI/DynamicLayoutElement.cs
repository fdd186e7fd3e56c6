/*
 * Every frame, in edit mode too, copies a target RectTransform's scaled height plus an offset into
 * this object's LayoutElement.preferredHeight, or sets 0 when no target is set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Libra.Unity.UI
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(LayoutElement))]
    public class DynamicLayoutElement : MonoBehaviour
    {
        /// <summary>
        /// 动态目标相对的偏移值
        /// </summary>
        public float dynamicOffsetY;
        /// <summary>
        /// 动态高宽来源
        /// </summary>
        public RectTransform dynamicTarget;
        LayoutElement m_LayoutElement;

        float m_DynamicHeight;

		void Awake()
		{
            m_LayoutElement = GetComponent<LayoutElement>();
		}
        void Update()
        {
            if (dynamicTarget != null)
            {
                // Example: offset 10, target sizeDelta.y 90 and target scale.y 0.5 give (10 + 90)
                // * 0.5 = 50.
                m_DynamicHeight = (dynamicOffsetY + dynamicTarget.sizeDelta.y) * dynamicTarget.transform.localScale.y;
            }
            else
            {
                m_DynamicHeight = 0;
            }

            m_LayoutElement.preferredHeight = m_DynamicHeight;
        }
    }
}
