// Stand-in for VCL.NET's Graphics unit (Borland.Vcl.Graphics) over System.Drawing: TColor with
// Delphi's $00BBGGRR values and the system colours, TFont, TBrush, TCanvas over a
// System.Drawing.Graphics (its Handle is that Graphics' HDC, so Graphics.FromHdc(Canvas.Handle)
// draws on it), TGraphic, TBitmap over a System.Drawing.Bitmap (bitmap resources are the
// assembly's manifest resources; WinUtils.HInstance names the module), TPicture. Called members only.
namespace Borland.Vcl
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.Drawing;
	using global::System.Drawing.Imaging;
	using global::System.IO;
	using global::System.Reflection;
	using global::System.Resources;
	using global::System.Runtime.InteropServices;
	using Borland.Delphi;
	using SDPixelFormat = global::System.Drawing.Imaging.PixelFormat;

	/// <summary>A colour as $00BBGGRR, or a system colour as $80000000 + the COLOR_ index.</summary>
	public enum TColor : int
	{
		clBlack = 0x000000, clSilver = 0xC0C0C0, clWhite = 0xFFFFFF, clNone = 0x1FFFFFFF,
		clWindow = unchecked((int)0x80000005), clWindowText = unchecked((int)0x80000008), clBtnFace = unchecked((int)0x8000000F)
	}

	public enum TFontStyle : byte { fsBold }

	[Flags]
	public enum TFontStyles : byte { fsBold = 1, fsItalic = 2, fsUnderline = 4, fsStrikeOut = 8 }

	public enum TCanvasOrientation : byte { coLeftToRight, coRightToLeft }
	public enum TBrushStyle : byte { bsSolid, bsClear }

	public enum TPixelFormat : byte { pfDevice, pf1bit, pf4bit, pf8bit, pf15bit, pf16bit, pf24bit, pf32bit, pfCustom }

	/// <summary>The base of TFont and TBrush: a persistent object that tells of its changes.</summary>
	public class TGraphicsObject : MarshalByRefObject, IPersistent
	{
		public TNotifyEvent OnChange;

		protected void Changed() { if (OnChange != null) OnChange(this); }

		public virtual void Assign(MarshalByRefObject Source) { TPersistentHelper.Assign(this, Source); }
		void IPersistent.AssignTo(MarshalByRefObject Dest) { TPersistentHelper.AssignTo(this, Dest); }
		void IPersistent.DefineProperties(TFiler Filer) { }
		MarshalByRefObject IPersistent.GetOwner() { return null; }
	}

	public class TFont : TGraphicsObject
	{
		private string FName = "Tahoma";
		private int FSize = 8;
		private TColor FColor = TColor.clWindowText;
		private TFontStyles FStyle;
		private int FOrientation;

		public string Name { get { return FName; } set { if (FName != value) { FName = value; Changed(); } } }
		public int Size { get { return FSize; } set { if (FSize != value) { FSize = value; Changed(); } } }
		/// <summary>The height in pixels, negative as Windows gives a character height: -Size * 96 / 72.</summary>
		public int Height { get { return -(int)Math.Round(FSize * 96 / 72.0); } set { Size = (int)Math.Round(-value * 72 / 96.0); } }
		public TColor Color { get { return FColor; } set { if (FColor != value) { FColor = value; Changed(); } } }
		public TFontStyles Style { get { return FStyle; } set { if (FStyle != value) { FStyle = value; Changed(); } } }
		/// <summary>The angle of the text in tenths of a degree.</summary>
		public int Orientation { get { return FOrientation; } set { if (FOrientation != value) { FOrientation = value; Changed(); } } }

		public override void Assign(MarshalByRefObject Source)
		{
			TFont S = Source as TFont;
			if (S == null) { base.Assign(Source); return; }
			FName = S.FName; FSize = S.FSize; FColor = S.FColor; FStyle = S.FStyle; FOrientation = S.FOrientation;
			Changed();
		}

		/// <summary>The System.Drawing font of this name, size and style.</summary>
		public Font ToFont()
		{
			FontStyle S = FontStyle.Regular;
			if ((FStyle & TFontStyles.fsBold) != 0) S |= FontStyle.Bold;
			if ((FStyle & TFontStyles.fsItalic) != 0) S |= FontStyle.Italic;
			if ((FStyle & TFontStyles.fsUnderline) != 0) S |= FontStyle.Underline;
			if ((FStyle & TFontStyles.fsStrikeOut) != 0) S |= FontStyle.Strikeout;
			return new Font(FName, FSize, S, GraphicsUnit.Point);
		}
	}

	public class TBrush : TGraphicsObject
	{
		private TColor FColor = TColor.clWhite;
		private TBrushStyle FStyle;

		public TColor Color { get { return FColor; } set { if (FColor != value) { FColor = value; if (FStyle == TBrushStyle.bsClear) FStyle = TBrushStyle.bsSolid; Changed(); } } }
		public TBrushStyle Style { get { return FStyle; } set { if (FStyle != value) { FStyle = value; Changed(); } } }
	}

	/// <summary>A drawing surface over a System.Drawing.Graphics.</summary>
	public class TCanvas : MarshalByRefObject
	{
		protected internal bool Disposed_;
		private Graphics FGraphics;
		private bool FOwnsGraphics;
		private IntPtr FHandle, FForeign;
		private readonly Func<Graphics> FGetGraphics;
		private readonly TFont FFont = new TFont();
		private readonly TBrush FBrush = new TBrush();
		/// <summary>Setting the font or the brush copies the one given.</summary>
		public TFont Font { get { return FFont; } set { FFont.Assign(value); } }
		public TBrush Brush { get { return FBrush; } set { FBrush.Color = value.Color; FBrush.Style = value.Style; } }
		/// <summary>This stand-in draws every canvas left to right.</summary>
		public TCanvasOrientation CanvasOrientation { get { return TCanvasOrientation.coLeftToRight; } }

		/// <summary>Canvases by the handle they gave out, so Windows.AlphaBlend finds its source and target.</summary>
		private static readonly Dictionary<IntPtr, TCanvas> Handles = new Dictionary<IntPtr, TCanvas>();

		/// <summary>A canvas that asks GetGraphics for its surface when it is drawn on without one (a control's window, a bitmap).</summary>
		public TCanvas(Func<Graphics> GetGraphics) { FGetGraphics = GetGraphics; }

		/// <summary>The bitmap this is the canvas of, if any.</summary>
		internal TBitmap Bitmap;

		/// <summary>Puts the canvas on G (a paint event's Graphics) until FreeGraphics.</summary>
		internal void Attach(Graphics G)
		{
			FreeGraphics();
			FGraphics = G;
		}

		/// <summary>Leaves the surface; a Graphics the canvas made itself is disposed.</summary>
		internal void FreeGraphics()
		{
			FForeign = IntPtr.Zero;
			ReleaseHandle();
			if (FGraphics != null && FOwnsGraphics) FGraphics.Dispose();
			FGraphics = null;
			FOwnsGraphics = false;
		}

		private void ReleaseHandle()
		{
			if (FHandle == IntPtr.Zero) return;
			lock (Handles) Handles.Remove(FHandle);
			FGraphics.ReleaseHdc(FHandle);
			GC.ReRegisterForFinalize(FGraphics);
			FHandle = IntPtr.Zero;
		}

		/// <summary>The Graphics to draw on; an HDC given out earlier is released first.</summary>
		public Graphics Graphics
		{
			get
			{
				ReleaseHandle();
				if (FGraphics == null) { FGraphics = FGetGraphics(); FOwnsGraphics = true; }
				return FGraphics;
			}
		}

		/// <summary>
		/// The device context of the surface (Graphics.GetHdc). Setting it puts the canvas on the
		/// surface of another canvas's device context (as Windows.GetDC gives), or, for zero, takes it off.
		/// </summary>
		public IntPtr Handle
		{
			set
			{
				FreeGraphics();
				TCanvas C = FromHandle(value);
				if (C != null) { Attach(C.Graphics); FForeign = value; }
			}
			get
			{
				if (FForeign != IntPtr.Zero) return FForeign;
				if (FHandle == IntPtr.Zero)
				{
					FHandle = Graphics.GetHdc();
					// A Graphics whose HDC is out cannot be disposed: its finalizer would fail
					// and end the program, so it has none until the HDC is released.
					GC.SuppressFinalize(FGraphics);
					lock (Handles) Handles[FHandle] = this;
				}
				return FHandle;
			}
		}

		private static long FNextKey = 1;

		/// <summary>Gives a canvas a handle of its own that the Windows functions know it by, without taking the HDC of its surface.</summary>
		internal static IntPtr Register(TCanvas C)
		{
			IntPtr Key = new IntPtr(-global::System.Threading.Interlocked.Increment(ref FNextKey));
			lock (Handles) Handles[Key] = C;
			return Key;
		}

		internal static void Unregister(IntPtr Key) { lock (Handles) Handles.Remove(Key); }

		internal static TCanvas FromHandle(IntPtr DC)
		{
			TCanvas C;
			lock (Handles) return Handles.TryGetValue(DC, out C) ? C : null;
		}

		public void FillRect(TRect Rect)
		{
			if (Brush.Style == TBrushStyle.bsClear) return;
			using (SolidBrush B = new SolidBrush(Borland.Vcl.Units.Graphics.ColorOf(Brush.Color))) Graphics.FillRectangle(B, Rect.ToRectangle());
		}

		public int TextWidth(string Text) { using (Font F = Font.ToFont()) return TextSize(Text, F).Width; }
		public int TextHeight(string Text) { using (Font F = Font.ToFont()) return TextSize(Text, F).Height; }

		private Size TextSize(string Text, Font F)
		{
			return global::System.Windows.Forms.TextRenderer.MeasureText(Graphics, Text ?? "", F, Size.Empty, global::System.Windows.Forms.TextFormatFlags.NoPadding);
		}

		/// <summary>Fills Rect with the brush and writes Text at X, Y, cut off at the edges of Rect.</summary>
		public void TextRect(TRect Rect, int X, int Y, string Text)
		{
			FillRect(Rect);
			Graphics G = Graphics;
			Region Old = G.Clip;
			G.IntersectClip(Rect.ToRectangle());
			using (Font F = Font.ToFont())
				global::System.Windows.Forms.TextRenderer.DrawText(G, Text ?? "", F, new Point(X, Y), Borland.Vcl.Units.Graphics.ColorOf(Font.Color), global::System.Windows.Forms.TextFormatFlags.NoPadding | global::System.Windows.Forms.TextFormatFlags.NoPrefix);
			G.Clip = Old;
		}

		/// <summary>Copies Source of a bitmap's canvas into Dest, scaled.</summary>
		public void CopyRect(TRect Dest, TCanvas Canvas, TRect Source)
		{
			if (Canvas.Bitmap == null) return;
			Graphics.DrawImage(Canvas.Bitmap.Bitmap, Dest.ToRectangle(), Source.ToRectangle(), GraphicsUnit.Pixel);
		}

		/// <summary>Keeps other threads from drawing on the canvas until Unlock.</summary>
		public void Lock() { global::System.Threading.Monitor.Enter(this); }
		public void Unlock() { global::System.Threading.Monitor.Exit(this); }

		/// <summary>Draws the picture of a native control at the top left.</summary>
		internal void DrawControl(global::System.Windows.Forms.Control C)
		{
			using (Bitmap B = new Bitmap(Math.Max(1, C.Width), Math.Max(1, C.Height)))
			{
				C.DrawToBitmap(B, new Rectangle(0, 0, B.Width, B.Height));
				Graphics.DrawImage(B, 0, 0);
			}
		}

		public void StretchDraw(TRect Rect, TGraphic Graphic) { if (Graphic != null) Graphic.Draw(this, Rect); }
		public void Draw(int X, int Y, TGraphic Graphic) { if (Graphic != null) Graphic.Draw(this, new TRect(X, Y, X + Graphic.Width, Y + Graphic.Height)); }

		public virtual void Dispose() { if (!Disposed_) { FreeGraphics(); Disposed_ = true; } }
	}

	public abstract class TGraphic : MarshalByRefObject, IPersistent
	{
		protected internal bool Disposed_;
		private bool FTransparent;
		public TNotifyEvent OnChange;

		public abstract bool Empty { get; }
		public abstract int Width { get; set; }
		public abstract int Height { get; set; }
		public virtual bool Transparent { get { return FTransparent; } set { if (FTransparent != value) { FTransparent = value; Changed(this); } } }

		protected internal virtual void Changed(object Sender) { if (OnChange != null) OnChange(this); }
		protected internal abstract void Draw(TCanvas ACanvas, TRect Rect);
		public abstract void LoadFromStream(TStream Stream);

		public virtual void Assign(MarshalByRefObject Source) { TPersistentHelper.Assign(this, Source); }
		void IPersistent.AssignTo(MarshalByRefObject Dest) { TPersistentHelper.AssignTo(this, Dest); }
		void IPersistent.DefineProperties(TFiler Filer) { }
		MarshalByRefObject IPersistent.GetOwner() { return null; }
		public virtual void Dispose() { Disposed_ = true; }
	}

	/// <summary>A bitmap over System.Drawing.Bitmap. ScanLine locks the pixels until the bitmap is next drawn on or read.</summary>
	public class TBitmap : TGraphic
	{
		private Bitmap FBitmap;
		private TPixelFormat FPixelFormat = TPixelFormat.pfDevice;
		private BitmapData FLocked;
		private TCanvas FCanvas;
		private int FWidth, FHeight;

		public TBitmap() { }

		/// <summary>The System.Drawing bitmap (made when first needed), the pixels unlocked.</summary>
		public Bitmap Bitmap
		{
			get
			{
				Unlock();
				if (FBitmap == null) FBitmap = new Bitmap(1, 1, SDPixelFormat.Format32bppArgb);
				return FBitmap;
			}
		}

		private void Unlock()
		{
			if (FLocked == null) return;
			FBitmap.UnlockBits(FLocked);
			FLocked = null;
		}

		private void SetBitmap(Bitmap Value)
		{
			if (FCanvas != null) FCanvas.FreeGraphics();
			Unlock();
			if (FBitmap != null && FBitmap != Value) FBitmap.Dispose();
			FBitmap = Value;
		}

		public override bool Empty { get { return FBitmap == null; } }
		public override int Width { get { return FBitmap == null ? FWidth : FBitmap.Width; } set { Resize(value, Height); } }
		public override int Height { get { return FBitmap == null ? FHeight : FBitmap.Height; } set { Resize(Width, value); } }

		/// <summary>A new size keeps the picture at the top left; a bitmap with a side of 0 holds no picture.</summary>
		private void Resize(int W, int H)
		{
			if (W == Width && H == Height) return;
			FWidth = W;
			FHeight = H;
			Bitmap N = W > 0 && H > 0 ? new Bitmap(W, H, FBitmap == null ? SDPixelFormat.Format32bppArgb : DrawableFormat(FBitmap.PixelFormat)) : null;
			if (N != null && FBitmap != null) using (Graphics G = Graphics.FromImage(N)) G.DrawImageUnscaled(Bitmap, 0, 0);
			SetBitmap(N);
			Changed(this);
		}

		private static SDPixelFormat DrawableFormat(SDPixelFormat F)
		{
			return (F & SDPixelFormat.Indexed) != 0 ? SDPixelFormat.Format32bppArgb : F;
		}

		public TPixelFormat PixelFormat
		{
			get { return FPixelFormat; }
			set
			{
				if (FPixelFormat == value) return;
				FPixelFormat = value;
				if (FBitmap != null)
				{
					SDPixelFormat F = ToFormat(value);
					if (FBitmap.PixelFormat != F) SetBitmap(Bitmap.Clone(new Rectangle(0, 0, FBitmap.Width, FBitmap.Height), F));
				}
				Changed(this);
			}
		}

		private static SDPixelFormat ToFormat(TPixelFormat P)
		{
			switch (P)
			{
				case TPixelFormat.pf1bit: return SDPixelFormat.Format1bppIndexed;
				case TPixelFormat.pf4bit: return SDPixelFormat.Format4bppIndexed;
				case TPixelFormat.pf8bit: return SDPixelFormat.Format8bppIndexed;
				case TPixelFormat.pf15bit: return SDPixelFormat.Format16bppRgb555;
				case TPixelFormat.pf16bit: return SDPixelFormat.Format16bppRgb565;
				case TPixelFormat.pf24bit: return SDPixelFormat.Format24bppRgb;
				default: return SDPixelFormat.Format32bppArgb;
			}
		}

		private static TPixelFormat FromFormat(SDPixelFormat F)
		{
			switch (F)
			{
				case SDPixelFormat.Format1bppIndexed: return TPixelFormat.pf1bit;
				case SDPixelFormat.Format4bppIndexed: return TPixelFormat.pf4bit;
				case SDPixelFormat.Format8bppIndexed: return TPixelFormat.pf8bit;
				case SDPixelFormat.Format16bppRgb555: return TPixelFormat.pf15bit;
				case SDPixelFormat.Format16bppRgb565: return TPixelFormat.pf16bit;
				case SDPixelFormat.Format24bppRgb: return TPixelFormat.pf24bit;
				case SDPixelFormat.Format32bppArgb:
				case SDPixelFormat.Format32bppPArgb:
				case SDPixelFormat.Format32bppRgb: return TPixelFormat.pf32bit;
				default: return TPixelFormat.pfCustom;
			}
		}

		/// <summary>The address of row Row of the pixels, which stay locked until the bitmap is next used.</summary>
		public IntPtr get_ScanLine(int Row)
		{
			if (FLocked == null)
			{
				Bitmap B = Bitmap;
				if (FCanvas != null) FCanvas.FreeGraphics();
				FLocked = B.LockBits(new Rectangle(0, 0, B.Width, B.Height), ImageLockMode.ReadWrite, B.PixelFormat);
			}
			return new IntPtr(FLocked.Scan0.ToInt64() + (long)Row * FLocked.Stride);
		}

		/// <summary>A GDI bitmap handle of a 32-bit copy of the picture, as Windows makes one, so that
		/// Image.FromHbitmap(Handle).MakeTransparent() clears the key colour under Mono too.</summary>
		public IntPtr Handle { get { using (Bitmap B = new Bitmap(Bitmap)) return B.GetHbitmap(); } }

		public TCanvas Canvas
		{
			get
			{
				if (FCanvas == null)
				{
					FCanvas = new TCanvas(() =>
					{
						if (FBitmap != null && (FBitmap.PixelFormat & SDPixelFormat.Indexed) != 0)
							SetBitmap(Bitmap.Clone(new Rectangle(0, 0, FBitmap.Width, FBitmap.Height), SDPixelFormat.Format32bppArgb));
						return Graphics.FromImage(Bitmap);
					});
					FCanvas.Bitmap = this;
				}
				return FCanvas;
			}
		}

		public override void LoadFromStream(TStream Stream)
		{
			using (MemoryStream M = new MemoryStream(Stream.ReadRest()))
			using (Bitmap Loaded = new Bitmap(M)) LoadFromBitmap(Loaded);
		}

		/// <summary>Takes a copy of the picture, so the bitmap does not depend on the one given.</summary>
		public void LoadFromBitmap(Bitmap Source)
		{
			Bitmap B = new Bitmap(Source.Width, Source.Height, DrawableFormat(Source.PixelFormat));
			using (Graphics G = Graphics.FromImage(B)) G.DrawImage(Source, 0, 0, Source.Width, Source.Height);
			SetBitmap(B);
			FPixelFormat = FromFormat(Source.PixelFormat);
			Changed(this);
		}

		/// <summary>Writes the picture to Stream as PNG, which keeps the alpha channel that System.Drawing's BMP encoder drops; LoadFromStream reads it back.</summary>
		public void SaveToStream(TStream Stream)
		{
			using (MemoryStream M = new MemoryStream())
			{
				Bitmap.Save(M, ImageFormat.Png);
				Stream.WriteBuffer(M.ToArray(), (int)M.Length);
			}
		}

		/// <summary>Loads the bitmap ResName of the resource set BaseName in the assembly.</summary>
		public void LoadFromResourceName(string ResName, string BaseName, Assembly AAssembly, global::System.Globalization.CultureInfo Culture)
		{
			Bitmap B = (Bitmap)new ResourceManager(BaseName, AAssembly).GetObject(ResName, Culture);
			SetBitmap(new Bitmap(B));
			FPixelFormat = FromFormat(B.PixelFormat);
			Changed(this);
		}

		/// <summary>Loads the bitmap resource ResName of the module Instance (an assembly's module handle, WinUtils.HInstance).</summary>
		public void LoadFromResourceName(IntPtr Instance, string ResName)
		{
			foreach (Assembly A in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (A.IsDynamic || Marshal.GetHINSTANCE(A.ManifestModule) != Instance || A.GetManifestResourceInfo(ResName) == null) continue;
				using (Stream S = A.GetManifestResourceStream(ResName))
				using (Bitmap B = new Bitmap(S)) LoadFromBitmap(B);
				return;
			}
			throw new EResNotFound("Resource " + ResName + " not found");
		}

		public override void Assign(MarshalByRefObject Source)
		{
			TBitmap S = Source as TBitmap;
			if (S == null) { base.Assign(Source); return; }
			SetBitmap(S.FBitmap == null ? null : new Bitmap(S.Bitmap));
			FPixelFormat = S.FPixelFormat;
			Transparent = S.Transparent;
			Changed(this);
		}

		/// <summary>Draws the bitmap stretched into Rect; a transparent bitmap leaves out the colour of its bottom-left pixel.</summary>
		protected internal override void Draw(TCanvas ACanvas, TRect Rect)
		{
			if (FBitmap == null) return;
			Bitmap B = Bitmap;
			using (ImageAttributes A = new ImageAttributes())
			{
				if (Transparent && !global::System.Drawing.Image.IsAlphaPixelFormat(B.PixelFormat))
				{
					Color Key = B.GetPixel(0, B.Height - 1);
					A.SetColorKey(Key, Key);
				}
				ACanvas.Graphics.DrawImage(B, Rect.ToRectangle(), 0, 0, B.Width, B.Height, GraphicsUnit.Pixel, A);
			}
		}

		public override void Dispose()
		{
			if (Disposed_) return;
			if (FCanvas != null) FCanvas.Free();
			SetBitmap(null);
			base.Dispose();
		}
	}

	public class EResNotFound : Exception { public EResNotFound(string Msg) : base(Msg) { } }

	/// <summary>Holds a graphic; a TImage shows its picture.</summary>
	public class TPicture : MarshalByRefObject, IPersistent
	{
		protected internal bool Disposed_;
		private TGraphic FGraphic;
		public TNotifyEvent OnChange;

		public TGraphic Graphic
		{
			get { return FGraphic; }
			set
			{
				if (FGraphic != null) FGraphic.Free();
				FGraphic = value;
				if (FGraphic != null) FGraphic.OnChange = S => Changed();
				Changed();
			}
		}

		/// <summary>The picture as a bitmap; an empty picture gets a new bitmap.</summary>
		public TBitmap Bitmap
		{
			get { if (!(FGraphic is TBitmap)) Graphic = new TBitmap(); return (TBitmap)FGraphic; }
			set { Bitmap.Assign(value); }
		}

		private void Changed() { if (OnChange != null) OnChange(this); }

		public void Assign(MarshalByRefObject Source)
		{
			TPicture P = Source as TPicture;
			if (P != null) Source = P.Graphic;
			if (Source == null) { Graphic = null; return; }
			TBitmap B = new TBitmap();
			B.Assign(Source);
			Graphic = B;
		}

		void IPersistent.AssignTo(MarshalByRefObject Dest) { TPersistentHelper.AssignTo(this, Dest); }
		void IPersistent.DefineProperties(TFiler Filer) { }
		MarshalByRefObject IPersistent.GetOwner() { return null; }
		public virtual void Dispose() { if (!Disposed_) { if (FGraphic != null) FGraphic.Free(); Disposed_ = true; } }
	}
}

namespace Borland.Vcl.Units
{
	using global::System.Drawing;
	using Borland.Vcl;

	public sealed partial class WinUtils
	{
		/// <summary>The module handle of the calling assembly, whose resources LoadFromResourceName reads.</summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::System.IntPtr HInstance() { return global::System.Runtime.InteropServices.Marshal.GetHINSTANCE(global::System.Reflection.Assembly.GetCallingAssembly().ManifestModule); }
	}

	public sealed class Graphics
	{
		private static readonly KnownColor[] SystemColours =
		{
			KnownColor.ScrollBar, KnownColor.Desktop, KnownColor.ActiveCaption, KnownColor.InactiveCaption,
			KnownColor.Menu, KnownColor.Window, KnownColor.WindowFrame, KnownColor.MenuText, KnownColor.WindowText,
			KnownColor.ActiveCaptionText, KnownColor.ActiveBorder, KnownColor.InactiveBorder, KnownColor.AppWorkspace,
			KnownColor.Highlight, KnownColor.HighlightText, KnownColor.Control, KnownColor.ControlDark,
			KnownColor.GrayText, KnownColor.ControlText, KnownColor.InactiveCaptionText, KnownColor.ControlLightLight,
			KnownColor.ControlDarkDark, KnownColor.ControlLight, KnownColor.InfoText, KnownColor.Info
		};

		/// <summary>The $00BBGGRR value of a colour; a system colour gives the current value of that colour.</summary>
		public static int ColorToRGB(TColor Color)
		{
			if ((int)Color >= 0) return (int)Color;
			Color C = global::System.Drawing.Color.FromKnownColor(SystemColours[(int)Color & 0xFF]);
			return C.R | (C.G << 8) | (C.B << 16);
		}

		/// <summary>The System.Drawing colour of a TColor; clNone is transparent.</summary>
		internal static Color ColorOf(TColor Value)
		{
			if (Value == TColor.clNone) return global::System.Drawing.Color.Transparent;
			int V = ColorToRGB(Value);
			return global::System.Drawing.Color.FromArgb(V & 0xFF, (V >> 8) & 0xFF, (V >> 16) & 0xFF);
		}
	}
}
