/*
 * Byte enumeration of seek positions relative to an equal key; soFirstEQ is zero.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.ADODB")]
	public enum TSeekOption : byte {
		soFirstEQ,
		soLastEQ,
		soAfterEQ,
		soAfter,
		soBeforeEQ,
		soBefore
	}
}
