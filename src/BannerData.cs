/*
 * Describes one banner: a poster image name and URL, an arbitrary param object, and start and
 * expiry flags. The two value constructors always mark the banner started and unexpired. The JSON
 * constructor computes both flags once from timestamps against network time.
 */
using Libra.Unity.UI;
using System;
using LitJson;
using UnityEngine;
using Drarador.Unity.UI;

public class BannerData
{
    private string m_PosterName;
    private string m_PosterUrl;
    private object m_Param;

    private bool b_Start;
    private bool b_Expired;

    public BannerData(string posterUrl, string posterName, object param = null)
    {
        m_PosterUrl = posterUrl;
        m_PosterName = posterName;
        m_Param = param;
        b_Start = true;
        b_Expired = false;
    }

    /// <summary>
    /// SplitImgUrl returns the image name at index 0 and its URL at index 1.
    /// </summary>
    public BannerData(string fullUrl, object param = null)
    {
        string[] imgInfo = RichTextManager.SplitImgUrl(fullUrl);
        m_PosterName = imgInfo[0];
        m_PosterUrl = imgInfo[1];
        m_Param = param;
        b_Start = true;
        b_Expired = false;
    }

    /// <summary>
    /// edate and sdate are timestamps converted by TimeUtil.CalTimeByStamp. The banner is expired
    /// when network time is strictly after the end, and started only when strictly after the start,
    /// so exactly at the start time it still counts as not started.
    /// </summary>
    public BannerData(JsonData jsonData)
    {
        // 有效期
        long edate = (long)jsonData["edate"];
        DateTime date = TimeUtil.CalTimeByStamp(edate);
        b_Expired = TimeUtil.GetNetworkTime() > date;

        // 开始
        long sdate = (long)jsonData["sdate"];
        date = TimeUtil.CalTimeByStamp(sdate);
        Debug.Log("start time " + date);
        b_Start = TimeUtil.GetNetworkTime() > date;

        // 回调
        if (jsonData.Keys.Contains("link"))
        {
            // link is optional; without it param stays null.
            m_Param = (string)jsonData["link"];
        }

        // 图片
        string[] imgInfo = RichTextManager.SplitImgUrl((string)jsonData["url"]);
        m_PosterName = imgInfo[0];
        m_PosterUrl = imgInfo[1];
    }

    public string posterName { get { return m_PosterName; } }
    public string posterUrl { get { return m_PosterUrl; } }
    public object param { get { return m_Param; } }
    public bool isStart { get { return b_Start; } }
    public bool isExpired { get { return b_Expired; } }
}
