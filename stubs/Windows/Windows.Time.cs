// Stand-in for the time functions of the Windows API as Delphi's Windows unit declares them
// (Borland.Vcl.Units.Windows): GetSystemTime, GetTimeZoneInformation (from TimeZoneInfo.Local)
// and SystemTimeToTzSpecificLocalTime, which applies Windows' rule for real: Bias, and the
// StandardDate/DaylightDate transitions in day-of-week-in-month form (wYear = 0) or as fixed dates.
namespace Borland.Vcl
{
	using global::System.Runtime.InteropServices;

	[StructLayout(LayoutKind.Sequential)]
	public struct _SYSTEMTIME
	{
		public ushort wYear;
		public ushort wMonth;
		public ushort wDayOfWeek;
		public ushort wDay;
		public ushort wHour;
		public ushort wMinute;
		public ushort wSecond;
		public ushort wMilliseconds;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct _TIME_ZONE_INFORMATION
	{
		public int Bias;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string StandardName;
		public _SYSTEMTIME StandardDate;
		public int StandardBias;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string DaylightName;
		public _SYSTEMTIME DaylightDate;
		public int DaylightBias;
	}
}

namespace Borland.Vcl.Units
{
	using global::System;
	using Borland.Delphi;
	using Borland.Vcl;

	public sealed partial class Windows
	{
		public const uint HKEY_CLASSES_ROOT = 0x80000000;
		public const uint HKEY_CURRENT_USER = 0x80000001;
		public const uint HKEY_LOCAL_MACHINE = 0x80000002;
		public const uint TIME_ZONE_ID_UNKNOWN = 0;
		public const uint TIME_ZONE_ID_STANDARD = 1;
		public const uint TIME_ZONE_ID_DAYLIGHT = 2;

		internal static _SYSTEMTIME ToSystemTime(DateTime D)
		{
			_SYSTEMTIME S;
			S.wYear = (ushort)D.Year; S.wMonth = (ushort)D.Month; S.wDayOfWeek = (ushort)D.DayOfWeek; S.wDay = (ushort)D.Day;
			S.wHour = (ushort)D.Hour; S.wMinute = (ushort)D.Minute; S.wSecond = (ushort)D.Second; S.wMilliseconds = (ushort)D.Millisecond;
			return S;
		}

		public static void GetSystemTime(out _SYSTEMTIME lpSystemTime)
		{
			lpSystemTime = ToSystemTime(DateTime.UtcNow);
		}

		/// <summary>The rule of this machine's zone, as the registry stand-in gives it for every zone.</summary>
		public static uint GetTimeZoneInformation(out _TIME_ZONE_INFORMATION lpTimeZoneInformation)
		{
			lpTimeZoneInformation = TimeZoneRules.Information(TimeZoneInfo.Local, DateTime.UtcNow.Year);
			if (lpTimeZoneInformation.StandardDate.wMonth == 0) return TIME_ZONE_ID_UNKNOWN;
			return TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.UtcNow) ? TIME_ZONE_ID_DAYLIGHT : TIME_ZONE_ID_STANDARD;
		}

		/// <summary>
		/// Windows also accepts a null zone pointer meaning the current zone; here the zone is a
		/// struct passed by ref, so the caller always supplies one, for example from
		/// GetTimeZoneInformation.
		/// </summary>
		public static LongBool SystemTimeToTzSpecificLocalTime(ref _TIME_ZONE_INFORMATION lpTimeZoneInformation, ref _SYSTEMTIME lpUniversalTime, out _SYSTEMTIME lpLocalTime)
		{
			lpLocalTime = default(_SYSTEMTIME);
			DateTime Utc;
			try
			{
				Utc = new DateTime(lpUniversalTime.wYear, lpUniversalTime.wMonth, lpUniversalTime.wDay, lpUniversalTime.wHour,
					lpUniversalTime.wMinute, lpUniversalTime.wSecond, lpUniversalTime.wMilliseconds);
			}
			catch (ArgumentException) { return false; }
			_TIME_ZONE_INFORMATION Z = lpTimeZoneInformation;
			int Bias = Z.Bias;
			if (Z.StandardDate.wMonth != 0 && Z.DaylightDate.wMonth != 0)
			{
				int Year = Utc.AddMinutes(-(Z.Bias + Z.StandardBias)).Year;
				// DaylightDate is given in standard local time, StandardDate in daylight local time.
				DateTime DstStart = TransitionDate(Z.DaylightDate, Year).AddMinutes(Z.Bias + Z.StandardBias);
				DateTime DstEnd = TransitionDate(Z.StandardDate, Year).AddMinutes(Z.Bias + Z.DaylightBias);
				bool Daylight = DstStart < DstEnd ? (Utc >= DstStart && Utc < DstEnd) : !(Utc >= DstEnd && Utc < DstStart);
				Bias += Daylight ? Z.DaylightBias : Z.StandardBias;
			}
			else
			{
				Bias += Z.StandardBias;
			}
			lpLocalTime = ToSystemTime(Utc.AddMinutes(-Bias));
			return true;
		}

		/// <summary>
		/// The local moment a transition happens in the given year. With wYear = 0 the date is the
		/// wDay-th wDayOfWeek (0 = Sunday) of wMonth, 5 meaning the last one; otherwise it is a fixed date.
		/// </summary>
		public static DateTime TransitionDate(_SYSTEMTIME T, int Year)
		{
			DateTime D;
			if (T.wYear != 0)
			{
				D = new DateTime(T.wYear, T.wMonth, T.wDay);
			}
			else
			{
				DateTime First = new DateTime(Year, T.wMonth, 1);
				int Day = 1 + ((T.wDayOfWeek - (int)First.DayOfWeek) + 7) % 7 + (T.wDay - 1) * 7;
				int Last = DateTime.DaysInMonth(Year, T.wMonth);
				while (Day > Last) Day -= 7;
				D = new DateTime(Year, T.wMonth, Day);
			}
			return D.AddHours(T.wHour).AddMinutes(T.wMinute).AddSeconds(T.wSecond).AddMilliseconds(T.wMilliseconds);
		}
	}

	/// <summary>Reads a .NET time zone's rule for one year into Windows' form.</summary>
	internal static class TimeZoneRules
	{
		private static readonly global::System.Collections.Generic.Dictionary<string, _TIME_ZONE_INFORMATION> Cache =
			new global::System.Collections.Generic.Dictionary<string, _TIME_ZONE_INFORMATION>();

		public static _TIME_ZONE_INFORMATION Information(TimeZoneInfo Zone, int Year)
		{
			string Key = Zone.Id + "|" + Year;
			lock (Cache)
			{
				_TIME_ZONE_INFORMATION R;
				if (!Cache.TryGetValue(Key, out R)) Cache[Key] = R = Compute(Zone, Year);
				return R;
			}
		}

		private static _TIME_ZONE_INFORMATION Compute(TimeZoneInfo Zone, int Year)
		{
			_TIME_ZONE_INFORMATION R = new _TIME_ZONE_INFORMATION();
			// StandardName holds the zone's Id, where Windows gives the zone's name for standard
			// time.
			R.StandardName = Zone.Id;
			R.DaylightName = Zone.DaylightName;
			DateTime From = new DateTime(Year, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			DateTime Until = From.AddYears(1);
			DateTime? Start = null, End = null;
			TimeSpan Standard = Zone.GetUtcOffset(From), Daylight = Standard;
			if (Zone.SupportsDaylightSavingTime)
			{
				bool Was = Zone.IsDaylightSavingTime(From);
				for (DateTime T = From; T < Until; )
				{
					DateTime Next = T.AddDays(7) < Until ? T.AddDays(7) : Until.AddTicks(-TimeSpan.TicksPerMinute);
					bool Is = Zone.IsDaylightSavingTime(Next);
					if (Is != Was)
					{
						DateTime Lo = T, Hi = Next;
						while ((Hi - Lo).TotalMinutes > 1)
						{
							DateTime Mid = Lo.AddMinutes(global::System.Math.Floor((Hi - Lo).TotalMinutes / 2));
							if (Zone.IsDaylightSavingTime(Mid) == Was) Lo = Mid; else Hi = Mid;
						}
						if (Is) { Start = Hi; Daylight = Zone.GetUtcOffset(Hi); }
						else { End = Hi; Standard = Zone.GetUtcOffset(Hi); }
						Was = Is;
					}
					if (Next >= Until.AddTicks(-TimeSpan.TicksPerMinute)) break;
					T = Next;
				}
			}
			if (Start == null || End == null)
			{
				R.Bias = -(int)Zone.GetUtcOffset(From).TotalMinutes;
				return R;
			}
			R.Bias = -(int)Standard.TotalMinutes;
			R.DaylightBias = -(int)(Daylight - Standard).TotalMinutes;
			R.DaylightDate = FloatingDate(Start.Value + Standard);
			R.StandardDate = FloatingDate(End.Value + Daylight);
			return R;
		}

		/// <summary>Day-of-week-in-month form: the n-th weekday of the month, 5 when it is the last.</summary>
		private static _SYSTEMTIME FloatingDate(DateTime Local)
		{
			_SYSTEMTIME S = Windows.ToSystemTime(Local);
			S.wYear = 0;
			S.wDay = (ushort)(Local.Day + 7 > DateTime.DaysInMonth(Local.Year, Local.Month) ? 5 : (Local.Day - 1) / 7 + 1);
			return S;
		}
	}
}
