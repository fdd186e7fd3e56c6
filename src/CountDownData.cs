using System;

/// <summary>
/// A countdown to a moment in network time (TimeUtil.GetNetworkTime): whether it is over, and the
/// time left as text, e.g. "05:03:09" or, from one day up, "2 days 5 hours".
/// </summary>
public class CountDownData
{
    private DateTime m_EndTime;

    public CountDownData(DateTime endTime)
    {
        m_EndTime = endTime;
    }

    /// <summary>
    /// Ends the given number of seconds after the current network time.
    /// </summary>
    public CountDownData(float seconds)
    {
        m_EndTime = TimeUtil.GetNetworkTime().AddSeconds(seconds);
    }

    private int remainingSeconds
    {
        get
        {
            double seconds = (m_EndTime - TimeUtil.GetNetworkTime()).TotalSeconds;
            return seconds <= 0 ? 0 : (int)Math.Ceiling(seconds);
        }
    }

    public bool isTimeUp
    {
        get { return remainingSeconds <= 0; }
    }

    /// <summary>
    /// Hours:minutes:seconds; the hours are not capped at 24.
    /// </summary>
    public string remainingTimeStr
    {
        get
        {
            int seconds = remainingSeconds;
            return (seconds / 3600).ToString("00") + ":" + (seconds % 3600 / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
        }
    }

    /// <summary>
    /// Days and hours once a day or more is left, otherwise the same as remainingTimeStr.
    /// </summary>
    public string remainingTimeStrContainsDay
    {
        get
        {
            int seconds = remainingSeconds;
            if (seconds / 86400 > 0)
            {
                return LocalizationManager.GetInstance().GetString("${LOC_DAY}", seconds / 86400)
                    + LocalizationManager.GetInstance().GetString("${LOC_HOUR}", seconds % 86400 / 3600);
            }
            return remainingTimeStr;
        }
    }
}
