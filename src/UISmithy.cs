/*
 * Drives the smithy screen: a filtered and sorted grid of forgeable items, a detail panel for the
 * selected item with four material slots, and a forge button. Picking a grid icon starts a path in
 * m_RelationshipList. Tapping an equipment material that is not owned but can itself be forged
 * pushes it onto that path, and tapping the path cuts it back. RefreshMaterial redraws every panel
 * from m_SelectedItem and decides whether forging is allowed. SaveUIState copies the filter, path
 * and scroll offset into static fields, and BuildByState restores them later.
 */
using System.Collections;
using System.Collections.Generic;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.UI;
using com.tellaren.legend;

public class UISmithy : MonoBehaviour
{
	public delegate void ForgeDelegate(BaseTxtItemData data, List<EquipmentData> materialEquipmentList);

	public delegate void ItemDelegate(BaseTxtItemData data);

	private class ItemFilter : TxtItemFilter
	{
		public enum FilterType1
		{
			All,
			Helmet,
			Weapon,
			Armor,
			Accessory
		}

		public enum FilterType2
		{
			All,
			Green,
			Blue,
			Purple,
			Orange
		}

		public FilterType1 filterType1;

		public FilterType2 filterType2 = FilterType2.All;

		/// <summary>
		/// Returns true when the item fails either the slot test or the rarity test. An All value
		/// leaves its flag false, so All/All returns false for every item.
		/// </summary>
		protected override bool IsFilter(BaseTxtItemData itemData)
		{
			bool flag = false;
			bool flag2 = false;
			switch (filterType1)
			{
			case FilterType1.Helmet:
				flag = itemData.itemType != ConstantItemType.Helmet;
				break;
			case FilterType1.Weapon:
				flag = itemData.itemType != ConstantItemType.Weapon;
				break;
			case FilterType1.Armor:
				flag = itemData.itemType != ConstantItemType.Armor;
				break;
			case FilterType1.Accessory:
				flag = itemData.itemType != ConstantItemType.Accessory;
				break;
			}
			switch (filterType2)
			{
			case FilterType2.Green:
				flag2 = itemData.rare != ConstantItemRare.Good;
				break;
			case FilterType2.Blue:
				flag2 = itemData.rare != ConstantItemRare.Excellent;
				break;
			case FilterType2.Purple:
				flag2 = itemData.rare != ConstantItemRare.Epic;
				break;
			case FilterType2.Orange:
				flag2 = itemData.rare != ConstantItemRare.Legend;
				break;
			}
			return flag || flag2;
		}
	}

	private class ItemSelect : ComSingleSelect
	{
		public class SubSelectIcon : LegendBaseIcon
		{
			/// <summary>
			/// Shows the "Select" image as a sliced frame, offset by (-2, 2) and sized 140x180.
			/// OnDestroy removes that image object at once.
			/// </summary>
			public override void OnView()
			{
				Image image = GetImage("Select", true);
				image.gameObject.SetActive(true);
				image.rectTransform.anchoredPosition = new Vector2(-2f, 2f);
				image.rectTransform.sizeDelta = new Vector2(140f, 180f);
				image.type = Image.Type.Sliced;
				IconHelper.SetImage(image, "frame_chosen");
			}

			public override void OnDestroy()
			{
				Image image = GetImage("Select", true);
				Object.DestroyImmediate(image.gameObject);
			}
		}

		protected override IconView CreateSelectIcon()
		{
			return new SubSelectIcon();
		}
	}

	private class ItemSort : ComIconLayoutGroup.ISortHandler
	{
		private class ForgeSort : IComparer<EquipmentData>
		{
			/// <summary>
			/// Items whose materials are all on hand come first, then ascending itemid. For
			/// example, 30 (enough), 10 (not) and 20 (enough) sort as 20, 30, 10.
			/// </summary>
			public virtual int Compare(EquipmentData a, EquipmentData b)
			{
				bool isMaterialEnough = a.makeUpData.isMaterialEnough;
				bool isMaterialEnough2 = b.makeUpData.isMaterialEnough;
				if (isMaterialEnough && !isMaterialEnough2)
				{
					return -1;
				}
				if (!isMaterialEnough && isMaterialEnough2)
				{
					return 1;
				}
				if (a.itemid < b.itemid)
				{
					return -1;
				}
				if (a.itemid > b.itemid)
				{
					return 1;
				}
				return 0;
			}
		}

		/// <summary>
		/// Icon order from the last Sort call. It stays null until Sort has run, and
		/// GetEquipmentIndex reads it.
		/// </summary>
		private List<IconView> m_SortedList;

		/// <summary>
		/// Searches by itemid in order and returns 0 both for the first icon and when nothing
		/// matches.
		/// </summary>
		public int GetEquipmentIndex(EquipmentData data)
		{
			int result = 0;
			for (int i = 0; i < m_SortedList.Count; i++)
			{
				if (((BaseTxtItemData)m_SortedList[i].obj).itemid == data.itemid)
				{
					result = i;
					break;
				}
			}
			return result;
		}

		public void Init()
		{
		}

		/// <summary>
		/// Sorts the item data, then maps each sorted item back to the first input icon with the
		/// same itemid. The result is also kept for GetEquipmentIndex.
		/// </summary>
		public List<IconView> Sort(List<IconView> list)
		{
			List<EquipmentData> list2 = new List<EquipmentData>();
			foreach (IconView item in list)
			{
				list2.Add((EquipmentData)item.obj);
			}
			ForgeSort comparison = new ForgeSort();
			list2.Sort(comparison);
			m_SortedList = new List<IconView>();
			foreach (EquipmentData item2 in list2)
			{
				foreach (IconView item3 in list)
				{
					EquipmentData equipmentData = (EquipmentData)item3.obj;
					if (item2.itemid == equipmentData.itemid)
					{
						m_SortedList.Add(item3);
						break;
					}
				}
			}
			return m_SortedList;
		}

		public void UpdateIconView(Dictionary<IconView, ComIcon> dic)
		{
		}
	}

	[SerializeField]
	private Toggle m_ToggleAll;

	[SerializeField]
	private Toggle m_ToggleWeapon;

	[SerializeField]
	private Toggle m_ToggleArmor;

	[SerializeField]
	private Toggle m_ToggleHelmet;

	[SerializeField]
	private Toggle m_ToggleAccessory;

	[SerializeField]
	private ComLabel m_LabelCost;

	[SerializeField]
	private Button m_BtnEsc;

	[SerializeField]
	private Button m_BtnForge;

	[SerializeField]
	private GameObject m_GoDisableForge;

	[SerializeField]
	private ComIconLayoutGroup m_ItemListLayout;

	[SerializeField]
	private ComEquipmentDetails m_EquipmentDetails;

	[SerializeField]
	private ComSmithyItemRelationship m_ItemRelationship;

	[SerializeField]
	private ComIcon m_IconTargetItem;

	[SerializeField]
	private ComIcon m_IconMaterial1;

	[SerializeField]
	private ComIcon m_IconMaterial2;

	[SerializeField]
	private ComIcon m_IconMaterial3;

	[SerializeField]
	private ComIcon m_IconMaterial4;

	[SerializeField]
	private Animator m_AnimMaterial;

	[SerializeField]
	private GameObject m_UIBlock;

	[SerializeField]
	private GameObject m_UIHideWhenForge;

	[SerializeField]
	private GameObject m_EffectForge;

	[SerializeField]
	private GameObject[] m_EffectContainer;

	public Image bigImage;

	private Animator m_AnimScene;

	private ItemFilter m_ItemFilter;

	private ItemSelect m_ItemSelect;

	private ItemSort m_SmithyItemSort;

	private BaseTxtItemData m_SelectedItem;

	private List<BaseTxtItemData> m_ItemList;

	/// <summary>
	/// These static fields outlive this component, so a later instance can read the state in
	/// SelectLast.
	/// </summary>
	private static ItemFilter.FilterType1 k_ItemFilterType1;

	private static ItemFilter.FilterType2 k_ItemFilterType2;

	private static BaseTxtItemData k_LastSelectedItemInList;

	private static List<BaseTxtItemData> k_RelationshipList;

	private static Vector3 k_m_ItemListLayoutOffset;

	/// <summary>
	/// Path the detail panel has drilled into. Index 0 is the grid selection and the last entry is
	/// m_SelectedItem.
	/// </summary>
	private List<BaseTxtItemData> m_RelationshipList = new List<BaseTxtItemData>();

	/// <summary>
	/// Holds one key per equipment-type material of the selected item. Each value stays null until
	/// the player picks a specific piece in the material picker. RefreshMaterial clears and refills
	/// it.
	/// </summary>
	private Dictionary<BaseTxtItemData, EquipmentData> m_SelectedMaterialEquipmentDic = new Dictionary<BaseTxtItemData, EquipmentData>();

	/// <summary>
	/// Empty default delegates let the code invoke them without null checks.
	/// </summary>
	public ForgeDelegate onForgeItem = delegate
	{
	};

	public ItemDelegate onSearchMaterial = delegate
	{
	};

	/// <summary>
	/// Each assignment adds another listener and removes none of the earlier ones.
	/// </summary>
	public UnityEngine.Events.UnityAction onTapEsc
	{
		set
		{
			m_BtnEsc.onClick.AddListener(value);
		}
	}

	/// <summary>
	/// Needs a non-empty path, because its first entry becomes the grid item to reselect. The path
	/// is copied, so later edits to m_RelationshipList leave the saved copy unchanged.
	/// </summary>
	public void SaveUIState()
	{
		k_ItemFilterType1 = m_ItemFilter.filterType1;
		k_ItemFilterType2 = m_ItemFilter.filterType2;
		k_RelationshipList = new List<BaseTxtItemData>();
		foreach (BaseTxtItemData item in m_RelationshipList)
		{
			k_RelationshipList.Add(item);
		}
		k_LastSelectedItemInList = m_RelationshipList[0];
		k_m_ItemListLayoutOffset = m_ItemListLayout.iconScrollRect.iconGroupPos;
	}

	public void BuildByState()
	{
		StartCoroutine(SelectLast());
	}

	/// <summary>
	/// Reapplies the filter and its toggle, then rebuilds the grid without a default selection. It
	/// waits one frame so the layout exists before anything is selected.
	/// </summary>
	private IEnumerator SelectLast()
	{
		m_ItemFilter.filterType1 = k_ItemFilterType1;
		m_ItemFilter.filterType2 = k_ItemFilterType2;
		switch (m_ItemFilter.filterType1)
		{
		case ItemFilter.FilterType1.All:
			m_ToggleAll.isOn = true;
			break;
		case ItemFilter.FilterType1.Weapon:
			m_ToggleWeapon.isOn = true;
			break;
		case ItemFilter.FilterType1.Armor:
			m_ToggleArmor.isOn = true;
			break;
		case ItemFilter.FilterType1.Helmet:
			m_ToggleHelmet.isOn = true;
			break;
		case ItemFilter.FilterType1.Accessory:
			m_ToggleAccessory.isOn = true;
			break;
		}
		Build(true);
		yield return 0;
		// A path longer than one entry means the player had drilled into a material, so the whole
		// path is restored and its last entry is shown.
		if (k_RelationshipList.Count > 1)
		{
			m_ItemSelect.SelectIndex(k_LastSelectedItemInList);
			m_ItemListLayout.iconScrollRect.iconGroupPos = k_m_ItemListLayoutOffset;
			m_RelationshipList = k_RelationshipList;
			m_SelectedItem = k_RelationshipList[k_RelationshipList.Count - 1];
			RefreshMaterial();
		}
		else
		{
			EquipmentData currentData = null;
			foreach (BaseTxtItemData itemData in m_ItemList)
			{
				if (itemData.itemid == k_LastSelectedItemInList.itemid)
				{
					currentData = (EquipmentData)itemData;
					break;
				}
			}
			// Covers an item that was listed as lacking materials and now has enough. ForgeSort
			// moves it toward the front, so the saved offset would point elsewhere, and the code
			// scrolls to the row that holds it instead.
			if (currentData != null && currentData.makeUpData.isMaterialEnough && !((EquipmentData)k_LastSelectedItemInList).makeUpData.isMaterialEnough)
			{
				int equipmentIndex = m_SmithyItemSort.GetEquipmentIndex((EquipmentData)k_LastSelectedItemInList);
				int maxIconInX = m_ItemListLayout.iconScrollRect.GetMaxIconInX();
				// Rounds down to the first index of its row. With index 7 and 4 icons per row, 7 /
				// 4 * 4 = 4.
				int startIconIndex = equipmentIndex / maxIconInX * maxIconInX;
				m_ItemListLayout.iconScrollRect.startIconIndex = startIconIndex;
				m_ItemListLayout.iconScrollRect.iconGroupPos = Vector3.zero;
				RefreshList(true);
				yield return 0;
			}
			else
			{
				m_ItemListLayout.iconScrollRect.iconGroupPos = k_m_ItemListLayoutOffset;
			}
			m_ItemSelect.SelectIndex(k_LastSelectedItemInList);
		}
	}

	/// <summary>
	/// Reverses the UI lock, the hidden panel and the animator states that ReadyToPlayForge set.
	/// </summary>
	public void ResumeFromPlayForge()
	{
		m_AnimScene.SetTrigger("End");
		m_AnimMaterial.SetBool("Start", false);
		m_AnimMaterial.SetBool("Ready", false);
		m_UIBlock.SetActive(false);
		m_UIHideWhenForge.SetActive(true);
	}

	public void PlayForge(UnityEngine.Events.UnityAction action)
	{
		StartCoroutine(ReadyToPlayForge(action));
	}

	/// <summary>
	/// Reloads the full forgeable list and passes data, filter and select handler to the layout.
	/// The sort handler is attached once, in Awake.
	/// </summary>
	public void Build(bool isSelectLast = false)
	{
		m_ItemList = GameData.GetInstance().GetSimthyItemList();
		m_ItemListLayout.SetIconData(LegendSimthyItemIcon.CreateViewList(m_ItemList));
		m_ItemListLayout.SetFilterHandler(m_ItemFilter);
		m_ItemListLayout.SetSelectHandler(m_ItemSelect);
		RefreshList(isSelectLast);
	}

	/// <summary>
	/// Copies fresh data into the existing objects by itemid using Replace, so icons and
	/// m_SelectedItem keep the same references. Items missing from the new list keep their old
	/// data.
	/// </summary>
	public void Refresh()
	{
		List<BaseTxtItemData> simthyItemList = GameData.GetInstance().GetSimthyItemList();
		foreach (BaseTxtItemData item in m_ItemList)
		{
			foreach (BaseTxtItemData item2 in simthyItemList)
			{
				if (item.itemid == item2.itemid)
				{
					item.Replace(item2);
					break;
				}
			}
		}
		m_ItemListLayout.Flush();
		RefreshMaterial();
	}

	/// <summary>
	/// When a saved selection is being restored, default selection is turned off so SelectLast can
	/// choose the item itself.
	/// </summary>
	private void RefreshList(bool isSelectLast = false)
	{
		m_ItemSelect.setDefaultSelect = !isSelectLast;
		m_ItemListLayout.Build(!isSelectLast);
	}

	/// <summary>
	/// Forging is allowed only if all four SetMaterialInfo calls return true. Equipment materials
	/// return false here, so the button stays hidden until the picks made in SetupMaterialTouch
	/// complete. m_EffectContainer needs at least four entries, one per slot.
	/// </summary>
	private void RefreshMaterial()
	{
		m_SelectedMaterialEquipmentDic.Clear();
		bool flag = true;
		BaseTxtItemData selectedItem = m_SelectedItem;
		m_EquipmentDetails.enableIconLevel = true;
		m_EquipmentDetails.Set((EquipmentData)selectedItem);
		m_IconTargetItem.SetupIcon(LegendItemIcon.Create(selectedItem));
		SetupMaterialTouch(m_IconMaterial1, selectedItem.makeUpData.material1);
		SetupMaterialTouch(m_IconMaterial2, selectedItem.makeUpData.material2);
		SetupMaterialTouch(m_IconMaterial3, selectedItem.makeUpData.material3);
		SetupMaterialTouch(m_IconMaterial4, selectedItem.makeUpData.material4);
		if (!SetMaterialInfo(selectedItem.makeUpData.material1, selectedItem.makeUpData.material1Need, m_IconMaterial1, m_EffectContainer[0]))
		{
			flag = false;
		}
		if (!SetMaterialInfo(selectedItem.makeUpData.material2, selectedItem.makeUpData.material2Need, m_IconMaterial2, m_EffectContainer[1]))
		{
			flag = false;
		}
		if (!SetMaterialInfo(selectedItem.makeUpData.material3, selectedItem.makeUpData.material3Need, m_IconMaterial3, m_EffectContainer[2]))
		{
			flag = false;
		}
		if (!SetMaterialInfo(selectedItem.makeUpData.material4, selectedItem.makeUpData.material4Need, m_IconMaterial4, m_EffectContainer[3]))
		{
			flag = false;
		}
		m_ItemRelationship.Refresh(m_RelationshipList);
		m_LabelCost.SetLabelCompare(selectedItem.makeUpData.gold, GameData.GetInstance().money);
		m_GoDisableForge.SetActive(!flag);
		m_BtnForge.gameObject.SetActive(flag);
	}

	/// <summary>
	/// An item material passes when the owned count is at least need; for example, owning 3 of 5
	/// fails. An equipment material always returns false and records a null pick. A null material
	/// clears the slot and hides its effect container.
	/// </summary>
	private bool SetMaterialInfo(BaseTxtItemData materialData, int need, ComIcon materialIcon, GameObject effectContainer)
	{
		bool result = true;
		effectContainer.SetActive(materialData != null);
		if (materialData != null)
		{
			if (materialData is EquipmentData)
			{
				int count = materialData.GetCount();
				materialIcon.SetupIcon(LegendItemIcon.Create(materialData));
				// With at least one copy owned, the slot shows a green add marker for picking a
				// piece. With none owned, it shows a yellow one.
				if (count > 0)
				{
					materialIcon.AddSubView("include", new LegendSubNumIncludeIcon(count, need, "ACF68FFF", "FF3B31FF"));
					materialIcon.AddSubView("mask", new LegendSubMaskIcon());
					materialIcon.AddSubView("add", new LegendSubAddIcon(LegendSubAddIcon.AddType.Green));
				}
				else
				{
					materialIcon.AddSubView("include", new LegendSubNumIncludeIcon(0, need, "FF3B31FF", "FFFFFFFF"));
					materialIcon.AddSubView("mask", new LegendSubMaskIcon());
					materialIcon.AddSubView("add", new LegendSubAddIcon(LegendSubAddIcon.AddType.Yellow));
				}
				m_SelectedMaterialEquipmentDic.Add(materialData, null);
				result = false;
			}
			else
			{
				int count2 = materialData.GetCount();
				string does = (count2 >= need) ? "ACF68FFF" : "FF3B31FF";
				if (count2 < need)
				{
					result = false;
				}
				materialIcon.SetupIcon(LegendItemIcon.Create(materialData));
				materialIcon.AddSubView("include", new LegendSubNumIncludeIcon(count2, need, does));
				materialIcon.RemoveSubView("add");
				materialIcon.RemoveSubView("mask");
			}
		}
		else
		{
			materialIcon.ClearIcon();
		}
		return result;
	}

	private void SetupMaterialTouch(ComIcon comIcon, BaseTxtItemData material)
	{
		// Each call adds a tap handler whose closure captures this slot's material and icon.
		ComTapObject.SetupTouch(comIcon.gameObject).onTap = delegate
		{
			if (material != null)
			{
				if (material is EquipmentData)
				{
					int current = material.GetCount();
					// If the material is owned, the picker opens. The chosen piece fills this
					// slot's dictionary entry. Once every slot has a pick and the item's other
					// materials are enough, the forge button appears.
					if (current > 0)
					{
						LogicSmithySelectMaterial logicSmithySelectMaterial = new LogicSmithySelectMaterial((EquipmentData)material);
						logicSmithySelectMaterial.onSelectMaterial = delegate(EquipmentData selectedMaterial)
						{
							m_SelectedMaterialEquipmentDic[material] = selectedMaterial;
							comIcon.AddSubView("include", new LegendSubNumIncludeIcon(current, 1));
							comIcon.RemoveSubView("add");
							comIcon.RemoveSubView("mask");
							bool flag = true;
							foreach (KeyValuePair<BaseTxtItemData, EquipmentData> item in m_SelectedMaterialEquipmentDic)
							{
								if (item.Value == null)
								{
									flag = false;
								}
							}
							if (m_SelectedItem.makeUpData.isItemMaterialEnough && flag)
							{
								m_GoDisableForge.SetActive(false);
								m_BtnForge.gameObject.SetActive(true);
							}
						};
						LegendRoot.GetInstance().ActiveObj(logicSmithySelectMaterial);
					}
					else if (material.makeUpData != null)
					{
						m_SelectedItem = material;
						m_RelationshipList.Add(m_SelectedItem);
						RefreshMaterial();
					}
					else
					{
						onSearchMaterial(material);
					}
				}
				else
				{
					onSearchMaterial(material);
				}
			}
		};
	}

	private void Awake()
	{
		// Gets the scene animator from the SmithyIconPosScript object, so one must exist in the
		// scene.
		m_AnimScene = Object.FindObjectOfType<SmithyIconPosScript>().GetComponent<Animator>();
		m_UIBlock.SetActive(false);
		m_ItemFilter = new ItemFilter();
		m_ItemSelect = ComSelect.Build<ItemSelect>(base.gameObject);
		m_ItemSelect.autoDefaultSelectWhenRefresh = false;
		m_ItemSelect.onSelect = delegate(IconView iconView)
		{
			BaseTxtItemData baseTxtItemData = (BaseTxtItemData)iconView.obj;
			// The Refresh trigger fires only when a different item is chosen. Every grid selection
			// resets the path to that single item.
			if (m_SelectedItem == null || !m_SelectedItem.Equals(baseTxtItemData))
			{
				m_AnimMaterial.SetTrigger("Refresh");
			}
			m_SelectedItem = baseTxtItemData;
			m_RelationshipList.Clear();
			m_RelationshipList.Add(m_SelectedItem);
			RefreshMaterial();
			return true;
		};
		m_ToggleAll.onValueChanged.AddListener(delegate(bool isOn)
		{
			if (isOn)
			{
				m_ItemFilter.filterType1 = ItemFilter.FilterType1.All;
				RefreshList();
			}
		});
		m_ToggleWeapon.onValueChanged.AddListener(delegate(bool isOn)
		{
			if (isOn)
			{
				m_ItemFilter.filterType1 = ItemFilter.FilterType1.Weapon;
				RefreshList();
			}
		});
		m_ToggleArmor.onValueChanged.AddListener(delegate(bool isOn)
		{
			if (isOn)
			{
				m_ItemFilter.filterType1 = ItemFilter.FilterType1.Armor;
				RefreshList();
			}
		});
		m_ToggleHelmet.onValueChanged.AddListener(delegate(bool isOn)
		{
			if (isOn)
			{
				m_ItemFilter.filterType1 = ItemFilter.FilterType1.Helmet;
				RefreshList();
			}
		});
		m_ToggleAccessory.onValueChanged.AddListener(delegate(bool isOn)
		{
			if (isOn)
			{
				m_ItemFilter.filterType1 = ItemFilter.FilterType1.Accessory;
				RefreshList();
			}
		});
		// Turning the All toggle on runs its listener, which applies the default filter.
		m_ToggleAll.isOn = true;
		m_BtnForge.onClick.AddListener(delegate
		{
			// During the Blacksmith tutorial, the money and bag-space checks are skipped.
			// Otherwise a lack of gold shows a warning, and a full item grid offers to buy slots.
			// Picks are passed in dictionary enumeration order.
			if (TutorialManagerHelper.IsTutorialRunning(TutorialType.Blacksmith) || (GameData.GetInstance().money >= m_SelectedItem.makeUpData.gold && !GameData.GetInstance().IsItemGridNumLacking()))
			{
				List<EquipmentData> list = new List<EquipmentData>();
				foreach (KeyValuePair<BaseTxtItemData, EquipmentData> item in m_SelectedMaterialEquipmentDic)
				{
					list.Add(item.Value);
				}
				onForgeItem(m_SelectedItem, list);
			}
			else if (GameData.GetInstance().money < m_SelectedItem.makeUpData.gold)
			{
				LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_6}"), null);
			}
			else if (GameData.GetInstance().IsItemGridNumLacking())
			{
				LegendRoot.GetInstance().PopPurchaseGrid(LogicLackGrid.GridType.Item);
			}
		});
		m_ItemRelationship.onTapRelationship = delegate(int index)
		{
			// Makes the tapped entry current and removes every later entry. With a path of 3 and
			// index 0, two entries are removed.
			m_SelectedItem = m_RelationshipList[index];
			for (int count = m_RelationshipList.Count, i = index + 1; i < count; i++)
			{
				m_RelationshipList.RemoveAt(m_RelationshipList.Count - 1);
			}
			RefreshMaterial();
		};
		m_SmithyItemSort = new ItemSort();
		m_ItemListLayout.SetSortHandler(m_SmithyItemSort);
		m_EffectForge.SetActive(false);
	}

	private IEnumerator ReadyToPlayForge(UnityEngine.Events.UnityAction action)
	{
		// Locks input, hides the normal UI and starts the animations. The big image appears after
		// 1.8 + 1.6 = 3.4 s, and the callback runs at 5.0 s, after the effect hides.
		IconHelper.SetImage(bigImage, m_SelectedItem.PItem.itemId.ToString());
		bigImage.enabled = false;
		m_UIHideWhenForge.SetActive(false);
		m_UIBlock.SetActive(true);
		m_AnimScene.SetTrigger("Start");
		m_AnimMaterial.SetBool("Ready", true);
		yield return new WaitForSeconds(1.8f);
		m_EffectForge.SetActive(true);
		yield return new WaitForSeconds(1.6f);
		bigImage.enabled = true;
		yield return new WaitForSeconds(1.6f);
		m_AnimMaterial.SetBool("Start", true);
		AudioManager.GetInstance().PlaySound("Audio/UISFX/ME10");
		m_EffectForge.SetActive(false);
		action();
	}
}
