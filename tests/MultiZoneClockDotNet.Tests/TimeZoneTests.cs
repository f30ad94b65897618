/*
 * Checks the time-zone helpers: listing zones, reading one zone's bias and transition rules, and
 * converting UTC to local time through SystemTimeToTzSpecificLocalTime. This class does not derive
 * from ProgramFixture, so it starts no program. The assembly attribute below turns off parallel
 * runs across all test classes of this assembly.
 */
using System;
using System.Linq;
using Borland.Vcl;
using Borland.Vcl.Units;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MultiZoneClockDotNet.Tests
{
	public class TimeZoneTests
	{
		/// <summary>
		/// Seconds, milliseconds and the day of week stay zero.
		/// </summary>
		static _SYSTEMTIME Utc(int Y, int M, int D, int H, int N)
		{
			return new _SYSTEMTIME { wYear = (ushort)Y, wMonth = (ushort)M, wDay = (ushort)D, wHour = (ushort)H, wMinute = (ushort)N };
		}

		[Fact]
		public void ZonesAreListedReadAndConverted()
		{
			Lib.TZone[] Zones = null;
			int Count = Lib.Units.DateTime.GetTmeZones(ref Zones);
			Assert.True(Count > 100);
			Lib.TZone Tokyo = Zones.Single(Z => Z.RegPath == "Asia/Tokyo");
			// Bias is minutes added to local time to reach UTC, so UTC+9 gives -540; a
			// StandardDate month of 0 means the zone keeps no daylight rule.
			Assert.Equal(-540, Tokyo.TimeZone.Bias);
			Assert.Equal(0, Tokyo.TimeZone.StandardDate.wMonth);
			Assert.Contains("Asia/Tokyo", Lib.Units.DateTime.GetTmeZoneName("Asia/Tokyo"));

			Borland.Delphi.TDateTime Time;
			Assert.True(Lib.Units.DateTime.ConverttimeZone(Tokyo.TimeZone, out Time));
			// With no daylight time, Tokyo is UTC plus 9 hours all year; the 5-second window
			// covers the gap between the two clock reads.
			DateTime Expected = DateTime.UtcNow.AddHours(9);
			Assert.InRange((SysUtils.ToDateTime(Time) - Expected).TotalSeconds, -5, 5);
		}

		[Fact]
		public void UnknownZoneGivesDefaultDataAndTheKeyName()
		{
			// An unknown name gives a zeroed record rather than a failure, and the name lookup
			// falls back to the key itself.
			_TIME_ZONE_INFORMATION Z = Lib.Units.DateTime.GetTimeZoneData("No/Such_Zone");
			Assert.Equal(0, Z.Bias);
			Assert.Null(Z.StandardName);
			Assert.Equal("No/Such_Zone", Lib.Units.DateTime.GetTmeZoneName("No/Such_Zone"));
		}

		[Fact]
		public void DaylightSavingFollowsTheDayOfWeekInMonthRule()
		{
			// Berlin: Bias -60, daylight from the last Sunday of March 02:00 to the last Sunday of October 03:00.
			_TIME_ZONE_INFORMATION Berlin = Lib.Units.DateTime.GetTimeZoneData("Europe/Berlin");
			Assert.Equal(-60, Berlin.Bias);
			Assert.Equal(-60, Berlin.DaylightBias);
			// Year 0 marks a yearly rule: month 3, weekday 0 (Sunday), occurrence 5 meaning the
			// last one, at 02:00 local.
			Assert.Equal(new ushort[] { 0, 3, 0, 5, 2 }, new[] { Berlin.DaylightDate.wYear, Berlin.DaylightDate.wMonth, Berlin.DaylightDate.wDayOfWeek, Berlin.DaylightDate.wDay, Berlin.DaylightDate.wHour });
			Assert.Equal(new ushort[] { 0, 10, 0, 5, 3 }, new[] { Berlin.StandardDate.wYear, Berlin.StandardDate.wMonth, Berlin.StandardDate.wDayOfWeek, Berlin.StandardDate.wDay, Berlin.StandardDate.wHour });

			_SYSTEMTIME Local;
			// 2026: DST starts 29 March 01:00 UTC, ends 25 October 01:00 UTC.
			foreach (var Case in new[] { new { U = Utc(2026, 1, 15, 12, 0), H = 13 }, new { U = Utc(2026, 7, 15, 12, 0), H = 14 },
				new { U = Utc(2026, 3, 29, 0, 59), H = 1 }, new { U = Utc(2026, 3, 29, 1, 0), H = 3 },
				new { U = Utc(2026, 10, 25, 0, 59), H = 2 }, new { U = Utc(2026, 10, 25, 1, 0), H = 2 } })
			{
				// Copied to a local because the call takes it by ref, and an anonymous object's
				// property cannot be passed by ref.
				_SYSTEMTIME U = Case.U;
				// 00:59 UTC on 29 March is 01:59 standard (UTC+1), while 01:00 UTC is already
				// 03:00 daylight; on 25 October 00:59 UTC is 02:59 daylight and 01:00 UTC is 02:00
				// standard, so both expect hour 2.
				Assert.True(Windows.SystemTimeToTzSpecificLocalTime(ref Berlin, ref U, out Local));
				Assert.Equal(Case.H, Local.wHour);
			}
		}

		[Fact]
		public void SouthernZonesHaveDaylightAcrossTheNewYear()
		{
			// Sydney: UTC+10, +11 in summer (October to April), so Bias is negative and daylight wraps the year.
			_TIME_ZONE_INFORMATION Sydney = Lib.Units.DateTime.GetTimeZoneData("Australia/Sydney");
			Assert.Equal(-600, Sydney.Bias);
			_SYSTEMTIME Local, U = Utc(2026, 1, 15, 0, 0);
			Windows.SystemTimeToTzSpecificLocalTime(ref Sydney, ref U, out Local);
			// January is southern summer: 00:00 UTC plus 11 hours gives 11:00.
			Assert.Equal(11, Local.wHour);
			U = Utc(2026, 7, 15, 0, 0);
			Windows.SystemTimeToTzSpecificLocalTime(ref Sydney, ref U, out Local);
			Assert.Equal(10, Local.wHour);
			// West of Greenwich the bias is positive: New York is UTC-5 in January.
			_TIME_ZONE_INFORMATION NewYork = Lib.Units.DateTime.GetTimeZoneData("America/New_York");
			Assert.Equal(300, NewYork.Bias);
			U = Utc(2026, 1, 15, 12, 0);
			Windows.SystemTimeToTzSpecificLocalTime(ref NewYork, ref U, out Local);
			// 12:00 UTC less the 300-minute bias is 07:00.
			Assert.Equal(7, Local.wHour);
		}
	}
}
