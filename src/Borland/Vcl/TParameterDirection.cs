/*
 * Byte enumeration of parameter directions, from pdUnknown at zero to pdReturnValue at four.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.ADODB")]
	public enum TParameterDirection : byte {
		pdUnknown,
		pdInput,
		pdOutput,
		pdInputOutput,
		pdReturnValue
	}
}
