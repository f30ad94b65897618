/*
 * Ordinal list of execution options whose positions match the TExecuteOptions bit numbers.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.ADODB")]
	public enum TExecuteOption : byte {
		eoAsyncExecute,
		eoAsyncFetch,
		eoAsyncFetchNonBlocking,
		eoExecuteNoRecords
	}
}
