/*
 * Three-way byte result of fail, abort or retry, with daFail as the zero default.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.Db")]
	public enum TDataAction : byte {
		daFail,
		daAbort,
		daRetry
	}
}
