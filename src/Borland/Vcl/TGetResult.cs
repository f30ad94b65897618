/*
 * Result codes for record retrieval: success, beginning of data, end of data, or error.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.Db")]
	public enum TGetResult : byte {
		grOK,
		grBOF,
		grEOF,
		grError
	}
}
