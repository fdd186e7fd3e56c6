/*
 * Drives the level-up screen. Refresh lists the player's level-up materials, and a multi-select
 * component created in Awake counts the picks. After each pick, OnMultiSelectFinish recomputes the
 * cost and previews the upgraded character, setting the select limit to zero once that preview is
 * at max level. IsCanIncludeItem and CheckBuyMultipleOverflow guard picks the same way, by
 * building a preview character from a material list. The icon list is rebuilt in a coroutine one
 * frame after the layout is cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Libra.Unity.UI;

public class UICharacterLevelUp :MonoBehaviour , ComIconLayoutGroup.ISupplementalIcon
{
    /// <summary>
    /// Gets one list entry per picked unit.
    /// </summary>
    public delegate void CharacterLevelUp(List<BaseTxtItemData> list);
    public CharacterLevelUp onCharacterLevelUp = delegate(List<BaseTxtItemData> list){};
    public UnityEngine.Events.UnityAction onTapEsc { set { m_BtnEsc.onClick.AddListener (value); } }

    [SerializeField]
    UnityEngine.UI.Button m_BtnEsc;
    [SerializeField]
    ComIcon m_ComAvatarIcon;
    [SerializeField] 
    ComExp m_ComExp;
	[SerializeField]
	ComCharacterAbilityChange m_ComCharacterAbilityChange;
    [SerializeField]
    ComLabel m_ComLabelCost;
    [SerializeField]
    UnityEngine.UI.Button m_BtnConfirm;
    [SerializeField]
    GameObject m_GoDisableConfirm;
    [SerializeField]
    GameObject m_EffectLevelUp;
    [SerializeField]
    Text m_GoldCount;

    [SerializeField] ComIconLayoutGroup m_Layout;
	ComMultiTxtItemSelect m_ComMultiTxtItemSelect;

    CharacterData m_CharData;
    int m_MoneyCost;

    /// <summary>
    /// Clears the layout, waits one frame, then sets the new data; an empty list leaves the layout
    /// cleared.
    /// </summary>
    IEnumerator StartRefreshIconList(List<IconView> iconList)
    {
        m_Layout.ClearAllItems();
        yield return 0;

        if (iconList.Count > 0)
        {
            m_Layout.SetIconData(iconList);
            m_Layout.Build(true);
        }    
    }

    public void Refresh(CharacterData charData)
    {
        m_CharData = charData;
        m_ComLabelCost.SetLabel (0);
        m_ComAvatarIcon.SetupIcon(LegendCharIcon.Create(charData));

		// The current character is passed as both before and after, so no gain shows until
		// something is picked.
		m_ComExp.SetCharacterUpgrade(charData, charData);
        m_ComCharacterAbilityChange.Set(charData,charData);

        // A new default sort handler is set on every Refresh.
        var sortHandler = new TxtItemSort();        
        m_Layout.SetSortHandler(sortHandler);
        
        var iconList = new List<IconView>();
        foreach (var itemData in GameData.GetInstance().GetLevelUpMaterialList())
        {
            var icon = LegendItemIcon.Create(itemData);
            iconList.Add(icon);
            (icon as LegendItemIcon).enableLongTouchForDetail = false;
        }
        StartCoroutine(StartRefreshIconList(iconList));

        // At max level the disabled placeholder replaces the confirm button.
        m_GoDisableConfirm.SetActive(charData.isMaxlv);
        m_BtnConfirm.gameObject.SetActive(!charData.isMaxlv);

        // The gold count is written only here, not after picks.
        m_GoldCount.text = GameData.GetInstance().money.ToString();
    }

	void RefreshAbility()
	{
	}

    public int GetMinIconCount ()
    {
        return 16;
    }

    public IconView CreateSupplementalIcon ()
    {
        return new LegendItemGridIcon();
    }

    public void NotifyLevelUpSuccess()
    {
        AudioManager.GetInstance().PlaySound("Audio/UISFX/ME22");
        m_EffectLevelUp.SetActive(true);
    }

    /// <summary>
    /// Cost comes from the picked list alone. The preview sets the select limit: 0 once it reaches
    /// max level, so nothing more can be added, and 20 otherwise.
    /// </summary>
    protected void OnMultiSelectFinish()
    {
        var list = GetIncludeMaterialList();
        m_MoneyCost = CharacterData.CalUpgradeMoney(list);
        m_ComLabelCost.SetLabelCompare(m_MoneyCost, GameData.GetInstance().money);
        var newChar = CharacterData.UpgradeNewCharacter(m_CharData, list);
        if (newChar.isMaxlv)
        {
            if (m_ComMultiTxtItemSelect != null)
            {
                m_ComMultiTxtItemSelect.selectLimit = 0;
            }
        }
        else
        {
            if (m_ComMultiTxtItemSelect != null)
            {
                m_ComMultiTxtItemSelect.selectLimit = 20;
            }
        }
		m_ComExp.SetCharacterUpgrade (m_CharData, newChar);
		m_ComCharacterAbilityChange.Set (m_CharData, newChar);

		m_Layout.Flush ();
    }

    /// <summary>
    /// Same expansion as the counts: a count of 2 adds the item twice, and keys that are not
    /// NormalItemData become null.
    /// </summary>
    List<BaseTxtItemData> GetIncludeMaterialList()
    {
        var list = new List<BaseTxtItemData>();
        var getdict = m_ComMultiTxtItemSelect.GetIncludedCount ();
        foreach (KeyValuePair<BaseTxtItemData, int> iter in getdict){
            int temp = iter.Value;
            for(int i = 0;i<temp;i++)
            {
                list.Add(iter.Key as NormalItemData);
            }
        }
		return list;
    }

    /// <summary>
    /// Allows another pick while the preview from the current picks is below max level; the
    /// candidate item itself is not added to that preview.
    /// </summary>
    bool IsCanIncludeItem(BaseTxtItemData itemData)
    {
        var list = GetIncludeMaterialList();
        var tempChar = CharacterData.UpgradeNewCharacter(m_CharData, list);
        if (!tempChar.isMaxlv)
            return true;

        return false;
    }

	/// <summary>
	/// Replaces every picked copy of the goods item with num - 1 copies and reports whether that
	/// preview reaches max level. E.g. num 3 removes the picked copies and adds two; num 1 or less
	/// adds none.
	/// </summary>
	protected bool CheckBuyMultipleOverflow(GoodsData goodsData, int num)
    {
		var list = GetIncludeMaterialList ();
        for (int i=list.Count-1;i>=0;i--)
        {
            // Copies are matched by id, so every picked copy of that goods item is removed.
            if(list[i].id==goodsData.goods.id)
            {
                list.Remove(list[i]);
            }
        }

        num = num - 1;
        if (num > 0)
        {
            for (int i = 0; i < num; i++)
            {
                list.Add(goodsData.goods);
            }
        }

		var tempChar = CharacterData.UpgradeNewCharacter (m_CharData, list);
		if (tempChar.isMaxlv)
			return true;

		return false;
	}

    void Awake()
    {
		m_ComMultiTxtItemSelect = m_Layout.gameObject.AddComponent<ComMultiTxtItemSelect> ();
		m_Layout.SetSelectHandler (m_ComMultiTxtItemSelect);
		m_ComMultiTxtItemSelect.onIncludeFinish = OnMultiSelectFinish;
		m_ComMultiTxtItemSelect.onCheckCanInclude = IsCanIncludeItem;
		m_ComMultiTxtItemSelect.onCheckBuyMultipleOverflow = CheckBuyMultipleOverflow;
        
        // Count labels on the icons come from a separate ItemCountUpdate object.
        m_Layout.SetUpdateHandler(new ItemCountUpdate());
        
        m_BtnConfirm.onClick.AddListener(()=> 
        {
            if (GameData.GetInstance().money < m_MoneyCost)
            {
                
                    LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_6}"));
            }
            else
            {
                 var list = GetIncludeMaterialList();
                if(list.Count>0)
                {
                    onCharacterLevelUp.Invoke(list);
                }
            }
        });
        // Cost starts at zero; with nothing picked, confirm still sends nothing.
        m_MoneyCost = 0;
    }
}
