/*
 * Ordinal list of object states whose positions match the TObjectStates bits.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.ADODB")]
	public enum TObjectState : byte {
		stClosed,
		stOpen,
		stConnecting,
		stExecuting,
		stFetching
	}
}
