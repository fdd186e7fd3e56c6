/*
 * Holds one activity entry, either parsed from a LitJson object or built directly from values, and
 * exposes its texts, poster name and flags through read-only properties. The start and expiry
 * flags are computed once, at construction, against TimeUtil.GetNetworkTime(), so they do not
 * change later as time passes.
 */
using Libra.Unity.UI;
using System;
using LitJson;
using UnityEngine;

public class ActivityData
{
    private string m_Subject;
    private string m_Subhead;
    private string m_Brief;
    private string m_Detail;

    private bool m_IsExpired;
    private bool m_IsStart;

    private string m_ActiveDate;
    private string m_PosterName;
    private bool m_IsTop;

    private bool m_IsNew;

    public ActivityData(JsonData jsonData)
    {
        m_Subject = (string)jsonData["subject"];
        m_Subhead = (string)jsonData["subhead"];
        m_Brief = (string)jsonData["brief"];
        m_Detail = (string)jsonData["detail"];

        // The end time is optional: a missing key, a null value or an empty string all leave the
        // activity unexpired. Otherwise the value is parsed with the invariant culture, and the
        // activity counts as expired only once network time is strictly later.
        string endTime = jsonData.Keys.Contains("endtime") && jsonData["endtime"] != null ? (string)jsonData["endtime"] : null;
        if (string.IsNullOrEmpty(endTime))
        {
            m_IsExpired = false;
        }
        else
        {
            DateTime localEndTime = DateTime.Parse(endTime, System.Globalization.CultureInfo.InvariantCulture);
            m_IsExpired = TimeUtil.GetNetworkTime() > localEndTime;
        }

        // A missing or empty start time means the activity has already started. A given start time
        // counts as started when network time is equal to or later than it.
        string startTime = jsonData.Keys.Contains("starttime") && jsonData["starttime"] != null ? (string)jsonData["starttime"] : null;
        if (string.IsNullOrEmpty(startTime))
        {
            m_IsStart = true;
        }
        else
        {
            DateTime localStartTime = DateTime.Parse(startTime, System.Globalization.CultureInfo.InvariantCulture);
            m_IsStart = TimeUtil.GetNetworkTime() >= localStartTime;
        }

        // contentTime, topposter and isnew are read without a key check, so they must be present.
        // poster is checked and falls back to an empty string.
        m_ActiveDate = (string)jsonData["contentTime"];
        if (jsonData.Keys.Contains("poster"))
        {
            m_PosterName = (string)jsonData["poster"];
        }
        else
        {
            m_PosterName = string.Empty;
        }

        m_IsTop = (bool)jsonData["topposter"];
        m_IsNew = (bool)jsonData["isnew"];
    }

    /// <summary>
    /// Builds an entry directly: subhead, brief and detail stay null, and the entry is always
    /// treated as started and not expired.
    /// </summary>
    public ActivityData(string name, string data, string posterName, bool top, bool isNew)
    {
        m_Subject = name;
        m_ActiveDate = data;
        m_PosterName = posterName;
        m_IsStart = true;
        m_IsExpired = false;
        m_IsTop = top;
        m_IsNew = isNew;
    }

    public string subject { get { return m_Subject; } }
    public string subhead { get { return m_Subhead; } }
    public string brief { get { return m_Brief; } }
    public string detail { get { return m_Detail; } }

    public bool isExpired { get { return m_IsExpired; } }
    public bool isStart { get { return m_IsStart; } }

    public string activedate { get { return m_ActiveDate; } }
    public string posterName { get { return m_PosterName; } }
    public bool isTop { get { return m_IsTop; } }

    public bool isNew { get { return m_IsNew; } }
}
