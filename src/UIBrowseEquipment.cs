/*
 * Shows the player's equipment in the bag view for browsing. Launch sets up baseBag's controls,
 * filter, sort and single-select, loads the equipment list from GameData, and then turns on the
 * All toggle, which performs the first icon build. Each category toggle rebuilds the icons through
 * BuildIcons. Selecting an icon fills the details panel and stores the item as m_LastBrowsedItem,
 * and the Wear and Upgrade buttons wired in Awake pass that item to the outside delegates.
 * Destroying the screen marks all equipment as not new.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIBrowseEquipment : UIBaseBagController
{
	public delegate void EquipmentDelegate(EquipmentData data);

	/// <summary>
	/// Raised by the Wear button with the last browsed item; it may stay null, and then the button
	/// does nothing.
	/// </summary>
	public UIBrowseEquipment.EquipmentDelegate onWearEquipment;

	public UIBrowseEquipment.EquipmentDelegate onUpgradeEquipment;

	private EquipmentData m_LastBrowsedItem;

	/// <summary>
	/// This is a setter-only property, so each assignment adds another listener to the Esc button
	/// and leaves earlier listeners in place.
	/// </summary>
	public UnityAction onTapEsc
	{
		set
		{
			this.baseBag.btnEsc.onClick.AddListener(value);
		}
	}

	public UnityAction onTapSellInBulk
	{
		set
		{
			this.baseBag.btnSellInBulk.onClick.AddListener(value);
		}
	}

	public UnityAction onTapSwitch
	{
		set
		{
			this.baseBag.btnSwitchToItem.onClick.AddListener(value);
		}
	}

	public void Launch()
	{
		// Clear runs first, so the activations and data set below are applied on top of it and not
		// undone by it.
		this.baseBag.Clear();
		((RectTransform)this.baseBag.btnSellInBulk.transform).anchoredPosition = new Vector2(-30f, 62f);
		this.baseBag.btnSellInBulk.gameObject.SetActive(true);
		this.baseBag.btnUpgrade.gameObject.SetActive(true);
		this.baseBag.btnWear.gameObject.SetActive(true);
		this.baseBag.tglAllEquipment.gameObject.SetActive(true);
		this.baseBag.tglHelmet.gameObject.SetActive(true);
		this.baseBag.tglWeapon.gameObject.SetActive(true);
		this.baseBag.tglArmor.gameObject.SetActive(true);
		this.baseBag.tglAccessory.gameObject.SetActive(true);
		this.baseBag.comEquipmentSort.gameObject.SetActive(true);
		this.baseBag.btnSwitchToItem.gameObject.SetActive(false);
		this.baseBag.currentFilter = new EquipmentFilter();
		this.baseBag.currentSort = new EquipmentSort();
		this.baseBag.currentSelect = ComSelect.Build<ComSingleSelect>(base.gameObject, true);
		// currentFilter, currentSort, currentSelect and this list are all assigned before
		// baseBag.Init, so Init runs with all of them in place.
		this.baseBag.currentItemDataList = BaseTxtItemData.Transfer(GameData.GetInstance().GetEquipmentDataList());
		// The sort widget gets RefreshIcons as its callback, so changing the sort rebuilds the
		// icons and the current filter stays as it was.
		this.baseBag.comEquipmentSort.Init(this.baseBag.currentSort as EquipmentSort, new UnityAction(this.baseBag.RefreshIcons));
		this.baseBag.Init();
		this.baseBag.onSingleSelectItem = new UIBaseBag.ItemDelegate(this.SelectItem);
		this.baseBag.onCancelSingleSelectItem = new UIBaseBag.VoidDelegate(this.CancelSelect);
		this.baseBag.tglAllEquipment.onValueChanged.AddListener(new UnityAction<bool>(this.HandleTglAll));
		this.baseBag.tglHelmet.onValueChanged.AddListener(new UnityAction<bool>(this.HandleTglHelmet));
		this.baseBag.tglWeapon.onValueChanged.AddListener(new UnityAction<bool>(this.HandleTglWeapon));
		this.baseBag.tglArmor.onValueChanged.AddListener(new UnityAction<bool>(this.HandleTglArmor));
		this.baseBag.tglAccessory.onValueChanged.AddListener(new UnityAction<bool>(this.HandleTglAccessory));
		// This is set only after every toggle listener is attached, so the onValueChanged it
		// raises runs HandleTglAll and builds the first icon set; Unity's Toggle raises the event
		// only when the value actually changes.
		this.baseBag.tglAllEquipment.isOn = true;
	}

	/// <summary>
	/// Each toggle handler acts only when isOn is true, so the call a toggle gets as it switches
	/// off does not rebuild the icons.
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

	private bool SelectItem(BaseTxtItemData baseItemData)
	{
		// The cast relies on the bag list coming from GetEquipmentDataList, and the stored item is
		// the one Wear and Upgrade later pass on.
		this.m_LastBrowsedItem = (EquipmentData)baseItemData;
		this.baseBag.comEquipmentDetails.gameObject.SetActive(true);
		this.baseBag.comEquipmentEmptyDetails.SetActive(false);
		this.baseBag.comEquipmentDetails.Set(this.m_LastBrowsedItem);
		return true;
	}

	/// <summary>
	/// Swaps the details panel for the empty placeholder, and m_LastBrowsedItem still holds the
	/// previous selection, so Wear and Upgrade act on that item.
	/// </summary>
	private void CancelSelect()
	{
		this.baseBag.comEquipmentDetails.gameObject.SetActive(false);
		this.baseBag.comEquipmentEmptyDetails.SetActive(true);
	}

	/// <summary>
	/// setDefaultSelect is set before the filter change and the refresh, so the flag is already in
	/// place during the rebuild.
	/// </summary>
	private void BuildIcons(EquipmentFilter.FilterType filter)
	{
		((ComSingleSelect)this.baseBag.currentSelect).setDefaultSelect = true;
		((EquipmentFilter)this.baseBag.currentFilter).SetFilter(filter);
		this.baseBag.RefreshIcons();
	}

	private void HandleBtnUpgrade()
	{
		// Needs both a delegate and a browsed item, so a press before any selection does nothing.
		if (this.onUpgradeEquipment != null && this.m_LastBrowsedItem != null)
		{
			this.onUpgradeEquipment(this.m_LastBrowsedItem);
		}
	}

	private void HandleBtnWear()
	{
		if (this.onWearEquipment != null && this.m_LastBrowsedItem != null)
		{
			this.onWearEquipment(this.m_LastBrowsedItem);
		}
	}

	private void Awake()
	{
		// Awake runs once per component, so these listeners are added once even if Launch is
		// called more than once.
		this.baseBag.btnWear.onClick.AddListener(new UnityAction(this.HandleBtnWear));
		this.baseBag.btnUpgrade.onClick.AddListener(new UnityAction(this.HandleBtnUpgrade));
	}

	private void OnDestroy()
	{
		// Runs when the component is destroyed and calls SetAllEquipmentsNotNew on GameData for
		// all equipment, whether or not the player looked at it.
		GameData.GetInstance().SetAllEquipmentsNotNew();
	}
}
