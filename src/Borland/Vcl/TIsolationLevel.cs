/*
 * Byte enumeration of transaction isolation levels, from ilUnspecified at zero through ilIsolated
 * at eight.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.ADODB")]
	public enum TIsolationLevel : byte {
		ilUnspecified,
		ilChaos,
		ilReadUncommitted,
		ilBrowse,
		ilCursorStability,
		ilReadCommitted,
		ilRepeatableRead,
		ilSerializable,
		ilIsolated
	}
}
