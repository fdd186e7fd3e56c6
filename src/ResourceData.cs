/*
 * Base class for countable resources such as money. It holds a count plus the quality and item
 * sprite names given by the subclass, and reports fixed values for the sign frame sprite and the
 * display mode.
 */
using UnityEngine;

/// <summary>
/// 游戏中的数据分类，其中之一
/// 游戏资源 数据
/// </summary>
public abstract class ResourceData : IItemData
{
    #region protected var
    protected string m_QualitySpriteName;	// 品质图片名
    protected string m_ItemSpriteName;		// 物品图片名
    #endregion

    #region private var
    private int m_Count;					// 数量
    #endregion

    #region public func
    public ResourceData(int count, string qualitySpriteName, string itemSpriteName)
    {
        m_Count = count;
        m_QualitySpriteName = qualitySpriteName;
        m_ItemSpriteName = itemSpriteName;
    }

    public string GetSignFrameIconSpriteName()
    {
        return "materialicon_qita";
    }

    public int GetCount()
    {
        return m_Count;
    }

    /// <summary>
    /// 查看物品系统是否以图标形式展现
    /// </summary>
    public bool ItemDisplayMode()
    {
        return false;
    }

    public string GetQualitySpriteName()
    {
        return m_QualitySpriteName;
    }

    public string GetItemSpriteName()
    {
        return m_ItemSpriteName;
    }

    /// <summary>
    /// Merges counts only when both objects have exactly the same runtime type. MoneyData plus
    /// MoneyData adds the other count and returns true. MoneyData plus another subclass returns
    /// false and leaves this count unchanged.
    /// </summary>
    public bool Add(ResourceData another)
    {
        if (this.GetType() == another.GetType())
        {
            m_Count += another.m_Count;
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion
}
