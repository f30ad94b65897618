/*
 * Byte enumeration of reasons attached to record events, from erAddNew at zero to erMoveLast at
 * fourteen.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.ADODB")]
	public enum TEventReason : byte {
		erAddNew,
		erDelete,
		erUpdate,
		erUndoUpdate,
		erUndoAddNew,
		erUndoDelete,
		erRequery,
		erResynch,
		erClose,
		erMove,
		erFirstChange,
		erMoveFirst,
		erMoveNext,
		erMovePrevious,
		erMoveLast
	}
}
