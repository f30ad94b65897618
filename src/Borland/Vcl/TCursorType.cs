/*
 * Byte enumeration of cursor kinds, with ctUnspecified as the zero default.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.ADODB")]
	public enum TCursorType : byte {
		ctUnspecified,
		ctOpenForwardOnly,
		ctKeyset,
		ctDynamic,
		ctStatic
	}
}
