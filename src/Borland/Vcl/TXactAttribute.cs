/*
 * Two transaction switches whose ordinals give the TXactAttributes bit positions.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.ADODB")]
	public enum TXactAttribute : byte {
		xaCommitRetaining,
		xaAbortRetaining
	}
}
