/*
 * Parameterless delegate type with the same shape as TDataOperation.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.Db")]
	public delegate void TDefUpdateMethod();
}
