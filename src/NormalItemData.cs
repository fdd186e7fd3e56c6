/*
 * Item data for PItems whose table row is a TXTitem, exposing that row's stat increments,
 * skill-point fields and use flag.
 */
using UnityEngine;
using com.tellaren.legend.net.protocol;
using static g.txt.TXTFactory;
using legend.battle.logic;

/// <summary>
/// TXTitem类型或以其他类型继承TXTitem类型的物品 数据
/// </summary>
public class NormalItemData : BaseTxtItemData
{
    #region private var
    private TXTitem m_TxtItem;          // 物品 数据
    #endregion

    #region public func
    public NormalItemData(PItem pItem) : base(pItem)
    {
        // The table row is cast to TXTitem; IsNormalItemData can be called first to confirm the
        // row has that type.
        m_TxtItem = (TXTitem)ItemReader.GetInstance().GetTable(pItem.itemId);
    }

    public static bool IsNormalItemData(PItem pItem)
    {
        TXTbaseitem baseTxtItem = ItemReader.GetInstance().GetTable(pItem.itemId);
        // Returns false for any other row type and for a missing row, since the is test fails on
        // null.
        return baseTxtItem is TXTitem;
    }
    #endregion

    #region properties

    public int hpInc
    {
        get { return m_TxtItem.enc_hp; }
    }

    public int strInc
    {
        get { return m_TxtItem.enc_str; }
    }

    public int defInc
    {
        get { return m_TxtItem.enc_def; }
    }

    public int intInc
    {
        get { return m_TxtItem.enc_int; }
    }

    public int resInc
    {
        get { return m_TxtItem.enc_res; }
    }

    public bool isCanSell
    {
        // An item is sellable whenever the base class price is positive.
        get { return price > 0; }
    }

    public int skillPoint
    {
        get { return m_TxtItem.skill_point; }
    }

    public ConstantItemSkillPointType skillPointType
    {
        get { return (ConstantItemSkillPointType)m_TxtItem.skill_point_type; }
    }

    /// <summary>
    /// 是否可使用
    /// </summary>
    public bool isCanUse
    {
        // Any nonzero use_effect value makes the item usable.
        get { return m_TxtItem.use_effect != 0; }
    }
    #endregion
}
