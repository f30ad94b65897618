// Stand-in for the window and drawing functions of the Windows API as Delphi's Windows unit
// declares them (Borland.Vcl.Units.Windows), and the message records and numbers of the Messages
// unit, over Windows Forms and System.Drawing: a window handle is a native control's Handle, a
// device context is a TCanvas's Handle. Called members only.
namespace Borland.Vcl
{
	using global::System;
	using global::System.Runtime.InteropServices;

	[StructLayout(LayoutKind.Sequential)]
	public struct _BLENDFUNCTION
	{
		public byte BlendOp;
		public byte BlendFlags;
		public byte SourceConstantAlpha;
		public byte AlphaFormat;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct tagRGBQUAD
	{
		public byte rgbBlue;
		public byte rgbGreen;
		public byte rgbRed;
		public byte rgbReserved;
	}

	public struct TWMSize { public int Msg; public int SizeType; public short Width; public short Height; public IntPtr Result; }
	public struct TWMSetFocus { public int Msg; public IntPtr FocusedWnd; public IntPtr Result; }
	public struct TWMKillFocus { public int Msg; public IntPtr FocusedWnd; public IntPtr Result; }
	public struct TWMNoParams { public int Msg; public IntPtr Result; }
}

namespace Borland.Vcl.Units
{
	using global::System;
	using global::System.Drawing;
	using global::System.Drawing.Imaging;
	using global::System.Windows.Forms;
	using Borland.Vcl;

	public sealed partial class Windows
	{
		public const int SW_HIDE = 0;
		public const int DLGC_WANTARROWS = 1;
		public const int VK_SPACE = 0x20;
		public const int VK_UP = 0x26;
		public const int VK_DOWN = 0x28;

		/// <summary>Shows (any command but SW_HIDE) or hides the window; returns whether it was visible.</summary>
		public static bool ShowWindow(IntPtr hWnd, int nCmdShow)
		{
			Control C = Control.FromHandle(hWnd);
			if (C == null) return false;
			bool Was = C.Visible;
			C.Visible = nCmdShow != SW_HIDE;
			return Was;
		}

		/// <summary>The window that has the keyboard focus, or zero.</summary>
		public static IntPtr GetFocus()
		{
			Control C = Form.ActiveForm;
			while (C is ContainerControl && ((ContainerControl)C).ActiveControl != null) C = ((ContainerControl)C).ActiveControl;
			return C != null && C.Focused ? C.Handle : IntPtr.Zero;
		}

		public static uint RGB(byte r, byte g, byte b) { return (uint)(r | (g << 8) | (b << 16)); }
		public static byte GetRValue(uint rgb) { return (byte)rgb; }
		public static byte GetGValue(uint rgb) { return (byte)(rgb >> 8); }
		public static byte GetBValue(uint rgb) { return (byte)(rgb >> 16); }

		public static bool InflateRect(ref TRect lprc, int dx, int dy)
		{
			lprc.Left -= dx; lprc.Top -= dy; lprc.Right += dx; lprc.Bottom += dy;
			return true;
		}

		public static bool DrawFocusRect(IntPtr hDC, ref TRect lprc)
		{
			TCanvas C = TCanvas.FromHandle(hDC);
			if (C == null) return false;
			ControlPaint.DrawFocusRectangle(C.Graphics, lprc.ToRectangle());
			return true;
		}

		/// <summary>
		/// Draws the source rectangle of the bitmap under hdcSrc onto hdcDest, scaled, with the constant
		/// alpha of ftn; with AlphaFormat AC_SRC_ALPHA (1) the source pixels are premultiplied by their alpha.
		/// </summary>
		public static bool AlphaBlend(IntPtr hdcDest, int xoriginDest, int yoriginDest, int wDest, int hDest, IntPtr hdcSrc, int xoriginSrc, int yoriginSrc, int wSrc, int hSrc, _BLENDFUNCTION ftn)
		{
			TCanvas Dest = TCanvas.FromHandle(hdcDest), Source = TCanvas.FromHandle(hdcSrc);
			if (Dest == null || Source == null || Source.Bitmap == null) return false;
			Bitmap S = Source.Bitmap.Bitmap;
			Bitmap Copy = null;
			if (ftn.AlphaFormat == 1 && S.PixelFormat == PixelFormat.Format32bppArgb)
			{
				// The same bytes read as premultiplied pixels.
				Copy = new Bitmap(S.Width, S.Height, PixelFormat.Format32bppPArgb);
				BitmapData From = S.LockBits(new Rectangle(0, 0, S.Width, S.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
				BitmapData To = Copy.LockBits(new Rectangle(0, 0, S.Width, S.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppPArgb);
				byte[] Bytes = new byte[From.Stride * S.Height];
				global::System.Runtime.InteropServices.Marshal.Copy(From.Scan0, Bytes, 0, Bytes.Length);
				global::System.Runtime.InteropServices.Marshal.Copy(Bytes, 0, To.Scan0, Bytes.Length);
				S.UnlockBits(From);
				Copy.UnlockBits(To);
			}
			try
			{
				using (ImageAttributes A = new ImageAttributes())
				{
					A.SetColorMatrix(new ColorMatrix { Matrix33 = ftn.SourceConstantAlpha / 255f });
					Dest.Graphics.DrawImage(Copy ?? S, new Rectangle(xoriginDest, yoriginDest, wDest, hDest), xoriginSrc, yoriginSrc, wSrc, hSrc, GraphicsUnit.Pixel, A);
				}
			}
			finally { if (Copy != null) Copy.Dispose(); }
			return true;
		}
	}

	public sealed class Messages
	{
		public const int WM_SIZE = 0x0005;
		public const int WM_SETFOCUS = 0x0007;
		public const int WM_KILLFOCUS = 0x0008;
		public const int WM_GETDLGCODE = 0x0087;
	}
}
