// Stand-in for the Unity engine: UnityEngine.UI layout (layout groups, fitters, layout elements, canvas scaler).
// They keep their values; a grid places its children when its layout passes are called.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class LayoutGroup : UIBehaviour
	{
		[SerializeField] protected RectOffset m_Padding = new RectOffset();
		[SerializeField] protected TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;
		protected DrivenRectTransformTracker m_Tracker;
		readonly List<RectTransform> m_RectChildren = new List<RectTransform>();

		public RectOffset padding { get { return m_Padding; } set { m_Padding = value; } }
		public TextAnchor childAlignment { get { return m_ChildAlignment; } set { m_ChildAlignment = value; } }
		protected RectTransform rectTransform { get { return transform as RectTransform; } }

		// The active RectTransform children, in sibling order.
		protected List<RectTransform> rectChildren
		{
			get
			{
				m_RectChildren.Clear();
				for (int i = 0; i < transform.childCount; i++)
				{
					var rect = transform.GetChild(i) as RectTransform;
					if (rect != null && rect.gameObject.activeInHierarchy)
						m_RectChildren.Add(rect);
				}
				return m_RectChildren;
			}
		}

		protected override void OnEnable() { base.OnEnable(); }
		protected override void OnDisable() { m_Tracker.Clear(); base.OnDisable(); }

		public abstract void SetLayoutHorizontal();
		public abstract void SetLayoutVertical();

		// Where content of the given size starts on the axis: after the padding, moved into the free space by the alignment.
		protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding)
		{
			float required = requiredSpaceWithoutPadding + (axis == 0 ? padding.horizontal : padding.vertical);
			float available = rectTransform.rect.size[axis];
			float alignment = axis == 0 ? ((int)m_ChildAlignment % 3) * 0.5f : ((int)m_ChildAlignment / 3) * 0.5f;
			return (axis == 0 ? padding.left : padding.top) + (available - required) * alignment;
		}

		// Places the child at pos from the top-left corner of this rect along the axis, with the given size.
		protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
		{
			if (rect == null)
				return;
			m_Tracker.Add(this, rect, DrivenTransformProperties.Anchors | DrivenTransformProperties.AnchoredPosition | DrivenTransformProperties.SizeDelta);
			rect.anchorMin = Vector2.up;
			rect.anchorMax = Vector2.up;
			var sizeDelta = rect.sizeDelta;
			sizeDelta[axis] = size;
			rect.sizeDelta = sizeDelta;
			var position = rect.anchoredPosition;
			position[axis] = axis == 0 ? pos + size * rect.pivot[axis] : -pos - size * (1f - rect.pivot[axis]);
			rect.anchoredPosition = position;
		}
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public enum Corner { UpperLeft = 0, UpperRight = 1, LowerLeft = 2, LowerRight = 3 }
		public enum Axis { Horizontal = 0, Vertical = 1 }
		public enum Constraint { Flexible = 0, FixedColumnCount = 1, FixedRowCount = 2 }

		[SerializeField] protected Corner m_StartCorner = Corner.UpperLeft;
		[SerializeField] protected Axis m_StartAxis = Axis.Horizontal;
		[SerializeField] protected Vector2 m_CellSize = new Vector2(100, 100);
		[SerializeField] protected Vector2 m_Spacing = Vector2.zero;
		[SerializeField] protected Constraint m_Constraint = Constraint.Flexible;
		[SerializeField] protected int m_ConstraintCount = 2;

		public Corner startCorner { get { return m_StartCorner; } set { m_StartCorner = value; } }
		public Axis startAxis { get { return m_StartAxis; } set { m_StartAxis = value; } }
		public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; } }
		public Vector2 spacing { get { return m_Spacing; } set { m_Spacing = value; } }
		public Constraint constraint { get { return m_Constraint; } set { m_Constraint = value; } }
		public int constraintCount { get { return m_ConstraintCount; } set { m_ConstraintCount = Mathf.Max(1, value); } }

		public override void SetLayoutHorizontal() { SetCells(0); }
		public override void SetLayoutVertical() { SetCells(1); }

		// Cells fill lines along the start axis from the start corner; the horizontal pass sizes them, the vertical pass places them.
		void SetCells(int axis)
		{
			var children = rectChildren;
			if (axis == 0)
			{
				foreach (var rect in children)
				{
					m_Tracker.Add(this, rect, DrivenTransformProperties.Anchors | DrivenTransformProperties.AnchoredPosition | DrivenTransformProperties.SizeDelta);
					rect.anchorMin = Vector2.up;
					rect.anchorMax = Vector2.up;
					rect.sizeDelta = cellSize;
				}
				return;
			}
			var size = rectTransform.rect.size;
			int countX, countY;
			if (m_Constraint == Constraint.FixedColumnCount)
			{
				countX = m_ConstraintCount;
				countY = Mathf.CeilToInt(children.Count / (float)countX - 0.001f);
			}
			else if (m_Constraint == Constraint.FixedRowCount)
			{
				countY = m_ConstraintCount;
				countX = Mathf.CeilToInt(children.Count / (float)countY - 0.001f);
			}
			else
			{
				countX = cellSize.x + spacing.x <= 0 ? int.MaxValue : Mathf.Max(1, Mathf.FloorToInt((size.x - padding.horizontal + spacing.x + 0.001f) / (cellSize.x + spacing.x)));
				countY = cellSize.y + spacing.y <= 0 ? int.MaxValue : Mathf.Max(1, Mathf.FloorToInt((size.y - padding.vertical + spacing.y + 0.001f) / (cellSize.y + spacing.y)));
			}
			int perLine = Mathf.Max(1, m_StartAxis == Axis.Horizontal ? countX : countY);
			int lines = Mathf.CeilToInt(children.Count / (float)perLine);
			int usedX = m_StartAxis == Axis.Horizontal ? Mathf.Clamp(countX, 1, children.Count) : Mathf.Clamp(lines, 1, countX);
			int usedY = m_StartAxis == Axis.Horizontal ? Mathf.Clamp(lines, 1, countY) : Mathf.Clamp(countY, 1, children.Count);
			float startX = GetStartOffset(0, usedX * cellSize.x + (usedX - 1) * spacing.x);
			float startY = GetStartOffset(1, usedY * cellSize.y + (usedY - 1) * spacing.y);
			for (int i = 0; i < children.Count; i++)
			{
				int x = m_StartAxis == Axis.Horizontal ? i % perLine : i / perLine;
				int y = m_StartAxis == Axis.Horizontal ? i / perLine : i % perLine;
				if ((int)m_StartCorner % 2 == 1)
					x = usedX - 1 - x;
				if ((int)m_StartCorner / 2 == 1)
					y = usedY - 1 - y;
				SetChildAlongAxis(children[i], 0, startX + (cellSize.x + spacing.x) * x, cellSize.x);
				SetChildAlongAxis(children[i], 1, startY + (cellSize.y + spacing.y) * y, cellSize.y);
			}
		}
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		[SerializeField] protected float m_Spacing;
		[SerializeField] protected bool m_ChildForceExpandWidth = true;
		[SerializeField] protected bool m_ChildForceExpandHeight = true;
		public float spacing { get { return m_Spacing; } set { m_Spacing = value; } }
		public bool childForceExpandWidth { get { return m_ChildForceExpandWidth; } set { m_ChildForceExpandWidth = value; } }
		public bool childForceExpandHeight { get { return m_ChildForceExpandHeight; } set { m_ChildForceExpandHeight = value; } }
		/// <summary>
		/// Empty here, so horizontal and vertical groups place no children; Unity's lay them out in
		/// a row or column from spacing, padding and the force-expand flags.
		/// </summary>
		public override void SetLayoutHorizontal() { }
		public override void SetLayoutVertical() { }
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}

	/// <summary>
	/// Keeps its fit modes only; Unity's fitter resizes its own rect to the min or preferred size,
	/// and here no size changes.
	/// </summary>
	public class ContentSizeFitter : UIBehaviour
	{
		public enum FitMode { Unconstrained, MinSize, PreferredSize }
		[SerializeField] protected FitMode m_HorizontalFit = FitMode.Unconstrained;
		[SerializeField] protected FitMode m_VerticalFit = FitMode.Unconstrained;
		public FitMode horizontalFit { get { return m_HorizontalFit; } set { m_HorizontalFit = value; } }
		public FitMode verticalFit { get { return m_VerticalFit; } set { m_VerticalFit = value; } }
	}

	public class LayoutElement : UIBehaviour
	{
		[SerializeField] float m_PreferredWidth = -1;
		[SerializeField] float m_PreferredHeight = -1;
		public virtual float preferredWidth { get { return m_PreferredWidth; } set { m_PreferredWidth = value; } }
		public virtual float preferredHeight { get { return m_PreferredHeight; } set { m_PreferredHeight = value; } }
	}

	/// <summary>
	/// Keeps its settings only; Unity's scaler sets the canvas scale factor from the screen and
	/// reference resolution.
	/// </summary>
	public class CanvasScaler : UIBehaviour
	{
		public enum ScreenMatchMode { MatchWidthOrHeight = 0, Expand = 1, Shrink = 2 }
		[SerializeField] protected Vector2 m_ReferenceResolution = new Vector2(800, 600);
		[SerializeField] protected ScreenMatchMode m_ScreenMatchMode = ScreenMatchMode.MatchWidthOrHeight;
		public Vector2 referenceResolution { get { return m_ReferenceResolution; } set { m_ReferenceResolution = value; } }
		public ScreenMatchMode screenMatchMode { get { return m_ScreenMatchMode; } set { m_ScreenMatchMode = value; } }
	}

	/// <summary>
	/// Has no raycast here; Unity's raycaster finds the graphics under the pointer for the event
	/// system.
	/// </summary>
	public class GraphicRaycaster : UIBehaviour
	{
	}
}
