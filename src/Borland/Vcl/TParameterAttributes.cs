/*
 * Byte flag set of TParameterAttribute; paSigned | paNullable | paLong = 7.
 */
namespace Borland.Vcl {
	using System;
	using Borland.Delphi;
	
	[System.Flags]
	[Serializable]
	[TSetElementType(typeof(TParameterAttribute))]
	[TUnitName("Borland.Vcl.ADODB")]
	public enum TParameterAttributes : byte {
		paSigned = 1 << 0,
		paNullable = 1 << 1,
		paLong = 1 << 2
	}
}
