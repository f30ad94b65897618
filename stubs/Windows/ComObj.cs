// Stand-in for the COM declarations of Delphi's ActiveX, ComObj and Mtx units and the variant
// marshalling of WinUtils (Borland.Vcl.Units): IDispatch, IMalloc, IObjectContext, DISPPARAMS,
// EXCEPINFO, OleCheck and the errors it raises. COM itself is the platform's: on mono these calls
// fail as they do where the component is not registered.
namespace Borland.Vcl
{
	using global::System;
	using global::System.Runtime.InteropServices;

	[ComImport, Guid("00020400-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IDispatch
	{
		[PreserveSig] int GetTypeInfoCount(out int Count);
		[PreserveSig] int GetTypeInfo(int iTInfo, int lcid, out IntPtr TypeInfo);
		[PreserveSig] int GetIDsOfNames([MarshalAs(UnmanagedType.LPStruct)] Guid riid, [MarshalAs(UnmanagedType.LPWStr)] ref string Names, int cNames, int lcid, out int DispId);
		[PreserveSig] int Invoke(int DispId, [MarshalAs(UnmanagedType.LPStruct)] Guid riid, int lcid, ushort Flags, ref tagDISPPARAMS Params, out object VarResult, out tagEXCEPINFO ExcepInfo, IntPtr ArgErr);
	}

	[ComImport, Guid("00000002-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IMalloc { }

	[ComImport, Guid("51372AE0-CAE7-11CF-BE81-00AA00A2FA25"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IObjectContext { }

	[StructLayout(LayoutKind.Sequential)]
	public struct tagDISPPARAMS
	{
		public IntPtr rgvarg;
		public IntPtr rgdispidNamedArgs;
		public int cArgs;
		public int cNamedArgs;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct tagEXCEPINFO
	{
		public short wCode;
		public short wReserved;
		[MarshalAs(UnmanagedType.BStr)] public string bstrSource;
		[MarshalAs(UnmanagedType.BStr)] public string bstrDescription;
		[MarshalAs(UnmanagedType.BStr)] public string bstrHelpFile;
		public int dwHelpContext;
		public IntPtr pvReserved;
		public IntPtr pfnDeferredFillIn;
		public int scode;
	}

	public class EOleSysError : Exception
	{
		public EOleSysError(string Msg, int ErrorCode) : base(Msg) { HResult = ErrorCode; }
	}

	public class EOleException : EOleSysError
	{
		public EOleException(string Msg, int ErrorCode, string ASource) : base(Msg, ErrorCode) { Source = ASource; }
	}
}

namespace Borland.Vcl.Units
{
	using global::System;
	using global::System.Runtime.InteropServices;
	using Borland.Vcl;

	public sealed class ComObj
	{
		/// <summary>Raises EOleSysError for a failed HRESULT.</summary>
		public static void OleCheck(int Result)
		{
			if (Result < 0) throw new EOleSysError(Marshal.GetExceptionForHR(Result).Message, Result);
		}

		/// <summary>The error of a failed IDispatch.Invoke: the server's exception when it sent one (DISP_E_EXCEPTION), else the HRESULT's.</summary>
		public static void DispatchInvokeError(int Status, tagEXCEPINFO ExcepInfo)
		{
			const int DISP_E_EXCEPTION = unchecked((int)0x80020009);
			if (Status != DISP_E_EXCEPTION) OleCheck(Status);
			int Code = ExcepInfo.scode != 0 ? ExcepInfo.scode : ExcepInfo.wCode;
			throw new EOleException(ExcepInfo.bstrDescription ?? "", Code, ExcepInfo.bstrSource);
		}
	}

	public sealed partial class WinUtils
	{
		private static int VariantSize { get { return IntPtr.Size == 8 ? 24 : 16; } }

		/// <summary>A block of native VARIANTs holding the objects, freed with FreeNativeVariants.</summary>
		public static IntPtr GetNativeVariantsForObjects(object[] Objects)
		{
			IntPtr P = Marshal.AllocHGlobal(VariantSize * Objects.Length);
			for (int I = 0; I < Objects.Length; I++) Marshal.GetNativeVariantForObject(Objects[I], P + I * VariantSize);
			return P;
		}

		public static void FreeNativeVariants(IntPtr Variants, int Count)
		{
			for (int I = 0; I < Count; I++) ActiveX.VariantClear(Variants + I * VariantSize);
			Marshal.FreeHGlobal(Variants);
		}
	}
}
