/*
 * Byte enumeration for the first, middle or last position within a group.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.Db")]
	public enum TGroupPosInd : byte {
		gbFirst,
		gbMiddle,
		gbLast
	}
}
