/*
 * Byte flag set of TObjectState, so several states can hold at once; for example stOpen |
 * stFetching = 2 + 16 = 18.
 */
namespace Borland.Vcl {
	using System;
	using Borland.Delphi;
	
	[System.Flags]
	[Serializable]
	[TSetElementType(typeof(TObjectState))]
	[TUnitName("Borland.Vcl.ADODB")]
	public enum TObjectStates : byte {
		stClosed = 1 << 0,
		stOpen = 1 << 1,
		stConnecting = 1 << 2,
		stExecuting = 1 << 3,
		stFetching = 1 << 4
	}
}
