// Stand-in for the Delphi RTL unit DateUtils (Borland.Vcl.Units.DateUtils). Called members only.
namespace Borland.Vcl.Units
{
	using global::System;
	using Borland.Delphi;

	public sealed class DateUtils
	{
		public static TDateTime DateOf(TDateTime AValue) { return global::System.Math.Truncate((double)AValue); }

		/// <summary>ISO day of the week: 1 is Monday, 7 is Sunday.</summary>
		public static ushort DayOfTheWeek(TDateTime AValue)
		{
			int D = (int)SysUtils.ToDateTime(AValue).DayOfWeek;
			return (ushort)(D == 0 ? 7 : D);
		}

		public static uint MilliSecondOfTheDay(TDateTime AValue)
		{
			DateTime D = SysUtils.ToDateTime(AValue);
			return (uint)D.TimeOfDay.TotalMilliseconds;
		}

		public static uint MilliSecondOfTheHour(TDateTime AValue) { return MilliSecondOfTheDay(AValue) % 3600000; }
		public static uint MilliSecondOfTheMinute(TDateTime AValue) { return MilliSecondOfTheDay(AValue) % 60000; }
	}
}
