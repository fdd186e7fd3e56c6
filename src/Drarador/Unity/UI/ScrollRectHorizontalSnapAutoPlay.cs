/*
 * Advances a ScrollRectHorizontalSnap to the next page every playDelay seconds, wrapping from the
 * last page to the first.
 */
using UnityEngine;

namespace Drarador.Unity.UI
{
    [RequireComponent(typeof(ScrollRectHorizontalSnap))]
    public class ScrollRectHorizontalSnapAutoPlay : MonoBehaviour
    {
        private ScrollRectHorizontalSnap m_ScrollRectHorizontalSnap;
        /// <summary>
        /// Public so the snap component can restart the timer when a drag ends.
        /// </summary>
        public float m_StartTime;

        [Range(0.1f, 10f)]
        public float playDelay = 5f;

        void Awake()
        {
            m_ScrollRectHorizontalSnap = GetComponent<ScrollRectHorizontalSnap>();
            m_StartTime = Time.time;
        }

        void Update()
        {
            if(Time.time - m_StartTime > playDelay)
            {
                m_StartTime = Time.time;

                if(m_ScrollRectHorizontalSnap.pageCount > 0)
                {
                    // Example: 3 pages at index 2 give (2 + 1) % 3 = 0.
                    m_ScrollRectHorizontalSnap.GotoIndex((m_ScrollRectHorizontalSnap.Index + 1) % m_ScrollRectHorizontalSnap.pageCount);
                }
            }
        }
    }
}
