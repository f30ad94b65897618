/*
 * Byte enumeration of field kinds; fkData is ordinal zero and the default.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.Db")]
	public enum TFieldKind : byte {
		fkData,
		fkCalculated,
		fkLookup,
		fkInternalCalc,
		fkAggregate
	}
}
