/*
 * Four provider switches whose ordinals match the TProviderFlags bit positions.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.Db")]
	public enum TProviderFlag : byte {
		pfInUpdate,
		pfInWhere,
		pfInKey,
		pfHidden
	}
}
