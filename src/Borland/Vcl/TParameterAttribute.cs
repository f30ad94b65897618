/*
 * Three parameter traits whose ordinals give the TParameterAttributes bit positions.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.ADODB")]
	public enum TParameterAttribute : byte {
		paSigned,
		paNullable,
		paLong
	}
}
