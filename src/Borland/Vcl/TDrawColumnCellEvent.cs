/*
 * Handler signature for drawing one grid cell given its rectangle, column and draw state.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.DBGrids")]
	public delegate void TDrawColumnCellEvent(object Sender, TRect Rect, int DataCol, TColumn Column, TGridDrawState State);
}
