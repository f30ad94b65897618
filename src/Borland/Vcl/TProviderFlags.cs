/*
 * Byte flag set of TProviderFlag; pfInUpdate | pfInWhere | pfInKey = 7.
 */
namespace Borland.Vcl {
	using System;
	using Borland.Delphi;
	
	[System.Flags]
	[Serializable]
	[TSetElementType(typeof(TProviderFlag))]
	[TUnitName("Borland.Vcl.Db")]
	public enum TProviderFlags : byte {
		pfInUpdate = 1 << 0,
		pfInWhere = 1 << 1,
		pfInKey = 1 << 2,
		pfHidden = 1 << 3
	}
}
