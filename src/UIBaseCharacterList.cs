/*
 * Provides the base for character grid screens on top of a ComIconLayoutGroup. SetData wraps
 * characters into icons, and RefreshIcons rebuilds the grid. Subclasses choose single or multi
 * selection with InitSingleSelect or InitMultiSelect. Both install a filter and sort on the layout
 * and replace any earlier selection component on the layout's GameObject. Single taps reach
 * onSelectCharacter. Multi-select asks IsCanMultiSelectThisData per icon and calls
 * OnMultiSelectFinish when done. Destroying the component marks every character as not new.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Libra.Unity.UI;

public class UIBaseCharacterList : Libra.Unity.UI.BaseUGUI, ComIconLayoutGroup.ISupplementalIcon
{
    public delegate void SelectCharacter(CharacterData charData);

    #region 参数

    [SerializeField]
    private Button m_BtnEsc;
    [SerializeField]
    private ComIconLayoutGroup m_CharacterLayout;
    [SerializeField]
    private ComCharFilterDropdown m_ComCharFilterDropdown;
    [SerializeField]
    private ComCharSortDropdown m_ComCharSortDropdown;

    public SelectCharacter onSelectCharacter;

    #endregion

    #region 属性

    public UnityEngine.Events.UnityAction onTapEsc
    {
        // Assigning replaces every earlier Esc listener instead of adding to them.
        set
        {
            m_BtnEsc.onClick.RemoveAllListeners();
            m_BtnEsc.onClick.AddListener(value);
        }
    }

    #endregion

    #region CharacterDetail 用接口

    public List<CharacterData> GetCurrentViewCharacterList()
    {
        List<CharacterData> retList = new List<CharacterData>();
        // The returned list follows the layout's sorted view order, so its order depends on the
        // current filter and sort.
        foreach (IconView view in m_CharacterLayout.sortedIconViewList)
        {
            CharacterData c = (CharacterData)view.obj;
            retList.Add(c);
        }
        return retList;
    }

    #endregion

    #region 父类接口

    /// <summary>
    /// This defaults to 0. Subclasses can raise it so the layout pads the grid with supplemental
    /// icons.
    /// </summary>
    protected int minGridCount = 0;

    public int GetMinIconCount()
    {
        return minGridCount;
    }

    public IconView CreateSupplementalIcon()
    {
        // Each padding slot is a fresh LegendCharGridIcon.
        return new LegendCharGridIcon();
    }

    #endregion

    public void SetData(List<CharacterData> characterList)
    {
        // The supplemental provider is set before the icon data is assigned.
        m_CharacterLayout.SetSupplementalIcon(this);
        m_CharacterLayout.SetIconData(LegendCharIcon.Create(characterList));
    }

    public void RefreshIcons()
    {
        m_CharacterLayout.Build(true, false);
    }

    private CharFilter m_CharFilter;
    private CharSort m_CharSort;
    private ComMultiCharSelect m_ComMultiCharSelect;

    protected void InitSingleSelect(CharFilter filter, CharSort sort)
    {
        // Filter and sort are wired first. Then the multi-select component, if present, is
        // destroyed immediately so only one select handler stays on the layout.
        Init(filter, sort);
        if (m_ComMultiCharSelect != null)
        {
            UnityEngine.Object.DestroyImmediate(m_ComMultiCharSelect);

            m_ComMultiCharSelect = null;
        }

        ComSingleSelectOnlyTap comSingleSelect = m_CharacterLayout.gameObject.AddComponent<ComSingleSelectOnlyTap>();

        m_CharacterLayout.SetSelectHandler(comSingleSelect);

        comSingleSelect.onSelect = SelectCharacterIcon;
    }

    protected void InitMultiSelect(CharFilter filter, CharSort sort, int selectLimit = 20)
    {
        // This mirrors InitSingleSelect by removing the single-tap component. The default limit of
        // 20 matches ResumeDefaultMultiSelectLimit.
        Init(filter, sort);
        ComSingleSelectOnlyTap comSingleSelect = m_CharacterLayout.gameObject.GetComponent<ComSingleSelectOnlyTap>();
        if (comSingleSelect != null)
            UnityEngine.Object.DestroyImmediate(comSingleSelect);

        m_ComMultiCharSelect = m_CharacterLayout.gameObject.AddComponent<ComMultiCharSelect>();
        m_ComMultiCharSelect.selectLimit = selectLimit;

        m_CharacterLayout.SetSelectHandler(m_ComMultiCharSelect);

        m_ComMultiCharSelect.onCheckCanInclude = MultiSelectCharacterIcon;
        m_ComMultiCharSelect.onIncludeFinish = MultiSelectFinish;
    }

    protected void SetMultiSelectLimit(int selectLimit)
    {
        // These limit setters do nothing until InitMultiSelect has created the component.
        if (m_ComMultiCharSelect != null)
        {
            m_ComMultiCharSelect.selectLimit = selectLimit;
        }
    }

    protected void ResumeDefaultMultiSelectLimit()
    {
        if (m_ComMultiCharSelect != null)
        {
            m_ComMultiCharSelect.selectLimit = 20;
        }
    }

    protected List<CharacterData> GetIncludeDataList()
    {
        List<CharacterData> retList = new List<CharacterData>();
        // This needs InitMultiSelect to have run first, because it reads the multi-select
        // component without a null check.
        List<IconView> list = m_ComMultiCharSelect.GetIncluded();
        foreach (IconView iconView in list)
        {
            retList.Add((CharacterData)iconView.obj);
        }
        return retList;
    }

    protected void ClearMultiSelect()
    {
        if (m_ComMultiCharSelect != null)
        {
            m_ComMultiCharSelect.ClearSelect();
        }
    }

    protected virtual void OnMultiSelectFinish()
    {
    }

    /// <summary>
    /// The default allows every character. Subclasses override it to reject icons from
    /// multi-selection.
    /// </summary>
    protected virtual bool IsCanMultiSelectThisData(CharacterData charData)
    {
        return true;
    }

    private void Init(CharFilter filter, CharSort sort)
    {
        m_CharFilter = filter;
        // Filter and sort are attached to the layout only when their dropdown exists. A dropdown
        // change calls RefreshIcons to rebuild the grid.
        if (m_ComCharFilterDropdown != null)
        {
            m_ComCharFilterDropdown.Init(m_CharFilter, RefreshIcons);
            m_CharacterLayout.SetFilterHandler(m_CharFilter);
        }

        m_CharSort = sort;
        if (m_ComCharSortDropdown != null)
        {
            m_ComCharSortDropdown.Init(m_CharSort, RefreshIcons);
            m_CharacterLayout.SetSortHandler(m_CharSort);
        }
    }

    private void SelectCharacterIcon(IconView iconView)
    {
        if (onSelectCharacter != null)
        {
            onSelectCharacter((CharacterData)iconView.obj);
        }
    }

    private void MultiSelectFinish()
    {
        OnMultiSelectFinish();
    }

    private bool MultiSelectCharacterIcon(IconView iconView)
    {
        // The icon's obj is assumed to be CharacterData here and in the other casts.
        return IsCanMultiSelectThisData((CharacterData)iconView.obj);
    }

    void OnDestroy()
    {
        GameData.GetInstance().SetAllCharactersNotNew();
    }
}

/// <summary>
/// Reports every locked character as filtered. Unlocked ones fall through to the base CharFilter
/// rules.
/// </summary>
public class CharFilterNoLock : CharFilter
{
    protected override bool IsFilter(CharacterData charData)
    {
        if (charData.locked)
        {
            return true;
        }
        return base.IsFilter(charData);
    }
}
