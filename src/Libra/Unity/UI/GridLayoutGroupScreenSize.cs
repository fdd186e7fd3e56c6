/*
 * Every frame, in edit mode too, replaces the sibling GridLayoutGroup's cell width or height with
 * UIRootScript.UIScreenWidth or UIScreenHeight when the matching flag is set; an unflagged axis
 * keeps its current value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Libra.Unity.UI
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(GridLayoutGroup))]
    public class GridLayoutGroupScreenSize : BaseUGUI
    {
        [SerializeField]
        bool m_FullScreenCellX;
        [SerializeField]
        bool m_FullScreenCellY;

        GridLayoutGroup m_GridLayoutGroup;

        void Awake()
        {
            m_GridLayoutGroup = GetComponent<GridLayoutGroup>();
        }
        void Update()
        {
            float cellW = m_FullScreenCellX ? UIRootScript.UIScreenWidth : m_GridLayoutGroup.cellSize.x;
            float cellH = m_FullScreenCellY ? UIRootScript.UIScreenHeight : m_GridLayoutGroup.cellSize.y;

            m_GridLayoutGroup.cellSize = new Vector2(cellW, cellH);
        }
    }
}
