/*
 * Scrolls a grid of icons by recycling one fixed content block. When dragging or coasting exposes
 * a viewport edge, the content jumps back one icon pitch, startIconIndex moves by one line, and
 * the listener is notified so it can show icons from the new index. OnDrag moves the content and
 * records deltas, OnEndDrag turns those deltas into a coasting velocity, and Update applies
 * friction and springs the content back at the ends. SetIconTotal must be called first, because it
 * builds the layout and Update stays idle until then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Libra.Unity.UI {

    public class IconScrollRect : UIBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler {

		public enum LayoutType { 
			Vetical,
			Horizontal,
		};
        
		[SerializeField] LayoutType m_LayoutType;

		[SerializeField] GridLayoutGroup m_ContentLayout;
        [SerializeField] RectTransform m_Viewport;
        RectTransform m_Content;

		/// <summary>
		/// Icons per visible row and column. Along the scroll axis, one extra line is counted to
		/// cover a partly scrolled line.
		/// </summary>
		int m_XMaxCount;
		int m_YMaxCount;
		/// <summary>
		/// Icon pitch, which is cell plus spacing times the content's scale. It is also the jump
		/// applied when the start index moves one line.
		/// </summary>
		float m_IconWidth;
		float m_IconHeight;

		int m_StartIconIndex = 0;
		int m_IconTotal = 0;

		/// <summary>
		/// Both bounds are in viewport local space, so their edges can be compared directly.
		/// </summary>
		Bounds m_ContentBounds;
		Bounds m_ViewportBounds;

        bool m_Draging;
		IIconScrollRectListener m_Lisener = null;

        [SerializeField]
        Vector2 m_LimitVelocity = new Vector2(60, 60);

        [SerializeField][Range(0, 1)]
        float m_Friction = 0.059f;

        Vector2 m_Velocity = Vector2.zero;
        /// <summary>
        /// Recent drag deltas, oldest first, capped at four by _AddMouseDelta.
        /// </summary>
        List<Vector3> m_LastDeltaList = new List<Vector3>();          

		/// <summary>
		/// Fraction of the remaining edge gap that the spring in Update closes each frame.
		/// </summary>
		[SerializeField]
		[Range(0, 1)]
		float m_Spring = 0.164f;

        // Temporary variable so we don't need to allocate memory in UpdateBounds.
        readonly Vector3[] m_Corners = new Vector3[4];

        /// <summary>
        /// Set by the first SetIconTotal call; m_Content is only bound inside _SetLayout.
        /// </summary>
        bool m_SetLayoutFinish = false;


        public interface IIconScrollRectListener {
			void OnStartIconIndexChange();
		}
               
		public Vector3 iconGroupPos {
			set{
				m_ContentLayout.transform.localPosition = value;
			}
			get {
				return m_ContentLayout.transform.localPosition;
			}
		}

		public int startIconIndex {
			set{ 
				m_StartIconIndex = value;
			}
			get {
				return m_StartIconIndex;
			}
		}

        float m_ContentTop{
            get 
            { 
                return m_ContentBounds.center.y + m_ContentBounds.extents.y; 
            }
        }

		float m_ContentBottom {
			get
			{ 
				return m_ContentBounds.center.y - m_ContentBounds.extents.y; 
			}
		}

        float m_ContentLeft {
			get
			{ 
				return m_ContentBounds.center.x - m_ContentBounds.extents.x; 
			}
		}

		float m_ContentRight {
			get
			{ 
				return m_ContentBounds.center.x + m_ContentBounds.extents.x; 
			}
		}

        float m_ViewportTop
        {
			get { return m_ViewportBounds.center.y + m_ViewportBounds.extents.y; }
        }

		float m_ViewportBottom
		{
			get { return m_ViewportBounds.center.y - m_ViewportBounds.extents.y; }
		}

		float m_ViewportLeft
		{
			get { return m_ViewportBounds.center.x - m_ViewportBounds.extents.x; }
		}

		float m_ViewportRight
		{
			get { return m_ViewportBounds.center.x + m_ViewportBounds.extents.x; }
		}

		//在设置物品数量时调用，设置物品总数，及初始Layout
		public void SetIconTotal(int total) {
			if (!m_SetLayoutFinish) {
				m_SetLayoutFinish = true;
				_SetLayout ();
			}
			m_IconTotal = total;
			// Steps back one line at a time until the index fits. With 4 columns, start 12 and a
			// total of 10, one step gives 8. A total of zero leaves the index unchanged.
			while (startIconIndex >= m_IconTotal && m_IconTotal > 0) {
				_GotoPreviousIconIndex();
			}
		}

		public void SetRectListener(IIconScrollRectListener listener) {
			m_Lisener = listener;
		}

		public int GetMaxIconInScreen() {
			return m_XMaxCount * m_YMaxCount;
		}

		public int GetMaxIconInX() {
			return m_XMaxCount;
		}

		public int GetMaxIconInY() {
			return m_YMaxCount;
		}

		/// <summary>
		/// Does not notify the listener and does not clear any coasting velocity.
		/// </summary>
		public void TurnToTop() {

			startIconIndex = 0;
			Vector2 anchoredPosition = m_ContentLayout.transform.GetComponent<RectTransform> ().anchoredPosition;
			anchoredPosition.y = 0;
			m_ContentLayout.transform.GetComponent<RectTransform> ().anchoredPosition = anchoredPosition;
		}

		#region Interfaces

		/// <summary>
		/// Stops coasting and drops old deltas, so the release velocity comes from this drag only.
		/// </summary>
		public virtual void OnBeginDrag(PointerEventData eventData) {

            m_Draging = true;

            m_Velocity = Vector2.zero;
            m_LastDeltaList.Clear();
		}

		public virtual void OnEndDrag(PointerEventData eventData) {
            m_Draging = false;

			// Repeated halving gives later deltas more weight: deltas a, b, c, d give a/8 + b/8 +
			// c/4 + d/2. The velocity is set only when the content overflows the viewport on this
			// axis.
			if (m_LayoutType == LayoutType.Vetical) {
				if (m_ContentTop > m_ViewportTop || m_ContentBottom < m_ViewportBottom) {
					m_Velocity = eventData.delta;
					m_Velocity = (Vector2)m_LastDeltaList [0];
					for (int i = 1; i < m_LastDeltaList.Count; i++) {
						float x = (m_Velocity.x + m_LastDeltaList [i].x) / 2;
						float y = (m_Velocity.y + m_LastDeltaList [i].y) / 2;
						m_Velocity = new Vector2 (x, y);
					}
				} 
			} else if(m_LayoutType == LayoutType.Horizontal) {
				if (m_ContentRight > m_ViewportRight || m_ContentLeft < m_ViewportLeft) {
					m_Velocity = eventData.delta;
					m_Velocity = (Vector2)m_LastDeltaList [0];
					for (int i = 1; i < m_LastDeltaList.Count; i++) {
						float x = (m_Velocity.x + m_LastDeltaList [i].x) / 2;
						float y = (m_Velocity.y + m_LastDeltaList [i].y) / 2;
						m_Velocity = new Vector2 (x, y);
					}
				}
			}
            m_Velocity = _GetSmoothVelocity(m_Velocity);

        }

        /// <summary>
        /// The content moves only while it sticks out past the viewport on the scroll axis; content
        /// that fits inside ignores drags.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData) {
            UpdateBounds();

			if (m_LayoutType == LayoutType.Vetical) {
				if (m_ContentTop > m_ViewportTop || m_ContentBottom < m_ViewportBottom) {
					Vector2 delta = _GetSmoothVelocity (eventData.delta);

					_SetContentAnchoredPosition (delta);

					_AddMouseDelta (delta);
				}
			} else if(m_LayoutType == LayoutType.Horizontal){
				if (m_ContentRight > m_ViewportRight || m_ContentLeft < m_ViewportLeft) {
					Vector2 delta = _GetSmoothVelocity (eventData.delta);

					_SetContentAnchoredPosition (delta);

					_AddMouseDelta (delta);
				}
			}
        }

        private void Update() {
            if (!m_SetLayoutFinish)
            {
                return;
            }
            if (!m_Draging){
                if(m_Velocity != Vector2.zero){
                    // Each axis loses m_Friction of its speed per frame, so 60 becomes about 56.5
                    // at 0.059. Values within ±0.1 snap to zero, which ends the coast.
                    for (int i = 0; i < 2; i++) {
                        m_Velocity[i] *= (1 - m_Friction);
                        if (m_Velocity[i] < 0.1f && m_Velocity[i] > -0.1f) {
                            m_Velocity[i] = 0;
                        }
                    }
				_SetContentAnchoredPosition (m_Velocity);
                }

            UpdateBounds();

            Vector2 desVelocity = Vector2.zero;
			// Edges are rounded so that sub-unit gaps don't keep the spring going. If both content
			// edges sit below the viewport's, the content is pulled up to the top; if both sit
			// above, it is pulled down to the bottom; content inside both edges is aligned to the
			// top. Each case stops coasting and closes m_Spring of the gap per frame, so a 10-unit
			// gap moves 1.64 at 0.164.
			if (m_LayoutType == LayoutType.Vetical) {
				int contentTop = Mathf.RoundToInt (m_ContentTop);
				int viewportTop = Mathf.RoundToInt (m_ViewportTop);
				int contentBottom = Mathf.RoundToInt (m_ContentBottom);
				int viewportBottom = Mathf.RoundToInt (m_ViewportBottom);
				if (contentTop < viewportTop && contentBottom < viewportBottom) {
					m_Velocity = Vector2.zero;
					desVelocity = new Vector2 (0, (m_ViewportTop - m_ContentTop) * m_Spring);
				} else if (contentBottom > viewportBottom && contentTop > viewportTop) {
					m_Velocity = Vector2.zero;
					desVelocity = new Vector2 (0, (m_ViewportBottom - m_ContentBottom) * m_Spring);
				} else if(contentBottom > viewportBottom && contentTop < viewportTop){
					m_Velocity = Vector2.zero;
					desVelocity = new Vector2 (0, (m_ViewportTop - m_ContentTop) * m_Spring);
				}
			} else if(m_LayoutType == LayoutType.Horizontal){
				int contentRight = Mathf.RoundToInt (m_ContentRight);
				int viewportRight = Mathf.RoundToInt (m_ViewportRight);
				int contentLeft = Mathf.RoundToInt (m_ContentLeft);
				int viewportLeft = Mathf.RoundToInt (m_ViewportLeft);
				if (contentRight < viewportRight && contentLeft < viewportLeft) {
					m_Velocity = Vector2.zero;
					desVelocity = new Vector2 ((viewportRight - contentRight) * m_Spring, 0);
				} else if (contentLeft > viewportLeft && contentRight > viewportRight) {
					m_Velocity = Vector2.zero;
					desVelocity = new Vector2 ((viewportLeft - contentLeft) * m_Spring, 0);
				} else if(contentLeft > viewportLeft && contentRight < viewportRight){
					m_Velocity = Vector2.zero;
					desVelocity = new Vector2 ((viewportRight - contentRight) * m_Spring, 0);
				}
			}
            if (desVelocity != Vector2.zero)
            {
				_SetContentAnchoredPosition (desVelocity);
            }
            }

        }

        /// <summary>
        /// Clamps each axis to ±|limit| and keeps its sign: (5, -90) with limit (60, 60) gives (5,
        /// -60).
        /// </summary>
        Vector2 _GetSmoothVelocity(Vector2 velocity) {
            if (Mathf.Abs(velocity.x) > Mathf.Abs(m_LimitVelocity.x)) {
                velocity.x = Mathf.Abs(m_LimitVelocity.x) * Mathf.Sign(velocity.x);
            }

            if (Mathf.Abs(velocity.y) > Mathf.Abs(m_LimitVelocity.y)) {
                velocity.y = Mathf.Abs(m_LimitVelocity.y) * Mathf.Sign(velocity.y);
            }

            return velocity;
        }

		/// <summary>
		/// Moves the content on the scroll axis, then recycles at most one line. Vertically, a top
		/// edge below the viewport top steps back one row and lifts the content by m_IconHeight. A
		/// bottom edge above the viewport bottom steps forward only while icons remain past the
		/// window (startIconIndex + screenful &lt; total). At index 0 or the last line nothing
		/// shifts, and Update's spring takes over. Horizontal layout does the same with columns,
		/// stepping forward on the right edge.
		/// </summary>
		void _SetContentAnchoredPosition(Vector2 delta) {
			if (m_LayoutType == LayoutType.Vetical) {
				delta.x = 0;
				m_Content.anchoredPosition += delta;
				UpdateBounds ();
				if (m_ContentTop < m_ViewportTop) {
					if (startIconIndex > 0) {
						_GotoPreviousIconIndex ();
						m_Content.anchoredPosition += new Vector2 (0, m_IconHeight);
						if (m_Lisener != null) {
							m_Lisener.OnStartIconIndexChange ();
						}
					}
				} else if (m_ContentBottom > m_ViewportBottom && startIconIndex + GetMaxIconInScreen () < m_IconTotal) {
					_GotoNextIconIndex ();
					m_Content.anchoredPosition -= new Vector2 (0, m_IconHeight);
					if (m_Lisener != null) {
						m_Lisener.OnStartIconIndexChange ();
					}
				}
			} else if(m_LayoutType == LayoutType.Horizontal){
				delta.y = 0;
				m_Content.anchoredPosition += delta;
				UpdateBounds ();
				if (m_ContentRight < m_ViewportRight) {
					if (startIconIndex + GetMaxIconInScreen () < m_IconTotal) {
						_GotoNextIconIndex ();
						m_Content.anchoredPosition += new Vector2 (m_IconWidth, 0);
						if (m_Lisener != null) {
							m_Lisener.OnStartIconIndexChange ();
						}
					}
				} else if (m_ContentLeft > m_ViewportLeft && startIconIndex > 0) {
					_GotoPreviousIconIndex ();
					m_Content.anchoredPosition -= new Vector2 (m_IconWidth, 0);
					if (m_Lisener != null) {
						m_Lisener.OnStartIconIndexChange ();
					}
				}
			}
		}

		void _AddMouseDelta(Vector3 delta) {
			if (m_LastDeltaList.Count >= 4) {
                m_LastDeltaList.RemoveAt(0);
            }
			m_LastDeltaList.Add(delta);
		}

		/// <summary>
		/// Has no bounds check; callers test the limits before calling.
		/// </summary>
		void _GotoNextIconIndex() {
			if (m_LayoutType == LayoutType.Vetical) {
				startIconIndex += m_XMaxCount;
			} else if(m_LayoutType == LayoutType.Horizontal){
				startIconIndex += m_YMaxCount;
			}
		}

		void _GotoPreviousIconIndex() {
			if (m_LayoutType == LayoutType.Vetical) {
				startIconIndex -= m_XMaxCount;
			} else if(m_LayoutType == LayoutType.Horizontal) {
				startIconIndex -= m_YMaxCount;
			}
		}

		/// <summary>
		/// Example for a vertical layout with cell 100, spacing 10 and scale 1: the pitch is 110. A
		/// 500-high viewport gives ceil(4.55) + 1 = 6 rows. Without a fixed column count, a
		/// 450-wide viewport gives floor(4.09) = 4 columns.
		/// </summary>
		void _SetLayout() {
			m_Viewport.anchorMin = Vector2.zero;
			m_Viewport.anchorMax = Vector2.one;
			m_Viewport.sizeDelta = Vector2.zero;
			m_Viewport.anchoredPosition = Vector2.zero;

			m_Content = m_ContentLayout.transform as RectTransform;

			UpdateBounds ();

			m_IconWidth = (m_ContentLayout.cellSize.x + m_ContentLayout.spacing.x) * m_ContentLayout.transform.localScale.x; 
			m_IconHeight = (m_ContentLayout.cellSize.y + m_ContentLayout.spacing.y) * m_ContentLayout.transform.localScale.y;
			if (m_LayoutType == LayoutType.Vetical) {
				if (m_ContentLayout.constraint == GridLayoutGroup.Constraint.FixedColumnCount) {
					m_XMaxCount = m_ContentLayout.constraintCount;
				} else {
					m_XMaxCount = Mathf.FloorToInt (m_ViewportBounds.size [0] / m_IconWidth);
				}
				m_YMaxCount = Mathf.CeilToInt (m_ViewportBounds.size [1] / m_IconHeight) + 1;
			} else if (m_LayoutType == LayoutType.Horizontal) {
				if (m_ContentLayout.constraint == GridLayoutGroup.Constraint.FixedRowCount) {
					m_YMaxCount = m_ContentLayout.constraintCount;
				} else {
					m_YMaxCount = Mathf.FloorToInt (m_ViewportBounds.size [1] / m_IconHeight);
				}
				m_XMaxCount = Mathf.CeilToInt (m_ViewportBounds.size [0] / m_IconWidth) + 1;
			}
		}

		void UpdateBounds() {
			m_ViewportBounds = new Bounds(m_Viewport.rect.center, m_Viewport.rect.size);
            m_ContentBounds = GetBounds();
        }

		/// <summary>
		/// Transforms the content's world corners into viewport local space and boxes their min and
		/// max. Before m_Content is bound, it returns an empty box at the origin.
		/// </summary>
		Bounds GetBounds() {
			if (m_Content == null)
				return new Bounds();

			var vMin = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			var vMax = new Vector3(float.MinValue, float.MinValue, float.MinValue);

            var matrix = m_Viewport.worldToLocalMatrix;
            m_Content.GetWorldCorners(m_Corners);
            for (int j = 0; j < 4; j++) {
                Vector3 v = matrix.MultiplyPoint3x4(m_Corners[j]);
                vMin = Vector3.Min(v, vMin);
                vMax = Vector3.Max(v, vMax);
            }

			var bounds = new Bounds(vMin, Vector3.zero);
			bounds.Encapsulate(vMax);
			return bounds;

		}
		#endregion

	}
}
