/*
 * Supplies helpers for data-aware grids. UsesBitmap and ReleaseBitmap create and free a shared,
 * reference-counted bitmap. WriteText draws cell text either straight onto the canvas or through
 * that bitmap. Other helpers check whether a field can be edited, handle messages and raise
 * errors. WriteText's bitmap path reads DrawBitmap directly, so a UsesBitmap call must come before
 * it and must stay paired with a later ReleaseBitmap.
 */
using System;
using System.Runtime.CompilerServices;
using Borland.Vcl;


namespace Borland.Vcl.Units
{
	public sealed class DBGrids
	{
		/// <summary>
		/// Shared by every caller, and present only while UserCount is above zero.
		/// </summary>
		internal static Borland.Vcl.TBitmap DrawBitmap;
		/// <summary>
		/// Counts the UsesBitmap calls not yet matched by a ReleaseBitmap.
		/// </summary>
		internal static int UserCount;

		/// <summary>
		/// Indexed by the ordinal of Alignment and OR'd with an RTL entry to form the DrawText
		/// format in WriteText, so it needs one entry per TAlignment value, in enum order.
		/// </summary>
		internal static readonly int[] AlignFlags = {2128, 2130, 2129};
		/// <summary>
		/// Entry 0 is used for left-to-right text and entry 1 when ARightToLeft is true.
		/// </summary>
		internal static readonly int[] RTL = {0, 131072};

		static DBGrids()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Variants).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Forms).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StdCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Grids).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ImgList).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Menus).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DBCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Types).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Math).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Dialogs).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DBConsts).TypeHandle);
			InitializeDBGrids();
		}

		/// <summary>
		/// Always throws, so control never returns to the caller.
		/// </summary>
		internal static void RaiseGridError(string S)
		{
			throw(new Borland.Vcl.EInvalidGridOperation(S));
		}

		/// <summary>
		/// Removes at most one pending message with id Msg for Wnd; the final argument 1 asks
		/// PeekMessage to take it off the queue. If the removed message has id 18, a quit message
		/// carrying its wParam is posted again so that the request is not lost.
		/// </summary>
		internal static void KillMessage(IntPtr Wnd, int Msg)
		{
			Borland.Vcl.tagMSG Msg1 = default(Borland.Vcl.tagMSG);
			Msg1.message = 0;
			if ((Borland.Vcl.Units.Windows.PeekMessage(out Msg1, Wnd, (uint) Msg, (uint) Msg, 1) != (Borland.Delphi.LongBool) 0) && (Msg1.message == 18))
			{
				Borland.Vcl.Units.Windows.PostQuitMessage((int) Msg1.wParam);
			}
		}

		internal static void UsesBitmap()
		{
			// The first user creates the bitmap, and later users share it.
			if (DBGrids.UserCount == 0)
			{
				DBGrids.DrawBitmap = new Borland.Vcl.TBitmap();
			}
			DBGrids.UserCount++;
		}

		internal static void ReleaseBitmap()
		{
			// FreeAndNil takes an object variable, so the bitmap is copied into one, freed, and
			// the result cast back into DrawBitmap.
			DBGrids.UserCount--;
			if (DBGrids.UserCount == 0)
			{
				object Bitmap = DBGrids.DrawBitmap;
				Borland.Vcl.Units.SysUtils.FreeAndNil(ref Bitmap);
				DBGrids.DrawBitmap = Bitmap as Borland.Vcl.TBitmap;
			}
		}

		internal static void WriteText(Borland.Vcl.TCanvas ACanvas, Borland.Vcl.TRect ARect, int DX, int DY, string Text, Borland.Vcl.TAlignment Alignment, bool ARightToLeft)
		{
			{
				Borland.Vcl.TCanvas TheCanvas;
				uint color = (uint) Borland.Vcl.Units.Graphics.ColorToRGB(ACanvas.Brush.Color);
				// If the device can show the brush colour exactly, the text is drawn straight onto
				// ACanvas. Otherwise it is drawn into the shared bitmap and then copied across.
				if (Borland.Vcl.Units.Windows.GetNearestColor(ACanvas.Handle, color) == color)
				{
					// A right-to-left canvas holding left-to-right text flips the alignment, so
					// the text lands on the intended side.
					if ((ACanvas.CanvasOrientation == Borland.Vcl.TCanvasOrientation.coRightToLeft) && !ARightToLeft)
					{
						Borland.Vcl.Units.Controls.ChangeBiDiModeAlignment(ref Alignment);
					}
					// Example with ARect running from 10 to 110 and text 40 wide: left gives 10 +
					// DX, right gives 110 - 40 - 3 = 67, and centre gives 10 + 50 - 20 = 40. The
					// incoming DX matters only for left alignment.
					switch (Alignment)
					{
						case Borland.Vcl.TAlignment.taLeftJustify:
							DX = ARect.Left + DX;
							break;
						case Borland.Vcl.TAlignment.taRightJustify:
							DX = ARect.Right - ACanvas.TextWidth(Text) - 3;
							break;
						default:
							DX = ARect.Left + (int)((uint)(ARect.Right - ARect.Left) >> 1) - (int)((uint) ACanvas.TextWidth(Text) >> 1);
							break;
					}
					ACanvas.TextRect(ARect, DX, ARect.Top + DY, Text);
				}
				else
				{
					// Locked because the bitmap and its canvas are shared by all callers; the
					// finally block unlocks even if drawing throws.
					DBGrids.DrawBitmap.Canvas.Lock();
					try
					{
						{
							int Clip;
							int Rows;
							int Cols;
							int cy;
							Borland.Vcl.TRect rcClip;
							Borland.Vcl.TRect rcOpaq;
							int iTemp;
							cy = ((Borland.Vcl.TGraphic) DBGrids.DrawBitmap).Width;
							// The bitmap only ever grows. Each side becomes the larger of its
							// current size and the cell's size, so a bitmap 50 wide stays 50 for a
							// cell 30 wide.
							Cols = global::System.Math.Max(cy, ARect.Right - ARect.Left);
							((Borland.Vcl.TGraphic) DBGrids.DrawBitmap).Width = Cols;
							Rows = ((Borland.Vcl.TGraphic) DBGrids.DrawBitmap).Height;
							Clip = global::System.Math.Max(Rows, ARect.Bottom - ARect.Top);
							((Borland.Vcl.TGraphic) DBGrids.DrawBitmap).Height = Clip;
							// Both rectangles use bitmap coordinates starting at 0,0, with DX and
							// DY as the text offset inside the clip.
							rcClip = Borland.Vcl.Units.Types.Rect(DX, DY, ARect.Right - ARect.Left - 1, ARect.Bottom - ARect.Top - 1);
							rcOpaq = Borland.Vcl.Units.Types.Rect(0, 0, ARect.Right - ARect.Left, ARect.Bottom - ARect.Top);
							TheCanvas = DBGrids.DrawBitmap.Canvas;
							TheCanvas.Font = ACanvas.Font;
							TheCanvas.Font.Color = ACanvas.Font.Color;
							TheCanvas.Brush = ACanvas.Brush;
							TheCanvas.Brush.Style = Borland.Vcl.TBrushStyle.bsSolid;
							// The solid fill paints the cell background before the text is drawn
							// over it.
							TheCanvas.FillRect(rcOpaq);
							Borland.Vcl.Units.Windows.SetBkMode(TheCanvas.Handle, 1);
							// Unlike the direct path, this flips the alignment whenever the canvas
							// is right-to-left, whatever ARightToLeft says.
							if (ACanvas.CanvasOrientation == Borland.Vcl.TCanvasOrientation.coRightToLeft)
							{
								Borland.Vcl.Units.Controls.ChangeBiDiModeAlignment(ref Alignment);
							}
							Borland.Vcl.Units.Windows.DrawText(TheCanvas.Handle, Text, (Text == null) ? 0 : Text.Length, ref rcClip, (uint)(DBGrids.AlignFlags[((int) Alignment)] | DBGrids.RTL[ARightToLeft ? 1 : 0]));
							// Swapping Left and Right makes CopyRect mirror the bitmap onto a
							// right-to-left canvas.
							if (ACanvas.CanvasOrientation == Borland.Vcl.TCanvasOrientation.coRightToLeft)
							{
								iTemp = ARect.Left;
								ARect.Left = ARect.Right;
								ARect.Right = iTemp;
							}
							ACanvas.CopyRect(ARect, DBGrids.DrawBitmap.Canvas, rcOpaq);
						}
					}
					finally
					{
						DBGrids.DrawBitmap.Canvas.Unlock();
					}
				}
			}
		}

		/// <summary>
		/// A field is read-only if it says so. A lookup field is also treated as read-only unless
		/// its dataset's FindField returns a field for KeyFields, in which case that field's
		/// ReadOnly decides. A lookup field with no dataset, or with no match, stays read-only.
		/// </summary>
		internal static bool ReadOnlyField(Borland.Vcl.TField Field)
		{
			{
				bool Result = Field.ReadOnly;
				if ((Result == false) && (Field.FieldKind == Borland.Vcl.TFieldKind.fkLookup))
				{
					Result = true;
					if (Field.DataSet != null)
					{
						TField LookupDataSetField = Field.DataSet.FindField(Field.KeyFields);
						if (LookupDataSetField != null)
						{
							Result = LookupDataSetField.ReadOnly;
						}
					}
				}
				return Result;
			}
		}

		public static void InitializeDBGrids()
		{
		}

		private static class GridColumnRefs
		{
			private static Borland.Vcl.TColumnValue TColumnValue;
			private static Borland.Vcl.TColumnValues TColumnValues;
			private static Borland.Vcl.TColumnButtonStyle TColumnButtonStyle;
			private static Borland.Vcl.TColumn TColumn;
			private static Borland.Vcl.TDBGridColumnsState TDBGridColumnsState;
			private static Borland.Vcl.TBookmarkList TBookmarkList;
			private static Borland.Vcl.TDBGridOption TDBGridOption;
			private static Borland.Vcl.TDBGridOptions TDBGridOptions;
			private static Borland.Vcl.TDrawColumnCellEvent TDrawColumnCellEvent;
			private static Borland.Vcl.TDBGridClickEvent TDBGridClickEvent;
			private static Borland.Vcl.TCustomDBGrid TCustomDBGrid;
			private static Borland.Vcl.TDBGrid TDBGrid;
		}
	}
}
