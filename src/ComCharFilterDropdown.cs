/*
 * Binds a UI Dropdown to a CharFilter. The first Init fills the seven options, selects the first
 * one and resets the filter to All. Each tap sets the filter from the option index and calls the
 * refresh callback.
 */
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ComCharFilterDropdown : MonoBehaviour
{
    [SerializeField]
    Dropdown m_Dropdown;

    CharFilter m_Filter;
    UnityAction m_RefreshFunc;

    /// <summary>
    /// Guards the option setup, so a second Init does not add the options again; the filter and
    /// callback are still replaced on every call.
    /// </summary>
    bool m_IsNeedToInit = true;
	public void Init(CharFilter filter, UnityAction refreshFunc)
    {
        m_Filter = filter;
        m_RefreshFunc = refreshFunc;

        if (m_IsNeedToInit)
        {
            m_IsNeedToInit = false;

            DropdownListUtils util = new DropdownListUtils(m_Dropdown);
            util.AddOption(LocalizationManager.GetInstance().GetString("${UI_CHA_15}"));
            util.AddOption(LocalizationManager.GetInstance().GetString("${UI_EQU_9}"));
            util.AddOption(LocalizationManager.GetInstance().GetString("${UI_EQU_10}"));
            util.AddOption(LocalizationManager.GetInstance().GetString("${UI_EQU_12}"));
            util.AddOption(LocalizationManager.GetInstance().GetString("${UI_EQU_11}"));
            util.AddOption(LocalizationManager.GetInstance().GetString("${UI_EQU_13}"));
            util.AddOption(LocalizationManager.GetInstance().GetString("${UI_EQU_14}"));
            util.SetValue(0);
            util.onTapItem = TapOption;

            m_Filter.SetFilter(CharFilter.FilterType.All);
        }
    }
    
    /// <summary>
    /// The option index is cast directly to CharFilter.FilterType, so the options must stay in enum
    /// order.
    /// </summary>
    void TapOption(byte i, object obj)
    {
        m_Filter.SetFilter((CharFilter.FilterType)i);
        m_RefreshFunc();
    }
}
