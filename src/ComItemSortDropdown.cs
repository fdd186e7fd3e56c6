/*
 * Binds a two-option localized dropdown to a TxtItemSort, keeping the choice in
 * PlayerData.LastItemSortIndex. The dropdown is filled only on the first Init, and the saved sort
 * type is applied on every Init. A tap saves the index, applies it and calls the refresh callback.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;
using LitJson;

public class ComItemSortDropdown : MonoBehaviour {

	[SerializeField]
	private Dropdown m_Dropdown;

	private TxtItemSort m_ItemSort;
	private UnityEngine.Events.UnityAction m_RefreshFunc;

	private bool m_IsNeedToInit = true;

	public void Init(TxtItemSort sort, UnityEngine.Events.UnityAction refreshFunc) {
		m_ItemSort = sort;
		m_RefreshFunc = refreshFunc;
		if (m_IsNeedToInit) {
			m_IsNeedToInit = false;
			DropdownListUtils droplist = new DropdownListUtils(m_Dropdown);
			droplist.AddOption(LocalizationManager.GetInstance().GetString ("${UI_EQU_6}"));
			droplist.AddOption(LocalizationManager.GetInstance().GetString ("${UI_EQU_5}"));
			// The option position doubles as the TxtItemSort.SortType value, so the two options
			// must stay in enum order.
			droplist.SetValue(PlayerData.GetInstance().LastItemSortIndex);
			droplist.onTapItem = TapOption;
		}
		m_ItemSort.SetSortType((TxtItemSort.SortType)PlayerData.GetInstance().LastItemSortIndex);
	}
	
	private void TapOption(byte i, object obj) {
		PlayerData.GetInstance().LastItemSortIndex = (byte)i;
		m_ItemSort.SetSortType((TxtItemSort.SortType)i);
		m_RefreshFunc();
	}

}
