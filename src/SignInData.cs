/*
 * Pairs a sign-in day number with the GiftData granted for it, along with fixed animator trigger,
 * animator state and background sprite names for the sign-in UI. Each of the three constructors
 * builds the gift from a different source: a sign table row's gift id, a GiftData passed in
 * directly, or a seven-day table row.
 */
using UnityEngine;
using com.tellaren.legend.net.protocol;
using static g.txt.TXTFactory;

/// <summary>
/// 签到数据
/// </summary>
public class SignInData
{
    #region private var
    private sbyte m_Day;
    private GiftData m_GiftData;
    #endregion

    #region property
    public int day
    {
        // The sbyte day widens to int for callers.
        get { return m_Day; }
    }

    public GiftData giftData 
    {
        get { return m_GiftData; }
    }

    #region UI property
    /// <summary>
    /// 完成签到动画
    /// 静态指定让图标呈完成签到状态
    /// </summary>
    public string staticAnimTrigger
    {
        get { return "Checked"; }
    }

    /// <summary>
    /// 普通动画
    /// 静态指定让图标呈普通状态
    /// </summary>
    public string normalAnimTrigger
    {
        get { return "Normal"; }
    }

    /// <summary>
    /// 完成签到动画
    /// 动态播放一次签到效果
    /// </summary>
    public string dynamicAnimTrigger
    {
        get { return "Checking"; }
    }

    public string bgSpriteName
    {
        get { return "reward_02"; }
    }

    public string alreadySignInbgSpriteName
    {
        get { return "reward_03"; }
    }

    /// <summary>
    /// 动画动态播放的Animator的State名称
    /// </summary>
    public string dynamicAnimState
    {
        // This is an Animator state name, separate from the three trigger names.
        get { return "Check"; }
    }
    #endregion
    #endregion

    #region function
    /// <summary>
    /// 连续签到
    /// </summary>
    /// <param name="txtSign">txt数据</param>
    /// <param name="day">已经签到天数</param>
    public SignInData(TXTsign txtSign, sbyte day)
    {
        // Only giftid is read from the sign row, and a new GiftData is built from it.
        m_GiftData = new GiftData(txtSign.giftid);
        m_Day = day;
    }

    /// <summary>
    /// 累积签到
    /// </summary>
    /// <param name="data">服务器的数据</param>
    /// <param name="day">已经签到天数</param>
    public SignInData(GiftData data, sbyte day)
    {
        m_GiftData = data;
        m_Day = day;
    }

    /// <summary>
    /// 七天签到
    /// </summary>
    public SignInData(TXT7days txt7Days, sbyte day)
    {
        m_GiftData = new GiftData(txt7Days);
        m_Day = day;
    }
    #endregion
}
