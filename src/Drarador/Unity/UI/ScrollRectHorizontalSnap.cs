/*
 * Makes a horizontal ScrollRect whose content uses a GridLayoutGroup snap to one page at a time.
 * Each Update forces the content's anchors and pivot to the left edge, turns off inertia and
 * clamping, and eases the content x toward m_TargetX. When a drag ends, CalMove picks a page from
 * the last pointer delta and GotoIndex sets the target and raises onSwipeIndex. During a drag the
 * sibling auto-play component and a MouseCameraScript on the main camera are disabled; both come
 * back at the end, with the auto-play timer restarted.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Drarador.Unity.UI
{
    [RequireComponent(typeof(ScrollRect))]
    [ExecuteInEditMode]
    public class ScrollRectHorizontalSnap : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
    {
        /// <summary>
        /// Raised with the new index on every GotoIndex, even when the index is unchanged.
        /// </summary>
        public UnityEngine.Events.UnityAction<int> onSwipeIndex = (int index) => { };

        /// <summary>
        /// Serves both as the easing rate in Update and as the deceleration in CalMove's free mode.
        /// </summary>
        [SerializeField]
        private float m_MoveSpd = 10f;

        /// <summary>
        /// True moves at most one page per drag; false lets a fast drag pass several pages.
        /// </summary>
        [SerializeField]
        private bool m_LimitMove = true;

        private ScrollRect m_ScrollRect;
        private float m_TargetX;
        private bool m_IsMove;
        private int m_Index;

        public int pageCount
        {
            get
            {
                // Counts only active children, with a minimum of 1 so CalTargetX never divides by
                // zero.
                int pageCount = 0;

                for(int i = 0; i < m_ScrollRect.content.childCount; i++)
                {
                    if(m_ScrollRect.content.GetChild(i).gameObject.activeSelf)
                    {
                        ++pageCount;
                    }
                }

                pageCount = pageCount == 0 ? 1 : pageCount;

                return pageCount;
            }
        }

        public int Index
        {
            get
            {
                return m_Index;
            }
        }

        public void Reposition()
        {
            GotoIndex(m_Index);
        }

        /// <summary>
        /// The index is not clamped here, so callers pass values from 0 to pageCount - 1.
        /// </summary>
        public void GotoIndex(int targetIndex)
        {
            m_TargetX = CalTargetX(targetIndex);
            m_Index = targetIndex;
            m_IsMove = true;

            onSwipeIndex(targetIndex);
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            m_IsMove = false;

            if(GetComponent<ScrollRectHorizontalSnapAutoPlay>() != null)
            {
                GetComponent<ScrollRectHorizontalSnapAutoPlay>().enabled = false;
            }

            if(Camera.main != null && Camera.main.GetComponent<MouseCameraScript>() != null)
            {
                Camera.main.GetComponent<MouseCameraScript>().enabled = false;
            }
        }

        public void OnDrag(PointerEventData eventData)
        {

        }

        public void OnEndDrag(PointerEventData eventData)
        {
            CalMove(eventData.delta.x);

            if(GetComponent<ScrollRectHorizontalSnapAutoPlay>() != null)
            {
                GetComponent<ScrollRectHorizontalSnapAutoPlay>().enabled = true;
                GetComponent<ScrollRectHorizontalSnapAutoPlay>().m_StartTime = Time.time;
            }

            if(Camera.main != null && Camera.main.GetComponent<MouseCameraScript>() != null)
            {
                Camera.main.GetComponent<MouseCameraScript>().enabled = true;
            }
        }

        void Awake()
        {
            m_ScrollRect = GetComponent<ScrollRect>();
        }

        void Update()
        {
            CalContent();

            // Reapplied every frame, so any other setting of these two fields is overridden.
            m_ScrollRect.inertia = false;
            m_ScrollRect.movementType = ScrollRect.MovementType.Unrestricted;

            if(m_IsMove)
            {
                // Moves a fraction m_MoveSpd * deltaTime of the remaining gap each frame: a gap of
                // 100 at speed 10 and 0.016 s moves 16.
                float x = m_ScrollRect.content.anchoredPosition.x + (m_TargetX - m_ScrollRect.content.anchoredPosition.x) * m_MoveSpd * Time.deltaTime;
                float y = m_ScrollRect.content.anchoredPosition.y;

                // Snaps to the target within 1 unit so the equality test below ends the motion.
                x = Mathf.Abs(x - m_TargetX) < 1f ? m_TargetX : x;

                m_ScrollRect.content.anchoredPosition = new Vector2(x, y);

                if(x == m_TargetX)
                {
                    m_IsMove = false;
                }
            }
        }

        /// <summary>
        /// 计算content样式
        /// </summary>
        void CalContent()
        {
            RectTransform content = m_ScrollRect.content;

            if(content != null)
            {
                content.anchorMin = new Vector2(0, 0);
                content.anchorMax = new Vector2(0, 1);
                content.pivot = new Vector2(0, 0.5f);
            }
        }

        void CalMove(float moveDeltaX)
        {
            int t_tempIndex = m_Index;

            int t_PageCount = pageCount;

            if(m_LimitMove)
            {
                // A release with no motion in the last frame: at the first or last page the
                // content goes to whichever of that page and its neighbor is closer, while on
                // middle pages the index stays.
                if(moveDeltaX == 0)
                {
                    if(t_tempIndex == t_PageCount - 1 || t_tempIndex == 0)
                    {
                        if(t_tempIndex == t_PageCount - 1)
                        {
                            float last = CalTargetX(t_tempIndex - 1);
                            float now = CalTargetX(t_tempIndex);

                            if(Mathf.Abs(last - m_ScrollRect.content.anchoredPosition.x) < Mathf.Abs(now - m_ScrollRect.content.anchoredPosition.x))
                            {
                                t_tempIndex--;
                            }
                        }
                        else if(t_tempIndex == 0)
                        {
                            float next = CalTargetX(t_tempIndex + 1);
                            float now = CalTargetX(t_tempIndex);

                            if(Mathf.Abs(next - m_ScrollRect.content.anchoredPosition.x) < Mathf.Abs(now - m_ScrollRect.content.anchoredPosition.x))
                            {
                                t_tempIndex++;
                            }
                        }

                        t_tempIndex = Mathf.Clamp(t_tempIndex, 0, t_PageCount - 1);
                    }
                }

                // Left (negative) goes to the next page and right to the previous, clamped to the
                // page range.
                if(moveDeltaX < 0)
                {
                    t_tempIndex = Mathf.Min(m_Index + 1, t_PageCount - 1);
                }
                else if(moveDeltaX > 0)
                {
                    t_tempIndex = Mathf.Max(m_Index - 1, 0);
                }
            }
            else
            {
                // Free mode projects where the content would stop under constant deceleration
                // m_MoveSpd, which works out to x + v|v| / (2 * speed); with v = -40 and speed 10,
                // t = 4, a = 10 and s = x - 160 + 80 = x - 80.
                float t_a = -1f * Mathf.Sign(moveDeltaX) * Mathf.Abs(m_MoveSpd);

                float t_t = Mathf.Abs(moveDeltaX / m_MoveSpd);

                float t_s = m_ScrollRect.content.anchoredPosition.x + moveDeltaX * t_t + t_a * t_t * t_t / 2;

                float t_BestDist = float.MaxValue;

                // Picks the page whose target x lies nearest the projected stop.
                for(int i = 0; i < t_PageCount; i++)
                {
                    float t_newTargetX = CalTargetX(i);

                    if(t_BestDist > Mathf.Abs(t_s - t_newTargetX))
                    {
                        t_BestDist = Mathf.Abs(t_s - t_newTargetX);
                        t_tempIndex = i;
                    }
                }
            }

            GotoIndex(t_tempIndex);
        }

        /// <summary>
        /// Pages share one stride, the total grid width over the page count: viewport 800, cell
        /// 600, spacing 20 and 3 pages give total 1840, stride about 613.3, start about 93.3, and
        /// index 1 at about -520.
        /// </summary>
        float CalTargetX(int targetIndex)
        {
            //计算每个子元素的间距
            float t_AllCellWidth = m_ScrollRect.content.GetComponent<GridLayoutGroup>().cellSize.x * pageCount + m_ScrollRect.content.GetComponent<GridLayoutGroup>().spacing.x * (pageCount - 1);
            float t_CellWidth = t_AllCellWidth / pageCount;

            float start = (m_ScrollRect.viewport.rect.width - t_CellWidth) / 2;

            return start - targetIndex * t_CellWidth;
        }
    }
}
