// Stand-in for the version function of the Windows API as Delphi's Windows unit declares it
// (Borland.Vcl.Units.Windows): GetVersionEx, answered from System.Environment.OSVersion.
namespace Borland.Vcl
{
	using global::System.Runtime.InteropServices;

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct _OSVERSIONINFO
	{
		public uint dwOSVersionInfoSize;
		public uint dwMajorVersion;
		public uint dwMinorVersion;
		public uint dwBuildNumber;
		public uint dwPlatformId;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
		public string szCSDVersion;
	}
}

namespace Borland.Vcl.Units
{
	using global::System;
	using Borland.Vcl;

	public sealed partial class Windows
	{
		/// <summary>The running system's version; dwPlatformId is VER_PLATFORM_WIN32_NT (2) only on Windows NT.</summary>
		public static bool GetVersionEx(ref _OSVERSIONINFO VersionInformation)
		{
			OperatingSystem OS = Environment.OSVersion;
			VersionInformation.dwMajorVersion = (uint)OS.Version.Major;
			VersionInformation.dwMinorVersion = (uint)OS.Version.Minor;
			VersionInformation.dwBuildNumber = (uint)global::System.Math.Max(0, OS.Version.Build);
			VersionInformation.dwPlatformId = OS.Platform == PlatformID.Win32NT ? 2u : OS.Platform == PlatformID.Win32Windows ? 1u : (uint)OS.Platform;
			VersionInformation.szCSDVersion = OS.ServicePack;
			return true;
		}
	}
}
