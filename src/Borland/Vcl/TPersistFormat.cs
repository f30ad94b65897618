/*
 * Selects one of two save formats; pfADTG is zero and the default.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.ADODB")]
	public enum TPersistFormat : byte {
		pfADTG,
		pfXML
	}
}
