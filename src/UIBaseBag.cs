/*
 * Holds the bag prefab's widgets and the selection setup shared by the bag views. Callers fill the
 * public current handlers and item list, then call Init. Init lights the new-item badge of each
 * category that holds a new item, builds the icons, routes the selection component's callbacks to
 * the four public delegates and hands everything to the layout. Clear undoes all of this, hiding
 * every widget and dropping the handlers, so the next mode starts empty. Helper methods rebuild
 * the icons, re-apply the sort, flatten a multi-selection into a list and show the item count.
 */
using System.Collections.Generic;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.UI;

public class UIBaseBag : MonoBehaviour, ComIconLayoutGroup.ISupplementalIcon
{
    public delegate void VoidDelegate();

    /// <summary>
    /// Returns whether an item is accepted. It answers a single selection and also decides whether
    /// an item may join a multi-selection.
    /// </summary>
    public delegate bool ItemDelegate(BaseTxtItemData baseItemData);

    /// <summary>
    /// Reached through SingleSelect without a null check, so it must be set whenever a
    /// ComSingleSelect is used.
    /// </summary>
    public UIBaseBag.ItemDelegate onSingleSelectItem;

    public UIBaseBag.VoidDelegate onCancelSingleSelectItem;

    /// <summary>
    /// Asked before an item joins a multi-selection. When it is null, every item is allowed.
    /// </summary>
    public UIBaseBag.ItemDelegate onCanIncludeItem;

    public UIBaseBag.VoidDelegate onIncludeFinish;

    public ComItemDetails comItemDetails;

    public GameObject comItemEmptyDetails;

    public ComEquipmentDetails comEquipmentDetails;

    public GameObject comEquipmentEmptyDetails;

    public ComLabel comCostLabel;

    public Text txtItemCount;

    public Button btnEsc;

    public Button btnSellInBulk;

    public Button btnUpgrade;

    public Button btnWear;

    public Button btnConfirmToSell;

    public Button btnConfirmToUpgrade;

    public Button btnCancelUpgrade;

    public Button btnCancelSell;

    public Button btnUseItem;

    public Button btnSwitchToItem;

    public Button btnSwitchToEquipment;

    public GameObject goForbidUseItem;

    public Toggle tglAllEquipment;

    public Toggle tglHelmet;

    public Toggle tglWeapon;

    public Toggle tglArmor;

    public Toggle tglAccessory;

    public Toggle tglUpgradeEquipment;

    public Toggle tglUpgradeMaterial;

    public GameObject goSignAllEquipmentNew;

    public GameObject goSignHelmetNew;

    public GameObject goSignWeaponNew;

    public GameObject goSignArmorNew;

    public GameObject goSignAccessoryNew;

    public GameObject goSignUpgradeEquipmentNew;

    public GameObject goSignUpgradeMaterialNew;

    public Toggle tglAllItem;

    public Toggle tglTransferMaterialItem;

    public Toggle tglCharPiecesItem;

    public Toggle tglEquipmentMaterialItem;

    public Toggle tglOhterItem;

    public GameObject goSignAllItemNew;

    public GameObject goSignTransferMaterialItemNew;

    public GameObject goSignEquipmentMaterialItemNew;

    public GameObject goSignCharPiecesItemNew;

    public GameObject goSignOhterItemNew;

    public ComItemSortDropdown comItemSort;

    public ComEquipmentSortDropdown comEquipmentSort;

    /// <summary>
    /// Icon grid that receives the filter, select, update and sort handlers. It is private, so
    /// other scripts reach it only through the methods below.
    /// </summary>
    [SerializeField]
    private ComIconLayoutGroup m_Layout;

    /// <summary>
    /// The caller sets these before Init, which passes them to the layout. Clear sets them back to
    /// null.
    /// </summary>
    public ComIconLayoutGroup.IUpdateHandler currentUpdate;

    public ComIconLayoutGroup.ISortHandler currentSort;

    public TxtItemFilter currentFilter;

    public ComSelect currentSelect;

    /// <summary>
    /// Items shown by Init. It must be non-null when Init runs, because Init's loop reads it
    /// directly.
    /// </summary>
    public List<BaseTxtItemData> currentItemDataList;

    public bool isInSellMode;

    /// <summary>
    /// Resets the bag before another mode sets it up. It hides every panel, button, toggle, badge
    /// and sort dropdown, turns all toggles off and drops their listeners. It also clears the four
    /// callbacks and the layout handlers and destroys the current selection component.
    /// </summary>
    public void Clear()
    {
        this.comCostLabel.gameObject.SetActive(false);
        this.comItemDetails.gameObject.SetActive(false);
        this.comItemEmptyDetails.gameObject.SetActive(false);
        this.comEquipmentDetails.gameObject.SetActive(false);
        this.comEquipmentEmptyDetails.gameObject.SetActive(false);
        this.btnSellInBulk.gameObject.SetActive(false);
        this.btnUpgrade.gameObject.SetActive(false);
        this.btnWear.gameObject.SetActive(false);
        this.btnConfirmToSell.gameObject.SetActive(false);
        this.btnConfirmToUpgrade.gameObject.SetActive(false);
        this.btnCancelUpgrade.gameObject.SetActive(false);
        this.btnCancelSell.gameObject.SetActive(false);
        this.btnUseItem.gameObject.SetActive(false);
        this.goForbidUseItem.SetActive(false);
        this.tglAllEquipment.gameObject.SetActive(false);
        this.tglHelmet.gameObject.SetActive(false);
        this.tglWeapon.gameObject.SetActive(false);
        this.tglArmor.gameObject.SetActive(false);
        this.tglAccessory.gameObject.SetActive(false);
        this.tglUpgradeEquipment.gameObject.SetActive(false);
        this.tglUpgradeMaterial.gameObject.SetActive(false);
        this.goSignAllEquipmentNew.SetActive(false);
        this.goSignHelmetNew.SetActive(false);
        this.goSignWeaponNew.SetActive(false);
        this.goSignArmorNew.SetActive(false);
        this.goSignAccessoryNew.SetActive(false);
        this.goSignUpgradeEquipmentNew.SetActive(false);
        this.goSignUpgradeMaterialNew.SetActive(false);
        this.tglAllItem.gameObject.SetActive(false);
        this.tglTransferMaterialItem.gameObject.SetActive(false);
        this.tglCharPiecesItem.gameObject.SetActive(false);
        this.tglEquipmentMaterialItem.gameObject.SetActive(false);
        this.tglOhterItem.gameObject.SetActive(false);
        this.goSignAllItemNew.SetActive(false);
        this.goSignTransferMaterialItemNew.SetActive(false);
        this.goSignEquipmentMaterialItemNew.SetActive(false);
        this.goSignCharPiecesItemNew.SetActive(false);
        this.goSignOhterItemNew.SetActive(false);
        this.comItemSort.gameObject.SetActive(false);
        this.comEquipmentSort.gameObject.SetActive(false);
        this.btnSwitchToEquipment.gameObject.SetActive(false);
        this.btnSwitchToItem.gameObject.SetActive(false);
        // Toggles are turned off before their listeners are removed, so listeners left from the
        // previous mode still receive the change to off.
        this.tglAllEquipment.isOn = false;
        this.tglHelmet.isOn = false;
        this.tglWeapon.isOn = false;
        this.tglArmor.isOn = false;
        this.tglAccessory.isOn = false;
        this.tglUpgradeEquipment.isOn = false;
        this.tglUpgradeMaterial.isOn = false;
        this.tglAllItem.isOn = false;
        this.tglTransferMaterialItem.isOn = false;
        this.tglCharPiecesItem.isOn = false;
        this.tglEquipmentMaterialItem.isOn = false;
        this.tglOhterItem.isOn = false;
        this.tglAllEquipment.onValueChanged.RemoveAllListeners();
        this.tglHelmet.onValueChanged.RemoveAllListeners();
        this.tglWeapon.onValueChanged.RemoveAllListeners();
        this.tglArmor.onValueChanged.RemoveAllListeners();
        this.tglAccessory.onValueChanged.RemoveAllListeners();
        this.tglUpgradeEquipment.onValueChanged.RemoveAllListeners();
        this.tglUpgradeMaterial.onValueChanged.RemoveAllListeners();
        this.tglAllItem.onValueChanged.RemoveAllListeners();
        this.tglTransferMaterialItem.onValueChanged.RemoveAllListeners();
        this.tglCharPiecesItem.onValueChanged.RemoveAllListeners();
        this.tglEquipmentMaterialItem.onValueChanged.RemoveAllListeners();
        this.tglOhterItem.onValueChanged.RemoveAllListeners();
        this.onSingleSelectItem = null;
        this.onCancelSingleSelectItem = null;
        this.onCanIncludeItem = null;
        this.onIncludeFinish = null;
        // The layout's handlers are cleared as well as the fields, so the layout stops using the
        // old mode's filter, selection and update logic.
        this.m_Layout.SetFilterHandler(null);
        this.m_Layout.SetSelectHandler(null);
        this.m_Layout.SetUpdateHandler(null);
        this.currentUpdate = null;
        this.currentSort = null;
        this.currentFilter = null;
        if (this.currentSelect != null)
        {
            // Destroyed before the reference is dropped. The new mode must supply another
            // selection component before Init.
            this.currentSelect.Destroy();
        }
        this.currentSelect = null;
        this.currentItemDataList = null;
    }

    /// <summary>
    /// The caller must set currentItemDataList and the current handlers first, usually after Clear.
    /// Badges are only switched on here, never off, so badges from earlier calls stay lit until
    /// Clear.
    /// </summary>
    public void Init()
    {
        foreach (BaseTxtItemData current in this.currentItemDataList)
        {
            if (current.isNew)
            {
                // A new equipment lights its slot badge: helmet, weapon, armor or accessory, while
                // other equipment types light none. It also lights the all-equipment and
                // upgrade-equipment badges. For example, a new Weapon lights goSignWeaponNew,
                // goSignAllEquipmentNew and goSignUpgradeEquipmentNew.
                if (current is EquipmentData)
                {
                    ConstantItemType itemType = current.itemType;
                    if (itemType != ConstantItemType.Helmet)
                    {
                        if (itemType != ConstantItemType.Weapon)
                        {
                            if (itemType != ConstantItemType.Armor)
                            {
                                if (itemType == ConstantItemType.Accessory)
                                {
                                    // The activeSelf checks skip SetActive when an earlier item
                                    // has already switched the badge on.
                                    if (!this.goSignAccessoryNew.activeSelf)
                                    {
                                        this.goSignAccessoryNew.SetActive(true);
                                    }
                                }
                            }
                            else if (!this.goSignArmorNew.activeSelf)
                            {
                                this.goSignArmorNew.SetActive(true);
                            }
                        }
                        else if (!this.goSignWeaponNew.activeSelf)
                        {
                            this.goSignWeaponNew.SetActive(true);
                        }
                    }
                    else if (!this.goSignHelmetNew.activeSelf)
                    {
                        this.goSignHelmetNew.SetActive(true);
                    }
                    if (!this.goSignAllEquipmentNew.activeSelf)
                    {
                        this.goSignAllEquipmentNew.SetActive(true);
                    }
                    if (!this.goSignUpgradeEquipmentNew.activeSelf)
                    {
                        this.goSignUpgradeEquipmentNew.SetActive(true);
                    }
                }
                else
                {
                    // Any other item lights its category badge. Every type other than transfer
                    // material, equipment upgrade material or character pieces counts as other.
                    // The item then lights the all-item and upgrade-material badges.
                    ConstantItemType itemType2 = current.itemType;
                    if (itemType2 != ConstantItemType.Transfer_Material)
                    {
                        switch (itemType2)
                        {
                            case ConstantItemType.Equipment_Upgrade_Material:
                                if (!this.goSignEquipmentMaterialItemNew.activeSelf)
                                {
                                    this.goSignEquipmentMaterialItemNew.SetActive(true);
                                }
                                break;
                            case ConstantItemType.Character_Pieces:
                                if (!this.goSignCharPiecesItemNew.activeSelf)
                                {
                                    this.goSignCharPiecesItemNew.SetActive(true);
                                }
                                break;
                            default:
                                if (!this.goSignOhterItemNew.activeSelf)
                                {
                                    this.goSignOhterItemNew.SetActive(true);
                                }
                                break;
                        }
                    }
                    else if (!this.goSignTransferMaterialItemNew.activeSelf)
                    {
                        this.goSignTransferMaterialItemNew.SetActive(true);
                    }
                    if (!this.goSignAllItemNew.activeSelf)
                    {
                        this.goSignAllItemNew.SetActive(true);
                    }
                    if (!this.goSignUpgradeMaterialNew.activeSelf)
                    {
                        this.goSignUpgradeMaterialNew.SetActive(true);
                    }
                }
            }
        }
        // Icons are created after the badge pass and handed to the layout below, together with the
        // handlers.
        List<IconView> list = LegendItemIcon.Create(this.currentItemDataList, false);
        // Only the two known selection types are wired. With any other type, or null, the
        // selection never reaches the four public callbacks.
        if (this.currentSelect is ComMultiTxtItemSelect)
        {
            ComMultiTxtItemSelect comMultiTxtItemSelect = (ComMultiTxtItemSelect)this.currentSelect;
            comMultiTxtItemSelect.onCheckCanInclude = new ComMultiTxtItemSelect.ItemInclude(this.MultiSelect);
            comMultiTxtItemSelect.onIncludeFinish = new ComMultiTxtItemSelect.VoidInclude(this.MultiSelectFinish);
        }
        else if (this.currentSelect is ComSingleSelect)
        {
            ComSingleSelect comSingleSelect = (ComSingleSelect)this.currentSelect;
            comSingleSelect.autoDefaultSelectWhenRefresh = false;
            comSingleSelect.onSelect = new ComSingleSelect.DelegateSelect(this.SingleSelect);
            comSingleSelect.onCancelSelect = new ComSingleSelect.DelegateCancelSelect(this.CancelSelect);
        }
        // Handlers reach the layout before the icon data and the sort. The count shown comes from
        // the game's overall totals, not from the length of this list.
        this.m_Layout.SetFilterHandler(this.currentFilter);
        this.m_Layout.SetSelectHandler(this.currentSelect);
        this.m_Layout.SetUpdateHandler(this.currentUpdate);
        this.m_Layout.SetIconData(list);
        this.m_Layout.SetSupplementalIcon(this);
        this.RefreshSort();
        this.SetItemCont(GameData.GetInstance().GetItemTotal(), GameData.GetInstance().GetItemGridTotal());
    }

    /// <summary>
    /// Passes currentSort to the layout. Call it again after replacing currentSort.
    /// </summary>
    public void RefreshSort()
    {
        this.m_Layout.SetSortHandler(this.currentSort);
    }

    public void SetItemIconLongTouch(bool enable)
    {
        m_Layout.SetItemIconLongTouch(enable);
    }

    /// <summary>
    /// Rebuilds the icons. The overload without arguments passes true for both Build arguments.
    /// </summary>
    public void RefreshIcons(bool resetStartIndex)
    {
        this.m_Layout.Build(resetStartIndex, true);
    }

    public void RefreshIcons()
    {
        this.m_Layout.Build(true, true);
    }

    /// <summary>
    /// Expands the multi-selection's per-item counts into one entry per unit. For example, counts
    /// {A: 2, B: 1} give [A, A, B]. currentSelect must be a ComMultiTxtItemSelect.
    /// </summary>
    public List<BaseTxtItemData> GetIncludedItemList()
    {
        List<BaseTxtItemData> list = new List<BaseTxtItemData>();
        Dictionary<BaseTxtItemData, int> includedCount = ((ComMultiTxtItemSelect)this.currentSelect).GetIncludedCount();
        foreach (KeyValuePair<BaseTxtItemData, int> current in includedCount)
        {
            int value = current.Value;
            BaseTxtItemData key = current.Key;
            for (int i = 0; i < value; i++)
            {
                list.Add(key);
            }
        }
        return list;
    }
    /// <summary>
    /// Has no effect unless a multi-selection is active. ResumeMultiSelectLimit sets the limit back
    /// to 20.
    /// </summary>
    public void SetMultiSelectLimit(int limit)
    {
        if (this.currentSelect is ComMultiTxtItemSelect)
        {
            ((ComMultiTxtItemSelect)this.currentSelect).selectLimit = limit;
        }
    }

    public void ResumeMultiSelectLimit()
    {
        if (this.currentSelect is ComMultiTxtItemSelect)
        {
            ((ComMultiTxtItemSelect)this.currentSelect).selectLimit = 20;
        }
    }

    /// <summary>
    /// Part of ComIconLayoutGroup.ISupplementalIcon, which Init registers with the layout. It gives
    /// a fixed count of 20, and CreateSupplementalIcon gives a LegendItemGridIcon.
    /// </summary>
    public int GetMinIconCount()
    {
        return 20;
    }

    public IconView CreateSupplementalIcon()
    {
        return new LegendItemGridIcon();
    }

    /// <summary>
    /// Shows the count as current over total. For example, 35 and 100 display "35/100".
    /// </summary>
    public void SetItemCont(int currentCount, int total)
    {
        this.txtItemCount.text = currentCount + "/" + total;
    }

    /// <summary>
    /// Forwards the multi-selection's include check. With no onCanIncludeItem set, every item may
    /// be included.
    /// </summary>
    private bool MultiSelect(BaseTxtItemData itemData)
    {
        return this.onCanIncludeItem == null || this.onCanIncludeItem(itemData);
    }

    private void MultiSelectFinish()
    {
        if (this.onIncludeFinish != null)
        {
            this.onIncludeFinish();
        }
    }

    /// <summary>
    /// The icon's obj is cast to BaseTxtItemData, and the callback's answer is returned to the
    /// single-selection component.
    /// </summary>
    private bool SingleSelect(IconView iconView)
    {
        return this.onSingleSelectItem((BaseTxtItemData)iconView.obj);
    }

    private void CancelSelect()
    {
        if (this.onCancelSingleSelectItem != null)
        {
            this.onCancelSingleSelectItem();
        }
    }
}
