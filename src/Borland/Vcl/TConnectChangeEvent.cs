/*
 * Handler signature receiving the sender and a Connecting flag for connection changes.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.Db")]
	public delegate void TConnectChangeEvent(object Sender, bool Connecting);
}
