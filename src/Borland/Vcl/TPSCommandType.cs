/*
 * Byte enumeration of command kinds, with ctUnknown as the zero default.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.Db")]
	public enum TPSCommandType : byte {
		ctUnknown,
		ctQuery,
		ctTable,
		ctStoredProc,
		ctSelect,
		ctInsert,
		ctUpdate,
		ctDelete,
		ctDDL
	}
}
