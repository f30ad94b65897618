// Stand-in for VCL.NET's Buttons unit (Borland.Vcl.Buttons): TSpeedButton, a graphic control that
// paints its face, glyph and caption on its canvas and clicks on a left-button release inside it;
// TBitBtn, a TButton. Called members only.
namespace Borland.Vcl
{
	using global::System;
	using global::System.ComponentModel;
	using global::System.Drawing;
	using global::System.Windows.Forms;
	using Borland.Delphi;

	public enum TButtonState : byte { bsUp, bsDisabled, bsDown, bsExclusive }

	/// <summary>How many images side by side a glyph holds (1 to 4): up, disabled, down, exclusive.</summary>
	public struct TNumGlyphs
	{
		private readonly byte FValue;
		public TNumGlyphs(int Value) { FValue = (byte)Value; }
		public static implicit operator TNumGlyphs(int Value) { return new TNumGlyphs(Value); }
		public static implicit operator int(TNumGlyphs Value) { return Value.FValue == 0 ? 1 : Value.FValue; }
	}

	public class TSpeedButton : TGraphicControl
	{
		internal TButtonState FState;
		private readonly TBitmap FGlyph = new TBitmap();
		private TNumGlyphs FNumGlyphs = 1;

		public TSpeedButton(Component AOwner) : base(AOwner)
		{
			FGlyph.OnChange = S => Invalidate();
			SetBounds(0, 0, 23, 22);
		}

		/// <summary>A speed button clicks on its own mouse release, not on the native click.</summary>
		protected internal override void NativeClick() { }

		public TBitmap Glyph { get { return FGlyph; } set { FGlyph.Assign(value); } }
		public TNumGlyphs NumGlyphs { get { return FNumGlyphs; } set { FNumGlyphs = value; Invalidate(); } }

		protected internal override void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y)
		{
			base.MouseDown(Button, Shift, X, Y);
			if (Button == TMouseButton.mbLeft && Enabled)
			{
				FState = TButtonState.bsDown;
				Invalidate();
			}
		}

		protected internal override void MouseMove(TShiftState Shift, int X, int Y)
		{
			base.MouseMove(Shift, X, Y);
			if ((Shift & TShiftState.ssLeft) != 0 && FState != TButtonState.bsExclusive && Enabled)
			{
				TButtonState New = Inside(X, Y) ? TButtonState.bsDown : TButtonState.bsUp;
				if (New != FState) { FState = New; Invalidate(); }
			}
		}

		/// <summary>A left-button release over the button clicks it.</summary>
		protected internal override void MouseUp(TMouseButton Button, TShiftState Shift, int X, int Y)
		{
			base.MouseUp(Button, Shift, X, Y);
			if (Button != TMouseButton.mbLeft || FState != TButtonState.bsDown) return;
			FState = TButtonState.bsUp;
			Invalidate();
			if (Inside(X, Y)) Click();
		}

		private bool Inside(int X, int Y) { return X >= 0 && Y >= 0 && X < Width && Y < Height; }

		/// <summary>The face, the part of the glyph for the state (its bottom-left colour left out) and the caption.</summary>
		protected internal override void Paint()
		{
			Graphics G = Canvas.Graphics;
			Rectangle R = new Rectangle(0, 0, Width, Height);
			G.Clear(NativeControl.BackColor);
			TButtonState State = Enabled ? FState : TButtonState.bsDisabled;
			ControlPaint.DrawButton(G, R, State == TButtonState.bsDown ? ButtonState.Pushed : State == TButtonState.bsDisabled ? ButtonState.Inactive : ButtonState.Normal);
			int Offset = State == TButtonState.bsDown ? 1 : 0;
			int GlyphWidth = 0;
			if (!FGlyph.Empty)
			{
				int Parts = FNumGlyphs, Part = Math.Min((int)State, Parts - 1);
				GlyphWidth = FGlyph.Width / Parts;
				Rectangle Source = new Rectangle(Part * GlyphWidth, 0, GlyphWidth, FGlyph.Height);
				int X = string.IsNullOrEmpty(Caption) ? (Width - GlyphWidth) / 2 : 4;
				Rectangle Dest = new Rectangle(X + Offset, (Height - FGlyph.Height) / 2 + Offset, GlyphWidth, FGlyph.Height);
				using (global::System.Drawing.Imaging.ImageAttributes A = new global::System.Drawing.Imaging.ImageAttributes())
				{
					Color Key = FGlyph.Bitmap.GetPixel(0, FGlyph.Height - 1);
					A.SetColorKey(Key, Key);
					G.DrawImage(FGlyph.Bitmap, Dest, Source.X, Source.Y, Source.Width, Source.Height, GraphicsUnit.Pixel, A);
				}
				GlyphWidth += 4;
			}
			Rectangle TextRect = new Rectangle(GlyphWidth + Offset, Offset, Width - GlyphWidth, Height);
			TextRenderer.DrawText(G, Caption, NativeControl.Font, TextRect, State == TButtonState.bsDisabled ? SystemColors.GrayText : NativeControl.ForeColor,
				TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
		}

		public override void Destroy()
		{
			if (!Disposed_)
			{
				FGlyph.Free();
				base.Destroy();
			}
		}
	}

	/// <summary>A push button (with a glyph in VCL; the program sets none).</summary>
	public class TBitBtn : TButton
	{
		public TBitBtn(Component AOwner) : base(AOwner) { }
	}
}

namespace Borland.Vcl.Units
{
	public sealed class Buttons { }
}
