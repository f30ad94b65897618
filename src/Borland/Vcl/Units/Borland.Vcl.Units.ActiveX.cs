/*
 * Binds COM and OLE Automation entry points from ole32.dll and oleaut32.dll for use inside this
 * assembly, and its static constructor makes the System, Messages, Windows and Types units
 * initialise before InitActiveX runs.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Delphi.System;

namespace Borland.Vcl.Units {

internal sealed class ActiveX
{
	/// <summary>
	/// PreserveSig keeps the HRESULT as the int return value instead of turning failures into
	/// exceptions, so every caller must test it.
	/// </summary>
	[DllImport("ole32.dll", PreserveSig=true, CharSet=CharSet.Unicode)]
	[SuppressUnmanagedCodeSecurity]
	[return: HRESULT]
	internal static extern int CoGetMalloc(int dwMemContext, out IMalloc malloc);

	/// <summary>
	/// LPStruct marshalling passes each Guid by pointer, as the native signature expects; the
	/// created object arrives through pv as a runtime-callable wrapper.
	/// </summary>
	[DllImport("ole32.dll", PreserveSig=true, CharSet=CharSet.Unicode)]
	[SuppressUnmanagedCodeSecurity]
	[return: HRESULT]
	internal static extern int CoCreateInstance([MarshalAs(UnmanagedType.LPStruct)] Guid clsid
		, [MarshalAs(UnmanagedType.IUnknown)] object unkOuter, int dwClsContext
		, [MarshalAs(UnmanagedType.LPStruct)] Guid iid
		, [MarshalAs(UnmanagedType.Interface)] out Object pv);

	/// <summary>
	/// Locks the safe array and yields a pointer to its data; each successful call must be matched
	/// by SafeArrayUnaccessData on the same psa, or the array stays locked.
	/// </summary>
	[DllImport("oleaut32.dll", PreserveSig=true, CharSet=CharSet.Unicode)]
	[SuppressUnmanagedCodeSecurity]
	[return: HRESULT]
	internal static extern int SafeArrayAccessData(System.IntPtr psa, out System.IntPtr pvData);

	[DllImport("oleaut32.dll", PreserveSig=true, CharSet=CharSet.Unicode)]
	[SuppressUnmanagedCodeSecurity]
	[return: HRESULT]
	internal static extern int SafeArrayUnaccessData(System.IntPtr psa);

	[DllImport("oleaut32.dll", PreserveSig=true, CharSet=CharSet.Unicode)]
	[SuppressUnmanagedCodeSecurity]
	[return: HRESULT]
	internal static extern int VariantClear(System.IntPtr varg);

	private sealed class ActiveXTypes
	{
		private Guid TIID;
		private Guid TCLSID;
		private Guid FMTID;
		private Guid TFmtID;
		private System.IntPtr PSafeArray;
		private tagDISPPARAMS TDispParams;
		private tagDISPPARAMS DISPPARAMS;
		private tagEXCEPINFO TExcepInfo;
		private tagEXCEPINFO EXCEPINFO;
	}

	static ActiveX() {
		RuntimeHelpers.RunClassConstructor(typeof(ActiveX).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Types).TypeHandle);
		InitActiveX();
	}

	internal static void InitActiveX() {
	}


}


}
