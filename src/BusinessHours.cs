/*
 * Sorts a clock time into before, during or after an opening window parsed from an "H:MM-H:MM"
 * string. Both ends become DateTimes that carry only hours and minutes on the default date, so
 * GetHourType treats a start that is not earlier than the end as a window running past midnight.
 */
using System;

public class BusinessHours {

    public enum HourType {
        Ahead,//早
        Busy,//营业时间
        Closed//关闭时间
    }

    private DateTime m_StartTime;
    private DateTime m_EndTime;

    //str 9:00-13:20
    public BusinessHours(string timeStr) {
        // Splitting on '-' must yield two parts; without a dash, index 1 does not exist and the
        // constructor throws.
        string[] spiltTime = timeStr.Split('-');
        m_StartTime = _CreateDateTime(spiltTime[0]);
        m_EndTime = _CreateDateTime(spiltTime[1]);
    }

    public HourType GetHourType(int hour, int min) {
        //同一天
        if (m_StartTime < m_EndTime) {
            // For 9:00-13:20, 8:59 is Ahead, 13:20 is still Busy because the end minute counts as
            // open, and 13:21 is Closed.
            if (hour < m_StartTime.Hour || (hour == m_StartTime.Hour && min < m_StartTime.Minute))
                return HourType.Ahead;
            else if (hour > m_EndTime.Hour || (hour == m_EndTime.Hour && min > m_EndTime.Minute))
                return HourType.Closed;
            else return HourType.Busy;
        } else {//跨一天
            if ((hour < m_StartTime.Hour && hour > m_EndTime.Hour) || (hour == m_StartTime.Hour && min < m_StartTime.Minute))
                return HourType.Ahead;
            else if ((hour > m_EndTime.Hour && hour < m_StartTime.Hour) || (hour == m_EndTime.Hour && min > m_EndTime.Minute))
                return HourType.Closed;
            else return HourType.Busy;
        }
    }

    //str 9:00 to datetime
    private DateTime _CreateDateTime(string timeStr) {
        string[] strArr = timeStr.Split(':');
        int hour = int.Parse(strArr[0]);
        int min = int.Parse(strArr[1]);

        DateTime time = new DateTime();
        time = time.AddHours(hour);
        time = time.AddMinutes(min);

        return time;
    }

}
