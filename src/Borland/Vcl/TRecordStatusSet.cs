/*
 * Flag set of TRecordStatus so one value can carry several statuses; for example rsModified |
 * rsPendingChanges = 4 + 128 = 132.
 */
namespace Borland.Vcl {
	using System;
	using Borland.Delphi;
	
	[System.Flags]
	[Serializable]
	[TSetElementType(typeof(TRecordStatus))]
	[TUnitName("Borland.Vcl.ADODB")]
	public enum TRecordStatusSet : uint {
		rsOK = 1 << 0,
		rsNew = 1 << 1,
		rsModified = 1 << 2,
		rsDeleted = 1 << 3,
		rsUnmodified = 1 << 4,
		rsInvalid = 1 << 5,
		rsMultipleChanges = 1 << 6,
		rsPendingChanges = 1 << 7,
		rsCanceled = 1 << 8,
		rsCantRelease = 1 << 9,
		rsConcurrencyViolation = 1 << 10,
		rsIntegrityViolation = 1 << 11,
		rsMaxChangesExceeded = 1 << 12,
		rsObjectOpen = 1 << 13,
		rsOutOfMemory = 1 << 14,
		rsPermissionDenied = 1 << 15,
		rsSchemaViolation = 1 << 16,
		rsDBDeleted = 1 << 17
	}
}
