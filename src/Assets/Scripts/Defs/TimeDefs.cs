/*
 * Static helpers that measure TimeSpans between DateTime values, either from DateTime(0), which is
 * midnight on 1 January of year 1, or from the local clock's current time, and that floor a span
 * to whole days.
 */
using UnityEngine;
using System;

public class TimeDefs : ScriptableObject
{
	public const int kSecondsInADay = 86400; //Seconds in a day == 24 hours * 60 minutes * 60 seconds == 86,400

	public static TimeSpan GetTimeSpanSinceStartOfTimeToNow()
	{
		DateTime startDate = new DateTime(0);
		DateTime nowDate = DateTime.Now;
		TimeSpan timeSpan = nowDate - startDate;
		
		return timeSpan;
	}

	public static TimeSpan GetTimeSpanSinceStartOfTimeToDate(DateTime toDate)
	{
		DateTime startDate = new DateTime(0);
		TimeSpan timeSpan = toDate - startDate;
		
		return timeSpan;
	}

	public static TimeSpan GetTimeSpanSinceDateToNow(DateTime fromDate)
	{
		DateTime toDate = DateTime.Now;
		TimeSpan timeSpan = toDate - fromDate;
		
		return timeSpan;
	}
	
	public static TimeSpan GetTimeSpanSinceDateToDate(DateTime fromDate, DateTime toDate)
	{
		TimeSpan timeSpan = toDate - fromDate;
		
		return timeSpan;
	}

	public static TimeSpan FloorTimeSpanToNearestDay(TimeSpan timeSpan)
	{
		// Math.Floor rounds TotalDays down, so 2.9 days becomes 2 days and a negative span of -0.5
		// days becomes -1 day.
		return TimeSpan.FromDays( Math.Floor( timeSpan.TotalDays ) );
	}
}
