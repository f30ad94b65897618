/*
 * Byte flag set with two bits; rmExact | rmCenter = 3.
 */
namespace Borland.Vcl {
	using System;
	using Borland.Delphi;
	
	[System.Flags]
	[Serializable]
	[TSetElementType(typeof(RowMatchMode))]
	[TUnitName("Borland.Vcl.Db")]
	public enum TResyncMode : byte {
		rmExact = 1 << 0,
		rmCenter = 1 << 1
	}
}
