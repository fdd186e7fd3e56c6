/*
 * Holds one gacha reward line: its weight in the normal table and in the 4-star-up table, plus
 * both table totals. Both percentages are computed once in the constructor. The ID decides whether
 * a CharacterData or an item is built, and the other stays null.
 */
using legend.battle.logic;
using g.txt;

public class GachaRateData
{
    float m_Rate;
    float m_Rate4Up;
    int m_Weight;
    int m_Weight4Up;
    int m_AllWeight;
    int m_AllWeight4Up;
    CharacterData m_CharacterData;
    BaseTxtItemData m_ItemData;
    string m_NumGet;
    public GachaRateData(int id,string num, int weight, int weight4Up, int allWeight, int allWeight4Up)
    {
        m_Weight = weight;
        m_Weight4Up = weight4Up;

        m_AllWeight = allWeight;
        m_AllWeight4Up = allWeight4Up;

        // A zero total gives a rate of 0 instead of dividing by zero. Otherwise, for example,
        // weight 5 of a total of 200 gives 2.5, as a percent rather than a fraction.
        if (allWeight == 0)
        {
            m_Rate = 0;
        }
        else
        {
            m_Rate = weight*100.0f / allWeight;
        }

        if (allWeight4Up == 0)
        {
            m_Rate4Up = 0;
        }
        else
        {
            m_Rate4Up = weight4Up*100.0f / allWeight4Up;
        }

        // The quantity stays as text and is never parsed here.
        m_NumGet = num;

        // Exactly 1000 still builds a character, not an item.
        if (id <= 1000)
        {//由于抽奖数据 id小于1000 都是神殿士官人物 1000 以上的是记忆水晶啥的不要用错接口
			m_CharacterData = new CharacterData(id, (short)1, CharacterOwnership.Self, 0, null, false);
        }
        else
        {
			m_ItemData = BaseTxtItemData.Create(id, (short)1, false, 0);
        }

    }

    /// <summary>
    /// 概率
    /// </summary>
    public float rate
    {
        get
        {
            return m_Rate;
        }
    }

    public float rate4Up
    {
        get
        {
            return m_Rate4Up;
        }
    }

    /// <summary>
    /// 权重
    /// </summary>
    public int weight
    {
        get
        {
            return m_Weight;
        }
    }

    public int weight4Up
    {
        get
        {
            return m_Weight4Up;
        }
    }

    /// <summary>
    /// 权重总和
    /// </summary>
    public int allWeight
    {
        get
        {
            return m_AllWeight;
        }
    }

    public int allWeight4Up
    {
        get
        {
            return m_AllWeight4Up;
        }
    }

    /// <summary>
    /// 角色
    /// </summary>
    public CharacterData character
    {
        get
        {
            return m_CharacterData;
        }
    }

    /// <summary>
    /// 物品
    /// </summary>
    public BaseTxtItemData item
    {
        get
        {
            return m_ItemData;
        }
    }

    public string numGet
    {
        get {return m_NumGet;}
    }
}
