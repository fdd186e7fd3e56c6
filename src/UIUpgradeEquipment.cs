/*
 * Drives the equipment upgrade bag: Launch sets up the shared bag with a material filter,
 * multi-select and upgrade materials for one target item, and the two toggles switch between
 * equipment and material views. Each change in selection recomputes the gold cost and the upgrade
 * preview, and blocks further picks once the preview reaches max level. Confirm checks the
 * player's gold and asks again for rare items before it calls onUpgradeEquipment.
 */
using System;
using System.Collections.Generic;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;

public class UIUpgradeEquipment : UIBaseBagController
{
	/// <summary>
	/// IsFilter is true for items outside the selected group: anything but weapon, armor, helmet or
	/// accessory in equipment mode, or anything but upgrade material in material mode.
	/// </summary>
	private class MaterialFilter : TxtItemFilter
	{
		public enum FilterType
		{
			Equipment,
			Material
		}

		private FilterType m_FilterType;

		public void SetFilter(FilterType filterType)
		{
			m_FilterType = filterType;
		}

		protected override bool IsFilter(BaseTxtItemData itemData)
		{
			switch (m_FilterType)
			{
			case FilterType.Equipment:
				return itemData.itemType != ConstantItemType.Weapon && itemData.itemType != ConstantItemType.Armor && itemData.itemType != ConstantItemType.Helmet && itemData.itemType != ConstantItemType.Accessory;
			case FilterType.Material:
				return itemData.itemType != ConstantItemType.Equipment_Upgrade_Material;
			default:
				return false;
			}
		}
	}

	/// <summary>
	/// Keeps the base order but moves equipment that has an owner to the end, keeping their
	/// relative order: a base result of [A owned, B, C owned] becomes [B, A, C]. Non-equipment
	/// items stay where they are.
	/// </summary>
	public class BagEquipmentSort : EquipmentSort
	{
		public override List<IconView> Sort(List<IconView> list)
		{
			List<IconView> list2 = base.Sort(list);
			List<IconView> list3 = new List<IconView>();
			foreach (IconView item in list2)
			{
				if (!(item.obj is EquipmentData))
				{
					continue;
				}
				EquipmentData equipmentData = (EquipmentData)item.obj;
				if (equipmentData.owner != null)
				{
					list3.Add(item);
				}
			}
			foreach (IconView item2 in list3)
			{
				list2.Remove(item2);
				list2.Add(item2);
			}
			return list2;
		}
	}

	public delegate void UpgradeDelegate(EquipmentData data, List<BaseTxtItemData> datalist);

	private EquipmentData m_TargetEquipment;

	/// <summary>
	/// Gold needed for the current selection; rebuilt in IncludeOK and checked against the player's
	/// gold on confirm.
	/// </summary>
	private int m_MoneyCost;

	public UpgradeDelegate onUpgradeEquipment = delegate
	{
	};

	public UnityAction onTapCancel
	{
		set
		{
			baseBag.btnCancelUpgrade.onClick.AddListener(value);
		}
	}

	/// <summary>
	/// Resets cost and bag state, then installs a new filter and selection. BuildIcons and the
	/// toggle handlers rely on those types, so these steps must come before the toggles are used.
	/// </summary>
	public void Launch(EquipmentData targetEquipment)
	{
		m_TargetEquipment = targetEquipment;
		m_MoneyCost = 0;
		baseBag.Clear();
		baseBag.comCostLabel.gameObject.SetActive(true);
		baseBag.comCostLabel.SetLabel(0);
		baseBag.btnConfirmToUpgrade.gameObject.SetActive(true);
		baseBag.btnCancelUpgrade.gameObject.SetActive(true);
		baseBag.tglUpgradeEquipment.gameObject.SetActive(true);
		baseBag.tglUpgradeMaterial.gameObject.SetActive(true);
		baseBag.comEquipmentSort.gameObject.SetActive(true);
		baseBag.comEquipmentDetails.gameObject.SetActive(true);
		baseBag.currentFilter = new MaterialFilter();
		baseBag.currentSelect = ComSelect.Build<ComMultiTxtItemSelect>(base.gameObject, true);
		baseBag.currentItemDataList = GameData.GetInstance().GetEquipmentUpgradeMaterialDataList(targetEquipment);
		baseBag.comEquipmentDetails.SetUpgrade(m_TargetEquipment, new List<BaseTxtItemData>());
		baseBag.Init();
		baseBag.onCanIncludeItem = IsCanIncludeItem;
		baseBag.onIncludeFinish = IncludeOK;
		baseBag.tglUpgradeEquipment.onValueChanged.AddListener(HandleTglEquipment);
		baseBag.tglUpgradeMaterial.onValueChanged.AddListener(HandleTglMaterial);
		// Turning the equipment toggle on runs its handler, which sets the sort and builds the
		// first icon view.
		baseBag.tglUpgradeEquipment.isOn = true;
		// An item already at max level allows no picks.
		if (targetEquipment.isMaxlv)
		{
			baseBag.SetMultiSelectLimit(0);
		}
		else
		{
			baseBag.ResumeMultiSelectLimit();
		}
		baseBag.SetItemIconLongTouch(false);
	}

	private void Awake()
	{
		baseBag.btnConfirmToUpgrade.onClick.AddListener(delegate
		{
			// The gold check comes first; with enough gold, an empty selection does nothing.
			if (GameData.GetInstance().money < m_MoneyCost)
			{
				LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_6}"));
			}
			else
			{
				List<BaseTxtItemData> includedItemList = baseBag.GetIncludedItemList();
				if (includedItemList.Count > 0)
				{
					// Rare materials need a second confirmation; only button 1 goes on with the
					// upgrade.
					if (GameData.GetInstance().IsExistRareItem(includedItemList))
					{
						LegendRoot.GetInstance().PopQueryDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_66}"), delegate(Libra.AlertDialog alertDialog, byte whichButton, int dialogId)
						{
							alertDialog.Cancel();
							if (whichButton == 1)
							{
								onUpgradeEquipment(m_TargetEquipment, includedItemList);
							}
						});
					}
					else
					{
						onUpgradeEquipment(m_TargetEquipment, includedItemList);
					}
				}
			}
		});
	}

	public void PlayUpgradeSuccess()
	{
		AudioManager.GetInstance().PlaySound("Audio/UISFX/ME20");
		baseBag.comEquipmentDetails.PlayUpgradeLight();
	}

	private void HandleTglEquipment(bool isOn)
	{
		if (isOn)
		{
			// Equipment view uses the owner-last sort, so items that cannot be included gather at
			// the end.
			baseBag.currentSort = new BagEquipmentSort();
			baseBag.comEquipmentSort.gameObject.SetActive(true);
			baseBag.comItemSort.gameObject.SetActive(false);
			baseBag.comEquipmentSort.Init(baseBag.currentSort as EquipmentSort, baseBag.RefreshIcons);
			baseBag.RefreshSort();
			((ComMultiTxtItemSelect)baseBag.currentSelect).enableReturnToZero = true;
			BuildIcons(MaterialFilter.FilterType.Equipment);
		}
	}

	private void HandleTglMaterial(bool isOn)
	{
		if (isOn)
		{
			baseBag.currentSort = new TxtItemSort();
			baseBag.comEquipmentSort.gameObject.SetActive(false);
			baseBag.comItemSort.gameObject.SetActive(true);
			baseBag.comItemSort.Init(baseBag.currentSort as TxtItemSort, baseBag.RefreshIcons);
			baseBag.RefreshSort();
			((ComMultiTxtItemSelect)baseBag.currentSelect).enableReturnToZero = false;
			BuildIcons(MaterialFilter.FilterType.Material);
			baseBag.SetItemIconLongTouch(false);
		}
	}

	/// <summary>
	/// Casts the bag's current filter, so Launch must already have installed a MaterialFilter.
	/// </summary>
	private void BuildIcons(MaterialFilter.FilterType filter)
	{
		((MaterialFilter)baseBag.currentFilter).SetFilter(filter);
		baseBag.RefreshIcons();
	}

	/// <summary>
	/// Equipment with an owner can't be consumed as material; all other items can be included.
	/// </summary>
	private bool IsCanIncludeItem(BaseTxtItemData itemData)
	{
		if (itemData is EquipmentData)
		{
			EquipmentData equipmentData = (EquipmentData)itemData;
			return equipmentData.owner == null;
		}
		return true;
	}

	private void IncludeOK()
	{
		// The cost is rebuilt from zero as the sum of effectGold, so items worth 100 and 250 give
		// 350, shown against the player's gold.
		m_MoneyCost = 0;
		List<BaseTxtItemData> includedItemList = baseBag.GetIncludedItemList();
		baseBag.comEquipmentDetails.SetUpgrade(m_TargetEquipment, includedItemList);
		foreach (BaseTxtItemData item in includedItemList)
		{
			m_MoneyCost += item.effectGold;
		}
		baseBag.comCostLabel.SetLabelCompare(m_MoneyCost, GameData.GetInstance().money);
		// If the previewed upgrade with these materials reaches max level, further picks are
		// blocked; otherwise the normal limit comes back.
		if (m_TargetEquipment.Upgrade(includedItemList).isMaxlv)
		{
			baseBag.SetMultiSelectLimit(0);
		}
		else
		{
			baseBag.ResumeMultiSelectLimit();
		}
	}
}
