/*
 * Byte flag set of TIndexOption; a unique descending index is ixUnique | ixDescending = 2 + 4 = 6.
 */
namespace Borland.Vcl {
	using System;
	using Borland.Delphi;
	
	[System.Flags]
	[Serializable]
	[TSetElementType(typeof(TIndexOption))]
	[TUnitName("Borland.Vcl.Db")]
	public enum TIndexOptions : byte {
		ixPrimary = 1 << 0,
		ixUnique = 1 << 1,
		ixDescending = 1 << 2,
		ixCaseInsensitive = 1 << 3,
		ixExpression = 1 << 4,
		ixNonMaintained = 1 << 5
	}
}
