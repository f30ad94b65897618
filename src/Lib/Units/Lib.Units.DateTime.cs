/*
 * Reads Windows time-zone definitions from the registry and turns the current system time into a
 * chosen zone's local time. GetTmeZones lists every zone key and fills each entry through
 * GetTimeZoneData, GetTmeZoneName gives a zone's display name, and ConverttimeZone takes a filled
 * zone record. Each registry reader frees its TRegistry in a finally block.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace Lib.Units {

public sealed partial class DateTime
{
	public static bool ConverttimeZone(_TIME_ZONE_INFORMATION TimeZone, out TDateTime TimeOut) {
		bool Result = false;
		_SYSTEMTIME TimeIn = new _SYSTEMTIME();
		// GetSystemTime yields the current time in UTC; the converted local time for TimeZone
		// lands in the variable named UTC.
		Windows.GetSystemTime(out TimeIn);
		_SYSTEMTIME UTC = new _SYSTEMTIME();
		bool test0 = (int)Windows.SystemTimeToTzSpecificLocalTime(ref TimeZone, ref TimeIn, out UTC) != 0;
		if (test0) {
			TimeOut = SysUtils.SystemTimeToDateTime(UTC);
		} else {
			// On failure TimeOut is 0.0 and the method returns false, so callers should check the
			// result before using the time.
			TimeOut = 0.0;
		}
		Result = test0;
		return Result;
	}

	private sealed class TimeZoneTypes
	{
		private TZone TZone;
		private TZone[] TZoneList;
	}
	public static _TIME_ZONE_INFORMATION GetTimeZoneData(string RegPAth) {
		_TIME_ZONE_INFORMATION Result = new _TIME_ZONE_INFORMATION();
		TRegistry Reg = new TRegistry();
		try {
			Reg.RootKey = Windows.HKEY_LOCAL_MACHINE;
			bool test1 = Reg.OpenKeyReadOnly("\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Time Zones\\" + RegPAth);
			if (test1) {
				Result.DaylightName = Reg.ReadString("Dlt");
				Result.StandardName = Reg.ReadString("Std");
				{
					// The TZI value is read into a buffer sized to RegTimeZoneInfo and unpacked
					// field by field; the names come from the Dlt and Std values. If the key
					// cannot be opened, every field stays zero and the names stay unset.
					int bytes = Marshal.SizeOf(typeof(RegTimeZoneInfo));
					byte[] PTZData = new byte[bytes];
					Reg.ReadBinaryData("TZI", PTZData, bytes);
					RegTimeZoneInfo TimeZoneData = new RegTimeZoneInfo();
					if (bytes != 0) {
						TimeZoneData = (RegTimeZoneInfo)WinUtils.BytesToStructure(PTZData, typeof(RegTimeZoneInfo));
					}
					Result.Bias = TimeZoneData.Bias;
					Result.StandardDate = TimeZoneData.StandardDate;
					Result.StandardBias = TimeZoneData.StandardBias;
					Result.DaylightDate = TimeZoneData.DaylightDate;
					Result.DaylightBias = TimeZoneData.DaylightBias;
				}
			}
		}
		finally {Reg.Free();}
		return Result;
	}

	public static int GetTmeZones(ref TZone[] ZoneOut) {
		int Result = 0;
		int i = 0;
		int j = 0;
		TRegistry Reg = new TRegistry();
		try {
			Reg.RootKey = Windows.HKEY_LOCAL_MACHINE;
			bool test2 = Reg.OpenKeyReadOnly("\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Time Zones");
			if (test2) {
				TStringList Keys = new TStringList();
				try {
					Reg.GetKeyNames((TStrings)(Keys));
					{
						TZone[] NewZones = new TZone[Keys.Count];
						// Existing entries are copied up to the shorter length; e.g. 3 old entries
						// and 100 keys give a 100-slot array whose first 3 start as the old ones,
						// though the loop then overwrites every slot.
						if (ZoneOut != null) {
							int numItems = ZoneOut.Length < Keys.Count ? ZoneOut.Length : Keys.Count;
							Array.Copy(ZoneOut, NewZones, numItems);
						}
						ZoneOut = NewZones;
					}
					Result = Keys.Count;
					for(i = 0, j = Keys.Count - 1; i <= j; i++) {
						// Each zone opens its own registry key through GetTimeZoneData; if the
						// list key fails to open, ZoneOut is left as passed and 0 is returned.
						ZoneOut[i].TimeZone = GetTimeZoneData(Keys.get_Strings(i));
						ZoneOut[i].RegPath = Keys.get_Strings(i);
					}
				}
				finally {Keys.Free();}
			}
		}
		finally {Reg.Free();}
		return Result;
	}

	public static string GetTmeZoneName(string TimeZoneName) {
		TRegistry Reg = new TRegistry();
		string Result;
		try {
			Reg.RootKey = Windows.HKEY_LOCAL_MACHINE;
			bool test3 = Reg.OpenKeyReadOnly("\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Time Zones\\" + TimeZoneName);
			if (test3) {
				Result = Reg.ReadString("Display");
			} else {
				Result = "";
			}
		}
		finally {Reg.Free();}
		// An empty Display value or a missing key falls back to the key name passed in.
		bool test4 = string.IsNullOrEmpty(Result);
		if (test4) {
			Result = TimeZoneName;
		}
		return Result;
	}

	static DateTime() {
		RuntimeHelpers.RunClassConstructor(typeof(DateTime).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DateUtils).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Registry).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.WinUtils).TypeHandle);
		InitDateTime();
	}

	public static void InitDateTime() {
	}


}


}
