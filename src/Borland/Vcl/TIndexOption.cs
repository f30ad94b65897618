/*
 * Ordinal list of index properties, zero to five, matching the TIndexOptions bits.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.Db")]
	public enum TIndexOption : byte {
		ixPrimary,
		ixUnique,
		ixDescending,
		ixCaseInsensitive,
		ixExpression,
		ixNonMaintained
	}
}
