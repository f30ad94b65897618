/*
 * Two search switches whose ordinals give the TLocateOptions bit positions.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.Db")]
	public enum TLocateOption : byte {
		loCaseInsensitive,
		loPartialKey
	}
}
