/*
 * Sells normal items picked through a multi-select from the on-sale item list. It uses the same
 * filter toggles, cost label and confirm-dialog flow as the equipment sell screen, but any item
 * can be picked. HandleBtnSell merges included entries that share an id into one icon per id with
 * a count and shows them in a confirmation dialog with the total price. ClickDialog sends the
 * included list to onSellItem when the dialog returns button 1. Pressing sell with nothing picked
 * does nothing.
 */
using System;
using System.Collections.Generic;
using Libra;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UISellItem : UIBaseBagController
{
	public delegate void ItemDelegate(List<BaseTxtItemData> datalist);

	/// <summary>
	/// This has no default, unlike onSellEquipment, so ClickDialog checks it for null before
	/// calling it.
	/// </summary>
	public UISellItem.ItemDelegate onSellItem;

	private NormalItemData m_LastSelectedItem;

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
		this.baseBag.tglAllItem.gameObject.SetActive(true);
		this.baseBag.tglTransferMaterialItem.gameObject.SetActive(true);
		this.baseBag.tglCharPiecesItem.gameObject.SetActive(true);
		this.baseBag.tglEquipmentMaterialItem.gameObject.SetActive(true);
		this.baseBag.tglOhterItem.gameObject.SetActive(true);
		this.baseBag.comItemSort.gameObject.SetActive(true);
		this.baseBag.comItemEmptyDetails.gameObject.SetActive(true);
		this.baseBag.comCostLabel.gameObject.SetActive(true);
		this.baseBag.comCostLabel.gameObject.SetActive(true);
		this.baseBag.currentFilter = new NormalItemFilter();
		this.baseBag.currentSort = new TxtItemSort();
		this.baseBag.currentSelect = ComSelect.Build<ComMultiTxtItemSelect>(base.gameObject, true);
		// Only the list from GetOnSaleNormalItemDataList is loaded, so items outside it never
		// appear on this screen.
		this.baseBag.currentItemDataList = BaseTxtItemData.Transfer(GameData.GetInstance().GetOnSaleNormalItemDataList());
		this.baseBag.comItemSort.Init(this.baseBag.currentSort as TxtItemSort, new UnityAction(this.baseBag.RefreshIcons));
		// The label starts at 0 until IncludeOK first totals the picks.
		this.baseBag.comCostLabel.SetLabel(0);
		this.baseBag.Init();
		this.baseBag.onCanIncludeItem = new UIBaseBag.ItemDelegate(this.IsCanIncludeItem);
		this.baseBag.onIncludeFinish = new UIBaseBag.VoidDelegate(this.IncludeOK);
		this.baseBag.tglAllItem.onValueChanged.AddListener(new UnityAction<bool>(this.HandleTglAll));
		this.baseBag.tglEquipmentMaterialItem.onValueChanged.AddListener(new UnityAction<bool>(this.HandleTglEquipmentUpgrade));
		this.baseBag.tglTransferMaterialItem.onValueChanged.AddListener(new UnityAction<bool>(this.HandleTglTransfer));
		this.baseBag.tglOhterItem.onValueChanged.AddListener(new UnityAction<bool>(this.HandleTglOhters));
		this.baseBag.tglCharPiecesItem.onValueChanged.AddListener(new UnityAction<bool>(this.HandleTglCharPieces));
		// Turned on after every listener is attached, so the first icon build goes through
		// HandleTglAll.
		this.baseBag.tglAllItem.isOn = true;
		this.baseBag.SetItemIconLongTouch(false);
	}

	/// <summary>
	/// Ignores the false call a toggle gets when it switches off.
	/// </summary>
	private void HandleTglAll(bool isOn)
	{
		if (isOn)
		{
			this.BuildIcons(NormalItemFilter.FilterType.All);
		}
	}

	private void HandleTglTransfer(bool isOn)
	{
		if (isOn)
		{
			this.BuildIcons(NormalItemFilter.FilterType.Transfer);
		}
	}

	private void HandleTglEquipmentUpgrade(bool isOn)
	{
		if (isOn)
		{
			this.BuildIcons(NormalItemFilter.FilterType.EquipmentUpgrade);
		}
	}

	private void HandleTglOhters(bool isOn)
	{
		if (isOn)
		{
			this.BuildIcons(NormalItemFilter.FilterType.Others);
		}
	}

	private void HandleTglCharPieces(bool isOn)
	{
		if (isOn)
		{
			this.BuildIcons(NormalItemFilter.FilterType.CharPieces);
		}
	}

	private bool IsCanIncludeItem(BaseTxtItemData itemData)
	{
		// Every item is accepted, and the item passed in is kept as the last selected one.
		this.m_LastSelectedItem = (NormalItemData)itemData;
		return true;
	}

	private void IncludeOK()
	{
		// Same from-scratch total as the equipment sell screen: for example, two entries priced 30
		// each give 60.
		int num = 0;
		List<BaseTxtItemData> includedItemList = this.baseBag.GetIncludedItemList();
		foreach (BaseTxtItemData current in includedItemList)
		{
			num += current.price;
		}
		this.baseBag.comCostLabel.SetLabel(num);
	}

	private void BuildIcons(NormalItemFilter.FilterType filter)
	{
		((NormalItemFilter)this.baseBag.currentFilter).SetFilter(filter);
		this.baseBag.RefreshIcons();
	}

	private void HandleBtnSell()
	{
		List<BaseTxtItemData> includedItemList = this.baseBag.GetIncludedItemList();
		List<IconView> list = new List<IconView>();
		// Returns before any dialog or icon is built when nothing is included.
		if (includedItemList.Count == 0)
		{
			return;
		}
		// list2 holds one new entry per distinct id; each included entry either creates a new
		// entry with num 1 or adds one to the matching entry. For example, included ids 5, 5 and 7
		// give two entries: id 5 with num 2 and id 7 with num 1.
		List<BaseTxtItemData> list2 = new List<BaseTxtItemData>();
		foreach (BaseTxtItemData current in includedItemList)
		{
			bool flag = false;
			BaseTxtItemData baseTxtItemData = null;
			using (List<BaseTxtItemData>.Enumerator enumerator2 = list2.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					BaseTxtItemData current2 = enumerator2.Current;
					// This is a linear search over list2, so grouping n included entries takes on
					// the order of n squared comparisons.
					if (current.id == current2.id)
					{
						flag = true;
						baseTxtItemData = current2;
						break;
					}
				}
			}
			if (!flag)
			{
				BaseTxtItemData baseTxtItemData2 = BaseTxtItemData.Create(current.PItem);
				list2.Add(baseTxtItemData2);
				// num is set to 1 on the new entry's PItem, so later matches with the same id
				// count up from one.
				baseTxtItemData2.PItem.num = 1;
			}
			else
			{
				baseTxtItemData.PItem.num++;
			}
		}
		using (List<BaseTxtItemData>.Enumerator enumerator3 = list2.GetEnumerator())
		{
			while (enumerator3.MoveNext())
			{
				BaseTxtItemData current3 = enumerator3.Current;
				// One icon is built per grouped entry, so the dialog shows each id once with its
				// count, and long-touch detail is turned off.
				LegendItemIcon legendItemIcon = (LegendItemIcon)LegendItemIcon.Create(current3, false);
				legendItemIcon.enableLongTouchForDetail = false;
				list.Add(legendItemIcon);
			}
		}
		// The price uses the ungrouped includedItemList, so every included entry is counted and
		// not just one per id.
		LegendRoot.GetInstance().PopSellItemConfirmIconQueryDialog(LocalizationManager.GetInstance().GetString("${UI_EQU_17}"), string.Empty, list, BaseTxtItemData.CalPrice(includedItemList), null, new Action<AlertDialog, byte, int>(this.ClickDialog), string.Empty);
	}

	private void Awake()
	{
		// Wired once in Awake, so repeated Launch calls do not stack sell listeners.
		this.baseBag.btnConfirmToSell.onClick.AddListener(new UnityAction(this.HandleBtnSell));
	}

	private void ClickDialog(AlertDialog alertDialog, byte whichButton, int dialogId)
	{
		// The included list is read at the moment the button is pressed; the dialog is closed
		// afterwards for every button, including when onSellItem is null.
		if (whichButton == 1 && this.onSellItem != null)
		{
			this.onSellItem(this.baseBag.GetIncludedItemList());
		}
		alertDialog.Cancel();
	}
}
