/*
 * Ordinal list of cursor capabilities, zero through twelve; each ordinal gives the bit position
 * used by TCursorOptions.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.ADODB")]
	public enum TCursorOption : byte {
		coHoldRecords,
		coMovePrevious,
		coAddNew,
		coDelete,
		coUpdate,
		coBookmark,
		coApproxPosition,
		coUpdateBatch,
		coResync,
		coNotify,
		coFind,
		coSeek,
		coIndex
	}
}
