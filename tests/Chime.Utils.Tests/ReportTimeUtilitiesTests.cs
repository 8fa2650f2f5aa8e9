/*
 * Checks ReportTimeUtilities: which TimeFrames a range's length picks, how intervals tile a range,
 * how interval bounds follow local days across a daylight-saving change, format strings for
 * frames, and TimeSpan and DateTime helpers.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Chime.Utils.Tests
{
	public class ReportTimeUtilitiesTests
	{
		private static readonly TimeZoneInfo NewYork = TimeZoneInfo.FindSystemTimeZoneById("America/New_York");
		private static readonly DateTime Start = new DateTime(2026, 3, 5, 10, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// The cases pin each boundary: 4.9 minutes is Seconds but 5 is Minutes, a full day of 1440
		/// is still Day but one minute more is Week, and one minute past seven or 31 days moves to
		/// Month or Year.
		/// </summary>
		[Theory]
		[InlineData(4.9, TimeFrames.Seconds)]
		[InlineData(5, TimeFrames.Minutes)]
		[InlineData(60, TimeFrames.Hour)]
		[InlineData(240, TimeFrames.Day)]
		[InlineData(1440, TimeFrames.Day)]
		[InlineData(1441, TimeFrames.Week)]
		[InlineData(7 * 1440 + 1, TimeFrames.Month)]
		[InlineData(31 * 1440 + 1, TimeFrames.Year)]
		public void TimeFrameFollowsTheLengthOfTheRange(double minutes, TimeFrames expected)
		{
			Assert.Equal(expected, ReportTimeUtilities.GetTimeFrame(Start, Start.AddMinutes(minutes)));
		}

		[Fact]
		public void StopBeforeStartIsRefused()
		{
			Assert.Throws<ArgumentException>(() => ReportTimeUtilities.GetTimeFrame(Start, Start.AddSeconds(-1)));
			Assert.Throws<ArgumentException>(() => ReportTimeUtilities.GetIntervals(TimeFrames.Day, Start, Start.AddSeconds(-1)));
		}

		[Fact]
		public void FormatAndIntervalsCoverTheRange()
		{
			var stop = Start.AddHours(2);

			// Two hours gives the Hour frame with 5-minute intervals; 120/5 is 24, yet 25 are
			// expected, and the last end is only required to reach stop.
			var result = ReportTimeUtilities.GetFormatAndIntervals(Start, stop);

			Assert.Equal(TimeFrames.Hour, result.TimeFrame);
			Assert.Equal("h:mm tt", result.FormatString);
			Assert.Equal(25, result.Intervals.Count);
			Assert.Equal(Start, result.Intervals[0].Item1);
			for (var i = 1; i < result.Intervals.Count; i++)
			{
				Assert.Equal(result.Intervals[i - 1].Item2, result.Intervals[i].Item1);
				Assert.Equal(TimeSpan.FromMinutes(5), result.Intervals[i].Item2 - result.Intervals[i].Item1);
			}
			Assert.True(result.Intervals[24].Item2 >= stop);
		}

		[Fact]
		public void IntervalsFollowLocalDaysAcrossDaylightSaving()
		{
			// New York springs forward on 2026-03-08: local midnight moves from 05:00 to 04:00 UTC.
			var start = new DateTime(2026, 3, 6, 5, 0, 0, DateTimeKind.Utc);

			// Week intervals end one tick past local midnight, and each one starts where the
			// previous one ends.
			var intervals = ReportTimeUtilities.GetIntervals(TimeFrames.Week, start, start.AddDays(4), NewYork);

			Assert.Equal(new DateTime(2026, 3, 8, 5, 0, 0, DateTimeKind.Utc).AddTicks(1), intervals[1].Item2);
			Assert.Equal(new DateTime(2026, 3, 9, 4, 0, 0, DateTimeKind.Utc).AddTicks(1), intervals[2].Item2);
			Assert.Equal(intervals[2].Item2, intervals[3].Item1);
		}

		[Fact]
		public void FormatStringOfUndefinedTimeFrameThrows()
		{
			// A value that has no TimeFrames member is refused.
			Assert.Throws<ArgumentOutOfRangeException>(() => ReportTimeUtilities.GetFormatString((TimeFrames)99));
		}

		[Fact]
		public void TimeSpanAndDateHelpers()
		{
			var spans = new List<TimeSpan> { TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(3) };

			Assert.Equal(TimeSpan.FromMinutes(2), ReportTimeUtilities.AverageTimeSpan(spans));
			// An empty list averages to zero instead of dividing by zero.
			Assert.Equal(TimeSpan.Zero, ReportTimeUtilities.AverageTimeSpan(new List<TimeSpan>()));
			Assert.Equal(TimeSpan.FromMinutes(4), ReportTimeUtilities.SumTimeSpan(spans));
			// Rounding goes down to the quarter hour: 10:14:59 gives 10:00 and 10:59 gives 10:45.
			Assert.Equal(new DateTime(2026, 3, 5, 10, 0, 0), ReportTimeUtilities.RoundToQuarterHour(new DateTime(2026, 3, 5, 10, 14, 59)));
			Assert.Equal(new DateTime(2026, 3, 5, 10, 30, 0), ReportTimeUtilities.RoundToQuarterHour(new DateTime(2026, 3, 5, 10, 44, 0)));
			Assert.Equal(new DateTime(2026, 3, 5, 10, 45, 0), ReportTimeUtilities.RoundToQuarterHour(new DateTime(2026, 3, 5, 10, 59, 0)));
			// At 10:00 UTC New York is five hours behind, so the result is 05:00.
			Assert.Equal("05:00", ReportTimeUtilities.FormatDateTimeWithOffset(Start, NewYork, "HH:mm"));
		}
	}
}
