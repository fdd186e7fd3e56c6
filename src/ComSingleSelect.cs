/*
 * Keeps at most one icon of the list marked as selected by attaching a "Select" sub-view to its
 * ComIcon. Selecting by tap, by index or by data object all go through OnTapIcon, which lets
 * onSelect veto and then moves the mark from m_LastSelectIcon to the new icon. OnIconRefresh takes
 * the base class's current view-to-icon dictionary and either selects the first entry again or
 * moves the mark onto the ComIcon now paired with the previously selected view. m_LastSelectView
 * and m_LastSelectIcon must stay in step, and because DoSelect acts only on m_LastSelectIcon,
 * DoSelect(false) has to run before that field is reassigned or cleared.
 */
using System.Collections.Generic;

using UnityEngine;

using Libra.Unity.UI;

/// <summary>
/// 单选组件
/// </summary>
public class ComSingleSelect : ComSelect
{
    /// <summary>
    /// Returning false rejects the selection; when null, every tap is accepted.
    /// </summary>
    public ComSingleSelect.DelegateSelect onSelect;
    public ComSingleSelect.DelegateCancelSelect onCancelSelect;

    /// <summary>
    /// When true, each non-empty refresh after the first resets the selection to the first entry.
    /// </summary>
    public bool autoDefaultSelectWhenRefresh = true;

    /// <summary>
    /// One-shot request: cleared after a non-empty refresh of an already known dictionary, but left
    /// unchanged by the very first refresh.
    /// </summary>
    public bool setDefaultSelect = false;

    protected ComIcon m_LastSelectIcon;

    protected IconView m_LastSelectView;

    /// <summary>
    /// Null until the first OnIconRefresh; SetDefaultSelect and both SelectIndex overloads read it
    /// without a null check, so they need a refresh to have run.
    /// </summary>
    protected Dictionary<IconView, ComIcon> m_IconViewDic;

    public int selectedIconIndex
    {
        get
        {
            // Position of the selected view in the dictionary's key order, e.g. keys A, B, C with
            // B selected gives 1; also 0 when nothing is selected or the view is gone.
            if (m_IconViewDic != null && m_LastSelectView != null)
            {
                int index = 0;
                foreach (var key in m_IconViewDic.Keys)
                {
                    if (key.Equals(m_LastSelectView))
                    {
                        return index;
                    }
                    index++;
                }
                return 0;
            }
            return 0;
        }
    }

    /// <summary>
    /// 委托取消选中 外部取消选中使用此方法
    /// </summary>
    public void CancelSelect()
    {
        // The view reference is kept, so a later refresh with autoDefaultSelectWhenRefresh off
        // finds the null icon differing from dic[view] and puts the mark back on that view.
        DoSelect(false);
        m_LastSelectIcon = null;
        if (onCancelSelect != null)
        {
            onCancelSelect();
        }
    }

    /// <summary>
    /// 设置默认选中
    /// </summary>
    public void SetDefaultSelect()
    {
        if (m_IconViewDic.Count > 0)
        {
            // First key in the dictionary's enumeration order.
            var enumerator = m_IconViewDic.Keys.GetEnumerator();
            enumerator.MoveNext();
            // A new target goes through OnTapIcon so onSelect can veto it; if it vetoes, the old
            // selection stays. An unchanged pair only gets its mark re-added, without calling
            // onSelect.
            if (m_LastSelectView != enumerator.Current
                || m_LastSelectIcon != m_IconViewDic[enumerator.Current])
            {
                OnTapIcon(enumerator.Current);
            }
            else
            {
                DoSelect(true);
            }
            return;
        }
        // Empty list: drop the mark and both references, then notify.
        DoSelect(false);
        m_LastSelectIcon = null;
        m_LastSelectView = null;
        if (onCancelSelect != null)
        {
            onCancelSelect();
        }
    }

    /// <summary>
    /// 委托选中 外部选中使用此方法
    /// </summary>
    /// <param name="index"></param>
    public void SelectIndex(int index)
    {
        // Counts along the enumeration; a negative or too large index matches nothing, so nothing
        // happens.
        int a = 0;
        foreach (var kv in m_IconViewDic)
        {
            if (a == index)
            {
                OnTapIcon(kv.Key);
                break;
            }
            a++;
        }
    }

    public void SelectIndex(object obj)
    {
        if (obj == null)
        {
            return;
        }

        foreach (var kv in m_IconViewDic)
        {
            // The first view whose data object equals obj is selected; if none match, nothing
            // changes.
            if (kv.Key.obj.Equals(obj))
            {
                OnTapIcon(kv.Key);
                break;
            }
        }
    }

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
        // The first refresh always selects the default, whatever the two flags say.
        if (m_IconViewDic == null)
        {
            m_IconViewDic = dic;
            SetDefaultSelect();
            return;
        }
        m_IconViewDic = dic;

        if (dic.Count > 0)
        {
            if (autoDefaultSelectWhenRefresh || setDefaultSelect)
            {
                SetDefaultSelect();
                setDefaultSelect = false;
            }
            else if (m_LastSelectView != null && dic.ContainsKey(m_LastSelectView))
            {
                // Same view, different ComIcon: the mark is removed from the old icon before the
                // field moves to the new one, then re-added there.
                if (m_LastSelectIcon != m_IconViewDic[m_LastSelectView])
                {
                    DoSelect(false);
                    m_LastSelectIcon = m_IconViewDic[m_LastSelectView];
                }
                DoSelect(true);
            }
            else
            {
                // The selected view has left the list: the mark is removed but both references are
                // kept and onCancelSelect is not raised.
                DoSelect(false);
            }
        }
        else
        {
            DoSelect(false);
            m_LastSelectIcon = null;
            m_LastSelectView = null;
            if (onCancelSelect != null)
            {
                onCancelSelect();
            }
        }
    }

    /// <summary>
    /// 当点击分类按钮 
    /// </summary>
    /// <param name="iconView">按钮扣的数据模型</param>
    protected override void OnTapIcon(IconView iconView)
    {
        if (onSelect == null || onSelect(iconView))
        {
            // Removing first takes the mark off the old icon; tapping the selected view again just
            // removes and re-adds it.
            DoSelect(false);
            m_LastSelectView = iconView;
            // iconView must be a key of m_IconViewDic, or the indexer throws.
            m_LastSelectIcon = m_IconViewDic[iconView];
            DoSelect(true);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        DoSelect(false);
    }

    #endregion

    /// <summary>
    /// Adds or removes the "Select" sub-view on m_LastSelectIcon only; when that is null it does
    /// nothing.
    /// </summary>
    protected void DoSelect(bool visible)
    {
        if (m_LastSelectIcon != null)
        {
            if (visible)
            {
                m_LastSelectIcon.AddSubView("Select", CreateSelectIcon());
            }
            else
            {
                m_LastSelectIcon.RemoveSubView("Select");
            }
        }
    }

    /// <summary>
    /// 选中的图标
    /// </summary>
    /// <returns></returns>
    protected virtual IconView CreateSelectIcon()
    {
        return new LegendSubSelectIcon();
    }

    public delegate void DelegateCancelSelect();

    public delegate bool DelegateSelect(IconView iconView);
}
