/*
 * Two-state byte enumeration telling whether grid columns are default or customized.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.DBGrids")]
	public enum TDBGridColumnsState : byte {
		csDefault,
		csCustomized
	}
}
