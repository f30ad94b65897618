/*
 * Byte flag set of TLocateOption; loCaseInsensitive | loPartialKey = 3.
 */
namespace Borland.Vcl {
	using System;
	using Borland.Delphi;
	
	[System.Flags]
	[Serializable]
	[TSetElementType(typeof(TLocateOption))]
	[TUnitName("Borland.Vcl.Db")]
	public enum TLocateOptions : byte {
		loCaseInsensitive = 1 << 0,
		loPartialKey = 1 << 1
	}
}
