/*
 * Keeps a static copy of server time in milliseconds since 1970 and a millisecond offset, and
 * derives every network DateTime from them by adding the offset to the stamp. Update must be
 * called with fresh server time. Each call also runs the registered daily or weekly tasks whose
 * hour and minute match the new network time. The other helpers compare days, months and refresh
 * deadlines against that network time or convert between stamps and DateTime values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;

/// <summary>
/// 时间工具类
/// </summary>
public class TimeUtil
{
    public delegate void Callback();

    /// <summary>
    ///     时间任务信息
    /// </summary>
    private class TimeAction
    {
        public Callback CallBack { get; set; }

        /// <summary>
        /// Holds the DayOfYear of the last run. The initial 0 never matches a real DayOfYear (1 to
        /// 366), so a new task can run on its first matching minute.
        /// </summary>
        public int LastDay { get; set; }

        /// <summary>
        /// -1 means every day. Any other value is compared with (int)DayOfWeek, where Sunday is 0
        /// and Saturday is 6.
        /// </summary>
        public int dayOfWeek = -1;
    }

    // 服务器时间
    private static long k_ServerTime;

    // 补偿时间
    private static long k_OffsetMillisecond;

    // 任务列表
    private static Dictionary<DateTime, TimeAction> k_DateTimeDic = new Dictionary<DateTime, TimeAction>();

    /// <summary>
    /// 更新服务器的时间戳
    /// </summary>
    public static void Update(long serverTime, int offsetMillisecond)
    {
        // 重新设置
        k_ServerTime = serverTime;
        // The protocol factory gets the same offset, which IsSeverTimeLater reads.
        GProtocolFactory.OffsetMillisecond = offsetMillisecond;
        k_OffsetMillisecond = offsetMillisecond;

        // 更新每日任务
        var date = GetNetworkTime();
        // 没到时间
        foreach (var pairs in k_DateTimeDic)
        {
            // Callbacks run inside this enumeration, so a callback must not register, remove or
            // clear tasks, or the loop throws.
            var action = pairs.Value;

            // 当天已经执行
            if (action.LastDay == date.DayOfYear)
            {
                continue;
            }

            // 每天为单位
            if (date.Hour != pairs.Key.Hour || date.Minute != pairs.Key.Minute)
            {
                // A task fires only if Update is called during its exact minute. If no Update
                // arrives in that minute, the task waits for the next day's match.
                continue;
            }

            // 跨周
            if (action.dayOfWeek != -1)
            {
                var dayOfWeek = (int)date.DayOfWeek;
                if (action.dayOfWeek != dayOfWeek)
                {
                    continue;
                }
            }

            action.CallBack();
            // Recording the day keeps repeated Update calls within the same minute from firing the
            // task again.
            action.LastDay = date.DayOfYear;
        }
    }

    /// <summary>
    /// 是否是同一天
    /// </summary>
    public static bool IsSameDay(long time1, long time2)
    {
        var date1 = new DateTime(time1);
        var date2 = new DateTime(time2);

        // Ticks are read as plain DateTime values with no time zone conversion, and both year and
        // day of year must match.
        return date1.DayOfYear == date2.DayOfYear && date1.Year == date2.Year;
    }

    //判断服务器时间是否比传入的时间晚
    public static bool IsSeverTimeLater(long time)
    {
        long serveTime;
        var date = GetNetworkTime();

        serveTime = date.Ticks;

        DateTime time1970 = new DateTime(1970, 1, 1);
        DateTime timer = time1970.AddMilliseconds(time);
        // The caller's stamp gets the same offset that GetNetworkTime adds, so with equal offsets
        // this amounts to comparing k_ServerTime > time in milliseconds.
        time = timer.AddMilliseconds(GProtocolFactory.OffsetMillisecond).Ticks;
        
        return serveTime > time;
    }

    /// <summary>
    /// 获取从1970年开始偏移量时间
    /// </summary>
    /// <param name="stamp"></param>
    /// <returns></returns>
    public static DateTime CalTimeByStamp(long stamp)
    {
        DateTime time = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        // The result has an unspecified Kind, and the offset is the only shift applied. Example:
        // stamp 0 with an offset of 3600000 gives one hour past the epoch.
        time = time.AddMilliseconds(stamp + k_OffsetMillisecond);
        return time;
    }

    /// <summary>
    /// 获取时间的时间戳
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static long DateTimeToStamp(System.DateTime time)
    {
        System.TimeSpan toNow = time - new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        // No offset is removed, so DateTimeToStamp(CalTimeByStamp(s)) returns s plus the offset.
        // Convert.ToInt64 rounds fractional milliseconds.
        return System.Convert.ToInt64(toNow.TotalMilliseconds);
    }

    /// <summary>
    /// 是否是同一天
    /// </summary>
    /// <returns></returns>
    public static bool IsSameDay(DateTime time1, DateTime time2)
    {
        return IsSameDay(time1.Ticks, time2.Ticks);
    }

    /// <summary>
    /// 是否和当前时间是同一天
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static bool IsSameDayByNetwork(DateTime time)
    {
        var date = GetNetworkTime();

        return IsSameDay(date.Ticks, time.Ticks);
    }

    /// <summary>
    /// 服务器时间和当前时间是否是同一天
    /// </summary>
    public static bool IsSameDayByNetworkStamp(long stamp)
    {
        var date = GetNetworkTime();
        var cur = CalTimeByStamp(stamp);

        return IsSameDay(date.Ticks, cur.Ticks);
    }

    public static bool IsSameDayByNetworkStamp(DateTime dateTime)
    {
        var date = GetNetworkTime();

        return IsSameDay(date.Ticks, dateTime.Ticks);
    }

    public static bool IsSameDayByNetworkStampWithStartTime(long stamp, long startTime)
    {
        // Both instants are moved back by startTime, so the day changes startTime milliseconds
        // after midnight. The stamp is treated as already containing the offset, which is
        // subtracted before CalTimeByStamp adds it again. Example: a startTime of 5 hours makes
        // 04:59 count as the previous day.
        var date = CalTimeByStamp(k_ServerTime - startTime);
        var cur = CalTimeByStamp(stamp - k_OffsetMillisecond - startTime);

        return IsSameDay(date, cur);
    }

    public static bool IsSameMonthByNetworkStamp(DateTime dateTime)
    {
        // Copying through Ticks drops Kind, and only month and year are compared.
        var date = new DateTime(GetNetworkTime().Ticks);
        var cur = new DateTime(dateTime.Ticks);
        return date.Month == cur.Month && date.Year == cur.Year;
    }

    /// <summary>
    /// 服务器时间减去传入时长后是否仍与服务器时间是同一天
    /// </summary>
    public static bool IsNetworkStampOverTime(long time)
    {
        // Example: at a network time of 10:00, a time of 2 hours gives 08:00 and true, while 11
        // hours crosses midnight and gives false.
        var target = CalTimeByStamp(k_ServerTime - time);
        var server = CalTimeByStamp(k_ServerTime);
        return IsSameDay(target,server);
    }

    /// <summary>
    /// (服务器时间 + 偏移量)
    /// </summary>
    /// <returns></returns>
    public static DateTime GetNetworkTime()
    {
        return TimeUtil.CalTimeByStamp(k_ServerTime);
    }

    /// <summary>
    /// 检查刷新时间 
    /// </summary>
    /// <param name="lastRefreshTime"></param>
    /// <returns></returns>
    public static bool CheckRefreshTime(DateTime lastRefreshTime, float hour, int week = 0)
    {
        //星期1-7 7表示星期天
        int httime = lastRefreshTime.DayOfWeek != DayOfWeek.Sunday ? (int)lastRefreshTime.DayOfWeek : 7;

        //时间
        float lotime = (float)lastRefreshTime.TimeOfDay.TotalHours;

        //判断刷新的时间
        int curTime = week <= 0 ? (httime % 7) + 1 : week;
        //先判断刷新是星期几
        //然后在判断刷新时间
        float curHour = hour;

        // Weekdays here run from Monday 1 to Sunday 7. With week 0 or less the target is the day
        // after the last refresh, with Sunday wrapping to 1. In that case curTime never equals
        // httime, so the deadline is always the next day at hour. Example: a last refresh on
        // Wednesday at 03:00 with hour 5 gives Thursday 05:00.
        DateTime time;
        if (httime < curTime)
        {
            time = new DateTime(lastRefreshTime.Year, lastRefreshTime.Month, lastRefreshTime.Day);
            time = time.AddDays(curTime - httime).AddHours(curHour);
        }
        else if (httime > curTime)
        {
            time = new DateTime(lastRefreshTime.Year, lastRefreshTime.Month, lastRefreshTime.Day);
            // The target weekday has already passed this week, so the deadline moves ahead.
            // Example: week 1 after a Wednesday refresh adds 1 - 3 + 7 = 5 days, giving Monday at
            // hour.
            time = time.AddDays(curTime - httime + 7).AddHours(curHour);
        }
        else if (lotime < curHour)
        {
            time = new DateTime(lastRefreshTime.Year, lastRefreshTime.Month, lastRefreshTime.Day);
            // Same weekday and still before the hour, so the deadline falls later that day.
            time = time.AddDays(0).AddHours(curHour);
        }
        else
        {
            time = new DateTime(lastRefreshTime.Year, lastRefreshTime.Month, lastRefreshTime.Day);
            // Same weekday at or after the hour, so the deadline is a week later.
            time = time.AddDays(7).AddHours(curHour);
        }

        var cur = TimeUtil.GetNetworkTime();

        // True once network time has reached the deadline. The hour is added as a fraction, so 5.5
        // means 05:30.
        return cur >= time;
    }

    /// <summary>
    /// 创建服务器的时间
    /// </summary>
    /// <param name="time"></param>
    public static long GetDeltaWithNetWorkTime(System.DateTime time)
    {
        System.TimeSpan toNow = time - new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        // Positive when time is earlier than network time. Example: time at 1000 ms past the
        // epoch, with server time 5000 and offset 0, gives 4000.
        return k_ServerTime + k_OffsetMillisecond - System.Convert.ToInt64(toNow.TotalMilliseconds);
    }

    /// <summary>
    /// 获取时间的秒数不需要补偿(防止某些时间过了一天)
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static long GetDeltaWithNetWorkTimeWithoutOffset(System.DateTime time)
    {
        System.TimeSpan toNow = time - new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        // Gives the same difference measured against raw server time, without the offset.
        return k_ServerTime - System.Convert.ToInt64(toNow.TotalMilliseconds);
    }

    /// <summary>
    /// 注册任务
    /// 按周
    /// </summary>
    public static void RegisterTimeTask(int week, int hour, int min, Callback callback)
    {
        // new DateTime() is midnight of the minimum date, so only the time of day matters. An hour
        // of 24 or more rolls onto a later date, but Update matches only the resulting hour and
        // minute, so 25 runs at 01:00.
        DateTime dateTime = new DateTime();
        dateTime = dateTime.AddHours(hour);
        dateTime = dateTime.AddMinutes(min);

        RegisterTimeTask(dateTime, callback, week);
    }//每周几几点调用

    public static void RegisterTimeTask(int week, double hour, Callback callback)
    {
        DateTime dateTime = new DateTime();
        // A fractional hour sets the minutes too, so 5.5 gives 05:30.
        dateTime = dateTime.AddHours(hour);

        RegisterTimeTask(dateTime, callback, week);
    }

    /// <summary>
    /// 按天
    /// </summary>
    public static void RegisterTimeTask(int hour, int min, Callback callback)
    {
        DateTime dateTime = new DateTime();
        dateTime = dateTime.AddHours(hour);
        dateTime = dateTime.AddMinutes(min);

        RegisterTimeTask(dateTime, callback);
    }

    public static void RegisterTimeTask(double hour, Callback callback)
    {
        DateTime dateTime = new DateTime();
        dateTime = dateTime.AddHours(hour);

        RegisterTimeTask(dateTime, callback);
    }

    //每天几点调用
    public static void RegisterTimeTask(DateTime datetime, Callback callback, int dayOfWeek = -1)
    {
        // A null callback is ignored without error.
        if (callback == null)
        {
            return;
        }

        var action = new TimeAction();
        action.CallBack = callback;
        action.LastDay = 0;
        action.dayOfWeek = dayOfWeek;

        // A task at the time of one already held (another weekday's, say) gets the next free tick;
        // Update reads only the hour and minute.
        while (k_DateTimeDic.ContainsKey(datetime))
        {
            datetime = datetime.AddTicks(1);
        }
        k_DateTimeDic.Add(datetime, action);
    }

    /// <summary>
    /// 清除任务
    /// </summary>
    public static void ClearTimeTask()
    {
        k_DateTimeDic.Clear();
    }

    public static void TryClearTimeTast(DateTime datetime)
    {
        // Only the exact key is removed. A task shifted by ticks on registration is not found
        // through its original time.
        if (k_DateTimeDic.ContainsKey(datetime))
        {
            k_DateTimeDic.Remove(datetime);
        }
    }

    /// <summary>
    /// 小时转毫秒
    /// </summary>
    public static long HourToMillisecond(float hour)
    {
        // The whole-hour part is multiplied as an int before widening, so whole hours must stay
        // under 597. Example: 1.5 gives 3600000 + 1800000 = 5400000.
        long hh = (int)hour * 60 * 60 * 1000;
        long mm = (long)((hour - (int)hour) * 60 * 60 * 1000);
        return hh + mm;
    }
    
    public static void Test()
    {
    }

    //2013-11-19 11:05
    public static DateTime GetDateTime(string timeStr)
    {
        // Expects numeric parts in year-month-day hour:minute form, and seconds are set to 0.
        // Fewer than five parts, or a non-numeric part, throws.
        timeStr = timeStr.Replace(' ', '-');
        timeStr = timeStr.Replace(':', '-');
        string[] ss = timeStr.Split(new char[] { '-' });
        return new DateTime(int.Parse(ss[0]), int.Parse(ss[1]), int.Parse(ss[2]), int.Parse(ss[3]), int.Parse(ss[4]), 0);
    }

}
