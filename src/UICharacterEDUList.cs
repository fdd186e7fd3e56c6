/*
 * Shows characters as an icon grid with one mode per toggle, and passes a tap or a batch choice to
 * callbacks supplied by the caller. Each toggle's listener sets the mode on the shared
 * EDUCharFilter, sets the base list to single- or multi-select, and then redraws. TapCharacter
 * later reads that same mode to pick which onSelect callback gets the tapped character. Retire
 * mode uses multi-select with EDUCharSort and shows a running gold total. It hands the selection
 * to onSelectRetire only after one or two confirmation dialogs.
 */
using UnityEngine;
using System.Collections.Generic;
using Libra;
using Libra.Unity.UI;
using DG.Tweening;
using UnityEngine.UI;

public class UICharacterEDUList : UIBaseCharacterList
{
    [SerializeField] private Toggle m_TglNormal;
    [SerializeField] private Toggle m_TglEnchantUp;
    [SerializeField] private Toggle m_TglEvolve;
    [SerializeField] private Toggle m_TglLevelUp;
    [SerializeField] private Toggle m_TglPlusUp;
    [SerializeField] private Toggle m_TglRetire;
    [SerializeField] private Button m_BtnCancelRetire;
    [SerializeField] private Button m_BtnRetireCharacters;
    [SerializeField] private GameObject m_GoRetire;
    [SerializeField] private Text m_TxtStone;
    [SerializeField] private Text m_TxtGold;
    [SerializeField] private Text m_TxtCharCount;

    /// <summary>
    /// Every toggle shares this one filter, and TapCharacter switches on its mode, so the mode must
    /// be set before taps arrive.
    /// </summary>
    private EDUCharFilter m_Filter;
    
    public RectTransform scrollRect;
    
    /// <summary>
    /// These callbacks start as empty lambdas so they can be invoked with no subscriber; assigning
    /// one replaces the handler.
    /// </summary>
    public UIBaseCharacterList.SelectCharacter onSelectNormal = ( CharacterData a ) =>{};
    public UIBaseCharacterList.SelectCharacter onSelectEnchantUp = ( CharacterData a ) =>{};
    public UIBaseCharacterList.SelectCharacter onSelectEvolve = ( CharacterData a ) =>{};
    public UIBaseCharacterList.SelectCharacter onSelectLevelUp = ( CharacterData a ) =>{};
    public UIBaseCharacterList.SelectCharacter onSelectPlusUp = ( CharacterData a ) =>{};
    public MultiSelectCharacter onSelectRetire = ( List<CharacterData> a ) =>{};

    public void Refresh(List<CharacterData> list)
    {
        // The totals are reset before the new data is set, because only OnMultiSelectFinish fills
        // them for a selection.
        this.m_TxtStone.text = "0";
		this.m_TxtGold.text = "0";
        this.SetData(list);
        this.RefreshIcons();
        // Shows the count over the grid total, e.g. 35 and 50 give "35/50".
        this.m_TxtCharCount.text = GameData.GetInstance().GetCharacterTotal() + "/" + GameData.GetInstance().GetCharacterGridTotal();
    }
    
    private void Awake()
    {
        this.m_Filter = new UICharacterEDUList.EDUCharFilter();
        // The plain sort and the Retire sort are created once here and captured by the listeners
        // below, so every mode switch reuses the same instances.
        CharSort sort = new CharSort();
        UICharacterEDUList.EDUCharSort retireSort = new UICharacterEDUList.EDUCharSort();
        // Only a toggle being switched on does anything; a false value is ignored.
        this.m_TglNormal.onValueChanged.AddListener(delegate(bool isVisible)
		{
			if (isVisible)
			{
				// Each non-Retire toggle hides the retire bar, puts the base list in single-select
				// with the plain sort, then sets the mode, which also redraws the icons.
				this.m_GoRetire.SetActive(false);
				base.InitSingleSelect(this.m_Filter, sort);
				this.SetFilter2(UICharacterEDUList.EDUCharFilter.FilterType2.Normal);
			}
		});
		this.m_TglEnchantUp.onValueChanged.AddListener(delegate(bool isVisible)
		{
			if (isVisible)
			{
				this.m_GoRetire.SetActive(false);
				base.InitSingleSelect(this.m_Filter, sort);
				this.SetFilter2(UICharacterEDUList.EDUCharFilter.FilterType2.EnchantUp);
			}
		});
		this.m_TglEvolve.onValueChanged.AddListener(delegate(bool isVisible)
		{
			if (isVisible)
			{
				this.m_GoRetire.SetActive(false);
				base.InitSingleSelect(this.m_Filter, sort);
				this.SetFilter2(UICharacterEDUList.EDUCharFilter.FilterType2.Evolve);
			}
		});
		this.m_TglLevelUp.onValueChanged.AddListener(delegate(bool isVisible)
		{
			if (isVisible)
			{
				this.m_GoRetire.SetActive(false);
				base.InitSingleSelect(this.m_Filter, sort);
				this.SetFilter2(UICharacterEDUList.EDUCharFilter.FilterType2.LevelUp);
			}
		});
		this.m_TglPlusUp.onValueChanged.AddListener(delegate(bool isVisible)
		{
			if (isVisible)
			{
				this.m_GoRetire.SetActive(false);
				base.InitSingleSelect(this.m_Filter, sort);
				this.SetFilter2(UICharacterEDUList.EDUCharFilter.FilterType2.PlusUp);
			}
		});
		this.m_TglRetire.onValueChanged.AddListener(delegate(bool isVisible)
		{
			if (isVisible)
			{
				// Retire starts with zero totals and uses multi-select with the sort that moves
				// locked and in-formation characters to the end; 20 is passed as the third
				// argument.
				this.m_GoRetire.SetActive(true);
				this.m_TxtStone.text = "0";
				this.m_TxtGold.text = "0";
				base.InitMultiSelect(this.m_Filter, retireSort, 20);
				this.SetFilter2(UICharacterEDUList.EDUCharFilter.FilterType2.Retire);
			}
		});
		this.m_BtnRetireCharacters.onClick.AddListener(delegate()
		{
			string @string = LocalizationManager.GetInstance().GetString("${UI_WARNING_54}");
			// Only button value 1 continues; whichever button is pressed, the dialog is cancelled
			// afterward.
			LegendRoot.GetInstance().PopQueryDialog(@string, delegate(AlertDialog alertDialog, byte whichButton, int dialogId)
			{
				if (whichButton == 1)
				{
					List<CharacterData> includeDataList = base.GetIncludeDataList();
					// An empty selection ends here and no callback runs.
					if (includeDataList.Count > 0)
					{
						// A selection that holds a rare character needs a second confirmation
						// before onSelectRetire; any other selection goes straight through.
						if (GameData.GetInstance().IsExistRareCharacter(includeDataList))
						{
							string string2 = LocalizationManager.GetInstance().GetString("${UI_WARNING_65}");
							LegendRoot.GetInstance().PopQueryDialog(string2, delegate(AlertDialog alertDialog2, byte whichButton2, int dialogId2)
							{
								if (whichButton2 == 1)
								{
									this.onSelectRetire(includeDataList);
								}
								alertDialog2.Cancel();
							}, -1, string.Empty, string.Empty);
						}
						else
						{
							this.onSelectRetire(includeDataList);
						}
					}
				}
				// This runs as soon as the nested dialog is popped, not after it is answered, so
				// the first dialog closes while the second stays up.
				alertDialog.Cancel();
			}, -1, string.Empty, string.Empty);
		});
		this.m_BtnCancelRetire.onClick.AddListener(delegate()
		{
			base.ClearMultiSelect();
		});
		// Taps from the base list go through TapCharacter, which dispatches them by the current
		// mode.
		this.onSelectCharacter = new UIBaseCharacterList.SelectCharacter(this.TapCharacter);
		// Setting isOn raises onValueChanged when the value changes, so the Normal listener sets
		// up the list and the filter at start.
		this.m_TglNormal.isOn = true;
		this.minGridCount = 24;
    }

    /// <summary>
    /// Recomputes the gold shown for the current selection by summing goldResolveNum, e.g. two
    /// characters with 100 and 250 show 350.
    /// </summary>
    protected override void OnMultiSelectFinish()
	{
		base.OnMultiSelectFinish();
		int num = 0;
		int num2 = 0;
        foreach(CharacterData current in base.GetIncludeDataList())
		{
			num2 += current.goldResolveNum;
		}
		this.m_TxtStone.text = string.Empty + num;
		this.m_TxtGold.text = string.Empty + num2;
	}

    /// <summary>
    /// Locked characters and characters in a formation can't be picked; EDUCharSort moves these
    /// same characters to the end.
    /// </summary>
    protected override bool IsCanMultiSelectThisData(CharacterData charData)
	{
		return ( !charData.locked && !GameData.GetInstance().IsCharacterInFormation(charData.id));
	}
    
    /// <summary>
    /// Retire has no case here, so a single tap in that mode calls none of these callbacks.
    /// </summary>
    private void TapCharacter(CharacterData characterData)
	{
		switch (this.m_Filter.filterType2)
		{
		case UICharacterEDUList.EDUCharFilter.FilterType2.Normal:
			if (this.onSelectNormal != null)
			{
				this.onSelectNormal(characterData);
			}
			break;
		case UICharacterEDUList.EDUCharFilter.FilterType2.EnchantUp:
			if (this.onSelectEnchantUp != null)
			{
				this.onSelectEnchantUp(characterData);
			}
			break;
		case UICharacterEDUList.EDUCharFilter.FilterType2.Evolve:
			if (this.onSelectEvolve != null)
			{
				this.onSelectEvolve(characterData);
			}
			break;
		case UICharacterEDUList.EDUCharFilter.FilterType2.LevelUp:
			if (this.onSelectLevelUp != null)
			{
				this.onSelectLevelUp(characterData);
			}
			break;
		case UICharacterEDUList.EDUCharFilter.FilterType2.PlusUp:
			if (this.onSelectPlusUp != null)
			{
				this.onSelectPlusUp(characterData);
			}
			break;
		}
	}
    
    /// <summary>
    /// The mode must change before RefreshIcons so that the redraw applies the new filter.
    /// </summary>
    private void SetFilter2(UICharacterEDUList.EDUCharFilter.FilterType2 filterType)
	{
		this.m_Filter.SetFilter2(filterType);
		this.RefreshIcons();
	}
    
    public delegate void MultiSelectCharacter(List<CharacterData> charDataList);

    private class EDUCharFilter : CharFilter
	{
		public enum FilterType2
		{
			Normal,
			EnchantUp,
			Evolve,
			LevelUp,
			PlusUp,
			Retire
		}
        
		private UICharacterEDUList.EDUCharFilter.FilterType2 m_FilterType;
        
		public UICharacterEDUList.EDUCharFilter.FilterType2 filterType2
		{
			get
			{
				return this.m_FilterType;
			}
		}
        
		public void SetFilter2(UICharacterEDUList.EDUCharFilter.FilterType2 filterType)
		{
			this.m_FilterType = filterType;
		}
        
		/// <summary>
		/// A true result from the base check is returned as is. Otherwise, per mode, this returns
		/// true for a character already at the matching limit (isMaxEnchantUp, isMaxlv, isMaxPlus),
		/// or for Evolve when there is no evolved form. Normal and Retire add no condition.
		/// </summary>
		protected override bool IsFilter(CharacterData charData)
		{
			bool flag = base.IsFilter(charData);
			if (flag)
			{
				return flag;
			}
			switch (this.m_FilterType)
			{
			case UICharacterEDUList.EDUCharFilter.FilterType2.Normal:
				return false;
			case UICharacterEDUList.EDUCharFilter.FilterType2.EnchantUp:
				return charData.isMaxEnchantUp;
			case UICharacterEDUList.EDUCharFilter.FilterType2.Evolve:
				return charData.evolvedCharacter == null;
			case UICharacterEDUList.EDUCharFilter.FilterType2.LevelUp:
				return charData.isMaxlv;
			case UICharacterEDUList.EDUCharFilter.FilterType2.PlusUp:
				return charData.isMaxPlus;
			default:
				return false;
			}
		}
	}
    
    public class EDUCharSort : CharSort
	{
		/// <summary>
		/// After the base sort, locked and in-formation icons are moved to the end in their
		/// relative order. For A, B(locked), C, D(in formation), moving B gives A, C, D, B, and
		/// then moving D gives A, C, B, D.
		/// </summary>
		public override List<IconView> Sort(List<IconView> list)
		{
			List<IconView> list2 = base.Sort(list);
			List<IconView> list3 = new List<IconView>();
            foreach(IconView current in list2)
			{
				// Every icon's obj must be a CharacterData, or this cast throws.
				CharacterData characterData = (CharacterData)current.obj;
				if (characterData.locked || GameData.GetInstance().IsCharacterInFormation(characterData.id))
				{
					list3.Add(current);
				}
			}
            foreach(IconView current2 in list3)
			{
				list2.Remove(current2);
				list2.Add(current2);
			}
			return list2;
		}
	}
}
