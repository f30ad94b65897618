/*
 * Wraps Simple MAPI's MapiSendMail so that a machine without MAPI32.DLL gets a failure code
 * instead of an exception: each send first probes the DLL, remembers success in MAPIAvailable, and
 * only then calls through. The structs below mirror the native message, recipient and file records
 * as ANSI sequential layouts.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Security;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Delphi.System;

namespace Borland.Vcl.Units {

internal sealed partial class Mapi
{
	internal static bool MAPIAvailable;
	/// <summary>
	/// MAPI_ORIG and MAPI_TO are recipient classes for ulRecipClass, while MAPI_LOGON_UI and
	/// MAPI_DIALOG are bits for the flags argument, so equal values such as 1 do not clash.
	/// </summary>
	internal const uint MAPI_ORIG = 0, MAPI_TO = 1, MAPI_LOGON_UI = 1, MAPI_DIALOG = 8;

	/// <summary>
	/// Sets MAPIAvailable once MAPI32.DLL loads and exports MapiSendMail.
	/// </summary>
	internal static void InitMapi() {
		if (!MAPIAvailable) {
			try {
				// Prelink resolves the import without calling it and throws when the DLL or its
				// export is missing; both are caught, MAPIAvailable stays false and the probe
				// repeats on the next send.
				Marshal.Prelink(typeof(Mapi).GetMethod("_MapiSendMail", BindingFlags.Static | BindingFlags.NonPublic));
				MAPIAvailable = true;
			} catch (DllNotFoundException) {
			} catch (EntryPointNotFoundException) {
			}
		}
	}

	[DllImport("MAPI32.DLL", PreserveSig=true, CharSet=CharSet.Ansi, EntryPoint="MapiSendMail", SetLastError=true, ExactSpelling=false)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint /* Cardinal */ _MapiSendMail([THandle] System.IntPtr lhSession, /* Cardinal */ uint ulUIParam
		, [In] ref MapiMessage lpMessage, /* Cardinal */ uint flFlags, /* Cardinal */ uint ulReserved);

	internal static uint /* Cardinal */ MapiSendMail([THandle] System.IntPtr lhSession, /* Cardinal */ uint ulUIParam
		, [In] MapiMessage lpMessage, /* Cardinal */ uint flFlags, /* Cardinal */ uint ulReserved) {
		uint Result = 0; /* Cardinal */
		InitMapi();
		bool test0 = MAPIAvailable;
		if (test0) {
			// lpMessage is a by-value copy, so anything the native call writes back into the
			// struct does not reach the caller.
			Result = _MapiSendMail(lhSession, ulUIParam, ref lpMessage, flFlags, ulReserved);
		} else {
			// With no MAPI present the call is skipped and 1 is returned as a nonzero failure
			// code.
			Result = 1U; /* Cardinal */
		}
		return Result;
	}

	private sealed class MapiTypes
	{
		private MapiFileDesc TMapiFileDesc;
		private MapiRecipDesc TMapiRecipDesc;
		private MapiMessage TMapiMessage;
	}
	static Mapi() {
		RuntimeHelpers.RunClassConstructor(typeof(Mapi).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
		InitMapiUnit();
	}

	internal static void InitMapiUnit() {
	}


}


}

namespace Borland.Vcl {

[TUnitName("Borland.Vcl.Mapi")]
[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
public struct MapiRecipDesc
{
	public uint ulReserved;
	public uint ulRecipClass;
	public string lpszName;
	public string lpszAddress;
	public uint ulEIDSize;
	public IntPtr lpEntryID;
}

[TUnitName("Borland.Vcl.Mapi")]
[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
public struct MapiFileDesc
{
	public uint ulReserved;
	public uint flFlags;
	public uint nPosition;
	public string lpszPathName;
	public string lpszFileName;
	public IntPtr lpFileType;
}

/// <summary>
/// lpOriginator, lpRecips and lpFiles point to native MapiRecipDesc and MapiFileDesc records.
/// </summary>
[TUnitName("Borland.Vcl.Mapi")]
[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
public struct MapiMessage
{
	public uint ulReserved;
	public string lpszSubject;
	public string lpszNoteText;
	public string lpszMessageType;
	public string lpszDateReceived;
	public string lpszConversationID;
	public uint flFlags;
	public IntPtr lpOriginator;
	/// <summary>
	/// nRecipCount and nFileCount must equal the number of native records at lpRecips and lpFiles.
	/// </summary>
	public uint nRecipCount;
	public IntPtr lpRecips;
	public uint nFileCount;
	public IntPtr lpFiles;
}

}
