/*
 * Shows the player's normal items in the bag view, with the same Launch, filter-toggle and
 * single-select flow as the equipment browser plus an ItemCountUpdate strategy and a use button.
 * Selecting an item shows its details, and also shows either the use button or the forbid marker
 * depending on isCanUse. The use button is wired once in Awake and sends onUseItem a new one-count
 * item built from the browsed one. Refresh reloads the list from GameData and keeps the current
 * selection. Destroying the screen marks every item as not new.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIBrowseItem : UIBaseBagController
{
	public delegate void ItemDelegate(NormalItemData data);

	/// <summary>
	/// This starts as an empty delegate, so the use button can call it without a null check, unless
	/// someone later assigns null to it.
	/// </summary>
	public UIBrowseItem.ItemDelegate onUseItem = delegate(NormalItemData data)
	{
	};

	/// <summary>
	/// SelectItem sets this field, and the use button and Refresh read it; CancelSelect does not
	/// clear it.
	/// </summary>
	private NormalItemData m_LastBrowsedItem;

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
			this.baseBag.btnSwitchToEquipment.onClick.AddListener(value);
		}
	}

	public void Launch()
	{
		this.baseBag.Clear();
		((RectTransform)this.baseBag.btnSellInBulk.transform).anchoredPosition = new Vector2(106f, 62f);
		this.baseBag.btnSellInBulk.gameObject.SetActive(true);
		this.baseBag.tglAllItem.gameObject.SetActive(true);
		this.baseBag.tglTransferMaterialItem.gameObject.SetActive(true);
		this.baseBag.tglCharPiecesItem.gameObject.SetActive(true);
		this.baseBag.tglEquipmentMaterialItem.gameObject.SetActive(true);
		this.baseBag.tglOhterItem.gameObject.SetActive(true);
		this.baseBag.btnSwitchToEquipment.gameObject.SetActive(false);
		this.baseBag.comItemSort.gameObject.SetActive(true);
		this.baseBag.currentFilter = new NormalItemFilter();
		this.baseBag.currentSort = new TxtItemSort();
		// Only this screen assigns currentUpdate; UIBrowseEquipment's Launch does not set one.
		this.baseBag.currentUpdate = new ItemCountUpdate();
		this.baseBag.currentSelect = ComSelect.Build<ComSingleSelect>(base.gameObject, true);
		this.baseBag.currentItemDataList = BaseTxtItemData.Transfer(GameData.GetInstance().GetNormalItemDataList());
		this.baseBag.comItemSort.Init(this.baseBag.currentSort as TxtItemSort, new UnityAction(this.baseBag.RefreshIcons));
		this.baseBag.Init();
		this.baseBag.onSingleSelectItem = new UIBaseBag.ItemDelegate(this.SelectItem);
		this.baseBag.onCancelSingleSelectItem = new UIBaseBag.VoidDelegate(this.CancelSelect);
		this.baseBag.tglAllItem.onValueChanged.AddListener(new UnityAction<bool>(this.HandleTglAll));
		this.baseBag.tglEquipmentMaterialItem.onValueChanged.AddListener(new UnityAction<bool>(this.HandleTglEquipmentUpgrade));
		this.baseBag.tglCharPiecesItem.onValueChanged.AddListener(new UnityAction<bool>(this.HandleTglCharPieces));
		this.baseBag.tglTransferMaterialItem.onValueChanged.AddListener(new UnityAction<bool>(this.HandleTglTransfer));
		this.baseBag.tglCharPiecesItem.onValueChanged.AddListener(new UnityAction<bool>(this.HandleTglCharPieces));
		this.baseBag.tglOhterItem.onValueChanged.AddListener(new UnityAction<bool>(this.HandleTglOhters));
		// This is turned on after all listeners are attached, so HandleTglAll builds the first
		// icons through the toggle event.
		this.baseBag.tglAllItem.isOn = true;
	}

	public void Refresh()
	{
		// The item is captured before the reload, so the same item can be selected again once the
		// icons are rebuilt from the new list.
		NormalItemData data = this.m_LastBrowsedItem;
		// The list is reloaded from GameData so that changed counts show up, while the filter
		// object stays the same, so the rebuild uses the category toggle that is already on.
		this.baseBag.currentItemDataList = BaseTxtItemData.Transfer(GameData.GetInstance().GetNormalItemDataList());
		this.baseBag.Init();
		// Icons are rebuilt before the selection is restored, because SelectIndex acts on the
		// rebuilt set; data is null if no item was ever selected, and that null is passed on.
		this.baseBag.RefreshIcons(false);
		((ComSingleSelect)this.baseBag.currentSelect).SelectIndex(data);
	}

	/// <summary>
	/// Like the other handlers, this one ignores the false call a toggle gets when it switches off.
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

	private void HandleTglCharPieces(bool isOn)
	{
		if (isOn)
		{
			this.BuildIcons(NormalItemFilter.FilterType.CharPieces);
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

	private bool SelectItem(BaseTxtItemData baseItemData)
	{
		// The cast relies on the list coming from GetNormalItemDataList.
		this.m_LastBrowsedItem = (NormalItemData)baseItemData;
		this.baseBag.comItemDetails.gameObject.SetActive(true);
		this.baseBag.comItemEmptyDetails.SetActive(false);
		this.baseBag.comItemDetails.Set(this.m_LastBrowsedItem);
		// Exactly one of the use button and the forbid marker is visible, chosen by isCanUse.
		this.baseBag.btnUseItem.gameObject.SetActive(this.m_LastBrowsedItem.isCanUse);
		this.baseBag.goForbidUseItem.SetActive(!this.m_LastBrowsedItem.isCanUse);
		return true;
	}

	private void CancelSelect()
	{
		// Returns to the no-selection state: the placeholder is shown, the use button is hidden
		// and the forbid marker is shown.
		this.baseBag.comItemDetails.gameObject.SetActive(false);
		this.baseBag.comItemEmptyDetails.SetActive(true);
		this.baseBag.btnUseItem.gameObject.SetActive(false);
		this.baseBag.goForbidUseItem.SetActive(true);
	}

	private void BuildIcons(NormalItemFilter.FilterType filter)
	{
		((ComSingleSelect)this.baseBag.currentSelect).setDefaultSelect = true;
		((NormalItemFilter)this.baseBag.currentFilter).SetFilter(filter);
		this.baseBag.RefreshIcons();
	}

	private void HandleBtnUseItem()
	{
	}

	private void Awake()
	{
		// The use listener is added once in Awake, and a press with nothing browsed returns early.
		this.baseBag.btnUseItem.onClick.AddListener(delegate()
		{
			if (this.m_LastBrowsedItem == null)
			{
				return;
			}
			// onUseItem gets a new data object with the same itemid and id and a count of 1, not
			// the browsed stack, so listeners always receive a single unit.
			NormalItemData data = (NormalItemData)BaseTxtItemData.Create(this.m_LastBrowsedItem.itemid, 1, false, this.m_LastBrowsedItem.id);
			this.onUseItem(data);
		});
	}

	private void OnDestroy()
	{
		// Runs on destroy and calls SetAllItemsNotNew on GameData for every normal item.
		GameData.GetInstance().SetAllItemsNotNew();
	}
}
