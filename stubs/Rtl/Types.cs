// Stand-in for the Delphi RTL unit Types (Borland.Vcl.Units.Types): TPoint, TRect, TSize and
// their functions. Called members only.
namespace Borland.Vcl
{
	public struct TPoint
	{
		public int X;
		public int Y;
		public TPoint(int AX, int AY) { X = AX; Y = AY; }
	}

	public struct TSize
	{
		public int cx;
		public int cy;
	}

	public struct TRect
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;
		public TRect(int ALeft, int ATop, int ARight, int ABottom) { Left = ALeft; Top = ATop; Right = ARight; Bottom = ABottom; }
		public TPoint BottomRight { get { return new TPoint(Right, Bottom); } }
		public global::System.Drawing.Rectangle ToRectangle() { return global::System.Drawing.Rectangle.FromLTRB(Left, Top, Right, Bottom); }
	}
}

namespace Borland.Vcl.Units
{
	using Borland.Vcl;

	public sealed class Types
	{
		public static TRect Rect(int Left, int Top, int Right, int Bottom) { return new TRect(Left, Top, Right, Bottom); }
		public static TRect Bounds(int ALeft, int ATop, int AWidth, int AHeight) { return new TRect(ALeft, ATop, ALeft + AWidth, ATop + AHeight); }
		public static TPoint Point(int X, int Y) { return new TPoint(X, Y); }
		public static bool PtInRect(TRect Rect, TPoint P) { return P.X >= Rect.Left && P.X < Rect.Right && P.Y >= Rect.Top && P.Y < Rect.Bottom; }

		public static bool OffsetRect(ref TRect Rect, int DX, int DY)
		{
			Rect.Left += DX; Rect.Right += DX; Rect.Top += DY; Rect.Bottom += DY;
			return true;
		}
	}
}
