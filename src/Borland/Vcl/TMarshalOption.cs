/*
 * Chooses marshaling all data or only modified data; moMarshalAll is zero.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.ADODB")]
	public enum TMarshalOption : byte {
		moMarshalAll,
		moMarshalModifiedOnly
	}
}
