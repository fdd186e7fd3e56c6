/*
 * Tap-only selector that keeps no selection state: IsCanSelect decides both how each icon looks
 * and whether its taps count. On refresh, icons that fail the check get a "Mask" sub-view and have
 * touch turned off, while those that pass lose the mask and get touch back. A tap reaches onSelect
 * only if IsCanSelect is still true at that moment.
 */
using System.Collections.Generic;

using UnityEngine;

using Libra.Unity.UI;

/// <summary>
/// 只有点击的单选组件
/// </summary>
public class ComSingleSelectOnlyTap : ComSelect
{
    /// <summary>
    /// Both delegates start as no-ops, which lets them be called without null checks; by default
    /// every icon is selectable.
    /// </summary>
    public Select onSelect = delegate(IconView iconView) {/* 选中时触发的回调*/};
    public SelectBool IsCanSelect = delegate (IconView iconView){ return true; }; /* 是否可选中 */

    #region BaseSelect

    protected override void OnInit()
    {
        
    }

    /// <summary>
    /// 数据更新 
    /// </summary>
    /// <param name="dic">更新列表</param>
    protected override void OnIconRefresh(Dictionary<IconView, ComIcon> dic)
    {
        foreach (var v in dic)
        {
            IconView iconView = v.Key;
            ComIcon comIcon = v.Value;

            ComTapObject comTapObject = ComTapObject.GetTouch(comIcon.gameObject);
            if (IsCanSelect(iconView))
            {
                comIcon.RemoveSubView("Mask");
                comTapObject.enableTouch = true;
            }
            else
            {
                comIcon.AddSubView("Mask", new LegendSubMaskIcon());
                comTapObject.enableTouch = false;
            }
        }
    }

    /// <summary>
    /// 当点击分类按钮 
    /// </summary>
    /// <param name="iconView">按钮扣的数据模型</param>
    protected override void OnTapIcon(IconView iconView)
    {
        // Checked again at tap time, so a view whose state changed since the last refresh is still
        // blocked.
        if (IsCanSelect(iconView))
        {
            onSelect(iconView);
        }
    }

    #endregion

    // 选中的委托
    public delegate void Select(IconView iconView);

    // 是否可选择的委托
    public delegate bool SelectBool(IconView iconView);
}
