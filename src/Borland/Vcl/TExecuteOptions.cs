/*
 * Flag set of TExecuteOption in a byte; for example eoAsyncExecute | eoExecuteNoRecords = 1 + 8 =
 * 9.
 */
namespace Borland.Vcl {
	using System;
	using Borland.Delphi;
	
	[System.Flags]
	[Serializable]
	[TSetElementType(typeof(TExecuteOption))]
	[TUnitName("Borland.Vcl.ADODB")]
	public enum TExecuteOptions : byte {
		eoAsyncExecute = 1 << 0,
		eoAsyncFetch = 1 << 1,
		eoAsyncFetchNonBlocking = 1 << 2,
		eoExecuteNoRecords = 1 << 3
	}
}
