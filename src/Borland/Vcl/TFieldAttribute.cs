/*
 * Ordinal list of field attributes, zero to five, matching the TFieldAttributes bit positions.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.Db")]
	public enum TFieldAttribute : byte {
		faHiddenCol,
		faReadonly,
		faRequired,
		faLink,
		faUnNamed,
		faFixed
	}
}
