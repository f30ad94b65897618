/*
 * Byte flag set of TFieldAttribute with one bit per ordinal; faReadonly | faRequired = 2 + 4 = 6,
 * and zero means none.
 */
namespace Borland.Vcl {
	using System;
	using Borland.Delphi;
	
	[System.Flags]
	[Serializable]
	[TSetElementType(typeof(TFieldAttribute))]
	[TUnitName("Borland.Vcl.Db")]
	public enum TFieldAttributes : byte {
		faHiddenCol = 1 << 0,
		faReadonly = 1 << 1,
		faRequired = 1 << 2,
		faLink = 1 << 3,
		faUnNamed = 1 << 4,
		faFixed = 1 << 5
	}
}
