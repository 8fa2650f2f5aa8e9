/*
 * Plans report time ranges: it chooses a granularity from a start/stop span, builds the
 * sub-intervals to query, and picks a display format for them. GetFormatAndIntervals ties these
 * together by calling GetTimeFrame first, then passing its result to GetIntervals and
 * GetFormatString. GetIntervals computes each boundary as a multiple of a fixed step from one base
 * time. AdjustForDST can shift a boundary when the zone's UTC offset differs from the offset at
 * the base. The remaining helpers average, sum, floor or format times for the same reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using log4net;

namespace Chime.Utils
{
	/// <summary>
	/// Result of GetFormatAndIntervals; FormatString and TimeFrame both describe the same
	/// granularity used to build Intervals.
	/// </summary>
	public class FormatAndIntervals
	{
		public string FormatString { get; set; }
		public List<Tuple<DateTime, DateTime>> Intervals { get; set; }
		public TimeFrames TimeFrame { get; set; }
	}

	public static class ReportTimeUtilities
	{
		private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		
		/// <summary>
		/// TimeFrames values missing from this map make GetFormatString throw.
		/// </summary>
		private static readonly Dictionary<TimeFrames, string> FormatStrings = new Dictionary<TimeFrames, string>
		                                                                       	{
			{TimeFrames.Seconds, "h:mm:ss tt"},
		    {TimeFrames.Minutes, "h:mm tt"},
		    {TimeFrames.Hour, "h:mm tt"},
		    {TimeFrames.Day, "h:mm tt"},
		    {TimeFrames.Hourly, "h:mm tt"},
		    {TimeFrames.Week, "dddd MMM dd"},
		    {TimeFrames.Month, "MMM dd"},
		    {TimeFrames.Year, "MMM yyyy"},

		                                                                       	};

		/// <summary>
		/// Gets the format string associated with a given timeframes.
		/// </summary>
		/// <param name="tf">The timeframes.</param>
		/// <returns>The format string</returns>
		public static string GetFormatString(TimeFrames tf)
		{
			if (FormatStrings.ContainsKey(tf))
				return FormatStrings[tf];
			throw new ArgumentOutOfRangeException("tf",tf,"Not a valid TimeFrames value");
		}

		/// <summary>
		/// Gets the format string appropriate for the given timeframe.
		/// </summary>
		/// <param name="start">The start of the timeframe.</param>
		/// <param name="stop">The end of the timeframe.</param>
		/// <returns>The format string</returns>
		public static string GetFormatString(DateTime start, DateTime stop)
		{
			return GetFormatString(GetTimeFrame(start, stop));
		}

		/// <summary>
		/// Gets the intervals for which stats should be collected between the start and end time for a give timeframes.
		/// </summary>
		/// <param name="tf">The timeframes.</param>
		/// <param name="startTime">The start time (earliest interval)</param>
		/// <param name="endTime">The end time (latest interval)</param>
		/// <param name="timeZoneInfo">The timezone to use for calculating the interval</param>
		/// <returns>A list of tuples that describe the intervals to query stats for</returns>
		public static List<Tuple<DateTime, DateTime>> GetIntervals(TimeFrames tf, DateTime startTime, DateTime endTime, TimeZoneInfo timeZoneInfo = null)
		{
			// Equal times are allowed and give exactly one interval.
			if (endTime < startTime)
				throw new ArgumentException("start must be less than stop", "startTime");

			var first = startTime;
			var intervals = new List<Tuple<DateTime, DateTime>>();
			// For every other frame the first interval starts one tick after startTime, so it
			// excludes that instant; e.g. Minutes from 10:00 to 10:02 yields (10:00+1 tick,
			// 10:01+1 tick) and (10:01+1 tick, 10:02+1 tick).
			if (TimeFrames.Day != tf && TimeFrames.Hour != tf && TimeFrames.Year != tf)
				first = first.AddTicks(1);
			// Boundaries are baseTime plus i steps, not the previous boundary plus one step, so a
			// DST shift applied to one boundary does not carry into the next.
			var baseTime = first;
			// The loop runs while the last end is still at or before endTime, so the final
			// interval can overrun it; Hour from 10:00 to 12:00 gives 25 five-minute intervals,
			// the last being 12:00 to 12:05.
			for (var i = 1; first <= endTime; i++)
			{
				switch (tf)
				{
						//15s
					case TimeFrames.Seconds:
						var secondsTime = baseTime.AddSeconds(15 * i);
						secondsTime = AdjustForDST(baseTime, secondsTime, timeZoneInfo);
						intervals.Add(new Tuple<DateTime, DateTime>(first, secondsTime));
						first = secondsTime;
					break;
						case TimeFrames.Minutes:
						var minsTime = baseTime.AddMinutes(1 * i);
						minsTime = AdjustForDST(baseTime, minsTime, timeZoneInfo);
						intervals.Add(new Tuple<DateTime, DateTime>(first, minsTime));
						first = minsTime;
					break;
						case TimeFrames.Hour:
						{
							var hourTime = baseTime.AddMinutes(5 * i);
							hourTime = AdjustForDST(baseTime, hourTime, timeZoneInfo);
							intervals.Add(new Tuple<DateTime, DateTime>(first, hourTime));
							first = hourTime;
						}
						break;
						case TimeFrames.Day:
						{
							var hourTime = baseTime.AddMinutes(15 * i);
							hourTime = AdjustForDST(baseTime, hourTime, timeZoneInfo);
							intervals.Add(new Tuple<DateTime, DateTime>(first, hourTime));
							first = hourTime;
						}
						break;
						case TimeFrames.Hourly:
						{
							var hourlyTime = baseTime.AddHours(1 * i);
							hourlyTime = AdjustForDST(baseTime, hourlyTime, timeZoneInfo);
							intervals.Add(new Tuple<DateTime, DateTime>(first, hourlyTime));
							first = hourlyTime;
						}
						break;
					case TimeFrames.Week:
					case TimeFrames.Month:
					{
						var daysTime = baseTime.AddDays(1*i);
						daysTime = AdjustForDST(baseTime, daysTime, timeZoneInfo);
						intervals.Add(new Tuple<DateTime, DateTime>(first, daysTime));
						first = daysTime;
					}
					break;

					case TimeFrames.Year:
					{
						// Rebuilds the start as Utc at whole-second precision on every pass; the
						// end values keep baseTime's kind.
						first = new DateTime(first.Year, first.Month, first.Day, first.Hour, first.Minute, first.Second, DateTimeKind.Utc);
						var monthsTime = baseTime.AddMonths(1*i);
						monthsTime = AdjustForDST(baseTime, monthsTime, timeZoneInfo);
						intervals.Add(new Tuple<DateTime, DateTime>(first, monthsTime));
						first = monthsTime;
					}
					break;
					default:
						throw new ArgumentOutOfRangeException("tf");
				}
			}
			return intervals;
		}

		private static DateTime AdjustForDST(DateTime start, DateTime end, TimeZoneInfo timeZoneInfo)
		{
			// With a null zone both offsets are null, so they compare equal and end is returned
			// unchanged.
			var startOffset = timeZoneInfo?.GetUtcOffset(start);
			var endOffset = timeZoneInfo?.GetUtcOffset(end);
			if (startOffset != endOffset)
			{
				// Moves end by the offset change; if start is at -5h and end at -4h, diff is -1h
				// and end moves one hour earlier.
				var diff = startOffset - endOffset;
				end = end.Add(diff ?? TimeSpan.Zero);
			}
			return end;
		}

		/// <summary>
		/// Gets the initial time frame for a set of stats. In order words, if you wanted stats for 10:00 to 12:00,
		/// this method would return TimeFrames.Hour.
		/// </summary>
		/// <param name="start">The start of the timeframe you're requesting</param>
		/// <param name="stop">The end of the timeframe you're requesting</param>
		/// <returns>The TimeFrame needed to gather a set of statistics</returns>
		public static TimeFrames GetTimeFrame(DateTime start, DateTime stop)
		{
			// Span ranges: under 5 minutes Seconds, under 60 minutes Minutes, under 4 hours Hour,
			// up to 1 day Day, up to 7 days Week, up to 31 days Month, otherwise Year; Hourly is
			// never chosen here.
			if (stop < start)
			{
				throw new ArgumentException("start must be less than stop", "start");
			}
			var timeSpan = stop - start;
			if (timeSpan.TotalMinutes < 5)
			{
				return TimeFrames.Seconds;
			}
			if (timeSpan.TotalMinutes < 60)
			{
				return TimeFrames.Minutes;
			}
			if (timeSpan.TotalHours < 4)
			{
				return TimeFrames.Hour;
			}
			if (timeSpan.TotalDays <= 1)
			{
				return TimeFrames.Day;
			}
			if (timeSpan.TotalDays <= 7)
			{
				return TimeFrames.Week;
			}
			if (timeSpan.TotalDays <= 31)
			{
				return TimeFrames.Month;
			}

			return TimeFrames.Year;
		}

		/// <summary>
		/// Gets the average TimeSpan from a list of TimeSpan objects
		/// </summary>
		/// <param name="sourceList">The list of TimeSpan objects</param>
		/// <returns>The average TimeSpan</returns>
		public static TimeSpan AverageTimeSpan(List<TimeSpan> sourceList)
		{
			// An empty list returns a zero TimeSpan, which also keeps Average from throwing on no
			// elements.
			if (sourceList.Count == 0)
			{
				return new TimeSpan();
			}

			// The tick average is a double, so Convert.ToInt64 rounds it to the nearest whole
			// tick.
			return new TimeSpan(Convert.ToInt64(sourceList.Average(timeSpan => timeSpan.Ticks)));
		}

		/// <summary>
		/// Gets the sum TimeSpan from a list of TimeSpan objects
		/// </summary>
		/// <param name="sourceList">The list of TimeSpan objects</param>
		/// <returns>The sum TimeSpan</returns>
		public static TimeSpan SumTimeSpan(List<TimeSpan> sourceList)
		{
			// LINQ sums longs with overflow checking, so an OverflowException is thrown when the
			// total exceeds the long range; an empty list gives zero.
			return new TimeSpan(sourceList.Sum(timeSpan => timeSpan.Ticks));
		}

		/// <summary>
		/// Rounds a given DateTime to 15 minute intervals.
		/// </summary>
		/// <param name="d">A DateTime with a granularity of a minute. Seconds and lower will be ignored</param>
		/// <returns>A DateTime possibly tweaked to be an even 15 ticks</returns>
		public static DateTime RoundToQuarterHour(DateTime d)
		{
			// Truncates down to the quarter hour rather than rounding, so 10:44:59 becomes
			// 10:30:00; the rebuilt value also drops milliseconds and has DateTimeKind
			// Unspecified.
			if (d.Minute >= 0 && d.Minute < 15)
				d = new DateTime(d.Year, d.Month, d.Day, d.Hour, 0, 0);
			else if (d.Minute >= 15 && d.Minute < 30)
				d = new DateTime(d.Year, d.Month, d.Day, d.Hour, 15, 0);
			else if (d.Minute >= 30 && d.Minute < 45)
				d = new DateTime(d.Year, d.Month, d.Day, d.Hour, 30, 0);
			else if (d.Minute >= 45)
				d = new DateTime(d.Year, d.Month, d.Day, d.Hour, 45, 0);
			return d;
		}

		/// <summary>
		/// Builds a FormatAndIntervals object that can be used to create reports / gather stats.
		/// </summary>
		/// <param name="startTime">The start of the time period to collect data points for</param>
		/// <param name="endTime">The end of the time period to collect data points for</param>
		/// <param name="timeZoneInfo">The TimeZoneInfo to use if the arithmetic desired ignores DST</param>
		/// <returns>FormatAndIntervals necessary to prepare for queries</returns>
		public static FormatAndIntervals GetFormatAndIntervals(DateTime startTime, DateTime endTime, TimeZoneInfo timeZoneInfo = null)
		{
			// The time frame must be computed first because it sets both the interval step and the
			// format string.
			var tf = GetTimeFrame(startTime, endTime);
			var intervals = GetIntervals(tf, startTime, endTime, timeZoneInfo);
			var formatString = GetFormatString(tf);

			return new FormatAndIntervals {FormatString = formatString, Intervals = intervals, TimeFrame = tf};
		}

		/// <summary>
		/// If the param is null or not, return the TimeZoneInfo.Local if it's null,
		/// otherwise the argument.
		/// </summary>
		/// <returns>A TimeZoneInfo that can be used for date/time calcs/formatting for conversion from UTC to whatever timezone</returns>
		[Obsolete]
		public static TimeZoneInfo GetOffsetOrDefault(TimeZoneInfo offset)
		{
			return (offset ?? TimeZoneInfo.Local);
		}

		/// <summary>
		/// Converts a UTC date to the given time zone and formats it with the given format string.
		/// </summary>
		/// <returns>The formatted date/time in the given time zone</returns>
		public static string FormatDateTimeWithOffset(DateTime date, TimeZoneInfo offset, string formatString)
		{
			// The conversion throws if date is of Local kind or offset is null; the format string
			// then applies to the local time of the zone.
			return TimeZoneInfo.ConvertTimeFromUtc(date, offset).ToString(formatString);
		}
	}


}
