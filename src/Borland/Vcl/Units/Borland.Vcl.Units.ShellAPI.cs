/*
 * Binds ShellExecute from shell32.dll and makes the System, Windows and Types units initialise
 * before InitShellApi.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Delphi.System;

namespace Borland.Vcl.Units {

internal sealed class ShellAPI
{
	/// <summary>
	/// CharSet.Auto picks the Unicode entry point on NT systems; SetLastError lets
	/// Marshal.GetLastWin32Error read the failure reason after a failing call.
	/// </summary>
	[DllImport("shell32.dll", PreserveSig=true, CharSet=CharSet.Auto, SetLastError=true)]
	[SuppressUnmanagedCodeSecurity]
	[return: THandle]
	internal static extern System.IntPtr ShellExecute([THandle] System.IntPtr hWnd, String Operation, String FileName, String Parameters, String Directory, int ShowCmd);

	static ShellAPI() {
		RuntimeHelpers.RunClassConstructor(typeof(ShellAPI).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Types).TypeHandle);
		InitShellApi();
	}

	internal static void InitShellApi() {
	}


}


}
