/*
 * Lets the player pick several equipments that have no owner and sell them after a confirmation
 * dialog. Launch sets up the equipment filter toggles, a multi-select, and a cost label that
 * starts at 0; the multi-select's view subclass records the last item touched. baseBag asks
 * IsCanIncludeItem whether an item may be picked and calls IncludeOK when the picks change, and
 * IncludeOK re-totals the label. The confirm button, wired in Awake, shows the included items as
 * icons in a dialog, and ClickSellEquipments passes the included list to onSellEquipment when the
 * dialog returns button 1.
 */
using System;
using System.Collections.Generic;
using Libra;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UISellEquipment : UIBaseBagController
{
	public delegate void ItemDelegate(List<BaseTxtItemData> datalist);

	/// <summary>
	/// Nested selection view that keeps the default behaviour and then writes the item into the
	/// owning screen's private m_LastSelectedItem, which it can reach because it is nested.
	/// </summary>
	private class SellSelectItemView : ComMultiTxtItemSelect.DefaultSelectItemView
	{
		private UISellEquipment m_UISellEquipment;

		public SellSelectItemView(UISellEquipment sellEquipment)
		{
			this.m_UISellEquipment = sellEquipment;
		}

		public override void OnItemSelect(BaseTxtItemData itemData, ComIcon comIcon, int count)
		{
			// The base call runs first, so the default select handling still happens before the
			// item is stored.
			base.OnItemSelect(itemData, comIcon, count);
			this.m_UISellEquipment.m_LastSelectedItem = (EquipmentData)itemData;
		}
	}

	/// <summary>
	/// The empty default delegate lets ClickSellEquipments call it with no null check.
	/// </summary>
	public UISellEquipment.ItemDelegate onSellEquipment = delegate(List<BaseTxtItemData> datalist)
	{
	};

	private EquipmentData m_LastSelectedItem;

	public UnityAction onTapCancel
	{
		set
		{
			this.baseBag.btnCancelSell.onClick.AddListener(value);
		}
	}

	public void Launch()
	{
		this.baseBag.Clear();
		this.baseBag.btnCancelSell.gameObject.SetActive(true);
		this.baseBag.btnConfirmToSell.gameObject.SetActive(true);
		this.baseBag.tglAllEquipment.gameObject.SetActive(true);
		this.baseBag.tglHelmet.gameObject.SetActive(true);
		this.baseBag.tglWeapon.gameObject.SetActive(true);
		this.baseBag.tglArmor.gameObject.SetActive(true);
		this.baseBag.tglAccessory.gameObject.SetActive(true);
		this.baseBag.comEquipmentSort.gameObject.SetActive(true);
		this.baseBag.comEquipmentEmptyDetails.SetActive(true);
		this.baseBag.comCostLabel.gameObject.SetActive(true);
		this.baseBag.currentFilter = new EquipmentFilter();
		// This screen sorts with UIUpgradeEquipment's bag sort, which is handed to the sort widget
		// as an EquipmentSort below.
		this.baseBag.currentSort = new UIUpgradeEquipment.BagEquipmentSort();
		ComMultiTxtItemSelect comMultiTxtItemSelect = ComSelect.Build<ComMultiTxtItemSelect>(base.gameObject, true);
		// The custom view is set before the selector goes into baseBag and before Init, so every
		// selection reaches SellSelectItemView.
		comMultiTxtItemSelect.selectView = new UISellEquipment.SellSelectItemView(this);
		comMultiTxtItemSelect.enableReturnToZero = true;
		this.baseBag.currentSelect = comMultiTxtItemSelect;
		this.baseBag.currentItemDataList = BaseTxtItemData.Transfer(GameData.GetInstance().GetEquipmentDataList());
		this.baseBag.comEquipmentSort.Init(this.baseBag.currentSort as EquipmentSort, new UnityAction(this.baseBag.RefreshIcons));
		// The label starts at 0 because nothing is included yet, and IncludeOK overwrites it after
		// each change.
		this.baseBag.comCostLabel.SetLabel(0);
		this.baseBag.Init();
		// The inclusion hooks are assigned after Init, the same order the browse screens use for
		// their selection hooks.
		this.baseBag.onCanIncludeItem = new UIBaseBag.ItemDelegate(this.IsCanIncludeItem);
		this.baseBag.onIncludeFinish = new UIBaseBag.VoidDelegate(this.IncludeOK);
		this.baseBag.tglAllEquipment.onValueChanged.AddListener(new UnityAction<bool>(this.HandleTglAll));
		this.baseBag.tglHelmet.onValueChanged.AddListener(new UnityAction<bool>(this.HandleTglHelmet));
		this.baseBag.tglWeapon.onValueChanged.AddListener(new UnityAction<bool>(this.HandleTglWeapon));
		this.baseBag.tglArmor.onValueChanged.AddListener(new UnityAction<bool>(this.HandleTglArmor));
		this.baseBag.tglAccessory.onValueChanged.AddListener(new UnityAction<bool>(this.HandleTglAccessory));
		// Turned on last, so HandleTglAll builds the first icons through the toggle event.
		this.baseBag.tglAllEquipment.isOn = true;
		// Long touch on the bag icons is switched off after the first icon build above.
		this.baseBag.SetItemIconLongTouch(false);
	}

	/// <summary>
	/// Acts only on isOn true, so a toggle switching off does not trigger a rebuild.
	/// </summary>
	private void HandleTglAll(bool isOn)
	{
		if (isOn)
		{
			this.BuildIcons(EquipmentFilter.FilterType.All);
		}
	}

	private void HandleTglHelmet(bool isOn)
	{
		if (isOn)
		{
			this.BuildIcons(EquipmentFilter.FilterType.Helmet);
		}
	}

	private void HandleTglWeapon(bool isOn)
	{
		if (isOn)
		{
			this.BuildIcons(EquipmentFilter.FilterType.Weapon);
		}
	}

	private void HandleTglArmor(bool isOn)
	{
		if (isOn)
		{
			this.BuildIcons(EquipmentFilter.FilterType.Armor);
		}
	}

	private void HandleTglAccessory(bool isOn)
	{
		if (isOn)
		{
			this.BuildIcons(EquipmentFilter.FilterType.Accessory);
		}
	}

	private bool IsCanIncludeItem(BaseTxtItemData itemData)
	{
		EquipmentData equipmentData = (EquipmentData)itemData;
		// Only equipment whose owner is null can be picked; an item with any owner set returns
		// false and cannot be included in the sale.
		return equipmentData.owner == null;
	}

	private void IncludeOK()
	{
		// The total is recomputed from scratch on each change: three included items priced 100,
		// 250 and 50 give 400, and an empty list gives 0.
		int num = 0;
		List<BaseTxtItemData> includedItemList = this.baseBag.GetIncludedItemList();
		foreach (BaseTxtItemData current in includedItemList)
		{
			num += current.price;
		}
		this.baseBag.comCostLabel.SetLabel(num);
	}

	/// <summary>
	/// There is no setDefaultSelect step here because the selector is a ComMultiTxtItemSelect and
	/// not a single-select.
	/// </summary>
	private void BuildIcons(EquipmentFilter.FilterType filter)
	{
		((EquipmentFilter)this.baseBag.currentFilter).SetFilter(filter);
		this.baseBag.RefreshIcons();
	}

	private void Awake()
	{
		// Each press reads the included list again and builds new icons with long-touch detail
		// off, and the dialog total is BaseTxtItemData.CalPrice over that same list.
		this.baseBag.btnConfirmToSell.onClick.AddListener(delegate()
		{
			List<BaseTxtItemData> includedItemList = this.baseBag.GetIncludedItemList();
			List<IconView> list = new List<IconView>();
			foreach (BaseTxtItemData current in includedItemList)
			{
				LegendItemIcon legendItemIcon = (LegendItemIcon)LegendItemIcon.Create(current, false);
				legendItemIcon.enableLongTouchForDetail = false;
				list.Add(legendItemIcon);
			}
			LegendRoot.GetInstance().PopSellItemConfirmIconQueryDialog(LocalizationManager.GetInstance().GetString("${UI_EQU_17}"), string.Empty, list, BaseTxtItemData.CalPrice(includedItemList), null, new Action<AlertDialog, byte, int>(this.ClickSellEquipments), string.Empty);
		});
	}

	private void ClickSellEquipments(AlertDialog alertDialog, byte whichButton, int dialogId)
	{
		// The dialog is cancelled first whatever button was pressed; only button value 1 goes on
		// to sell, and the included list is read again at that point instead of reusing the one
		// shown in the dialog.
		alertDialog.Cancel();
		if (whichButton == 1)
		{
			List<BaseTxtItemData> includedItemList = this.baseBag.GetIncludedItemList();
			this.onSellEquipment(includedItemList);
		}
	}
}
