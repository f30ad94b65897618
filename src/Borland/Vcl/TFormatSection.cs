/*
 * Selects the positive, negative or zero section of a number format.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.FMTBcd")]
	public enum TFormatSection : byte {
		sectionPositive,
		sectionNegative,
		sectionZero
	}
}
