/*
 * Finds the object context of the current COM+ or MTS call. LoadMtsProcs runs once and picks the
 * route: CoGetObjectContext on NT 5 or later, else GetObjectContext from mtxex.dll when that file
 * sits in the system directory. GetObjectContext follows the chosen route or returns null.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Delphi.System;

namespace Borland.Vcl.Units {

internal sealed partial class MtsSupport
{
	internal static bool GetObjectContextAvailable;

	[DllImport("mtxex.dll", PreserveSig=true, CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl
		, EntryPoint="GetObjectContext", SetLastError=true, ExactSpelling=false)]
	[SuppressUnmanagedCodeSecurity]
	[return: HRESULT]
	internal static extern int GetObjectContextProc(ref IObjectContext ObjectContext);

	internal static bool CoGetObjectContextAvailable;

	[DllImport("ole32.dll", PreserveSig=true, CharSet=CharSet.Ansi
		, EntryPoint="CoGetObjectContext", SetLastError=true, ExactSpelling=false)]
	[SuppressUnmanagedCodeSecurity]
	[return: HRESULT]
	internal static extern int CoGetObjectContext([MarshalAs(UnmanagedType.LPStruct)] Guid riid, ref IObjectContext ObjectContext);

	internal static bool SafeRefAvailable;
	internal static bool MtsProcsLoaded;

	static MtsSupport() {
		RuntimeHelpers.RunClassConstructor(typeof(MtsSupport).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Variants).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ComObj).TypeHandle);
		InitMtsSupport();
	}

	internal static bool IsComPlusPlatform()
	{
		bool Result = false;
		_OSVERSIONINFO OSVerInfo = new _OSVERSIONINFO();
		OSVerInfo.dwOSVersionInfoSize = (uint)(Marshal.SizeOf(OSVerInfo));
		Windows.@GetVersionEx(ref OSVerInfo);
		// dwPlatformId 2 is the NT family; for example version 5.0 gives true and 4.0 gives false,
		// while any non-NT platform gives false whatever its major version.
		bool test0 = !(OSVerInfo.dwPlatformId == 2U && OSVerInfo.dwMajorVersion >= 5U);
		if (!test0) {
			Result = true;
		} else {
			Result = false;
		}
		return Result;
	}

	internal static IObjectContext GetObjectContext()
	{
		IObjectContext Result = null;
		LoadMtsProcs();
		bool test1 = CoGetObjectContextAvailable;
		if (test1) {
			// Its HRESULT is not passed to OleCheck, so the outcome shows only in Result.
			CoGetObjectContext(new System.Guid("{51372AE0-CAE7-11CF-BE81-00AA00A2FA25}"), ref Result);
			return Result;
		}
		bool test2 = GetObjectContextAvailable;
		if (test2) {
			// OleCheck turns a failing HRESULT from mtxex.dll into an exception.
			ComObj.OleCheck(GetObjectContextProc(ref Result));
			return Result;
		} else {
			// Neither route exists, so there is no context.
			Result = null;
		}
		return Result;
	}

	/// <summary>
	/// Finds once which way to the object context this system has: CoGetObjectContext on COM+,
	/// else mtxex.dll where MTS is installed.
	/// </summary>
	internal static void LoadMtsProcs()
	{
		if (MtsProcsLoaded) return;
		// Set before probing so later calls return at once; the two routes exclude each other, and
		// SafeRefAvailable follows the mtxex.dll route only.
		MtsProcsLoaded = true;
		CoGetObjectContextAvailable = IsComPlusPlatform();
		GetObjectContextAvailable = !CoGetObjectContextAvailable && System.IO.File.Exists(System.IO.Path.Combine(Environment.SystemDirectory, "mtxex.dll"));
		SafeRefAvailable = GetObjectContextAvailable;
	}

	internal static void InitMtsSupport() {
	}


}


}
