/*
 * Two filter switches whose ordinals give the TFilterOptions bit positions.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.Db")]
	public enum TFilterOption : byte {
		foCaseInsensitive,
		foNoPartialCompare
	}
}
