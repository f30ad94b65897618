/*
 * Ordinal list of grid behaviour switches, zero through twelve, whose positions match the bits of
 * TDBGridOptions.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.DBGrids")]
	public enum TDBGridOption : byte {
		dgEditing,
		dgAlwaysShowEditor,
		dgTitles,
		dgIndicator,
		dgColumnResize,
		dgColLines,
		dgRowLines,
		dgTabs,
		dgRowSelect,
		dgAlwaysShowSelection,
		dgConfirmDelete,
		dgCancelOnExit,
		dgMultiSelect
	}
}
