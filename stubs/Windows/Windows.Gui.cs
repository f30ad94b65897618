// Stand-in for the window and drawing functions of the Windows API as Delphi's Windows unit
// declares them (Borland.Vcl.Units.Windows), and the message records and numbers of the Messages
// unit, over Windows Forms and System.Drawing: a window handle is a native control's Handle, a
// device context is a TCanvas's Handle; a message sent or posted to a window goes to the WndProc of
// its VCL control. Called members only.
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

	public struct TWMSize { public IntPtr Result; }
	public struct TWMSetFocus { public IntPtr FocusedWnd; }
	public struct TWMKillFocus { public TMessage OriginalMessage; }
	public struct TWMNoParams { public IntPtr Result; }
	public struct TMessage { public int Msg; public IntPtr WParam; public IntPtr LParam; public IntPtr Result; }
	public struct TWMPaint { public IntPtr DC; }
	public struct TWMSetCursor { }
	public struct TWMScroll { public int ScrollCode; public int Pos; }
	public struct TCMParentFontChanged { }
	public struct TSmallPoint { public short X; public short Y; }

	/// <summary>A mouse message: the position is the low and high word of LParam.</summary>
	public struct TWMMouse
	{
		public short XPos; public short YPos; public IntPtr Result;
		public TWMMouse(TMessage Message)
		{
			Result = Message.Result;
			XPos = (short)((long)Message.LParam & 0xFFFF); YPos = (short)(((long)Message.LParam >> 16) & 0xFFFF);
		}
		public TSmallPoint Pos { get { return new TSmallPoint { X = XPos, Y = YPos }; } }
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct tagMSG { public IntPtr hwnd; public uint message; public IntPtr wParam; }

	[StructLayout(LayoutKind.Sequential)]
	public struct tagSCROLLINFO { public uint cbSize; public uint fMask; public int nMin; public int nMax; public uint nPage; public int nPos; public int nTrackPos; }
}

namespace Borland.Vcl.Units
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.Drawing;
	using global::System.Drawing.Imaging;
	using global::System.Windows.Forms;
	using Borland.Delphi;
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

		// ---- windows, messages and scroll bars ----

		private static Control Window(IntPtr hWnd) { return hWnd == IntPtr.Zero ? null : Control.FromHandle(hWnd); }

		/// <summary>Marks part of a window (all of it when lpRect is nil) for painting.</summary>
		public static bool InvalidateRect(IntPtr hWnd, ref TRect lpRect, Borland.Delphi.LongBool bErase)
		{
			Control C = Window(hWnd);
			if (C != null) C.Invalidate(lpRect.ToRectangle());
			return C != null;
		}

		// Windows Forms cannot take back a region marked for painting; the region is painted again,
		// which shows the same picture.
		public static bool ValidateRect(IntPtr hWnd, IntPtr lpRect) { return Window(hWnd) != null; }
		public static bool ValidateRect(IntPtr hWnd, ref TRect lpRect) { return Window(hWnd) != null; }

		/// <summary>Scrolls the picture in prcScroll by dx, dy; the window paints the scrolled part again (SW_INVALIDATE).</summary>
		public static int ScrollWindowEx(IntPtr hWnd, int dx, int dy, ref TRect prcScroll, ref TRect prcClip, IntPtr hrgnUpdate, IntPtr prcUpdate, uint flags)
		{
			TRect R = prcScroll;
			return InvalidateRect(hWnd, ref R, true) ? 1 : 0;
		}

		public const int SB_VERT = 1;
		public const uint SIF_RANGE = 1, SIF_PAGE = 2, SIF_POS = 4, SIF_TRACKPOS = 16;

		/// <summary>The vertical scroll bar of a window: a scroll bar on its right edge, made when first set; scrolling it sends WM_VSCROLL (ScrollEventType is the SB_ code).</summary>
		private static VScrollBar ScrollBarOf(Control C, bool Make)
		{
			VScrollBar B = C.Controls["SB_VERT"] as VScrollBar;
			if (B != null || !Make) return B;
			B = new VScrollBar { Name = "SB_VERT", Dock = DockStyle.Right, Visible = false };
			B.Scroll += (S, E) =>
			{
				TControl Owner = TControl.FromNative(C);
				if (Owner == null || E.Type == ScrollEventType.ThumbTrack || E.Type == ScrollEventType.EndScroll) return;
				B.Tag = E.NewValue;
				Owner.Perform(Borland.Vcl.Units.Messages.WM_VSCROLL, (IntPtr)((E.NewValue << 16) | (int)E.Type), B.Handle);
				E.NewValue = B.Value;
			};
			C.Controls.Add(B);
			return B;
		}

		public static bool GetScrollInfo(IntPtr hWnd, int BarFlag, ref tagSCROLLINFO lpsi)
		{
			Control C = Window(hWnd);
			if (C == null || BarFlag != SB_VERT) return false;
			VScrollBar B = ScrollBarOf(C, false);
			if (B == null) return false;
			if ((lpsi.fMask & SIF_RANGE) != 0) { lpsi.nMin = B.Minimum; lpsi.nMax = B.Maximum; }
			if ((lpsi.fMask & SIF_PAGE) != 0) lpsi.nPage = (uint)B.LargeChange;
			if ((lpsi.fMask & SIF_POS) != 0) lpsi.nPos = B.Value;
			if ((lpsi.fMask & SIF_TRACKPOS) != 0) lpsi.nTrackPos = B.Tag is int ? (int)B.Tag : B.Value;
			return true;
		}

		/// <summary>Sets the range, page and position of the vertical scroll bar; it shows while the range is more than a page. Returns the position.</summary>
		public static int SetScrollInfo(IntPtr hWnd, int BarFlag, ref tagSCROLLINFO lpsi, Borland.Delphi.LongBool Redraw)
		{
			Control C = Window(hWnd);
			if (C == null || BarFlag != SB_VERT) return 0;
			VScrollBar B = ScrollBarOf(C, true);
			if ((lpsi.fMask & SIF_RANGE) != 0) { B.Minimum = lpsi.nMin; B.Maximum = global::System.Math.Max(lpsi.nMin, lpsi.nMax); }
			if ((lpsi.fMask & SIF_PAGE) != 0) B.LargeChange = global::System.Math.Max(1, (int)lpsi.nPage);
			if ((lpsi.fMask & SIF_POS) != 0) B.Value = global::System.Math.Max(B.Minimum, global::System.Math.Min(lpsi.nPos, B.Maximum));
			B.Visible = B.Maximum - B.Minimum + 1 > B.LargeChange;
			return B.Value;
		}

		/// <summary>The messages PostMessage has queued and not yet delivered.</summary>
		private static readonly List<tagMSG> Posted = new List<tagMSG>();

		/// <summary>Queues a message for the window's control; the message loop delivers it to its WndProc.</summary>
		public static bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam)
		{
			Control C = Window(hWnd);
			if (C == null) return false;
			tagMSG M = new tagMSG { hwnd = hWnd, message = Msg, wParam = wParam };
			lock (Posted) Posted.Add(M);
			C.BeginInvoke((Action)(() =>
			{
				bool Queued;
				lock (Posted) Queued = Posted.Remove(M);
				TControl Owner = TControl.FromNative(C);
				if (Queued && Owner != null) Owner.Perform(Msg, wParam, lParam);
			}));
			return true;
		}

		/// <summary>Looks for a queued message of the window in the range; wRemoveMsg PM_REMOVE (1) takes it out of the queue.</summary>
		public static Borland.Delphi.LongBool PeekMessage(out tagMSG lpMsg, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax, uint wRemoveMsg)
		{
			lock (Posted)
			{
				int I = Posted.FindIndex(M => (hWnd == IntPtr.Zero || M.hwnd == hWnd) && M.message >= wMsgFilterMin && M.message <= wMsgFilterMax);
				lpMsg = I < 0 ? default(tagMSG) : Posted[I];
				if (I >= 0 && (wRemoveMsg & 1) != 0) Posted.RemoveAt(I);
				return I >= 0;
			}
		}

		/// <summary>Ends the message loop.</summary>
		public static void PostQuitMessage(int nExitCode) { global::System.Windows.Forms.Application.ExitThread(); }

		/// <summary>Gives a message to the window's control now: a VCL control's WndProc, or, for a plain button window, BM_SETCHECK and WM_PAINT (into the DC in wParam).</summary>
		public static IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam)
		{
			Control C = Window(hWnd);
			if (C == null) return IntPtr.Zero;
			TControl Owner = TControl.FromNative(C);
			if (Owner != null) return Owner.Perform(Msg, wParam, lParam);
			if (Msg == 241 && C is CheckBox) ((CheckBox)C).CheckState = (CheckState)(int)wParam;
			TCanvas Canvas = TCanvas.FromHandle(wParam);
			if (Msg == 15 && Canvas != null) Canvas.DrawControl(C);
			return IntPtr.Zero;
		}

		private delegate IntPtr TWndProc(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

		/// <summary>Calls the window procedure at lpPrevWndFunc.</summary>
		public static IntPtr CallWindowProc(IntPtr lpPrevWndFunc, IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam)
		{
			return ((TWndProc)global::System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer(lpPrevWndFunc, typeof(TWndProc)))(hWnd, Msg, wParam, lParam);
		}

		/// <summary>Lets go of the mouse capture, whichever control of the program has it.</summary>
		public static bool ReleaseCapture()
		{
			Func<Control.ControlCollection, bool> Release = null;
			Release = Cs => { foreach (Control C in Cs) if (C.Capture) { C.Capture = false; return true; } else if (Release(C.Controls)) return true; return false; };
			foreach (Form F in global::System.Windows.Forms.Application.OpenForms) if (F.Capture) { F.Capture = false; return true; } else if (Release(F.Controls)) return true;
			return false;
		}

		/// <summary>SM_CYHSCROLL (3) and SM_CXHSCROLL (21): the sizes of a horizontal scroll bar and its arrow.</summary>
		public static int GetSystemMetrics(int nIndex)
		{
			switch (nIndex)
			{
				case 3: return SystemInformation.HorizontalScrollBarHeight;
				case 21: return SystemInformation.HorizontalScrollBarArrowWidth;
				default: return 0;
			}
		}

		/// <summary>The cursors by the handle LoadCursor gave: IDC_ARROW (32512).</summary>
		public static IntPtr LoadCursor(IntPtr hInstance, int lpCursorName) { return lpCursorName == 32512 ? Cursors.Arrow.Handle : IntPtr.Zero; }

		public static IntPtr SetCursor(IntPtr hCursor)
		{
			IntPtr Old = Cursor.Current == null ? IntPtr.Zero : Cursor.Current.Handle;
			Cursor.Current = hCursor == Cursors.Arrow.Handle ? Cursors.Arrow : new Cursor(hCursor);
			return Old;
		}

		/// <summary>Makes the input language with handle hkl the current one; returns the one before.</summary>
		public static IntPtr ActivateKeyboardLayout(IntPtr hkl, uint Flags)
		{
			IntPtr Old = InputLanguage.CurrentInputLanguage.Handle;
			foreach (InputLanguage L in InputLanguage.InstalledInputLanguages) if (L.Handle == hkl) InputLanguage.CurrentInputLanguage = L;
			return Old;
		}

		// ---- drawing on a device context (a TCanvas's Handle) ----

		/// <summary>The edges of a rectangle: the BDR_ and BF_ flags are Windows Forms' Border3DStyle and Border3DSide.</summary>
		public static bool DrawEdge(IntPtr hdc, ref TRect qrc, uint edge, uint grfFlags)
		{
			TCanvas C = TCanvas.FromHandle(hdc);
			if (C == null) return false;
			ControlPaint.DrawBorder3D(C.Graphics, qrc.ToRectangle(), (Border3DStyle)edge, (Border3DSide)(grfFlags & 15));
			return true;
		}

		/// <summary>A DFC_SCROLL (3) frame control: the DFCS_SCROLL arrows and DFCS_ states are Windows Forms' ScrollButton and ButtonState.</summary>
		public static bool DrawFrameControl(IntPtr hdc, ref TRect lprc, uint uType, uint uState)
		{
			TCanvas C = TCanvas.FromHandle(hdc);
			if (C == null || uType != 3) return false;
			ControlPaint.DrawScrollButton(C.Graphics, lprc.ToRectangle(), (ScrollButton)(uState & 3), (ButtonState)(uState & ~3u));
			return true;
		}

		private static readonly Dictionary<IntPtr, Stack<global::System.Drawing.Drawing2D.GraphicsState>> SavedStates = new Dictionary<IntPtr, Stack<global::System.Drawing.Drawing2D.GraphicsState>>();

		/// <summary>Saves the clipping and transformation of the device context; returns how many are saved.</summary>
		public static int SaveDC(IntPtr hdc)
		{
			TCanvas C = TCanvas.FromHandle(hdc);
			if (C == null) return 0;
			Stack<global::System.Drawing.Drawing2D.GraphicsState> S;
			if (!SavedStates.TryGetValue(hdc, out S)) SavedStates[hdc] = S = new Stack<global::System.Drawing.Drawing2D.GraphicsState>();
			S.Push(C.Graphics.Save());
			return S.Count;
		}

		/// <summary>Goes back to the state SaveDC numbered nSavedDC.</summary>
		public static bool RestoreDC(IntPtr hdc, int nSavedDC)
		{
			TCanvas C = TCanvas.FromHandle(hdc);
			Stack<global::System.Drawing.Drawing2D.GraphicsState> S;
			if (C == null || !SavedStates.TryGetValue(hdc, out S) || nSavedDC > S.Count) return false;
			while (S.Count > nSavedDC) S.Pop();
			C.Graphics.Restore(S.Pop());
			if (S.Count == 0) SavedStates.Remove(hdc);
			return true;
		}

		public static int IntersectClipRect(IntPtr hdc, int X1, int Y1, int X2, int Y2)
		{
			TCanvas C = TCanvas.FromHandle(hdc);
			if (C == null) return 0;
			C.Graphics.IntersectClip(Rectangle.FromLTRB(X1, Y1, X2, Y2));
			return 2;
		}

		/// <summary>A device context for measuring: of the screen when hWnd is zero, else of the window.</summary>
		public static IntPtr GetDC(IntPtr hWnd)
		{
			Control W = Window(hWnd);
			return TCanvas.Register(new TCanvas(() => W != null ? W.CreateGraphics() : global::System.Drawing.Graphics.FromImage(new Bitmap(1, 1))));
		}

		public static int ReleaseDC(IntPtr hWnd, IntPtr hDC)
		{
			TCanvas C = TCanvas.FromHandle(hDC);
			if (C == null) return 0;
			TCanvas.Unregister(hDC);
			C.Free();
			return 1;
		}

		/// <summary>The colour a device shows for crColor: the surfaces here have 32-bit colour, so the colour itself.</summary>
		public static uint GetNearestColor(IntPtr hdc, uint crColor) { return crColor; }

		private static readonly Dictionary<IntPtr, int> BkModes = new Dictionary<IntPtr, int>();

		/// <summary>TRANSPARENT (1) or OPAQUE (2): whether DrawText fills behind its text with the canvas's brush.</summary>
		public static int SetBkMode(IntPtr hdc, int iBkMode)
		{
			int Old;
			if (!BkModes.TryGetValue(hdc, out Old)) Old = 2;
			BkModes[hdc] = iBkMode;
			return Old;
		}

		/// <summary>Draws nCount characters of lpString in the canvas's font; the DT_ flags are Windows Forms' TextFormatFlags. Returns the text's height.</summary>
		public static int DrawText(IntPtr hDC, string lpString, int nCount, ref TRect lpRect, uint uFormat)
		{
			TCanvas C = TCanvas.FromHandle(hDC);
			if (C == null) return 0;
			int Mode;
			bool Opaque = !BkModes.TryGetValue(hDC, out Mode) || Mode != 1;
			BkModes.Remove(hDC);
			string Text = (lpString ?? "").Substring(0, global::System.Math.Min(global::System.Math.Max(0, nCount), (lpString ?? "").Length));
			if (Opaque) C.FillRect(lpRect);
			using (Font F = C.Font.ToFont())
			{
				TextRenderer.DrawText(C.Graphics, Text, F, lpRect.ToRectangle(), Borland.Vcl.Units.Graphics.ColorOf(C.Font.Color), (TextFormatFlags)uFormat);
				return TextRenderer.MeasureText(Text, F).Height;
			}
		}
	}

	public sealed class Messages
	{
		public const int WM_VSCROLL = 0x0115;
		public const int WM_RBUTTONUP = 0x0205;
		public const int CM_FONTCHANGED = 0xB00E;
		public const int CM_EXIT = 0xB01B;
		public const int CM_BIDIMODECHANGED = 0xB03C;
		public const int CM_PARENTFONTCHANGED = 0xB108;
		public const int WM_SIZE = 0x0005;
		public const int WM_SETFOCUS = 0x0007;
		public const int WM_KILLFOCUS = 0x0008;
		public const int WM_GETDLGCODE = 0x0087;

		/// <summary>The message record a message method got as an object.</summary>
		public static TMessage UnwrapMessage(object Msg) { return (TMessage)Msg; }
	}
}
