/*
 * Byte enumeration choosing server-side or client-side cursors; the default value is clUseServer.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.ADODB")]
	public enum TCursorLocation : byte {
		clUseServer,
		clUseClient
	}
}
