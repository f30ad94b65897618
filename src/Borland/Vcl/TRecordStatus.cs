/*
 * Byte enumeration of eighteen record statuses, from rsOK at zero through rsDBDeleted at
 * seventeen; each ordinal is the bit position in TRecordStatusSet.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.ADODB")]
	public enum TRecordStatus : byte {
		rsOK,
		rsNew,
		rsModified,
		rsDeleted,
		rsUnmodified,
		rsInvalid,
		rsMultipleChanges,
		rsPendingChanges,
		rsCanceled,
		rsCantRelease,
		rsConcurrencyViolation,
		rsIntegrityViolation,
		rsMaxChangesExceeded,
		rsObjectOpen,
		rsOutOfMemory,
		rsPermissionDenied,
		rsSchemaViolation,
		rsDBDeleted
	}
}
