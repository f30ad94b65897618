/*
 * Byte enumeration of a record's update status; usUnmodified is the zero default.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.Db")]
	public enum TUpdateStatus : byte {
		usUnmodified,
		usModified,
		usInserted,
		usDeleted
	}
}
