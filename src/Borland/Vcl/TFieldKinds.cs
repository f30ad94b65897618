/*
 * Flag set of TFieldKind in a byte, using bits zero to four; fkCalculated | fkLookup = 6.
 */
namespace Borland.Vcl {
	using System;
	using Borland.Delphi;
	
	[System.Flags]
	[Serializable]
	[TSetElementType(typeof(TFieldKind))]
	[TUnitName("Borland.Vcl.Db")]
	public enum TFieldKinds : byte {
		fkData = 1 << 0,
		fkCalculated = 1 << 1,
		fkLookup = 1 << 2,
		fkInternalCalc = 1 << 3,
		fkAggregate = 1 << 4
	}
}
