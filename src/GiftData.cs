/*
 * Describes a reward bundle of currencies, characters and items for display, built from a
 * seven-day reward row, a gift table row or a server PGifts message. Each constructor fills only
 * the parts its source provides, leaving the rest null or empty. A currency wrapper is created
 * only when its amount is positive. BuildDataIconList turns the bundle into UI icons, and the
 * IItemData members expose the gift's own name, sprites and layout.
 */
using System.Collections.Generic;
using static g.txt.TXTFactory;
using com.tellaren.legend.net.protocol;
using legend.battle.logic;
using Libra.Unity.UI;

public class GiftData : IItemData
{
	private string m_GiftName;
	private string m_GiftDesc;
	private string m_IconSpriteName;
	private string m_QualitySpriteName;
	private string m_SignFrameIconSpriteName;
	private MoneyData m_MoneyData;
	private GemData m_GemData;
	private EnergyData m_EnergyData;
	private TXTgift m_TxtGift;
	private List<BaseTxtItemData> m_ItemDataList = new List<BaseTxtItemData>();
	private List<CharacterData> m_CharDataList = new List<CharacterData>();

	/// <summary>
	/// Sets only the icon from the row; the name, description and quality and frame sprite names
	/// stay null.
	/// </summary>
	public GiftData(TXT7days txt7Days)
	{
		m_IconSpriteName = txt7Days.icon;
		if (txt7Days.money > 0)
		{
			m_MoneyData = new MoneyData(txt7Days.money);
		}
		if (txt7Days.gem > 0)
		{
			m_GemData = new GemData(txt7Days.gem);
		}

        
		if (txt7Days.character  > 0)
		{
			m_CharDataList.Add(new CharacterData(txt7Days.character, (short)1, 
			                                     CharacterOwnership.Self, 0, null, false));
		}
		if (txt7Days.item1 > 0)
		{
			// Created at level 1, so an equipment reward starts with no secondary arrays.
			BaseTxtItemData item = BaseTxtItemData.Create(txt7Days.item1, (short)txt7Days.item_num1);
			EquipmentData eData = item as EquipmentData;
			// Equipment rewards get three fixed secondary attributes from the customized library,
			// each at the table's maximum base value.
			if(eData != null)
			{ 
				TXTcustomized_equip_sec_attr_lib cseal = 
					CustomizedEquipSecAttrLibReader.GetInstance().GetTable(eData.itemid);
				TXTequipment equip = 
					(TXTequipment)ItemReader.GetInstance().GetTable(eData.itemid);
				
				int idLength = 3;
				eData.PItem.secondaryId = new sbyte[idLength];
				eData.PItem.secondaryValue = new short[idLength];
				
				eData.PItem.secondaryId[0] = cseal.secondary_attribute_1;
				eData.PItem.secondaryValue[0] = equip.secondary_attribute_base_value_max;
				eData.PItem.secondaryId[1] = cseal.secondary_attribute_2;
				eData.PItem.secondaryValue[1] = equip.secondary_attribute_base_value_max;
				eData.PItem.secondaryId[2] = cseal.secondary_attribute_3;
				eData.PItem.secondaryValue[2] = equip.secondary_attribute_base_value_max;
				
				// The stats were computed in the constructor from a record with no secondaries, so
				// they must be rebuilt after the arrays are filled.
				eData.RefreshValue();
			}
			m_ItemDataList.Add(item);
		}
	}
	
	/// <summary>
	/// Fills the name, description, sprites and currencies but adds no characters or items; the row
	/// is kept for ItemDisplayMode.
	/// </summary>
	public GiftData(int giftId)
	{
		TXTgift item = GiftReader.GetInstance().GetTable(giftId);
		m_TxtGift = item;
		m_GiftName = item.name;
		m_GiftDesc = item.description;
		m_IconSpriteName = item.icon;
		m_QualitySpriteName = ConstantData.GetQualitySpriteName((ConstantItemRare)item.rare);
		m_SignFrameIconSpriteName = ConstantData.GetSignFrameIconSpriteName((ConstantItemType)item.item_type);

		if (item.gold	 > 0)
		{
			m_MoneyData = new MoneyData(item.gold);
		}
		if (item.gem > 0)
		{
			m_GemData = new GemData(item.gem);
		}
		if (item.energy > 0)
		{
			m_EnergyData = new EnergyData(item.energy);
		}
}

	/// <summary>
	/// The name and icon become empty strings, while the description and quality sprite names stay
	/// null.
	/// </summary>
	public GiftData(PGifts gift)
	{
		m_GiftName = string.Empty;
		m_IconSpriteName = string.Empty;
		if (gift.goldCoin > 0)
		{
			m_MoneyData = new MoneyData(gift.goldCoin);
		}
		if (gift.gameCoin > 0)
		{
			m_GemData = new GemData(gift.gameCoin);
		}
		if (gift.energy > 0)
		{
			m_EnergyData = new EnergyData(gift.energy);
		}
		if (gift.itemsAndCharacters != null)
		{
			foreach(PIdNum idNum in gift.itemsAndCharacters)
			{
				// Type 0 is a character and type 1 an item; other types are skipped, and an item
				// id with no table row is added as null.
				if (idNum.type == 0)
				{
					m_CharDataList.Add(new CharacterData(idNum.id, (short)1, 
					                                     CharacterOwnership.Self, 0, null, false));
				}
				else if (idNum.type == 1)
				{
					m_ItemDataList.Add(BaseTxtItemData.Create(idNum.id, (short)idNum.num));
				}
			}
		}
	}

	public string name
	{
		get {
			return LocalizationManager.GetInstance().GetString(m_GiftName);
		}
	}

	public string desc
	{
		get {
			return LocalizationManager.GetInstance().GetString(m_GiftDesc);
		}
	}

	public MoneyData moneyData
	{
		get {
			return m_MoneyData;
		}
	}

	public GemData gemData
	{
		get {
			return m_GemData;
		}
	}

	public EnergyData energyData
	{
		get {
			return m_EnergyData;
		}
	}

	public List<BaseTxtItemData> itemDataList
	{
		get {
			return m_ItemDataList;
		}
	}

	public List<CharacterData> charDataList
	{
		get {
			return m_CharDataList;
		}
	}

	/// <summary>
	/// The else-if chain adds at most one currency icon, preferring money over gems and gems over
	/// energy. Character and item icons follow, with long-touch detail turned off.
	/// </summary>
	public List<IconView> BuildDataIconList()
	{
		List<IconView> result = new List<IconView>();
		if (this.moneyData != null)
		{
			result.Add(LegendItemIcon.Create(this.moneyData, false));
		}
		else if (this.gemData != null)
		{
			result.Add(LegendItemIcon.Create(this.gemData, false));
		}
		else if (this.energyData != null)
		{
			result.Add(LegendItemIcon.Create(this.energyData, false));
		}
		foreach (CharacterData charData in this.charDataList)
		{
			LegendCharIcon icon = (LegendCharIcon)LegendCharIcon.Create(charData, false);
			icon.enableLongTouchForDetail = false;
			result.Add(icon);
		}
		foreach (BaseTxtItemData itemData in this.itemDataList)
		{
			LegendItemIcon icon = (LegendItemIcon)LegendItemIcon.Create(itemData, false);
			icon.enableLongTouchForDetail = false;
			result.Add(icon);
		}
		return result;
	}
    

    public string GetQualitySpriteName()
	{
		return m_QualitySpriteName;
	}

	public string GetSignFrameIconSpriteName()
	{
		return m_SignFrameIconSpriteName;
	}

	public string GetItemSpriteName()
	{
		return m_IconSpriteName;
	}

	/// <summary>
	/// A gift always counts as one.
	/// </summary>
	public int GetCount()
	{
		return 1;
	}

	/// <summary>
	/// True only for a gift built from a gift id whose table icon_layout is 1.
	/// </summary>
	public bool ItemDisplayMode()
	{
		if(m_TxtGift != null)
		{
			if(m_TxtGift.icon_layout == 1)
			{
				return true;
			}
			
			return false;
		}
		return false;


	}

}
