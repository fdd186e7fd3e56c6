/*
 * Connects a dropdown of nine localized sort options to an EquipmentSort and a refresh callback,
 * and keeps the chosen index in PlayerData. Init fills the dropdown only on its first call, but
 * every call re-binds the sorter and callback and reapplies the saved index. A tap stores the
 * index, applies it, then calls the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;
using LitJson;

public class ComEquipmentSortDropdown : MonoBehaviour {

	[SerializeField]
	private Dropdown m_Dropdown;

	private EquipmentSort m_ItemSort;
	private UnityEngine.Events.UnityAction m_RefreshFunc;

	/// <summary>
	/// Stops the options from being added again when Init runs more than once on the same
	/// component.
	/// </summary>
	private bool m_IsNeedToInit = true;

	public void Init(EquipmentSort sort, UnityEngine.Events.UnityAction refreshFunc) {
		m_ItemSort = sort;
		m_RefreshFunc = refreshFunc;
		if (m_IsNeedToInit) {
			m_IsNeedToInit = false;
			DropdownListUtils droplist = new DropdownListUtils(m_Dropdown);
			droplist.AddOption(LocalizationManager.GetInstance().GetString ("${UI_EQU_6}"));
			droplist.AddOption(LocalizationManager.GetInstance().GetString ("${UI_EQU_5}"));
			droplist.AddOption(LocalizationManager.GetInstance().GetString ("${UI_EQU_8}"));
			droplist.AddOption(LocalizationManager.GetInstance().GetString ("${UI_CHA_8}"));
			droplist.AddOption(LocalizationManager.GetInstance().GetString ("${UI_CHA_10}"));
			droplist.AddOption(LocalizationManager.GetInstance().GetString ("${UI_CHA_11}"));
			droplist.AddOption(LocalizationManager.GetInstance().GetString ("${UI_CHA_12}"));
			droplist.AddOption(LocalizationManager.GetInstance().GetString ("${UI_CHA_13}"));
			droplist.AddOption(LocalizationManager.GetInstance().GetString ("${UI_CHA_14}"));
			// The option position is cast straight to EquipmentSort.SortType, so the AddOption
			// order must match the enum values.
			droplist.SetValue(PlayerData.GetInstance().LastEquipmentSortIndex);
			droplist.onTapItem = TapOption;
		}
        // This runs on every Init, so a newly passed sorter starts with the saved sort type
        // without a tap.
        m_ItemSort.SetSortType((EquipmentSort.SortType)PlayerData.GetInstance().LastEquipmentSortIndex);
	}

	private void TapOption(byte i, object obj) {
		PlayerData.GetInstance().LastEquipmentSortIndex = (byte)i;
        m_ItemSort.SetSortType((EquipmentSort.SortType)i);
		m_RefreshFunc();
	}

}
