/*
 * Adds batched repainting and a few drawing helpers to a custom control. BeginUpDate and EndUpDate
 * keep a nesting counter. Only when that counter returns to zero does the control invalidate
 * itself and raise its single property-change handler, so any number of nested changes cost one
 * repaint. FillColorGDI, DrawImageGDI and DrawImageGDIEx draw straight onto the canvas's device
 * context, through GDI+ or the Windows AlphaBlend call. PremultiplyBitmap prepares 32-bit bitmaps
 * for the AlphaBlend path by scaling each pixel's colour by its own alpha.
 */
namespace NorteNix
{
  namespace Core
  {
    using System;

    using global::NorteNix.Core.Classes.BasicClasses;

    using global::NorteNix.Vcl.WinControls;

    using Borland.Vcl.Classes;
    using Borland.Vcl;
    using global::Borland.Vcl.Classes;
    using System.Drawing;
    using Borland.Vcl.Units;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Drawing.Drawing2D;
    using Borland.Delphi;

    using Graphics = System.Drawing.Graphics;
    using Color = System.Drawing.Color;
    using GraphicsUnit = System.Drawing.GraphicsUnit;
    using PointF = System.Drawing.PointF;
    using SizeF = System.Drawing.SizeF;
    using RectangleF = System.Drawing.RectangleF;

    /// <summary>
    /// TDSCustomControl
    /// 
    /// Enhanced TCustomControl With Graphics Functions
    /// </summary>
    [TUnitNameAttribute("NorteNix.Core.DSControlBase")]
    public class TDSCustomControl : TCustomControl
    {
        /// <summary>
        /// PixelColor Structure
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
        internal struct PixelColor
        {
            /// <summary>
            /// With Pack = 1 these four bytes, in the order blue, green, red, alpha, form a 4-byte
            /// record that matches one 32-bit pixel read from a scanline.
            /// </summary>
            public byte Blue;
            public byte Green;
            public byte Red;
            public byte Alpha;
        }

        /// <summary>
        /// Holds a single delegate rather than a list of subscribers; EndUpDate raises it when the
        /// update count reaches zero.
        /// </summary>
        internal TNotifyEvent FOnPropertyChange; //Property Change Event

        protected internal void setOnPropertyChange(TNotifyEvent Value)
        {
            FOnPropertyChange = Value;
        }

        /// <summary>
        /// Nesting depth of BeginUpDate calls; it is unsigned, and EndUpDate never lowers it below
        /// zero.
        /// </summary>
        protected internal UInt64 UpdateCount; //Number Of Pending Updates
        
        /// <summary>
        /// Assigns all properties from another TDSCustomControl
        /// </summary>
        public override void Assign(MarshalByRefObject Source)
        {
            // Wrapping the copy in an update batch makes Invalidate and the change handler run
            // once, at EndUpDate, however many nested updates happen inside.
            BeginUpDate();
            try
            {
                // From another instance of this class only the handler is copied, and base.Assign
                // is not called; any other source goes to the base class.
                if (Source is TDSCustomControl)
                {
                    FOnPropertyChange = (Source as TDSCustomControl).FOnPropertyChange;
                }
                else
                {
                    base.Assign(Source);
                }

            }
            finally
            {
                EndUpDate();
            }

        }

        /// <summary>
        /// Creates A New Instance Of The TDSCustomControl Class
        /// </summary>
        public TDSCustomControl(System.ComponentModel.Component AOwner)
            : base(AOwner)
        {
        }

        /// <summary>
        /// Destroys An Existing Instance Of The TDSCustomControl Class
        /// </summary>
        public override void Destroy()
        {
            // After the first call Disposed_ is set, so later calls do nothing.
            if (!Disposed_)
            {
                base.Destroy();
                Disposed_ = true;
            }
        }

        public virtual void BeginUpDate()
        {
            // Each call needs one matching EndUpDate; with Begin, Begin, End, End the repaint and
            // notification happen only at the second End.
            UpdateCount++; //Update Only When Count Is 0
        }

        public virtual void EndUpDate()
        {
            // The guard stops the unsigned counter from wrapping when End is called without Begin;
            // in that case the count is already 0, so the repaint and handler still run.
            if (UpdateCount > 0) UpdateCount--;
            if (UpdateCount == 0)
            {
                Invalidate();
                if (FOnPropertyChange != null)
                {
                    FOnPropertyChange(this);
                }
            }
        }

        /// <summary>
        /// FillColorGDI
        /// 
        /// Alternative Colour Fill Function Using .NET GDI+ Functions
        /// </summary>
        public virtual void FillColorGDI(TColor InColour, RectangleF InRect, byte InAlpha)
        {
            // The temporary colour object joins the VCL colour and the alpha byte, and it is freed
            // in finally even if the fill throws.
            TDSColour ATDSColour = new TDSColour(InColour, InAlpha);
            try
            {
                FillColorGDI(ATDSColour, InRect);
            }
            finally
            {
                ATDSColour.Free();
            }
        }

        /// <summary>
        /// FillColorGDI
        /// 
        /// Alternative Colour Fill Function Using .NET GDI+ Functions
        /// </summary>
        public virtual void FillColorGDI(TDSColour InColour, RectangleF InRect)
        {
            // The brush and the Graphics object are each released in their own finally, so neither
            // leaks when the other step fails.
            System.Drawing.Brush AColourBrush = new System.Drawing.SolidBrush(InColour.Colour32Bit);
            try
            {
                // Binding GDI+ to the canvas handle makes the fill land wherever the canvas
                // currently draws.
                Graphics AGraphics = Graphics.FromHdc(Canvas.Handle);
                try
                {
                    AGraphics.FillRectangle(AColourBrush, InRect);
                }
                finally
                {
                    TObjectHelper.Free(AGraphics);
                }
            }
            finally
            {
                TObjectHelper.Free(AColourBrush);
            }
        }

        /// <summary>
        /// PremultiplyBitmap
        /// 
        /// Premultiply The Bitmap With The Alpha Channel
        /// </summary>
        public virtual unsafe void PremultiplyBitmap(TBitmap InBitmap)
        {
            // The method is not idempotent: calling it twice on one bitmap scales the colour
            // channels a second time.
            int j, i;
            PixelColor p;
            // lut[a, c] holds a*c/255 rounded down; for example, alpha 128 and channel 200 give
            // 25600/255 = 100. Only the upper triangle is computed and then mirrored, because the
            // product is symmetric.
            byte[,] lut = new byte[256, 256];
            // Only 32-bit bitmaps are changed; any other pixel format returns untouched.
            if (InBitmap.PixelFormat == TPixelFormat.pf32bit)
            {
                for (i = 0; i <= 255; i++)
                    for (j = i; j <= 255; j++)
                    {
                        // Alpha 255 leaves a channel as it is (255*c/255 = c), and alpha 0 sends
                        // it to 0.
                        lut[i, j] = (byte)(i * j / 255);
                        if (i != j) lut[j, i] = lut[i, j];
                    }

                for (int y = 0; y <= InBitmap.Height - 1; y++)
                {
                    // j counts the pixels left in this row, so a zero-width bitmap skips the loop.
                    j = InBitmap.Width;
                    IntPtr p2 = InBitmap.get_ScanLine(y);
                    if (j > 0)
                    {
                        do
                        {
                            // Each pixel is copied out, its three colour channels are scaled by
                            // its own alpha, and it is written back; the alpha byte is kept.
                            p = (PixelColor)Marshal.PtrToStructure(p2, typeof(PixelColor));
                            p.Blue = lut[p.Alpha, p.Blue];
                            p.Green = lut[p.Alpha, p.Green];
                            p.Red = lut[p.Alpha, p.Red];
                            Marshal.StructureToPtr(p, p2, false);
                            // The step is the size of RGBQUAD, which is 4 bytes like PixelColor,
                            // so the pointer stays on pixel boundaries.
                            p2 = new IntPtr(p2.ToInt64() + sizeof(tagRGBQUAD));
                            --j;
                        }
                        while (j > 0);
                    }
                }
            }

        }

        /// <summary>
        /// DrawImageGDI
        /// 
        /// Draw An Image Using .NET GDI+ Functions For Better Stretching Quality The And Alpha Channel Support
        /// </summary>
        public void DrawImageGDI(TBitmap InImage, TPoint InTopPoint, TSize InSize, [DefaultParameterValue((byte)255)]
        byte InAlpha)
        {
            // rct is used only by the StretchDraw fallback. AlphaBlend handles device-format,
            // 32-bit and custom bitmaps, and every lower bit depth falls through to StretchDraw,
            // which ignores InAlpha.
            TRect rct = new TRect();
            // 1 PF1bit 2 PF4bit 3 PF8bit 4 PF15bit 5 PF16bit 6 PF24bit 7 PF32bit 8 PFCustom 0 PFDevice
            if (InImage.PixelFormat == TPixelFormat.pfDevice ||
              (InImage.PixelFormat >= TPixelFormat.pf32bit &&
                InImage.PixelFormat <= TPixelFormat.pfCustom))
            {
                // AC_SRC_ALPHA makes AlphaBlend combine per-pixel alpha with the constant alpha,
                // and it expects premultiplied source colours as produced by PremultiplyBitmap.
                Borland.Vcl._BLENDFUNCTION BlendPixelFunction;
                //Alpha Transparency
                BlendPixelFunction.BlendOp = 0;// Specify setting only "AC_SRC_OVER".
                BlendPixelFunction.BlendFlags = 0;
                BlendPixelFunction.SourceConstantAlpha = InAlpha; //0 - 255
                BlendPixelFunction.AlphaFormat = 1;               //Specify setting only "AC_SRC_ALPHA".

                // The whole image is the source and InSize at InTopPoint is the target, so the
                // image is stretched; a 20x20 image with InSize 40x40 is drawn twice as large.
                Borland.Vcl.Units.Windows.AlphaBlend(
                        Canvas.Handle,
                        InTopPoint.X,
                        InTopPoint.Y,
                        InSize.cx,
                        InSize.cy,
                        InImage.Canvas.Handle,
                        0,
                        0,
                        InImage.Width,
                        InImage.Height,
                        BlendPixelFunction);

            }
            else //Draw Normal Image On Unsupported Formats
            {
                // For a top-left of (10,5) and a size of 40x30 the rectangle becomes
                // (10,5)-(50,35).
                rct.Top = InTopPoint.Y;
                rct.Left = InTopPoint.X;
                rct.Right = rct.Left + InSize.cx;
                rct.Bottom = rct.Top + InSize.cy;
                Canvas.StretchDraw(rct, InImage);
            }

        }

        /// <summary>
        /// DrawImageGDIEx
        /// 
        /// Draw An Image With Transparency Using .NET GDI+ Functions
        /// </summary>
        public void DrawImageGDIEx(TBitmap InImage, TPoint InTopPoint)
        {
            Graphics AGraphics = Graphics.FromHdc(Canvas.Handle);
            try
            {
                AGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                AGraphics.CompositingQuality = CompositingQuality.HighQuality;

                // This converts the caller's bitmap to 32-bit in place, before its handle is
                // taken, so the passed image itself is changed.
                InImage.PixelFormat = Borland.Vcl.TPixelFormat.pf32bit;
                System.Drawing.Bitmap NewBitmap =
                  System.Drawing.Image.FromHbitmap(InImage.Handle);
                try
                {
                    // Colour-key transparency is used here instead of per-pixel alpha blending,
                    // and the image is drawn at its own width and height with no stretching.
                    NewBitmap.MakeTransparent();
                    AGraphics.DrawImage(NewBitmap, InTopPoint.X, InTopPoint.Y, InImage.Width, InImage.Height);
                }
                finally
                {
                    TObjectHelper.Free(NewBitmap);
                }
            }
            finally
            {
                TObjectHelper.Free(AGraphics);
            }

        }

        /// <summary>
        /// Synchronized locks the instance for these accessors, so reads and writes of the handler
        /// field are serialised.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnPropertyChange() { TNotifyEvent tmp = FOnPropertyChange; return tmp; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnPropertyChange([In] TNotifyEvent Value) { setOnPropertyChange(Value); }
        /// <summary>
        /// add replaces any stored handler rather than chaining to it; remove clears the field only
        /// when the given delegate is the one stored.
        /// </summary>
        public event TNotifyEvent OnPropertyChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)] add { set_OnPropertyChange(value); }
            [MethodImpl(MethodImplOptions.Synchronized)] remove { if (FOnPropertyChange == value) set_OnPropertyChange(null); }
        }
    }
  }
}
