/*
 * Flag set form of TCursorOption, with one bit per element at that element's ordinal, so values
 * combine with bitwise OR.
 */
namespace Borland.Vcl {
	using System;
	using Borland.Delphi;
	
	[System.Flags]
	[Serializable]
	[TSetElementType(typeof(TCursorOption))]
	[TUnitName("Borland.Vcl.ADODB")]
	public enum TCursorOptions : ushort {
		coHoldRecords = 1 << 0,
		coMovePrevious = 1 << 1,
		coAddNew = 1 << 2,
		coDelete = 1 << 3,
		coUpdate = 1 << 4,
		coBookmark = 1 << 5,
		coApproxPosition = 1 << 6,
		coUpdateBatch = 1 << 7,
		coResync = 1 << 8,
		coNotify = 1 << 9,
		coFind = 1 << 10,
		coSeek = 1 << 11,
		coIndex = 1 << 12
	}
}
