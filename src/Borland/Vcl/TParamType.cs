/*
 * Byte enumeration of parameter directions; ptUnknown is zero and ptResult is four.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.Db")]
	public enum TParamType : byte {
		ptUnknown,
		ptInput,
		ptOutput,
		ptInputOutput,
		ptResult
	}
}
