/*
 * Byte enumeration of screen cursor choices for data work, defaulting to dcrDefault.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.Db")]
	public enum TDBScreenCursor : byte {
		dcrDefault,
		dcrHourGlass,
		dcrSQLWait,
		dcrOther
	}
}
