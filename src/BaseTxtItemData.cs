/*
 * Wraps a server item record (PItem) with its static table row, exposing localized text, price,
 * rarity, stacking and sprite data for display. The constructor looks up the row by itemId and
 * caches a MakeUpData and a "new" flag, which RefreshNew re-reads later. The static Create
 * overloads return EquipmentData for equipment rows and NormalItemData for other rows. The
 * remaining statics convert lists and dictionaries and sum prices.
 */
using System;
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;
using static g.txt.TXTFactory;
using legend.battle.logic;
using Libra.Unity.UI;

public abstract class BaseTxtItemData : IItemData
{
    public int linkId;
	public int linkIndex;

	private TXTbaseitem m_TxtBaseItem;
	private PItem m_PItem;
	private MakeUpData m_MakeUpData;
	private bool m_IsNew;

	/// <summary>
	/// Runs before any subclass constructor body, so MakeUpData.Create receives this object while
	/// subclass fields are still unset.
	/// </summary>
	public BaseTxtItemData (PItem pItem)
	{
		m_PItem = pItem;
		m_TxtBaseItem = ItemReader.GetInstance().GetTable(pItem.itemId);
		m_MakeUpData = MakeUpData.Create(this);
		m_IsNew = GameData.GetInstance().IsThisItemNew(pItem.id);
	}

	public int id
	{
		get {
			return m_PItem.id;
		}
	}

	public int itemid
	{
		get {
			return m_TxtBaseItem.item_id;
		}
	}

	public int effectGold
	{
		get
		{
			return m_TxtBaseItem.effect_gold;
		}
	}

	public string name
	{
		get {
			return LocalizationManager.GetInstance().GetString(m_TxtBaseItem.name);
		}
	}

	public string desc
	{
		get {
			return LocalizationManager.GetInstance().GetString(m_TxtBaseItem.description);
		}		
	}

	public ConstantItemType itemType
	{
		get {
			return (ConstantItemType)m_TxtBaseItem.type;
		}
	}

	public int price
	{
		get {
			return m_TxtBaseItem.price;
		}
	}

	public ConstantItemRare rare
	{
		get {
			return (ConstantItemRare)m_TxtBaseItem.rare;
		}
	}

	public virtual short expSupply
	{
		get {
			return m_TxtBaseItem.exp;
		}
	}

	/// <summary>
	/// A max_stack of 0 or 1 means the item is not stackable.
	/// </summary>
	public bool isCanStack
	{
		get {
			return m_TxtBaseItem.max_stack > 1;
		}
	}

	public MakeUpData makeUpData
	{
		get {
			return m_MakeUpData;
		}
	}

	public short source1
	{
		get {
			return m_TxtBaseItem.search_1;
		}
	}

	public short source2
	{
		get {
			return m_TxtBaseItem.search_2;
		}
	}

	public short source3
	{
		get {
			return m_TxtBaseItem.search_3;
		}
	}

	public virtual bool isNew
	{
		get {
			return m_IsNew;
		}
	}

	public PItem PItem
	{
		get {return m_PItem;}
	}

	public void RefreshNew()
	{
		m_IsNew = GameData.GetInstance().IsThisItemNew(m_PItem.id);
	}

	public virtual string GetQualitySpriteName()
	{
		return ConstantData.GetQualitySpriteName(rare);
	}

	public string GetSignFrameIconSpriteName()
	{
		return ConstantData.GetSignFrameIconSpriteName(itemType);
	}

	/// <summary>
	/// Only TXTitem rows carry icon_layout; every other table type returns false.
	/// </summary>
	public bool ItemDisplayMode()
	{
		if(m_TxtBaseItem is TXTitem)
		{
			TXTitem item = (TXTitem)m_TxtBaseItem;
			return item.icon_layout;
		}
		return false;
		

	}

	/// <summary>
	/// Concatenating with an empty string turns the table's icon value into its string form.
	/// </summary>
	public string GetItemSpriteName()
	{
		return string.Empty + m_TxtBaseItem.icon;
	}

	public int GetCount()
	{
		return m_PItem.num;
	}



	/// <summary>
	/// Takes over the other item's record, table row and MakeUpData, but keeps this object's
	/// linkId, linkIndex and new flag.
	/// </summary>
	public void Replace(BaseTxtItemData data)
	{
		m_PItem = data.m_PItem;
		m_TxtBaseItem = data.m_TxtBaseItem;
		m_MakeUpData = data.m_MakeUpData;
	}

	/// <summary>
	/// Two wrappers are equal when their PItem records are equal, whatever their subclass.
	/// </summary>
	public override bool Equals (object obj)
	{
		if (obj is BaseTxtItemData)
		{
			BaseTxtItemData bd = (BaseTxtItemData)obj;
			return m_PItem.Equals(bd.m_PItem);
		}
		return false;
	}

	/// <summary>
	/// The record is copied first so the clone can change without touching this item's PItem;
	/// Create then picks the subclass again from the table.
	/// </summary>
	public BaseTxtItemData Clone()
	{
		PItem pItem = new PItem();
		pItem.copyfrom(m_PItem);
		return Create(pItem);
	}

	/// <summary>
	/// Returns null when no table row exists for the item id, so callers must handle null.
	/// </summary>
	public static BaseTxtItemData Create(PItem item)
	{
		TXTbaseitem txt = ItemReader.GetInstance().GetTable(item.itemId);
		if (txt == null)
		{
			return null;
		}
		else if (txt is TXTequipment)
		{
			return new EquipmentData(item);
		}
		else
		{
			return new NormalItemData(item);
		}
	}



	/// <summary>
	/// Builds a fresh record; the level is 1 unless lvMax asks for the equipment maximum level, and
	/// id defaults to 0.
	/// </summary>
	public static BaseTxtItemData Create(int itemId, short num, bool lvMax = false, int id = 0)
	{
		PItem item = new PItem();
		item.itemId = itemId;
		item.num = num;
        item.id = id;
		item.lv = (sbyte)(lvMax ? EquipmentUpgradeExpReader.GetInstance().GetEquipmentMaxLevel() : 1);
		return Create(item);
	}

	/// <summary>
	/// Keeps the order and length of the input; entries for unknown item ids become null.
	/// </summary>
	public static List<BaseTxtItemData> Create(List<PItem> itemList)
	{
		List<BaseTxtItemData> result = new List<BaseTxtItemData>();
		foreach (PItem pItem in itemList)
		{
			result.Add(Create(pItem));
		}
		return result;
	}

	public static List<BaseTxtItemData> Transfer(List<EquipmentData> equipmentList)
	{
		List<BaseTxtItemData> result = new List<BaseTxtItemData>();
		foreach (EquipmentData eData in equipmentList)
		{
			result.Add(eData);
		}
		return result;
	}

	public static List<BaseTxtItemData> Transfer(List<NormalItemData> equipmentList)
	{
		List<BaseTxtItemData> result = new List<BaseTxtItemData>();
		foreach (NormalItemData eData in equipmentList)
		{
			result.Add(eData);
		}
		return result;
	}

	/// <summary>
	/// Throws InvalidCastException if any key is not a NormalItemData.
	/// </summary>
	public static Dictionary<NormalItemData, int> TransferToNormalItem(
		Dictionary<BaseTxtItemData, int> itemDic)
	{
		Dictionary<NormalItemData, int> dic = new Dictionary<NormalItemData, int>();
		foreach(var o in itemDic)
		{
			dic.Add((NormalItemData)o.Key, o.Value);
		}

		return dic;
	}



	/// <summary>
	/// Adds up the unit price of each entry without multiplying by count, so prices 30 and 50 give
	/// 80; an empty list gives 0.
	/// </summary>
	public static int CalPrice(List<BaseTxtItemData> itemDataList)
	{
		int price = 0;
		foreach (BaseTxtItemData itemData in itemDataList)
		{
			price += itemData.price;
		}
		return price;
	}

	/// <summary>
	/// Puts the single item in a list so it goes through the same summing path.
	/// </summary>
	public static int CalPrice(BaseTxtItemData itemData)
	{
		List<BaseTxtItemData> itemDataList = new List<BaseTxtItemData>();
		itemDataList.Add(itemData);
		return CalPrice(itemDataList);
	}

}
