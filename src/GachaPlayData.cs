/*
 * Describes one way to play a gacha pool (step, single, ten or special): its prices, flags, and
 * daily and total limits. GachaData fills in the step fields and the rate list after construction.
 * Play counts are not stored here; playTimesToday, GetPlayTimes and GetPlayTimeForTotalLimit read
 * GameData on every call, so they follow the latest player state.
 */
using System.Collections.Generic;
using UnityEngine;


public class GachaPlayData
{
    /// <summary>
    /// Cast to int in the total-limit key, giving 0 for step through 3 for special.
    /// </summary>
    public enum PlayType
    {
        PlayStep=0,
        Play1,
        Play10,
        PlaySpecial
    }

    bool m_Available;
    bool m_OnlyGemPay;
    /// <summary>
    /// totalTimes, stepLength and isCycle are set by GachaData only for step plays; other play
    /// types keep their defaults.
    /// </summary>
    public int totalTimes;
    public int stepLength;
    int m_FirstPrice;
    int m_Price;
    PlayType m_PlayType;
    public bool isCycle;

    public bool ensure4Star;
    int m_GachaId;
    int m_Limit;
    int m_TotalLimit;

    /// <summary>
    /// Public and assigned after construction, so it is null unless GachaData attaches a list.
    /// </summary>
    public List<GachaRateData> m_GachaRateList;

    public GachaPlayData(int gachaId, PlayType playType, bool available, bool onlyGemPay, int price, int firstPrice,int limit , int totalLimit)
    {
        m_GachaId = gachaId;
        m_PlayType = playType;
        m_Available = available;
        m_OnlyGemPay = onlyGemPay;
        m_Price = price;
        m_FirstPrice = firstPrice;
        m_Limit = limit;
        m_TotalLimit = totalLimit;
    }

    /// <summary>
    /// 可用。是否可使用代币or代金券
    /// </summary>
    public bool available
    {
        get
        {
            return m_Available;
        }
    }

    /// <summary>
    /// 只能元宝支付。
    /// </summary>
    public bool onlyGemPay
    {
        get
        {
            return m_OnlyGemPay;
        }
    }
    /// <summary>
	/// 当天玩了多少次
    /// </summary>
    public int playTimesToday
    {
        get { return GameData.GetInstance().GetGachaPlayTimes(m_GachaId, m_PlayType);} 
    }
    /// <summary>
    /// 首抽价格
    /// </summary>
    public int firstPrice
    {
        get { return m_FirstPrice; } 
    }
    /// <summary>
    /// 非首抽价格
    /// </summary>
    public int price
    {
        get { return m_Price; }
    }

    /// <summary>
    /// 抽卡类型。
    /// </summary>
    public PlayType playType
    {
        get{ return m_PlayType;}
    }


    public bool hasTimesToPlayToday
    {
        get
        {
            // A limit of 0 means unlimited daily plays. Otherwise, a limit of 3 with 2 plays gives
            // true, and 3 plays gives false.
            if(m_Limit == 0)
            {
                return true;
            }
            return m_Limit - playTimesToday > 0;
        }
    }

    /// <summary>
    /// 获取玩家已经玩了的次数。
    /// </summary>
    /// <returns></returns>
    public int GetPlayTimes()
    {
        int ret = 0;
        // Both a null gachaCount map and a missing key give 0.
        if (GameData.GetInstance().Player.gachaCount == null)
        {//由于某个神奇的 bug导致玩家个人信息数据有问题
            ret = 0;
        }
        else if (GameData.GetInstance().Player.gachaCount.ContainsKey(gachaId))
        {
            ret = GameData.GetInstance().Player.gachaCount[gachaId];
        }
        return ret;
    }
    public int GetPlayTimeForTotalLimit()
    {
        int ret = 0;
        if (GameData.GetInstance().Player.gacha.totalBuyInfo != null)
        {
            // The key is the pool ID, an underscore and the numeric play type, for example pool
            // 12's ten play gives "12_2". Without an entry the count is 0.
            string key = gachaId + "_" + (int)playType;
            if (GameData.GetInstance().Player.gacha.totalBuyInfo.ContainsKey(key))
            {
                ret=GameData.GetInstance().Player.gacha.totalBuyInfo[key];
            }
        }
        return ret;
    }
    public int Limit
    {
        get { return m_Limit; } 
    }
        
    public int gachaId
    {
        get { return m_GachaId; } 
    }
    public int TotalLimit
    {
        get { return m_TotalLimit; }
    }

    public List<GachaRateData> gachaRateList
    { get { return m_GachaRateList; } }
}
