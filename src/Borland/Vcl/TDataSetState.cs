/*
 * Byte enumeration of dataset states from dsInactive (zero, the default) through dsOpening
 * (twelve).
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.Db")]
	public enum TDataSetState : byte {
		dsInactive,
		dsBrowse,
		dsEdit,
		dsInsert,
		dsSetKey,
		dsCalcFields,
		dsFilter,
		dsNewValue,
		dsOldValue,
		dsCurValue,
		dsBlockRead,
		dsInternalCalc,
		dsOpening
	}
}
