/*
 * Same pattern as the character filter dropdown, but for an EquipmentFilter. The first Init adds
 * five options, selects the first and resets the filter to All. Each tap casts the option index to
 * EquipmentFilter.FilterType, sets it and calls the refresh callback.
 */
using Libra.Unity;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ComEquipmentFilterDropdown : MonoBehaviour
{
	[SerializeField]
	Dropdown m_Dropdown;
	
	EquipmentFilter m_Filter;
	UnityAction m_RefreshFunc;
	
	/// <summary>
	/// Cleared after the first Init, so the options are added only once.
	/// </summary>
	bool m_IsNeedToInit = true;
	public void Init(EquipmentFilter filter, UnityAction refreshFunc)
	{
		m_Filter = filter;
		m_RefreshFunc = refreshFunc;
		
		if (m_IsNeedToInit)
		{
			m_IsNeedToInit = false;
			
			DropdownListUtils util = new DropdownListUtils(m_Dropdown);
			util.AddOption(LocalizationManager.GetInstance().GetString("${UI_CHA_15}"));
			util.AddOption(LocalizationManager.GetInstance().GetString("${UI_EQU_2}"));
			util.AddOption(LocalizationManager.GetInstance().GetString("${UI_EQU_1}"));
			util.AddOption(LocalizationManager.GetInstance().GetString("${UI_EQU_3}"));
			util.AddOption(LocalizationManager.GetInstance().GetString("${UI_EQU_4}"));
			util.SetValue(0);
			util.onTapItem = TapOption;
			
			m_Filter.SetFilter(EquipmentFilter.FilterType.All);
		}
	}
	
	void TapOption(byte i, object obj)
	{
		m_Filter.SetFilter((EquipmentFilter.FilterType)i);
		m_RefreshFunc();
	}
}
