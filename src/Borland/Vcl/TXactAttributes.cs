/*
 * Byte flag set of TXactAttribute; both retaining options together equal 3.
 */
namespace Borland.Vcl {
	using System;
	using Borland.Delphi;
	
	[System.Flags]
	[Serializable]
	[TSetElementType(typeof(TXactAttribute))]
	[TUnitName("Borland.Vcl.ADODB")]
	public enum TXactAttributes : byte {
		xaCommitRetaining = 1 << 0,
		xaAbortRetaining = 1 << 1
	}
}
