/*
 * Shifts this text's anchored y downward once when its height grows past the scroll area's height.
 */
using UnityEngine;

public class PassiveSkillTextHeightAdjust : MonoBehaviour
{
    [SerializeField]
    private RectTransform m_ScrollRectRT;
    bool m_Adjust = false;
    [SerializeField]
    private float m_DefaultY = -30f;

    void OnEnable()
    {
        // The adjustment is re-armed on each enable, so it runs again the next time the object is
        // shown.
        m_Adjust = false;
    }

    void Update()
    {
        if (!m_Adjust)
        {
            RectTransform rt = (RectTransform)transform;

            if (m_ScrollRectRT.sizeDelta.y < rt.sizeDelta.y)
            {
                //Text自身高度发生变化，y值发生偏移，调至默认值
                float targetY = m_DefaultY - (rt.sizeDelta.y - m_ScrollRectRT.sizeDelta.y) / 2;
                // For example, with default -30, scroll height 100 and text height 160: targetY =
                // -30 - (160-100)/2 = -60.
                rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, targetY);

                m_Adjust = true;
            }
        }
    }
}
