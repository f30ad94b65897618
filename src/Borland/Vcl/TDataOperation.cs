/*
 * Parameterless, resultless delegate for passing an operation to run as a value.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.Db")]
	public delegate void TDataOperation();
}
