// Stand-in for Delphi's Registry unit (Borland.Vcl.Units.Registry): TRegistry and TRegIniFile over
// Microsoft.Win32.Registry (mono keeps it under $HOME/.mono/registry). The key
// HKLM\SOFTWARE\Microsoft\Windows NT\CurrentVersion\Time Zones is Windows' time-zone database,
// which this machine lacks: it is served from System.TimeZoneInfo, one subkey per zone id with
// the values Display, Std, Dlt and TZI (REG_TZI_FORMAT, from the zone's rule for this year).
// Std is the zone id, as Windows names a zone's key after its standard name, so no two zones
// share one (zone abbreviations such as CET do).
namespace Borland.Vcl
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.IO;
	using global::System.Runtime.InteropServices;
	using global::Microsoft.Win32;
	using Win32Registry = global::Microsoft.Win32.Registry;
	using Math = global::System.Math;
	using Borland.Delphi;
	using Borland.Vcl.Units;

	public class ERegistryException : Exception { public ERegistryException(string Msg) : base(Msg) { } }

	public class TRegistry
	{
		private const string TimeZonesPath = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Time Zones";
		private uint FRootKey = Windows.HKEY_CURRENT_USER;
		private string FCurrentPath = "";
		private RegistryKey FCurrentKey;
		private TimeZoneInfo FZone;
		private bool FZonesRoot;
		protected internal bool Disposed_;

		public TRegistry() { }

		public uint RootKey
		{
			get { return FRootKey; }
			set { CloseKey(); FRootKey = value; }
		}

		private RegistryKey Root()
		{
			switch (FRootKey)
			{
				case Windows.HKEY_CLASSES_ROOT: return Win32Registry.ClassesRoot;
				case Windows.HKEY_LOCAL_MACHINE: return Win32Registry.LocalMachine;
				default: return Win32Registry.CurrentUser;
			}
		}

		private string FullPath(string Key)
		{
			if (Key.StartsWith("\\")) return Key.Trim('\\');
			return FCurrentPath.Length == 0 ? Key.Trim('\\') : FCurrentPath + "\\" + Key.Trim('\\');
		}

		/// <summary>The zones key itself or one zone under it, when the path names them.</summary>
		private bool OpenTimeZoneKey(string Path)
		{
			if (FRootKey != Windows.HKEY_LOCAL_MACHINE || !Path.StartsWith(TimeZonesPath, StringComparison.OrdinalIgnoreCase)) return false;
			string Rest = Path.Substring(TimeZonesPath.Length).Trim('\\');
			if (Rest.Length == 0) { FZonesRoot = true; return true; }
			foreach (TimeZoneInfo Z in Zones())
			{
				if (string.Equals(Z.Id, Rest, StringComparison.OrdinalIgnoreCase)) { FZone = Z; return true; }
			}
			return false;
		}

		private bool Open(string Key, bool CanCreate, bool Writable)
		{
			string Path = FullPath(Key);
			CloseKey();
			if (Path.StartsWith(TimeZonesPath, StringComparison.OrdinalIgnoreCase) && FRootKey == Windows.HKEY_LOCAL_MACHINE)
			{
				if (!OpenTimeZoneKey(Path)) return false;
				FCurrentPath = Path;
				return true;
			}
			try
			{
				FCurrentKey = CanCreate ? Root().CreateSubKey(Path) : Root().OpenSubKey(Path, Writable);
			}
			catch (Exception) { FCurrentKey = null; }
			if (FCurrentKey == null) return false;
			FCurrentPath = Path;
			return true;
		}

		public bool OpenKey(string Key, bool CanCreate) { return Open(Key, CanCreate, true); }
		public bool OpenKeyReadOnly(string Key) { return Open(Key, false, false); }

		public void CloseKey()
		{
			if (FCurrentKey != null) { FCurrentKey.Close(); FCurrentKey = null; }
			FZone = null;
			FZonesRoot = false;
			FCurrentPath = "";
		}

		private object ReadValue(string Name)
		{
			if (FZone != null)
			{
				switch (Name.ToUpperInvariant())
				{
					case "DISPLAY": return DisplayName(FZone);
					case "STD": return FZone.Id;
					case "DLT": return FZone.DaylightName;
					case "TZI": return TziBytes(FZone);
				}
				return null;
			}
			return FCurrentKey == null ? null : FCurrentKey.GetValue(Name);
		}

		public string ReadString(string Name)
		{
			object V = ReadValue(Name);
			return V == null ? "" : V.ToString();
		}

		public int ReadBinaryData(string Name, byte[] Buffer, int BufSize)
		{
			byte[] V = ReadValue(Name) as byte[];
			if (V == null) throw new ERegistryException("Invalid data type for '" + Name + "'");
			int N = Math.Min(V.Length, BufSize);
			Array.Copy(V, Buffer, N);
			return N;
		}

		public void GetKeyNames(TStrings Strings)
		{
			Strings.Clear();
			if (FZonesRoot)
			{
				List<string> Ids = new List<string>();
				foreach (TimeZoneInfo Z in Zones()) Ids.Add(Z.Id);
				Ids.Sort(StringComparer.OrdinalIgnoreCase);
				foreach (string Id in Ids) Strings.Add(Id);
			}
			else if (FCurrentKey != null)
			{
				foreach (string N in FCurrentKey.GetSubKeyNames()) Strings.Add(N);
			}
		}

		public void WriteString(string Name, string Value)
		{
			if (FCurrentKey == null) throw new ERegistryException("Failed to set data for '" + Name + "'");
			FCurrentKey.SetValue(Name, Value, RegistryValueKind.String);
			FCurrentKey.Flush();
		}

		/// <summary>Deletes the value Name of the open key; false when there is none.</summary>
		public bool DeleteValue(string Name)
		{
			if (FCurrentKey == null || FCurrentKey.GetValue(Name) == null) return false;
			FCurrentKey.DeleteValue(Name);
			FCurrentKey.Flush();
			return true;
		}

		public virtual void Dispose() { if (!Disposed_) { CloseKey(); Disposed_ = true; } }

		/// <summary>The zones of this system; the local zone is one of them, as it is on Windows.</summary>
		private static List<TimeZoneInfo> Zones()
		{
			List<TimeZoneInfo> R = new List<TimeZoneInfo>(TimeZoneInfo.GetSystemTimeZones());
			if (!R.Exists(Z => Z.Id == TimeZoneInfo.Local.Id)) R.Add(TimeZoneInfo.Local);
			return R;
		}

		private static string DisplayName(TimeZoneInfo Z)
		{
			if (Z.DisplayName.StartsWith("(")) return Z.DisplayName;
			TimeSpan O = Z.BaseUtcOffset;
			return string.Format("(UTC{0}{1:00}:{2:00}) {3}", O < TimeSpan.Zero ? "-" : "+", Math.Abs(O.Hours), Math.Abs(O.Minutes), Z.Id);
		}

		/// <summary>REG_TZI_FORMAT: Bias, StandardBias, DaylightBias, StandardDate, DaylightDate.</summary>
		private static byte[] TziBytes(TimeZoneInfo Z)
		{
			_TIME_ZONE_INFORMATION I = TimeZoneRules.Information(Z, DateTime.UtcNow.Year);
			MemoryStream S = new MemoryStream();
			BinaryWriter W = new BinaryWriter(S);
			W.Write(I.Bias); W.Write(I.StandardBias); W.Write(I.DaylightBias);
			foreach (_SYSTEMTIME T in new _SYSTEMTIME[] { I.StandardDate, I.DaylightDate })
			{
				W.Write(T.wYear); W.Write(T.wMonth); W.Write(T.wDayOfWeek); W.Write(T.wDay);
				W.Write(T.wHour); W.Write(T.wMinute); W.Write(T.wSecond); W.Write(T.wMilliseconds);
			}
			return S.ToArray();
		}
	}

	/// <summary>Delphi's TRegIniFile, used by the program through its TRegistry base.</summary>
	public class TRegIniFile : TRegistry
	{
		public TRegIniFile() { }
	}
}

namespace Borland.Vcl.Units
{
	public sealed class Registry { }

	public sealed partial class WinUtils
	{
		/// <summary>Lays raw bytes onto a sequential structure.</summary>
		public static object BytesToStructure(byte[] Bytes, global::System.Type StructureType)
		{
			global::System.Runtime.InteropServices.GCHandle H = global::System.Runtime.InteropServices.GCHandle.Alloc(Bytes, global::System.Runtime.InteropServices.GCHandleType.Pinned);
			try { return global::System.Runtime.InteropServices.Marshal.PtrToStructure(H.AddrOfPinnedObject(), StructureType); }
			finally { H.Free(); }
		}
	}
}
