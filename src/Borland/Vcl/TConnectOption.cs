/*
 * Byte-sized choice between unspecified and asynchronous connecting; the zero-value default is
 * coConnectUnspecified.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.ADODB")]
	public enum TConnectOption : byte {
		coConnectUnspecified,
		coAsyncConnect
	}
}
