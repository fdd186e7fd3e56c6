/*
 * Holds per-device settings in one lazily created instance. These are three audio volumes, whether
 * to show the announcement and banner at login with the day of year each was last read, refresh
 * times, the energy notification switch, a rule-popup flag, per-page help flags and a list of
 * announcement image names. SaveProfile and LoadProfile write and read these in one fixed binary
 * order to the file named profile. LoadProfile also pushes the loaded volumes to AudioManager.
 */
using LitJson;
using Libra.Unity;
using Libra.Unity.UI;
using System.Collections.Generic;
using System.IO;
using System;
using UnityEngine;

public class UserData
{
    /// <summary>
    /// Volumes are stored as doubles but exposed as floats; these defaults apply until LoadProfile
    /// reads saved values.
    /// </summary>
    public const double DefaultBGMValue = 0.6;                              // 默认背景音乐音量
    public const double DefaultSEValue = 0.7;                               // 默认音效音量
    public const double DefaultVoiceValue = 0.7;                            // 默认人声音量

    private static UserData k_Instance = null;                              // 单件实例
    private static string k_FileName = "profile";                           // 个人配置存放的文件名

    private double m_BGMValue = DefaultBGMValue;                            // 背景音乐音量
    private double m_SEValue = DefaultSEValue;                              // 音效音量
    private double m_VoiceValue = DefaultVoiceValue;                        // 人声音量

    public bool isAlreadyPopRule;

    private int m_LastTimeToSetShowAnnouncementWhenLogin = 0;               // 上一次设置显示今日登陆首页公告时记录的时间
    private bool m_ShowAnnouncementWhenLogin = true;                        // 设置是否显示主界面时弹窗显示公告
    private List<string> m_AnnouncementImgList = new List<string>();        // 公告图片列表

    private int m_LastTimeToSetShowBannerWhenLogin = 0;                     // 上一次设置显示今日登陆首页的Banner时记录的时间
    private bool m_ShowBannerWhenLogin = true;                              // 设置是否显示主界面中的Banner
    private List<string> m_BannerImgList = new List<string>();              // 首页中Banner的图片列表


    /// <summary>
    /// Holds one flag per help page type, sized by MaxPageNum; SaveProfile and LoadProfile both
    /// loop over that same count.
    /// </summary>
    public bool[] doNotShowHelp = new bool[(int)ConstantData.HelpPageType.MaxPageNum];

    /// <summary>
    /// 构造函数
    /// </summary>
    private UserData()
    {
    }

    /// <summary>
    /// 取得单件实例，如果实例不存在，则先创建实例
    /// </summary>
    /// <returns></returns>
    public static UserData GetInstance()
    {
        if( k_Instance == null )
        {
            k_Instance = new UserData();
        }
        return k_Instance;
    }

    /// <summary>
    /// 背景音乐音量
    /// </summary>
    public float bgmValue
    {
        get { return (float)m_BGMValue; }
        set { m_BGMValue = value; }
    }

    /// <summary>
    /// 音效音量
    /// </summary>
    public float seValue
    {
        get { return (float)m_SEValue; }
        set { m_SEValue = value; }
    }

    /// <summary>
    /// 人声音量
    /// </summary>
    public float voiceValue
    {
        get { return (float)m_VoiceValue; }
        set { m_VoiceValue = value; }
    }

    /// <summary>
    /// 最后Announcement刷新时间
    /// </summary>
    public int lastRefreshAnnouncementTime { get; set; }

    /// <summary>
    /// 是否显示Announcement
    /// </summary>
    public bool showAnnouncementWhenLogin
    {
        get
        {
            // Reading this property records today's day of year, so the next-day check below
            // compares against the last time the value was read, not the last time it was set.
            m_LastTimeToSetShowAnnouncementWhenLogin = TimeUtil.GetNetworkTime().DayOfYear;
            return m_ShowAnnouncementWhenLogin;
        }
        set { m_ShowAnnouncementWhenLogin = value; }
    }

    /// <summary>
    /// 隔天了吗
    /// </summary>
    public bool isAnotherDayAfterLastTimeToSetAnnouncement
    {
        // True whenever the current day of year differs from the one recorded by the getter.
        // Before any read or load the recorded value is 0, which no day of year equals, so it
        // starts out true.
        get { return TimeUtil.GetNetworkTime().DayOfYear != m_LastTimeToSetShowAnnouncementWhenLogin; }
    }

    /// <summary>
    /// Banner最后刷新时间
    /// </summary>
    public int lastRefreshBannerTime { get; set; }

    /// <summary>
    /// 是否显示Banner
    /// </summary>
    public bool showBannerWhenLogin
    {
        get
        {
            // Same day-of-year bookkeeping as the announcement flag, kept separately for the
            // banner.
            m_LastTimeToSetShowBannerWhenLogin = TimeUtil.GetNetworkTime().DayOfYear;
            return m_ShowBannerWhenLogin;
        }
        set { m_ShowBannerWhenLogin = value; }
    }

    /// <summary>
    /// 是否为下一天了
    /// </summary>
    public bool isAnotherDayAfterLastTimeToSetBanner
    {
        get { return TimeUtil.GetNetworkTime().DayOfYear != m_LastTimeToSetShowBannerWhenLogin; }
    }

    /// <summary>
    /// 允许体力通知
    /// </summary>
    public bool enableEnergyNotification { get; set; }

    /// <summary>
    /// 添加公告图
    /// </summary>
    public void AddAnnouncementImg(string imgName)
    {
        // Empty names and names already present are skipped, so the list holds each image name
        // once, in first-seen order.
        if (!string.IsNullOrEmpty(imgName) && !m_AnnouncementImgList.Contains(imgName))
        {
            m_AnnouncementImgList.Add(imgName);
        }
    }

    /// <summary>
    /// 清空公告图列表
    /// </summary>
    public void ClearAnnouncementImg()
    {
        m_AnnouncementImgList.Clear();
    }

    /// <summary>
    /// 获取公告图列表
    /// </summary>
    public List<string> GetAnnouncementImgList()
    {
        // Returns the live list, so changes made by the caller affect what SaveProfile writes.
        return m_AnnouncementImgList;
    }

    /// <summary>
    /// 清空Banner图列表
    /// </summary>
    public void ClearBannerImg()
    {
        m_BannerImgList.Clear();
    }

    /// <summary>
    /// 获取Banner图列表
    /// </summary>
    public List<string> GetBannerImgList()
    {
        // Returns the live list itself, not a copy.
        return m_BannerImgList;
    }

    /// <summary>
    /// 存档配置
    /// </summary>
    public void SaveProfile()
    {
        // The field order here must match LoadProfile exactly. Adding a field means adding it at
        // the same position in both methods, and a file written before such a change would then be
        // read misaligned.
        LIBFile.SavePersistentFile( k_FileName,
            delegate( BinaryWriter bw )
            {
        bw.Write(m_BGMValue);
        bw.Write(m_SEValue);
        bw.Write(m_VoiceValue);
                bw.Write(m_ShowAnnouncementWhenLogin);
        bw.Write(m_LastTimeToSetShowAnnouncementWhenLogin);
        bw.Write(lastRefreshAnnouncementTime);
        // Image names are written as a count followed by each string.
        bw.Write(m_AnnouncementImgList.Count);
        foreach(var img in m_AnnouncementImgList)
        {
            bw.Write(img);
        }
        bw.Write(enableEnergyNotification);

        bw.Write(m_ShowBannerWhenLogin);
        bw.Write(m_LastTimeToSetShowBannerWhenLogin);
        bw.Write(lastRefreshBannerTime);

        bw.Write(isAlreadyPopRule);
        // Help flags are written last, as MaxPageNum booleans in page order.
        for(int i = 0; i < (int)ConstantData.HelpPageType.MaxPageNum; ++i)
        {
            bw.Write(doNotShowHelp[i]);
        }
            }
        );
    }

    /// <summary>
    /// 读取配置
    /// </summary>
    public void LoadProfile()
    {
        LIBFile.LoadPersistentFile( k_FileName,
            delegate( BinaryReader br )
            {
        m_BGMValue = br.ReadDouble();
        m_SEValue = br.ReadDouble();
        m_VoiceValue = br.ReadDouble();
                m_ShowAnnouncementWhenLogin = br.ReadBoolean();
        m_LastTimeToSetShowAnnouncementWhenLogin = br.ReadInt32();
        lastRefreshAnnouncementTime = br.ReadInt32();
        m_AnnouncementImgList.Clear();
        int cnt = br.ReadInt32();
        for(int i = 0; i < cnt; ++i)
        {
            m_AnnouncementImgList.Add(br.ReadString());
        }
        enableEnergyNotification = br.ReadBoolean();

        m_ShowBannerWhenLogin = br.ReadBoolean();
        m_LastTimeToSetShowBannerWhenLogin = br.ReadInt32();
        lastRefreshBannerTime = br.ReadInt32();

        isAlreadyPopRule = br.ReadBoolean();
        // Loaded volumes are applied to AudioManager right away through the float properties.
        AudioManager.GetInstance().musicVolume = bgmValue;
        AudioManager.GetInstance().soundVolume = seValue;
        AudioManager.GetInstance().voiceVolume = voiceValue;

        // Flags are cleared first, then each one is overwritten by the stored value in the next
        // loop.
        for(int i = 0; i < (int)ConstantData.HelpPageType.MaxPageNum; ++i)
        {
            doNotShowHelp[i] = false;
        }
         
        for(int i = 0; i < (int)ConstantData.HelpPageType.MaxPageNum; ++i)
        {
            doNotShowHelp[i] = br.ReadBoolean();
        }

            }
        );
    }
}
