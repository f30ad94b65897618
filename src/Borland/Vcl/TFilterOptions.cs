/*
 * Byte flag set of TFilterOption; both options together equal 3.
 */
namespace Borland.Vcl {
	using System;
	using Borland.Delphi;
	
	[System.Flags]
	[Serializable]
	[TSetElementType(typeof(TFilterOption))]
	[TUnitName("Borland.Vcl.Db")]
	public enum TFilterOptions : byte {
		foCaseInsensitive = 1 << 0,
		foNoPartialCompare = 1 << 1
	}
}
