/*
 * Keeps a SmoothMask's offset rectangle in step with its parents' scaling while the owning UI
 * animates open, and flushes the mask's child materials when needToFlushSmoothMask is set. Start
 * records the root canvas size and finds an Animator. LateUpdate recomputes the offset on the
 * frame after the UI was seen mid-transition.
 */
using UnityEngine;
using Libra.Unity.UI;

public class IconSmoothMaskFlushScript : MonoBehaviour
{

        [HideInInspector]
        public bool needToFlushSmoothMask;

        [SerializeField]
        private SmoothMask m_SmoothMask;

        [SerializeField]
        private Animator m_UIAnimator;
	
        // 界面尺寸
        private RectTransform m_RootRT;

        private float m_ScreenWidth;
        private float m_ScreenHeight;

        private bool m_NeedSetOffset;

        void Start ()
        {
                m_RootRT = transform.root as RectTransform;
                m_SmoothMask.m_CanvasRect = m_RootRT;

                // 计算界面尺寸
                m_ScreenWidth = m_RootRT.sizeDelta.x * m_RootRT.localScale.x;
                m_ScreenHeight = m_RootRT.sizeDelta.y * m_RootRT.localScale.y;

                // 针对没有动画的情况设置动画组件
                if (m_UIAnimator == null) {
                        // Walks up from the mask's parent to the nearest Canvas and uses its
                        // Animator, which may still be null.
                        var t = m_SmoothMask.transform.parent;
                        Canvas canvasInParents = null;
                        while (canvasInParents == null && t != null) {
                                canvasInParents = t.GetComponent<Canvas> ();
                                t = t.parent;
                        }
                        if (canvasInParents != null) {
                                m_UIAnimator = canvasInParents.gameObject.GetComponent<Animator> ();
                        }
                }
        }
	
        void LateUpdate ()
        {
                if (m_NeedSetOffset) {
                        // 计算偏移
                        float scaleX = m_SmoothMask.transform.localScale.x;
                        float scaleY = m_SmoothMask.transform.localScale.y;
                        Transform tmpT = m_SmoothMask.transform.parent;
                        // Multiplies scales from the mask up to, but not including, the root,
                        // which must be an ancestor.
                        while (!tmpT.Equals (m_RootRT)) {
                                scaleX *= tmpT.localScale.x;
                                scaleY *= tmpT.localScale.y;
                                tmpT = tmpT.parent;
                        }
                        // With a width of 1136 and a combined scale of 1.2, diffX is (1363.2 -
                        // 1136) / 2 = 113.6, so each horizontal offset becomes -113.6.
                        float diffX = (m_ScreenWidth * scaleX - m_ScreenWidth) / 2;
                        float diffY = (m_ScreenHeight * scaleY - m_ScreenHeight) / 2;
                        m_SmoothMask.m_OffsetRect = new Vector4 (-diffY, -diffY, -diffX, -diffX);
                        m_SmoothMask.updateSmoothMaskCount = 1;

                        m_NeedSetOffset = false;
                }

                if (m_UIAnimator != null) {
                        // The flag set here is used in the next LateUpdate, so the offset lags one
                        // frame and is recomputed once more after the transition ends.
                        if (!UIRootPlayerScript.IsUIOpen (m_UIAnimator) && !UIRootPlayerScript.IsUIHide (m_UIAnimator)) {
                                // if open
                                m_NeedSetOffset = true;
                        }
                }

                if (needToFlushSmoothMask) {
                        needToFlushSmoothMask = false;
                        m_SmoothMask.FlushChildMaterial ();
                        m_SmoothMask.updateSmoothMaskCount = 1;
                }
        }
}
