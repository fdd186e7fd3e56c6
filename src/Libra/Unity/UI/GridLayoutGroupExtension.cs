/*
 * Extends GridLayoutGroup so that, with cellInCenter on, the layout passes run a local
 * SetCellsAlongAxis. It lays cells out like the base grid but shifts a partial last row or column
 * to the middle of the full ones. The horizontal pass only drives anchors and sizes, and the
 * vertical pass places every child on both axes. The anchored position read in Awake is written
 * back in OnEnable when posInitWhenEnable is set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Libra.Unity.UI
{
    /// <summary>
    /// Layout class that arranges grid elements.
    /// Based on GridLayoutGroup, the main feature is that you can have a incomplete row or column in the container,
    /// and the container will try to center these cells if you set 'CellInCenter' to true.
    /// It can only work properly if you know the number of rows or columns, so the feature was designed for some
    /// special gridView in game, such as mobile MOBA game's skill right area. Be sure to set the padding to 0 before use it.
    /// 如果是横排，只有一行时需要设置居中
    /// </summary>
    public class GridLayoutGroupExtension : GridLayoutGroup
    {
        public bool cellInCenter = false;

        Vector2 m_InitPos;
        /// <summary>
        /// 如果元素在开启时重置位置
        /// </summary>
        public bool posInitWhenEnable = true;

        protected override void Awake()
        {
            base.Awake();
            m_InitPos = rectTransform.anchoredPosition;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (posInitWhenEnable)
            {
                // 重置位置
                rectTransform.anchoredPosition = m_InitPos;
            }
        }

        public override void SetLayoutHorizontal()
        {
            if (cellInCenter)
            {
                SetCellsAlongAxis(0);
            }
            else
            {
                base.SetLayoutHorizontal();
            }
        }

        public override void SetLayoutVertical()
        {
            if (cellInCenter)
            {
                SetCellsAlongAxis(1);
            }
            else
            {
                base.SetLayoutVertical();
            }
        }

        private void SetCellsAlongAxis(int axis)
        {
            // Normally 'Constraint' and 'm_ConstraintCount' should only be available when using Flexiable or FixedColCount/Row.
            // But thanks to this override method, we can safely use them.
            if (axis == 0)
            {
                // Only set the sizes
                for (int i = 0; i < rectChildren.Count; i++)
                {
                    RectTransform rect = rectChildren[i];
                    // Registering with m_Tracker marks these properties as driven by the layout,
                    // so the inspector locks them until the tracker is cleared.
                    m_Tracker.Add(this, rect,
                        DrivenTransformProperties.Anchors |
                        DrivenTransformProperties.AnchoredPosition |
                        DrivenTransformProperties.SizeDelta);

                    rect.anchorMin = Vector2.up;
                    rect.anchorMax = Vector2.up;
                    rect.sizeDelta = cellSize;
                }
                return;
            }

            float width = rectTransform.rect.size.x;
            float height = rectTransform.rect.size.y;

            int cellCountX = 1;
            int cellCountY = 1;
            if (m_Constraint == Constraint.FixedColumnCount)
            {
                cellCountX = m_ConstraintCount;
                // The -0.001 stops an exact fit from rounding up: 6 children in 3 columns gives
                // ceil(1.999) = 2 rows, while 7 gives ceil(2.332) = 3.
                cellCountY = Mathf.CeilToInt(rectChildren.Count / (float)cellCountX - 0.001f);
            }
            else if (m_Constraint == Constraint.FixedRowCount)
            {
                cellCountY = m_ConstraintCount;
                cellCountX = Mathf.CeilToInt(rectChildren.Count / (float)cellCountY - 0.001f);
            }
            else
            {
                if (cellSize.x + spacing.x <= 0)
                    cellCountX = int.MaxValue;
                else
                    cellCountX = Mathf.Max(1, Mathf.FloorToInt((width - padding.horizontal + spacing.x + 0.001f) / (cellSize.x + spacing.x)));

                if (cellSize.y + spacing.y <= 0)
                    cellCountY = int.MaxValue;
                else
                    cellCountY = Mathf.Max(1, Mathf.FloorToInt((height - padding.vertical + spacing.y + 0.001f) / (cellSize.y + spacing.y)));
            }

            // GridLayoutGroup.Corner runs UpperLeft, UpperRight, LowerLeft, LowerRight, so cornerX
            // is 1 for a right corner and cornerY is 1 for a lower one.
            int cornerX = (int)startCorner % 2;
            int cornerY = (int)startCorner / 2;

            int cellsPerMainAxis, actualCellCountX, actualCellCountY;
            if (startAxis == Axis.Horizontal)
            {
                cellsPerMainAxis = cellCountX;
                // Clamping to the child count makes a lone partial line only as wide as its cells,
                // so GetStartOffset places it by childAlignment instead of the shift below.
                actualCellCountX = Mathf.Clamp(cellCountX, 1, rectChildren.Count);
                actualCellCountY = Mathf.Clamp(cellCountY, 1, Mathf.CeilToInt(rectChildren.Count / (float)cellsPerMainAxis));
            }
            else
            {
                cellsPerMainAxis = cellCountY;
                actualCellCountY = Mathf.Clamp(cellCountY, 1, rectChildren.Count);
                actualCellCountX = Mathf.Clamp(cellCountX, 1, Mathf.CeilToInt(rectChildren.Count / (float)cellsPerMainAxis));
            }

            Vector2 requiredSpace = new Vector2(
                    actualCellCountX * cellSize.x + (actualCellCountX - 1) * spacing.x,
                    actualCellCountY * cellSize.y + (actualCellCountY - 1) * spacing.y
                    );
            Vector2 startOffset = new Vector2(
                    GetStartOffset(0, requiredSpace.x),
                    GetStartOffset(1, requiredSpace.y)
                    );

            bool hasMoved = false;

            for (int i = 0; i < rectChildren.Count; i++)
            {
                int positionX;
                int positionY;

                if (startAxis == Axis.Horizontal)
                {
                    positionX = i % cellsPerMainAxis;
                    positionY = i / cellsPerMainAxis;

                    // lineCount is the number of full lines, so positionY equals it only inside a
                    // partial last line. When the count divides evenly it never does, and
                    // positionY > 0 leaves a single partial line alone.
                    int lineCount = rectChildren.Count / cellsPerMainAxis;
                    if (positionY > 0 && positionY == lineCount && hasMoved == false)
                    {
                        hasMoved = true;
                        var dif = rectChildren.Count - i;
                        // dif is the number of cells left in that line, and shifting by half the
                        // missing cells centers them. Example: 7 children, 3 per row, cell 100 and
                        // spacing 10 give dif = 1 at i = 6, and the offset grows by 110 * 2 / 2 =
                        // 110, putting the last cell under the middle column. The sign flips for a
                        // right-side start because positions are mirrored below. hasMoved keeps
                        // the shift from being added again.
                        startOffset.x += (cornerX == 1 ? -1f : 1f) * (cellSize[0] + spacing[0]) * (cellsPerMainAxis - dif) / 2f;
                    }
                }
                else
                {
                    positionX = i / cellsPerMainAxis;
                    positionY = i % cellsPerMainAxis;

                    int lineCount = rectChildren.Count / cellsPerMainAxis;
                    if (positionX > 0 && positionX == lineCount && hasMoved == false)
                    {
                        hasMoved = true;
                        var dif = rectChildren.Count - i;
                        startOffset.y += (cornerY == 1 ? -1f : 1f) * (cellSize[1] + spacing[1]) * (cellsPerMainAxis - dif) / 2f;
                    }
                }

                // Mirroring counts positions from the far edge for a right or lower start corner.
                if (cornerX == 1)
                    positionX = actualCellCountX - 1 - positionX;
                if (cornerY == 1)
                    positionY = actualCellCountY - 1 - positionY;

                SetChildAlongAxis(rectChildren[i], 0, startOffset.x + (cellSize[0] + spacing[0]) * positionX, cellSize[0]);
                SetChildAlongAxis(rectChildren[i], 1, startOffset.y + (cellSize[1] + spacing[1]) * positionY, cellSize[1]);
            }

        }
    }
}
