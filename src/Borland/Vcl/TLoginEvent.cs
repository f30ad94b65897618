/*
 * Handler signature receiving the sender plus user name and password strings.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.DBCommonTypes")]
	public delegate void TLoginEvent(object Sender, string Username, string Password);
}
