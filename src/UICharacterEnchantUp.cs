/*
 * Builds the enchant-up screen. Refresh lists the player's enchant-up materials as icons, and a
 * multi-select component added in Awake counts how many units of each the player picks. Whenever a
 * pick finishes or the sort changes, RefreshAbility builds a preview character from the picked
 * list, shows each stat's gain against its cap and recomputes the money cost. MaterialSort moves
 * materials the character cannot use to the end of the list, and IsCanIncludeItem refuses a pick
 * the previewed character can no longer take. Awake must run before Refresh, because Refresh
 * writes the select limit on the component that Awake creates.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Libra.Unity.UI;

public class UICharacterEnchantUp : BaseUGUI, ComIconLayoutGroup.ISupplementalIcon
{
	/// <summary>
	/// Receives the picked materials as a flat list with one entry per picked unit, sent only when
	/// confirm passes the money check and something is picked.
	/// </summary>
	public delegate void CharacterEnchantUp(List<NormalItemData> list);

	/// <summary>
	/// Starts as an empty delegate, so Invoke needs no null check.
	/// </summary>
	public CharacterEnchantUp onCharacterEnchantUp = delegate(List<NormalItemData> list) {};
	/// <summary>
	/// Setter only: each assignment adds one more listener to the button instead of replacing the
	/// earlier one.
	/// </summary>
	public UnityEngine.Events.UnityAction onTapEsc { set { m_BtnEsc.onClick.AddListener (value); } }
	public UnityEngine.Events.UnityAction onTapCloseAll { set { m_BtnCloseAll.onClick.AddListener (value); } }

	[SerializeField]
	UnityEngine.UI.Button m_BtnCloseAll;
	[SerializeField]
	UnityEngine.UI.Button m_BtnEsc;
	[SerializeField]
	UnityEngine.UI.Button m_BtnConfirm;

	[SerializeField]
	GameObject m_GoDisableConfirm;

	[SerializeField]
	ComIconLayoutGroup m_Layout;
	[SerializeField]
	ComIcon m_ComAvatarIcon;
	[SerializeField]
	ComCharacterAbilityChange m_ComAbilityChange;
	[SerializeField]
	ComExp m_ComHpExp;
	[SerializeField]
	ComExp m_ComStrExp;
	[SerializeField]
	ComExp m_ComDefExp;
	[SerializeField]
	ComExp m_ComIntExp;
	[SerializeField]
	ComExp m_ComResExp;
	[SerializeField]
	ComItemSortDropdown m_ComItemSortDropdown;
	[SerializeField]
	ComLabel m_CostLabel;
	[SerializeField]
	GameObject m_EffectAvatar;

	/// <summary>
	/// Null until Refresh sets it; RefreshAbility, MaterialSort and IsCanIncludeItem all read it.
	/// </summary>
	CharacterData m_CharData;
	ComMultiTxtItemSelect m_ComMultiTxtItemSelect;
	TxtItemSort m_TxtItemSort;
	bool m_IsPopAlert;
	/// <summary>
	/// Cost of the current pick, written by RefreshAbility and compared with the player's money
	/// when confirm is pressed.
	/// </summary>
	int m_MoneyCost;

	void Awake()
	{
		// The select component is created at runtime on the layout's own object, so it exists only
		// after Awake.
		m_ComMultiTxtItemSelect = m_Layout.gameObject.AddComponent<ComMultiTxtItemSelect> ();
		m_Layout.SetSelectHandler (m_ComMultiTxtItemSelect);
		m_ComMultiTxtItemSelect.onIncludeFinish = RefreshAbility;
		m_ComMultiTxtItemSelect.onCheckCanInclude = IsCanIncludeItem;

		m_TxtItemSort = new MaterialSort(this);
		m_Layout.SetSortHandler (m_TxtItemSort);
		// Changing the sort choice also reruns RefreshAbility.
		m_ComItemSortDropdown.Init (m_TxtItemSort, RefreshAbility);

		m_BtnConfirm.onClick.AddListener(()=> 
		{
			// Money is checked first; with enough money but nothing picked, confirm does nothing.
			if (GameData.GetInstance ().money < m_MoneyCost) {
				LegendRoot.GetInstance ().PopConfirmDialog (LocalizationManager.GetInstance ().GetString ("${UI_WARNING_6}"));
			} else {
				var list = GetIncludeMaterialList();
				if (list.Count > 0)
					onCharacterEnchantUp.Invoke (list);
			}
		});

		// Registers this screen as the layout's source of supplemental icons, supplied through
		// GetMinIconCount and CreateSupplementalIcon.
		m_Layout.SetSupplementalIcon (this);
	}

	public void Refresh(CharacterData charData)
	{
		// Resets the cost label to zero before the list is rebuilt; RefreshAbility then writes the
		// real cost.
		m_CostLabel.SetLabel (0);
		m_CharData = charData;
		m_ComAvatarIcon.SetupIcon (LegendCharIcon.Create (charData));

		var iconList = new List<IconView>();
		foreach (var itemData in GameData.GetInstance().GetEnchantUpMaterialList())
		{
			// Long-touch detail is turned off on every material icon.
			var icon = LegendItemIcon.Create (itemData);
			iconList.Add (icon);
			(icon as LegendItemIcon).enableLongTouchForDetail = false;
		}
		m_Layout.SetIconData (iconList);
		m_Layout.Build (true);

		// A character already at max Inc gets a select limit of zero, so no material can be
		// picked; any other gets the default limit back.
		if (charData.isMaxInc)
			m_ComMultiTxtItemSelect.selectLimit = 0;
		else
			m_ComMultiTxtItemSelect.selectLimit = ComMultiTxtItemSelect.DEFAULT_MULTESELECT_LIMIT;

		// Runs after the select limit is set, so the preview and cost match the newly given
		// character.
		RefreshAbility ();

		// The disabled placeholder and the confirm button are always in opposite states, so at max
		// Inc only the placeholder shows.
		m_GoDisableConfirm.SetActive(charData.isMaxInc);
		m_BtnConfirm.gameObject.SetActive(!charData.isMaxInc);
	}

	public void NotifyEnchantUpSuccess()
	{
		AudioManager.GetInstance().PlaySound("Audio/UISFX/ME24");
		m_EffectAvatar.SetActive(true);
	}

	void RefreshAbility()
	{
		var list = GetIncludeMaterialList ();
		// Builds a preview character from the current one plus every picked unit.
		var tempChar = CharacterData.EnchantUpNewCharacter (m_CharData, list);
		m_ComAbilityChange.SetInc (m_CharData, tempChar);

		// Each bar gets the current value, the previewed value and the cap, e.g. hp 10 now, 14
		// after the pick, 20 at most.
		m_ComHpExp.RefreshValue (m_CharData.hpInc, tempChar.hpInc, m_CharData.hpMaxInc);
		m_ComStrExp.RefreshValue (m_CharData.strInc, tempChar.strInc, m_CharData.strMaxInc);
		m_ComDefExp.RefreshValue (m_CharData.defInc, tempChar.defInc, m_CharData.defMaxInc);
		m_ComIntExp.RefreshValue (m_CharData.intInc, tempChar.intInc, m_CharData.intMaxInc);
		m_ComResExp.RefreshValue (m_CharData.resInc, tempChar.resInc, m_CharData.resMaxInc);

		// Cost is worked out from the current and the preview character, so it changes with every
		// pick.
		m_MoneyCost = CharacterData.CalEnchantUpCost (m_CharData, tempChar);
		m_CostLabel.SetLabelCompare (m_MoneyCost, GameData.GetInstance ().money);
	}

	// 筛选强化材料
	public class MaterialSort : TxtItemSort
	{
		/// <summary>
		/// Outer screen whose m_CharData decides which materials count as usable.
		/// </summary>
		UICharacterEnchantUp m_UICharacterEnchantUp;
		public MaterialSort(UICharacterEnchantUp characterEnchantUp)
		{
			m_UICharacterEnchantUp = characterEnchantUp;
		}

		/// <summary>
		/// Keeps the base order, then moves every unusable material to the end while keeping their
		/// relative order; icons that do not hold NormalItemData stay where they are. E.g. base
		/// order A,B,C,D with B and D unusable gives A,C,B,D.
		/// </summary>
		public override List<IconView> Sort (List<IconView> list)
		{
			var ret = base.Sort(list);
			var disableList = new List<IconView>();
			foreach (var icon in ret) 
			{
				if (icon.obj is NormalItemData)
				{
					var itemData = (NormalItemData)icon.obj;
					if (!m_UICharacterEnchantUp.m_CharData.IsCanEnchantUpByThisItem(itemData))
					{
						disableList.Add(icon);
					}
				}
			}

			// Removing and then re-adding an icon moves it to the tail; icons are gathered first
			// so ret is not changed while the first loop walks it.
			foreach(var icon in disableList)
			{
				ret.Remove(icon);
				ret.Add(icon);
			}

			return ret;
		}
	}

	/// <summary>
	/// Tests the item against the character as it would be after the current pick, so earlier picks
	/// can use up room that later ones need.
	/// </summary>
	bool IsCanIncludeItem(BaseTxtItemData itemData)
	{
		var list = GetIncludeMaterialList();
		var tempChar = CharacterData.EnchantUpNewCharacter(m_CharData, list);
		if (tempChar.IsCanEnchantUpByThisItem(itemData as NormalItemData))
			return true;

		return false;
	}

	/// <summary>
	/// Expands the selection counts into one entry per unit: a count of 3 for an item adds that
	/// item three times. Keys that are not NormalItemData become null entries.
	/// </summary>
	List<NormalItemData> GetIncludeMaterialList()
	{
		var list = new List<NormalItemData>();
		var getdict = m_ComMultiTxtItemSelect.GetIncludedCount ();
		foreach (KeyValuePair<BaseTxtItemData, int> iter in getdict){
			int temp = iter.Value;
			for (int i = 0; i < temp; i++) 
			{
				list.Add (iter.Key as NormalItemData);
			}
		}
		return list;
	}

	/// <summary>
	/// Clears m_IsPopAlert and cancels the dialog, whichever button was pressed.
	/// </summary>
	void DoDialogClick(Libra.AlertDialog alertDialog, byte whichButton, int dialogId)
	{
		m_IsPopAlert = false;
		alertDialog.Cancel();
	}

	/// <summary>
	/// Minimum icon count reported to the layout.
	/// </summary>
	public int GetMinIconCount ()
	{
		return 16;
	}

	public IconView CreateSupplementalIcon ()
	{
		return new LegendItemGridIcon();
	}
}
