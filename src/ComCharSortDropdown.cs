/*
 * Binds a UI Dropdown to a CharSort and keeps the choice in PlayerData. Init fills the ten options
 * once, selects the saved LastCharacterSortIndex and applies it to the sort. Each tap saves the
 * new index, applies it and calls the refresh callback.
 */
using UnityEngine;
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine.Events;
using UnityEngine.UI;
using LitJson;

public class ComCharSortDropdown : MonoBehaviour
{

    [SerializeField]
    Dropdown m_Dropdown;

    CharSort m_CharSort;
    UnityAction m_RefreshFunc;

    /// <summary>
    /// Only the option setup is guarded. The sort type is applied on every Init, so a newly passed
    /// CharSort also starts from the saved index.
    /// </summary>
    bool m_IsNeedToInit = true;
    public void Init(CharSort sort, UnityAction refreshFunc)
    {
        m_CharSort = sort;
        m_RefreshFunc = refreshFunc;

        if (m_IsNeedToInit)
        {
            m_IsNeedToInit = false;

            DropdownListUtils util = new DropdownListUtils(m_Dropdown);
            util.AddOption(LocalizationManager.GetInstance().GetString("${UI_EQU_6}"));
            util.AddOption(LocalizationManager.GetInstance().GetString("${UI_ARE_3}"));
            util.AddOption(LocalizationManager.GetInstance().GetString("${UI_EQU_7}"));
            util.AddOption(LocalizationManager.GetInstance().GetString("${UI_EQU_8}"));
            util.AddOption(LocalizationManager.GetInstance().GetString("${UI_CHA_8}"));
            util.AddOption(LocalizationManager.GetInstance().GetString("${UI_CHA_10}"));
            util.AddOption(LocalizationManager.GetInstance().GetString("${UI_CHA_11}"));
            util.AddOption(LocalizationManager.GetInstance().GetString("${UI_CHA_12}"));
            util.AddOption(LocalizationManager.GetInstance().GetString("${UI_CHA_13}"));
            util.AddOption(LocalizationManager.GetInstance().GetString("${UI_CHA_14}"));
            util.SetValue(PlayerData.GetInstance().LastCharacterSortIndex);
            util.onTapItem = TapOption;
        }

        // The saved index is cast to CharSort.SortType, so the option order must match the enum;
        // for example, index 1 becomes SortType.Bp.
        m_CharSort.SetSortType((CharSort.SortType)PlayerData.GetInstance().LastCharacterSortIndex);
        
    }

    void TapOption(byte i, object obj)
    {
        PlayerData.GetInstance().LastCharacterSortIndex = i;
        m_CharSort.SetSortType((CharSort.SortType)i);
        m_RefreshFunc();
    }
}
