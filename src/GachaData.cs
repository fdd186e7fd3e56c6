/*
 * Parses gacha pool definitions from a JSON array and keeps only pools whose start time has passed
 * and whose end time has not. Each pool gets a button image split into a name and a URL, plus a
 * list of banner cards. Step modes (stepup, stepup_cycle) get a sequence of step plays. Other
 * modes get single, ten and special plays, with the shared rate list attached only to the ten
 * play. Rate arrays hold flat groups of four values, and their weight totals are summed first so
 * each GachaRateData can compute its percentage. CreateTicket builds an otherwise empty
 * ticket-type pool, and AllGachaOutOfLimit checks each play's limits against counts held in
 * GameData.
 */
using System.Collections.Generic;
using LitJson;
using legend.battle.logic;
using g.txt;
using UnityEngine;

/// <summary>
/// 抽奖数据
/// </summary>
public class GachaData
{
    public enum GachaType
    {
        CharacterAndItems,
        GachaTicket,
    }

    int m_Id;
    GachaType m_GachaType;
    //抽奖按钮图片
    string m_BtnImgName;
    string m_BtnImgUrl;
    //UI轮播图列表
    List<GachaDetailData> m_GachaDetailList;
    //单抽
    GachaPlayData m_GachaPlay1;
    //十连
    GachaPlayData m_GachaPlay10;
    //特殊抽奖
    GachaPlayData m_GachaPlaySpecial;

    /// <summary>
    /// Filled only in step modes; it stays null for every other mode and for ticket pools.
    /// </summary>
    public GachaPlayData[] m_GachaPlayStep;

    //抽卡概率列表
    List<GachaRateData> m_GachaRateList;
    //是否过期
    bool m_IsExpired;
    //是否开始
    bool m_IsStart;

    /// <summary>
    /// Private: instances come only from CreateListFromJson or CreateTicket.
    /// </summary>
    GachaData(JsonData jsonData)
    {
        m_Id = (int)jsonData["id"];

        string iconData = (string)jsonData["btnURL"];
        // The first element becomes the name and the second the URL, so the split must yield at
        // least two parts.
        string[] iconSplit = Drarador.Unity.UI.RichTextManager.SplitImgUrl(iconData);
        m_BtnImgName = iconSplit[0];
        m_BtnImgUrl = iconSplit[1];
        m_GachaDetailList = new List<GachaDetailData>();
        JsonData bannerList = jsonData["bannerList"];
        for (int i = 0, imax = bannerList.Count; i < imax; ++i)
        {
            GachaDetailData gdd = new GachaDetailData((string)bannerList[i]);
            m_GachaDetailList.Add(gdd);
        }
        UnityEngine.Debug.Log(jsonData);
        //获取卡池抽取算法 mode
        string mode = (string)jsonData["mode"];
        //单抽定价
        int st1price = (int)jsonData["st1_price"];
        // Optional key: when st1_firstPrice is absent, the first-play price equals the normal
        // price. The same rule applies to st2 and st3 below.
        int st1FirstPrice = jsonData.Keys.Contains("st1_firstPrice") ? (int)jsonData["st1_firstPrice"] : st1price;
        //十连定价
        int st2price = (int)jsonData["st2_price"];
        int st2FirstPrice = jsonData.Keys.Contains("st2_firstPrice") ? (int)jsonData["st2_firstPrice"] : st2price;
        //特抽定价
        int st3price = (int)jsonData["st3_price"];
        int st3FirstPrice = jsonData.Keys.Contains("st3_firstPrice") ? (int)jsonData["st3_firstPrice"] : st3price;
        //是否保底4星
        bool ensure = (bool)jsonData["st2_ensure"];

        //阶梯十连 求出次数
        if (mode == "stepup"||mode == "stepup_cycle")
        {
            //记录当前保底进度
            int wantIndex = -1;
            int buyStepTimes = 0;
            if (GameData.GetInstance().Player.gacha.buyInfoKeys != null)
            {
                // buyInfoKeys and buyInfoValues are parallel arrays, and this pool's key is its id
                // plus "_0", for example id 12 gives "12_0". The loop has no break, so the last
                // match wins, and with no match buyStepTimes stays 0.
                for (int i = 0; i < GameData.GetInstance().Player.gacha.buyInfoKeys.Length; i++)
                {
                    if (GameData.GetInstance().Player.gacha.buyInfoKeys[i] == m_Id + "_0")
                    {
                        wantIndex = i;
                    }
                }

                //已购买次数
                if (wantIndex != -1)
                {
                    buyStepTimes = GameData.GetInstance().Player.gacha.buyInfoValues[wantIndex];
                }
            }
            //获取length
            JsonData stepUpContent = jsonData ["step_up_content"];
            //阶梯限制
            int stepUpLimit = (int)jsonData ["step_up_limit"];
            int length = stepUpContent.Count;
            // One play per step_up_content element. Each step uses its own price as both first and
            // normal price, the shared step_up_limit, a total limit of 0, and is always marked
            // available.
            m_GachaPlayStep = new GachaPlayData[length];
            for (int i = 0; i < length; i++)
            {
                m_GachaPlayStep [i] = new GachaPlayData(m_Id, GachaPlayData.PlayType.PlayStep, true, (bool)stepUpContent[i]["onlyPayGem"],
                    (int)stepUpContent[i]["price"], (int)stepUpContent[i]["price"], stepUpLimit, 0);
                m_GachaPlayStep [i].stepLength = (int)stepUpContent [i] ["count"];

                if (mode == "stepup_cycle") {
                    m_GachaPlayStep [i].isCycle = true;
                } else {
                    m_GachaPlayStep [i].isCycle = false;
                }

                // Every step stores the step count, for example 3 steps gives totalTimes 3 on
                // each.
                m_GachaPlayStep [i].totalTimes = length;
                int allWeight = 0;
                int allWeight4Up = 0;
                m_GachaPlayStep [i].m_GachaRateList = new List<GachaRateData> ();
                JsonData library = stepUpContent [i] ["rate_info"];
                // rate_info holds groups of four: ID, count text, weight and 4-star-up weight. The
                // first pass sums both weight columns so the second pass can give each entry its
                // share. For example, weights 10 and 30 give a total of 40 and rates of 25% and
                // 75%. Weights must be JSON numbers here because of the int casts.
                for (int j = 0, jmax = library.Count; j < jmax; j += 4) {
                    allWeight = allWeight + (int)library [j + 2];
                    allWeight4Up = allWeight4Up + (int)library [j + 3];
                }
                for (int j = 0, jmax = library.Count; j < jmax; j += 4) {
                    m_GachaPlayStep [i].m_GachaRateList.Add (new GachaRateData (int.Parse (library [j].ToString ()),
                        (string)library [j + 1], int.Parse (library [j + 2].ToString ()), int.Parse (library [j + 3].ToString ()), allWeight, allWeight4Up));
                }
            }
        }
        else   //非阶梯十连
        {
            // Each play takes its type flag as available, plus the gem-only flag, prices, daily
            // limit and total limit, all from the st1, st2 or st3 keys.
            m_GachaPlay1 = new GachaPlayData(m_Id, GachaPlayData.PlayType.Play1, (bool)jsonData["st1_type"], (bool)jsonData["st1_onlyPayGem"], st1price, st1FirstPrice, (int)jsonData["st1_limit"], (int)jsonData["st1_total_limit"]);
            m_GachaPlay10 = new GachaPlayData(m_Id, GachaPlayData.PlayType.Play10, (bool)jsonData["st2_type"], (bool)jsonData["st2_onlyPayGem"], st2price, st2FirstPrice, (int)jsonData["st2_limit"], (int)jsonData["st2_total_limit"]);
            m_GachaPlaySpecial = new GachaPlayData(m_Id, GachaPlayData.PlayType.PlaySpecial, (bool)jsonData["st3_type"], (bool)jsonData["st3_onlyPayGem"], st3price, st3FirstPrice, (int)jsonData["st3_limit"], (int)jsonData["st3_total_limit"]);
            // Only the ten play carries the 4-star guarantee flag.
            m_GachaPlay10.ensure4Star = ensure;
            m_GachaRateList = new List<GachaRateData>();
            //求出权重
            int allWeight = 0;
            int allWeight4Up = 0;

            JsonData library = jsonData["library"];
            // Same groups of four as the step path, except every element here must be a JSON
            // string because each one is cast to string before parsing. The array length is
            // expected to be a multiple of four.
            for (int i = 0, imax = library.Count; i < imax; i += 4)
            {
                allWeight += int.Parse((string)library[i + 2]);
                allWeight4Up += int.Parse((string)library[i + 3]);
            }
            for (int i = 0, imax = library.Count; i < imax; i += 4)
            {
                m_GachaRateList.Add(new GachaRateData(int.Parse((string)library[i]),(string)library[i+1], int.Parse((string)library[i+2]), int.Parse((string)library[i+3]), allWeight, allWeight4Up));
            }
            // Only the ten play receives the rate list; the single and special plays keep a null
            // rate list.
            m_GachaPlay10.m_GachaRateList = m_GachaRateList;
        }

   
        string edate = (string)jsonData["edate"];
        // Both dates are parsed using the invariant culture, and both flags are fixed at construction
        // time, not re-checked later.
        m_IsExpired = TimeUtil.GetNetworkTime() > System.DateTime.Parse(edate, System.Globalization.CultureInfo.InvariantCulture);
        string sdate = (string)jsonData["sdate"];
        m_IsStart = TimeUtil.GetNetworkTime() > System.DateTime.Parse(sdate, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Leaves id 0, all plays null and both flags false; only the two lists are created.
    /// </summary>
    GachaData()
    {
        m_GachaDetailList = new List<GachaDetailData>();
        m_GachaRateList = new List<GachaRateData>();
    
    }

    /// <summary>
    /// 抽奖ID
    /// </summary>
    public int id
    {
        get
        {
            return m_Id;
        }
    }

    /// <summary>
    /// Only CreateTicket sets this field, so pools parsed from JSON keep the default
    /// CharacterAndItems.
    /// </summary>
    public GachaType gachaType
    {
        get
        {
            return m_GachaType;
        }
    }

    /// <summary>
    /// 抽卡按钮图片
    /// </summary>
    public string btnImgName
    {
        get
        {
            return m_BtnImgName;
        }
    }

    public string btnImgUrl
    {
        get
        {
            return m_BtnImgUrl;
        }
    }

    /// <summary>
    /// 抽奖卡面
    /// </summary>
    public List<GachaDetailData> gachaDetailList
    {
        get
        {
            return m_GachaDetailList;
        }
    }

    /// <summary>
    /// 单抽
    /// </summary>
    public GachaPlayData gachaPlay1
    {
        get
        {
            return m_GachaPlay1;
        }
    }

    /// <summary>
    /// 十连抽
    /// </summary>
    public GachaPlayData gachaPlay10
    {
        get
        {
            return m_GachaPlay10;
        }
    }

    /// <summary>
    /// 特殊抽奖
    /// </summary>
    public GachaPlayData gachaPlaySpecial
    {
        get
        {
            return m_GachaPlaySpecial;
        }
    }

    /// <summary>
    /// 抽卡概率
    /// </summary>
    public List<GachaRateData> gachaRateList
    {
        get
        {
            return m_GachaRateList;
        }
    }
    /// <summary>
    /// 是否过期
    /// </summary>
    public bool isExpired
    {
        get
        {
            return m_IsExpired;
        }
    }
    /// <summary>
    /// 是否开始。
    /// </summary>
    public bool isStart
    {
        get
        {
            return m_IsStart;
        }
    }

    /// <summary>
    /// 所有的抽奖 都被次数限制了
    /// </summary>
    public bool AllGachaOutOfLimit()
    {
        // ret means "something is still playable". It starts true only for a ticket pool while the
        // player holds any gacha tickets.
        bool ret = gachaType == GachaType.GachaTicket && GameData.GetInstance().GetGachaTickets().Count > 0;
        if (gachaPlay1 != null)
        {
            // With a positive total limit, the play counts as open only while its tracked
            // purchases are below that limit, whatever available says. For example, a limit of 5
            // with 5 purchases means closed. With a limit of 0 or less, available alone decides.
            if(gachaPlay1.TotalLimit >0)
            {
                int playTotalTimes = gachaPlay1.GetPlayTimeForTotalLimit();
                if (playTotalTimes < gachaPlay1.TotalLimit)
                {
                    ret = true;
                }
            }
            else if (gachaPlay1.available)
            {
                ret = true;
            }
        }
        if (gachaPlay10 != null)
        {
            if(gachaPlay10.TotalLimit >0)
            {
                int playTimes = gachaPlay10.GetPlayTimeForTotalLimit();
                if (playTimes < gachaPlay10.TotalLimit)
                {
                    ret = true;
                }
            }
            else if (gachaPlay10.available)
            {
                ret = true;
            }
        }
        if (gachaPlaySpecial != null)
        {
            if(gachaPlaySpecial.TotalLimit>0)
            {
                int playTimes = gachaPlaySpecial.GetPlayTimeForTotalLimit();
                if (playTimes < gachaPlaySpecial.TotalLimit)
                {
                    ret = true;
                }
            }
            else if (gachaPlaySpecial.available)
            {
                ret = true;
            }
        }

        // Inverted, so it returns true only when no play is open and no ticket applies. A
        // step-mode pool, whose three plays are null, therefore reports true.
        return !ret;
    }

    public static List<GachaData> CreateListFromJson(string json)
    {
        UnityEngine.Debug.Log("Gacha Data " + json);
        List<GachaData> ret = new List<GachaData>();
        JsonData datas = LitJson.JsonMapper.ToObject(json);
        for (int i = 0, imax = datas.Count; i < imax; ++i)
        {
            GachaData data = new GachaData(datas[i]);
            // Pools outside their active window are dropped here, so callers never see not-started
            // or expired entries.
            if (data.isStart && !data.isExpired)
            {
                ret.Add(data);
            }
        }
        return ret;
    }

    public static GachaData CreateTicket()
    {
        GachaData gachaData = new GachaData();
        gachaData.m_GachaType = GachaType.GachaTicket;
        return gachaData;
    }
}
