/*
 * Byte enumeration of modify, insert or delete; ukModify is zero.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.Db")]
	public enum TUpdateKind : byte {
		ukModify,
		ukInsert,
		ukDelete
	}
}
