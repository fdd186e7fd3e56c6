using System;
using Xunit;

namespace Legend.Tests
{
	[Collection("Engine")]
	public class TimeTests
	{
		/// <summary>A shop's refresh countdown runs on the server time the client was last given.</summary>
		[Fact]
		public void CountDownRunsOnServerTime()
		{
			DateTime now = new DateTime(2026, 1, 1, 10, 0, 0);
			TimeUtil.Update(TimeUtil.DateTimeToStamp(now), 0);
			CountDownData refresh = new CountDownData(now.AddSeconds(3723));
			Assert.False(refresh.isTimeUp);
			Assert.Equal("01:02:03", refresh.remainingTimeStr);
			TimeUtil.Update(TimeUtil.DateTimeToStamp(now.AddSeconds(3723)), 0);
			Assert.True(refresh.isTimeUp);
			Assert.Equal("00:00:00", refresh.remainingTimeStr);
		}

		/// <summary>A daily refresh (no weekday), as the challenge arena's chances use, falls on the next day at its hour.</summary>
		[Fact]
		public void DailyRefreshFallsOnTheNextDay()
		{
			DateTime monday = new DateTime(2026, 1, 5, 5, 0, 0);
			TimeUtil.Update(TimeUtil.DateTimeToStamp(monday.AddHours(23)), 0);
			Assert.False(TimeUtil.CheckRefreshTime(monday, 5));
			TimeUtil.Update(TimeUtil.DateTimeToStamp(monday.AddHours(25)), 0);
			Assert.True(TimeUtil.CheckRefreshTime(monday, 5));
			DateTime saturday = monday.AddDays(5);
			TimeUtil.Update(TimeUtil.DateTimeToStamp(saturday.AddHours(25)), 0);
			Assert.True(TimeUtil.CheckRefreshTime(saturday, 5));
		}

		/// <summary>Tasks at one hour and minute (two daily, two weekly on other weekdays) are all kept; each runs on its day.</summary>
		[Fact]
		public void TasksAtTheSameTimeAreAllKept()
		{
			int daily = 0, monday = 0, tuesday = 0;
			TimeUtil.RegisterTimeTask(13, 37, () => daily++);
			TimeUtil.RegisterTimeTask(13, 37, () => daily++);
			TimeUtil.RegisterTimeTask((int)DayOfWeek.Monday, 13, 37, () => monday++);
			TimeUtil.RegisterTimeTask((int)DayOfWeek.Tuesday, 13, 37, () => tuesday++);
			TimeUtil.Update(TimeUtil.DateTimeToStamp(new DateTime(2026, 1, 5, 13, 37, 0)), 0);
			Assert.Equal(new[] { 2, 1, 0 }, new[] { daily, monday, tuesday });
		}
	}
}
