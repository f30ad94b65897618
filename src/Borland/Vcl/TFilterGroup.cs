/*
 * Byte enumeration of record filter groups; fgUnassigned is zero, distinct from fgNone at one.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.ADODB")]
	public enum TFilterGroup : byte {
		fgUnassigned,
		fgNone,
		fgPendingRecords,
		fgAffectedRecords,
		fgFetchedRecords,
		fgPredicate,
		fgConflictingRecords
	}
}
