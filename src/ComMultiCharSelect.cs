/*
 * Keeps a capped multi-selection of character icons on top of the tap routing in ComSelect.
 * m_IncludedList holds the chosen icon views in tap order. m_IconDic, replaced on each icon
 * refresh, maps those views to the shown icons that get the "Select" and "Mask" sub-views. At the
 * limit, every unselected icon is masked with touch turned off; below it, an icon is masked only
 * if onCheckCanInclude rejects it. Callbacks report each single toggle and the end of every
 * change.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using Libra.Unity.UI;

public class ComMultiCharSelect : ComSelect {

    public delegate bool CharInclude(IconView iconView);
    /// <summary>
    /// The default accepts every icon; replace it to keep icons out of the selection and to have
    /// them masked while under the limit.
    /// </summary>
    public CharInclude onCheckCanInclude = delegate(IconView iconView) { return true; };
    public UnityAction<IconView, bool> onSelectIconFinish = delegate(IconView obj, bool value) { };
    public UnityAction onIncludeFinish = delegate() { };
    private List<IconView> m_IncludedList = new List<IconView>();
    private Dictionary<IconView, ComIcon> m_IconDic = new Dictionary<IconView, ComIcon>();

    /// <summary>
    /// Setting selectLimit recomputes the masks at once, so a limit lowered below the current count
    /// masks the rest but keeps existing selections.
    /// </summary>
    private int m_SelectLimit = 20;
    public int selectLimit
    {
        get
        {
            return m_SelectLimit;
        }
        set
        {
            m_SelectLimit = value;
            RefreshMask();
        }
    }

    public List<IconView> GetIncluded()
    {
        
        return this.m_IncludedList;
    }

    /// <summary>
    /// Removes the marks and empties the list, then raises onIncludeFinish once; onSelectIconFinish
    /// is not raised for the cleared icons. Each selected view must still be a key in m_IconDic, or
    /// the lookup throws.
    /// </summary>
    public void ClearSelect()
    {
        foreach (var key in m_IncludedList)
        {
            Select(false, m_IconDic[key]);
            DoMask(false);
        }

        m_IncludedList.Clear();
        onIncludeFinish();
    }

    /// <summary>
    /// A null object, or no selected view wrapping it, returns without raising any callback.
    /// </summary>
    public void ClearSelect(object obj)
    {
        if (obj == null)
        {
            return;
        }

        IconView iconView = null;
        foreach (var key in m_IncludedList)
        {
            // Matching uses the wrapped obj, not the IconView instance, so a different view that
            // wraps the same object still matches.
            if (key.obj.Equals(obj))
            {
                iconView = key;
                break;
            }
        }

        if (iconView != null)
        {

            m_IncludedList.Remove(iconView);
            Select(false, m_IconDic[iconView]);
            DoMask(false);

            onSelectIconFinish.Invoke(iconView, false);
            onIncludeFinish();
        }

    }

    override protected void OnInit()
    {
        m_IncludedList.Clear();
    }

    override protected void OnIconRefresh(Dictionary<IconView, ComIcon> dic)
    {
        // The list of selections is kept across the swap, so they survive a refresh when the same
        // IconView instances are passed again.
        m_IconDic = dic;

        foreach (var obj in dic)
        {
            Select(m_IncludedList.Contains(obj.Key), obj.Value);
        }
        RefreshMask();
    }

    override protected void OnTapIcon(IconView iconView)
    {
        // Only LegendCharIcon views are handled; taps on other views change nothing and raise no
        // callback.
        if (iconView is LegendCharIcon)
        {
            LegendCharIcon charicon = (LegendCharIcon)iconView;
            if (m_IncludedList.Contains(charicon))
            {
                m_IncludedList.Remove(charicon);
                Select(false, m_IconDic[charicon]);
                DoMask(false);

                onSelectIconFinish.Invoke((LegendCharIcon)iconView, false);
            }
            else
            {
                // Example with limit 20: at 19 selected, a tap that passes the check adds the 20th
                // and masks every other icon. At 20, this branch is skipped, though
                // onIncludeFinish still runs.
                if (m_IncludedList.Count < m_SelectLimit)
                {
                    if (onCheckCanInclude(charicon))
                    {
                        m_IncludedList.Add(charicon);
                        Select(true, m_IconDic[charicon]);
                        onSelectIconFinish.Invoke((LegendCharIcon)iconView, true);
                    }

                    if (m_IncludedList.Count == m_SelectLimit)
                    {
                        DoMask(true);
                    }
                }
                
            }
            onIncludeFinish();
        }
	}

    override protected void OnDestroy()
    {
        // Strips the select and mask sub-views from every current icon before the base class
        // removes touch handling.
        foreach (var obj in m_IconDic)
        {
            Select(false, obj.Value);
            Mask(obj.Value, false);
        }

        base.OnDestroy();
    }

    #region Mask

    private void RefreshMask()
    {
        // Uses >= so that a limit lowered below the count also masks.
        if (m_IncludedList.Count >= m_SelectLimit)
        {

            DoMask(true);
        }
        else
        {
            DoMask(false);
        }
    }


    private void DoMask(bool visible)
    {
        if (visible)
        {
            // At the limit, selected icons stay tappable so they can be deselected, and all others
            // are masked.
            foreach (var obj in m_IconDic)
            {
                if (m_IncludedList.Contains(obj.Key))
                {
                    Mask(obj.Value, false);
                }
                else
                {
                    Mask(obj.Value, true);
                }
            }
        }
        else
        {
            // Below the limit, masking depends only on onCheckCanInclude, so even a selected icon
            // is masked if the check now rejects it.
            foreach (var obj in m_IconDic)
            {
                if (onCheckCanInclude(obj.Key))
                {
                    Mask(obj.Value, false);
                }
                else
                {
                    Mask(obj.Value, true);
                }
            }
        }


    }

    private void Mask(ComIcon icon, bool visible)
    {
        // Icons without a ComTapObject are left unchanged.
        ComTapObject comtap = ComTapObject.GetTouch(icon.gameObject);

        if (comtap == null)
        {
            return;
        }

        if (visible)
        {
            icon.AddSubView("Mask", new LegendSubMaskIcon());
            comtap.enableTouch = false;
        }
        else
        {
            icon.RemoveSubView("Mask");
            comtap.enableTouch = true;
        }

    }
    #endregion

    private void Select(bool isSelect, ComIcon comIcon)
    {
        if (isSelect)
        {
            comIcon.AddSubView("Select", new LegendSubIncludeIcon());
        }
        else
        {
            comIcon.RemoveSubView("Select");
        }
    }
}
