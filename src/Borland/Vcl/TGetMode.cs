/*
 * Byte enumeration naming the current, next or prior record; gmCurrent is zero.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.Db")]
	public enum TGetMode : byte {
		gmCurrent,
		gmNext,
		gmPrior
	}
}
