/*
 * Byte-sized enumeration of connection access and sharing modes; cmUnknown is ordinal zero and the
 * default.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.ADODB")]
	public enum TConnectMode : byte {
		cmUnknown,
		cmRead,
		cmWrite,
		cmReadWrite,
		cmShareDenyRead,
		cmShareDenyWrite,
		cmShareExclusive,
		cmShareDenyNone
	}
}
