/*
 * Detail panel for one EquipmentData. Awake hides every ability row and wires two optional buttons
 * that switch between the description panel and the abilities panel. Set shows the current main
 * abilities; SetUpgrade gets the upgraded result from data.Upgrade(materialList) and shows each
 * main ability's gain next to its current value. Both call SetStaicData for the name, icon, price,
 * description, sub and special abilities and skill. PlayUpgradeLight only turns the upgrade effect
 * objects on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ComEquipmentDetails : MonoBehaviour
{
	[SerializeField]
	private ComName m_EquipmentName;
	[SerializeField]
	private Libra.Unity.UI.ComIcon m_EquipmentIcon;
	[SerializeField]
	private ComExp m_EquipmentExpBar;
	[SerializeField]
	bool m_DisableIconDetails = true;
	[SerializeField]
	private ComLabel m_LabelPrice; 
	[SerializeField]
	private ComAbilityInc[] m_MainAbilitys;
	[SerializeField]
	private ComAbilityWithLock[] m_SubAbilitys;
	[SerializeField]
	private ComAbilityWithLock m_SpecialAbility;
	[SerializeField]
	private ComSkill m_SkillInfo;
	[SerializeField]
	private Text m_TxtDesc;

	[SerializeField]
	private GameObject[] m_EffectsUpdateSuccess;

	[SerializeField]
	private Button m_BtnSwitchToDesc;
	[SerializeField]
	private Button m_BtnSwitchToAbilitys;

	[SerializeField]
	private GameObject m_GoDesc;
	[SerializeField]
	private GameObject m_GoAbilitys;

	[HideInInspector]
	public bool enableIconLevel;

	/// <summary>
	/// Starts with every ability row hidden; Set or SetUpgrade then shows the rows that have data.
	/// </summary>
	private void Awake()
	{
		foreach (ComAbilityInc comMain in m_MainAbilitys)
		{
			comMain.gameObject.SetActive(false);
		}
		foreach (ComAbilityWithLock comSub in m_SubAbilitys)
		{
			comSub.gameObject.SetActive(false);
		}

		if (m_BtnSwitchToDesc != null)
		{
			m_BtnSwitchToDesc.onClick.AddListener(() =>
			{
				if (m_GoDesc != null)
				{
					m_GoDesc.SetActive(true);
				}
				if (m_GoAbilitys != null)
				{
					m_GoAbilitys.SetActive(false);
				}
			});
		}
		if (m_BtnSwitchToAbilitys != null)
		{
			m_BtnSwitchToAbilitys.onClick.AddListener(() =>
			{
				if (m_GoDesc != null)
				{
					m_GoDesc.SetActive(false);
				}
				if (m_GoAbilitys != null)
				{
					m_GoAbilitys.SetActive(true);
				}
			});
		}
	}

	/// <summary>
	/// Only activates the effects; nothing in this class turns them off again.
	/// </summary>
	public void PlayUpgradeLight()
	{
		foreach (GameObject go in m_EffectsUpdateSuccess)
		{
			go.SetActive(true);
		}
	}

	public void Set(EquipmentData data)
	{
		SetStaicData(data);

		if (m_EquipmentExpBar != null)
		{
			m_EquipmentExpBar.SetEquipment(data);
		}

		// Main abilities fill rows in order, so data.mainAbility must not hold more entries than
		// m_MainAbilitys has rows; leftover rows are hidden.
		int i = 0;
		foreach (EquipmentData.MainAbilityData mainAbility in data.mainAbility)
		{
			ComAbilityInc comMain = m_MainAbilitys[i];
			comMain.Set(mainAbility);
			comMain.gameObject.SetActive(true);
			++i;
		}
		for (; i < m_MainAbilitys.Length; ++i)
		{
			m_MainAbilitys[i].gameObject.SetActive(false);
		}
	}

	public void SetUpgrade(EquipmentData data, List<BaseTxtItemData> materialList)
	{
		// The upgrade preview is a separate EquipmentData; name, icon and sub abilities below
		// still come from data.
		EquipmentData equipmentUpdated = data.Upgrade(materialList);

		SetStaicData(data);

		if (m_EquipmentExpBar != null)
		{
			m_EquipmentExpBar.SetEquipmentUpgrade(data, equipmentUpdated);
		}

		int i = 0;
		foreach (EquipmentData.MainAbilityData mainAbility in data.mainAbility)
		{
			ComAbilityInc comMain = m_MainAbilitys[i];
			// Relies on the upgraded equipment having its main abilities at the same indices; 40
			// going to 46 passes a gain of 6.
			EquipmentData.MainAbilityData newMainAbility = equipmentUpdated.mainAbility[i];
			comMain.SetInc(mainAbility, newMainAbility.GetValue() - mainAbility.GetValue());
			comMain.gameObject.SetActive(true);
			++i;
		}
		for (; i < m_MainAbilitys.Length; ++i)
		{
			m_MainAbilitys[i].gameObject.SetActive(false);
		}
	}

	private void SetStaicData(EquipmentData data)
	{
		// A new icon is created on each call, with long-touch detail turned off.
		LegendItemIcon icon = (LegendItemIcon)(LegendItemIcon.Create(data, m_DisableIconDetails));
		icon.enableLongTouchForDetail = false;

		if (m_EquipmentName != null)
		{
			m_EquipmentName.Set(data);
		}

		if (m_EquipmentIcon != null)
		{
			m_EquipmentIcon.SetupIcon(icon);
		}

		if (m_LabelPrice != null)
		{
			m_LabelPrice.SetLabel(data.price);
		}

		if (m_TxtDesc != null)
		{
			m_TxtDesc.text = data.desc;
		}

		// Each sub-ability fills a row in order, and a locked one shows its unlock level; the list
		// must not be longer than m_SubAbilitys.
		if (data.subAbility.Count > 0)
		{
			int i = 0;
			foreach (EquipmentData.SubAbilityData subAbility in data.subAbility)
			{
				ComAbilityWithLock comSub = m_SubAbilitys[i];
				if (subAbility.isLock)
				{
					comSub.Lock(subAbility, subAbility.unlockLevel);
				}
				else
				{
					comSub.Set(subAbility);
				}
				comSub.gameObject.SetActive(true);
				++i;
			}
			for (; i < m_SubAbilitys.Length; ++i)
			{
				m_SubAbilitys[i].gameObject.SetActive(false);
			}
		}
		else
		{
			// With no sub-abilities, the first three rows show an unknown placeholder, but only
			// when there are at least three rows; otherwise every row is hidden.
			if (m_SubAbilitys.Length >= 3)
			{
				for (int i = 0; i < 3; ++i)
				{
					ComAbilityWithLock comSub = m_SubAbilitys[i];
					comSub.SetUnknow();
					comSub.gameObject.SetActive(true);
				}
			}
			int shown = m_SubAbilitys.Length >= 3 ? 3 : 0;
			for (int i = shown; i < m_SubAbilitys.Length; ++i)
			{
				m_SubAbilitys[i].gameObject.SetActive(false);
			}
		}
		if (m_SpecialAbility != null)
		{
			if (data.specialAbility == null)
			{
				m_SpecialAbility.gameObject.SetActive(false);
			}
			else
			{
				m_SpecialAbility.gameObject.SetActive(true);
				m_SpecialAbility.Set(data.specialAbility);
				// A special ability whose text value is "0" shows as unknown instead of 0.
				if (data.specialAbility.GetTxtValue().Equals("0"))
				{
					m_SpecialAbility.SetValueUnknow();
				}
			}
		}
		if (m_SkillInfo != null)
		{
			m_SkillInfo.Set(data.skill);
		}
	}
}
