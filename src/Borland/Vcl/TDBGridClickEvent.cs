/*
 * Handler signature for grid events that report only the affected column.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.DBGrids")]
	public delegate void TDBGridClickEvent(TColumn Column);
}
