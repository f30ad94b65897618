/*
 * Holds one bitmap with its layout settings and paints it onto a canvas, either plainly,
 * alpha-blended or rotated through GDI+. Every setter wraps its field write in
 * BeginUpdate/EndUpdate, and the coupled setters keep Stretch and Proportional consistent and
 * switch AutoSize off when an explicit size is set. A picture reaches FImage through Assign, the
 * bitmap constructor, LoadFromStream or LoadImageFromFile. FImage's OnChange handler, ImageChange,
 * then copies the picture into InternalImage and premultiplies its colours by alpha. The Draw
 * overloads work out a target size and top-left point from Width, Height, Stretch, Proportional
 * and the centering flags, then call DrawImageCustom, which paints InternalImage. RotateDraw uses
 * the same layout but paints FImage under a rotation transform.
 */
using Borland.Delphi;
namespace NorteNix.Core.Classes.BasicClasses
{
    public partial class TDSCustomImage
    {
        /// <summary>
        /// Copies Value into the owned FImage through Assign instead of keeping the reference, so
        /// the caller keeps ownership of Value. The copy goes through FImage's OnChange handler,
        /// ImageChange, which rebuilds InternalImage.
        /// </summary>
        internal void SetImage([global::System.Runtime.InteropServices.In] global::Borland.Vcl.TBitmap Value)
        {
            this.BeginUpdate();
            this.FImage.Assign(Value);
            this.EndUpdate();
        }

        /// <summary>
        /// AlphaValue is the constant alpha that Draw passes to DrawImageCustom. It only has an
        /// effect on the AlphaBlend path there; formats up to 24 bits ignore it.
        /// </summary>
        internal void SetAlphaValue([global::System.Runtime.InteropServices.In] byte Value)
        {
            this.BeginUpdate();
            this.FAlphaValue = Value;
            this.EndUpdate();
        }

        /// <summary>
        /// Left and Top offset the layout box in Draw(Canvas, InSize) and in the three-argument
        /// RotateDraw. The Draw overload that takes a point ignores them.
        /// </summary>
        internal void SetLeft([global::System.Runtime.InteropServices.In] int Value)
        {
            this.BeginUpdate();
            this.FLeft = Value;
            this.EndUpdate();
        }

        internal void SetTop([global::System.Runtime.InteropServices.In] int Value)
        {
            this.BeginUpdate();
            this.FTop = Value;
            this.EndUpdate();
        }

        /// <summary>
        /// Only the rotated path reads this flag: RotateDraw calls MakeTransparent when it is set.
        /// </summary>
        internal void SetTransparent([global::System.Runtime.InteropServices.In] bool Value)
        {
            this.BeginUpdate();
            this.FTransparent = Value;
            this.EndUpdate();
        }

        /// <summary>
        /// Values below -1 are ignored without error; for example, SetHeight(-5) changes nothing.
        /// -1 means Draw takes this dimension from the size passed to it. Any accepted value
        /// switches AutoSize off, so ImageChange stops overwriting it.
        /// </summary>
        internal void SetHeight([global::System.Runtime.InteropServices.In] int Value)
        {
            if (Value >= -1)
            {
                this.BeginUpdate();
                this.FHeight = Value;
                this.FAutoSize = false;
                this.EndUpdate();
            }
        }

        /// <summary>
        /// Same rule as SetHeight: values below -1 are ignored, -1 defers to the caller's size, and
        /// any accepted value switches AutoSize off.
        /// </summary>
        internal void SetWidth([global::System.Runtime.InteropServices.In] int Value)
        {
            if (Value >= -1)
            {
                this.BeginUpdate();
                this.FWidth = Value;
                this.FAutoSize = false;
                this.EndUpdate();
            }
        }

        /// <summary>
        /// Turning Stretch off also turns Proportional off through its property, and
        /// SetProportional(true) turns Stretch on. So the pair never ends up with Proportional true
        /// and Stretch false, which matters because proportional scaling is only computed inside
        /// Draw's Stretch branch.
        /// </summary>
        internal void SetStretch([global::System.Runtime.InteropServices.In] bool Value)
        {
            this.BeginUpdate();
            if (!Value)
            {
                this.Proportional = false;
            }
            this.FStretch = Value;
            this.EndUpdate();
        }

        /// <summary>
        /// The centering flags choose between centering the drawn size inside the layout box and
        /// aligning it to the box's left or top edge.
        /// </summary>
        internal void SetHorizontalCenter([global::System.Runtime.InteropServices.In] bool Value)
        {
            this.BeginUpdate();
            this.FHorizontalCenter = Value;
            this.EndUpdate();
        }

        internal void SetVerticalCenter([global::System.Runtime.InteropServices.In] bool Value)
        {
            this.BeginUpdate();
            this.FVerticalCenter = Value;
            this.EndUpdate();
        }

        /// <summary>
        /// Mirror of SetStretch: a true value forces Stretch on before the flag is stored. A false
        /// value leaves Stretch as it is.
        /// </summary>
        internal void SetProportional([global::System.Runtime.InteropServices.In] bool Value)
        {
            this.BeginUpdate();
            if (Value)
            {
                this.Stretch = true;
            }
            this.FProportional = Value;
            this.EndUpdate();
        }

        /// <summary>
        /// While this is false, Draw and RotateDraw return without painting. DrawImageCustom called
        /// directly does not check it.
        /// </summary>
        internal void SetVisible([global::System.Runtime.InteropServices.In] bool Value)
        {
            this.BeginUpdate();
            this.FVisible = Value;
            this.EndUpdate();
        }

        /// <summary>
        /// After storing the flag, this calls ImageChange with a null sender. When the flag is on,
        /// that copies FImage's current size into FWidth/FHeight. The null sender skips rebuilding
        /// InternalImage. Switching the flag off keeps whatever FWidth/FHeight already held.
        /// </summary>
        internal void SetAutoSize([global::System.Runtime.InteropServices.In] bool Value)
        {
            this.BeginUpdate();
            this.FAutoSize = Value;
            this.ImageChange(null);
            this.EndUpdate();
        }

        /// <summary>
        /// Each property below returns its field directly and writes through the matching Set
        /// method, so property writes get the same update bracketing and coupling rules as the
        /// setters.
        /// </summary>
        protected internal global::Borland.Vcl.TBitmap Image
        {
            get
            {
                global::Borland.Vcl.TBitmap Result = this.FImage;
                return Result;
            }
            [param: global::System.Runtime.InteropServices.In]
            set
            {
                this.SetImage(value);
            }
        }

        protected internal byte AlphaValue
        {
            get
            {
                byte Result = this.FAlphaValue;
                return Result;
            }
            [param: global::System.Runtime.InteropServices.In]
            set
            {
                this.SetAlphaValue(value);
            }
        }

        protected internal int Top
        {
            get
            {
                int Result = this.FTop;
                return Result;
            }
            [param: global::System.Runtime.InteropServices.In]
            set
            {
                this.SetTop(value);
            }
        }

        protected internal int Left
        {
            get
            {
                int Result = this.FLeft;
                return Result;
            }
            [param: global::System.Runtime.InteropServices.In]
            set
            {
                this.SetLeft(value);
            }
        }

        /// <summary>
        /// Can return -1 (take the width from Draw's InSize). While AutoSize is on, it returns the
        /// picture width last copied by ImageChange.
        /// </summary>
        protected internal int Width
        {
            get
            {
                int Result = this.FWidth;
                return Result;
            }
            [param: global::System.Runtime.InteropServices.In]
            set
            {
                this.SetWidth(value);
            }
        }

        protected internal int Height
        {
            get
            {
                int Result = this.FHeight;
                return Result;
            }
            [param: global::System.Runtime.InteropServices.In]
            set
            {
                this.SetHeight(value);
            }
        }

        protected internal bool Transparent
        {
            get
            {
                bool Result = this.FTransparent;
                return Result;
            }
            [param: global::System.Runtime.InteropServices.In]
            set
            {
                this.SetTransparent(value);
            }
        }

        protected internal bool Stretch
        {
            get
            {
                bool Result = this.FStretch;
                return Result;
            }
            [param: global::System.Runtime.InteropServices.In]
            set
            {
                this.SetStretch(value);
            }
        }

        protected internal bool HorizontalCenter
        {
            get
            {
                bool Result = this.FHorizontalCenter;
                return Result;
            }
            [param: global::System.Runtime.InteropServices.In]
            set
            {
                this.SetHorizontalCenter(value);
            }
        }

        protected internal bool VerticalCenter
        {
            get
            {
                bool Result = this.FVerticalCenter;
                return Result;
            }
            [param: global::System.Runtime.InteropServices.In]
            set
            {
                this.SetVerticalCenter(value);
            }
        }

        protected internal bool Proportional
        {
            get
            {
                bool Result = this.FProportional;
                return Result;
            }
            [param: global::System.Runtime.InteropServices.In]
            set
            {
                this.SetProportional(value);
            }
        }

        protected internal bool Visible
        {
            get
            {
                bool Result = this.FVisible;
                return Result;
            }
            [param: global::System.Runtime.InteropServices.In]
            set
            {
                this.SetVisible(value);
            }
        }

        protected internal bool AutoSize
        {
            get
            {
                bool Result = this.FAutoSize;
                return Result;
            }
            [param: global::System.Runtime.InteropServices.In]
            set
            {
                this.SetAutoSize(value);
            }
        }

        /// <summary>
        /// Copies the base part first. For another TDSCustomImage it then copies the picture and
        /// every setting, all inside one BeginUpdate/EndUpdate pair, with EndUpdate in finally so
        /// an exception still closes the pair. Any other source type gets only the base copy.
        /// </summary>
        public override void Assign(global::System.MarshalByRefObject Source)
        {
            this.BeginUpdate();
            try
            {
                base.Assign(Source);
                if (Source is global::NorteNix.Core.Classes.BasicClasses.TDSCustomImage)
                {
                    global::NorteNix.Core.Classes.BasicClasses.TDSCustomImage SourceImage = Source as global::NorteNix.Core.Classes.BasicClasses.TDSCustomImage;
                    // The picture is copied through FImage.Assign, so InternalImage is rebuilt by
                    // this object's own ImageChange rather than copied from the source.
                    this.FImage.Assign(SourceImage.FImage);
                    this.AlphaValue = SourceImage.AlphaValue;
                    this.Top = SourceImage.Top;
                    this.Left = SourceImage.Left;
                    // Writing Width and Height switches AutoSize off, so AutoSize has to be copied
                    // after them to end with the source's value. If that value is true,
                    // ImageChange(null) then replaces Width and Height with the picture's size.
                    this.Width = SourceImage.Width;
                    this.Height = SourceImage.Height;
                    this.Visible = SourceImage.Visible;
                    this.Transparent = SourceImage.Transparent;
                    this.Stretch = SourceImage.Stretch;
                    this.HorizontalCenter = SourceImage.HorizontalCenter;
                    this.VerticalCenter = SourceImage.VerticalCenter;
                    this.Proportional = SourceImage.Proportional;
                    this.AutoSize = SourceImage.AutoSize;
                }
            }
            finally
            {
                this.EndUpdate();
            }
        }

        public override bool IsEqual(global::NorteNix.Core.Classes.BasicClasses.TDSMiniProperty Compare)
        {
            bool result = false;
            return result;
        }

        /// <summary>
        /// Sets the defaults inside one update bracket. Height = Width = -1 switches AutoSize off
        /// as a side effect, and AutoSize is switched back on at the end.
        /// </summary>
        public TDSCustomImage() : base()
        {
            this.BeginUpdate();
            // The chained assignment writes Width first, then Height, both to -1.
            this.Height = this.Width = -1;
            this.Transparent = true;
            this.Stretch = false;
            this.HorizontalCenter = this.VerticalCenter = true;
            this.Proportional = false;
            // InternalImage must exist before OnChange is hooked, because ImageChange loads into
            // it.
            this.InternalImage = new global::Borland.Vcl.TBitmap();
            this.FImage = new global::Borland.Vcl.TBitmap();
            // From here on, any change to FImage runs ImageChange, which keeps InternalImage in
            // step with the picture.
            this.FImage.OnChange = this.ImageChange;
            this.AlphaValue = 255;
            this.Visible = true;
            // AutoSize is set last, after FImage exists, because SetAutoSize calls ImageChange,
            // which reads FImage's size whenever AutoSize is on.
            this.AutoSize = true;
            this.EndUpdate();
        }

        /// <summary>
        /// OnChange is hooked before FImage is filled, so InternalImage is built from the
        /// picture. Width/Height are also not resynced here, since SetAutoSize calls
        /// ImageChange with a null sender.
        /// </summary>
        [global::Borland.Delphi.TIdentifierAttribute("FromBitmap")]
        public TDSCustomImage(global::Borland.Vcl.TBitmap inBitmap, [global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.DefaultParameterValue(default(TDSCustomImage.gv))] global::NorteNix.Core.Classes.BasicClasses.TDSCustomImage.gv inMode)
            : base()
        {
            this.BeginUpdate();
            this.Height = this.Width = -1;
            this.Transparent = true;
            this.Stretch = false;
            this.HorizontalCenter = this.VerticalCenter = true;
            this.Proportional = false;
            this.InternalImage = new global::Borland.Vcl.TBitmap();
            this.FImage = new global::Borland.Vcl.TBitmap();
            this.FImage.OnChange = this.ImageChange;
            // Loading inBitmap after OnChange is hooked is what fills InternalImage for this
            // instance.
            this.FImage.Assign(inBitmap);
            this.AlphaValue = 255;
            this.Visible = true;
            // With AutoSize on, SetAutoSize's ImageChange(null) sets Width and Height to
            // inBitmap's size, replacing the -1 written above.
            this.AutoSize = true;
            this.EndUpdate();
        }

        /// <summary>
        /// The Disposed_ flag makes repeated calls do nothing. Only FImage and InternalImage are
        /// freed.
        /// </summary>
        public virtual void Dispose()
        {
            if (!this.Disposed_)
            {
                this.FImage.Free();
                this.InternalImage.Free();
                this.Disposed_ = true;
            }
        }

        /// <summary>
        /// Multiplies each colour channel of a 32-bit bitmap by that pixel's own alpha, in place;
        /// bitmaps in any other pixel format are left untouched. Products come from a 256x256
        /// table, Table[a, c] = a*c/255 with integer truncation. For example, a=128 and c=200 give
        /// 25600/255 = 100; a=255 leaves c unchanged and a=0 gives 0.
        /// </summary>
        protected internal virtual unsafe void PremultiplyBitmap(global::Borland.Vcl.TBitmap InBitmap)
        {
            global::System.Int32 XI = default;
            global::System.Int32 YI = default;
            global::NorteNix.Core.TDSCustomControl.PixelColor RGB = default;
            global::System.IntPtr Scanline = global::System.IntPtr.Zero;
            byte[,] Table = new byte[256, 256];
            if (InBitmap.PixelFormat == global::Borland.Vcl.TPixelFormat.pf32bit)
            {
                // Only the entries with XI >= YI are computed, and the mirror assignment fills the
                // rest, so all 65536 entries get set because a*c equals c*a.
                for (YI = 0; YI <= 255; YI++)
                {
                    for (XI = YI; XI <= 255; XI++)
                    {
                        Table[YI, XI] = (byte)((YI * XI) / 255);
                        if (YI != XI)
                        {
                            // Διπλοτυπία κατά το ήμισυ
                            Table[XI, YI] = Table[YI, XI];
                        }
                    }
                }
                // Rows are visited through their ScanLine pointer. Within a row the pointer
                // advances one pixel per step, so the descending XI only counts pixels and does
                // not choose the column.
                for (YI = 0; YI <= InBitmap.Height - 1; YI++)
                {
                    Scanline = InBitmap.get_ScanLine(YI);
                    for (XI = InBitmap.Width - 1; XI >= 0; XI--)
                    {
                        // Each pixel is copied into a struct, its three colour fields are replaced
                        // by table lookups indexed by its own Alpha, and it is written back to the
                        // same address. Alpha itself is kept.
                        RGB = (global::NorteNix.Core.TDSCustomControl.PixelColor)global::System.Runtime.InteropServices.Marshal.PtrToStructure(Scanline, typeof(global::NorteNix.Core.TDSCustomControl.PixelColor));
                        RGB.Blue = Table[RGB.Alpha, RGB.Blue];
                        RGB.Green = Table[RGB.Alpha, RGB.Green];
                        RGB.Red = Table[RGB.Alpha, RGB.Red];
                        global::System.Runtime.InteropServices.Marshal.StructureToPtr(RGB, Scanline, false);
                        // Steps by the size of an RGBQUAD, 4 bytes, which is the per-pixel stride
                        // of a pf32bit row.
                        Scanline = (global::System.IntPtr)(Scanline.ToInt64() + sizeof(global::Borland.Vcl.tagRGBQUAD));
                    }
                }
            }
        }

        /// <summary>
        /// Decodes the stream with System.Drawing, with embedded colour management on, and casts
        /// the result to Bitmap before FImage is touched. The temporary GDI+ bitmap is freed in
        /// finally whether or not LoadFromBitmap succeeds.
        /// </summary>
        public virtual void LoadFromStream(global::Borland.Vcl.TStream Stream)
        {
            global::System.Drawing.Bitmap picture = default;
            picture = (global::System.Drawing.Bitmap)global::System.Drawing.Image.FromStream((global::System.IO.Stream)Stream, true);
            try
            {
                this.BeginUpdate();
                this.FImage.LoadFromBitmap(picture);
                this.EndUpdate();
            }
            finally
            {
                global::Borland.Delphi.TObjectHelper.Free(picture);
            }
        }

        /// <summary>
        /// Opens the file in read mode, loads it through LoadFromStream, and frees the file stream
        /// in finally even when decoding throws.
        /// </summary>
        public virtual void LoadImageFromFile([global::System.Runtime.InteropServices.In] string FileName)
        {
            const ushort fmOpenRead = 0;
            global::Borland.Vcl.TStream f = default;
            f = new global::Borland.Vcl.TFileStream(FileName, fmOpenRead);
            try
            {
                this.LoadFromStream(f);
            }
            finally
            {
                f.Free();
            }
        }

        /// <summary>
        /// Serves as FImage.OnChange and is also called by SetAutoSize with a null sender. With
        /// AutoSize on, it writes FHeight/FWidth directly rather than through SetHeight/SetWidth,
        /// since those setters would switch AutoSize off.
        /// </summary>
        protected internal void ImageChange(object Sender)
        {
            if (this.AutoSize)
            {
                this.FHeight = this.FImage.Height;
                this.FWidth = this.FImage.Width;
            }
            // Only a real change event (non-null sender) rebuilds InternalImage. FImage is saved
            // to a memory stream and loaded back, so InternalImage gets its own pixels, which can
            // be premultiplied without altering FImage.
            if (Sender != null)
            {
                global::Borland.Vcl.TMemoryStream st = new global::Borland.Vcl.TMemoryStream();
                try
                {
                    this.FImage.SaveToStream(st);
                    // The stream has to be rewound after saving; otherwise loading would start at
                    // the end of the data.
                    st.Position = 0;
                    this.InternalImage.LoadFromStream(st);
                    this.PremultiplyBitmap(this.InternalImage);
                }
                finally
                {
                    st.Free();
                }
            }
        }

        /// <summary>
        /// Paints InternalImage scaled into the rectangle at InTopPoint with size InSize. Formats
        /// up to 24 bits go through StretchDraw, where InAlpha has no effect. 32-bit, device and
        /// custom formats go through the Windows AlphaBlend call.
        /// </summary>
        public virtual void DrawImageCustom(global::Borland.Vcl.TCanvas Canvas, global::Borland.Vcl.TPoint InTopPoint, global::Borland.Vcl.TSize InSize, byte InAlpha)
        {
            global::Borland.Vcl.TRect DrawRect = default;
            this.InternalImage.Transparent = true;
            global::Borland.Vcl._BLENDFUNCTION BlendFunc = default;
            switch (this.InternalImage.PixelFormat)
            {
                case global::Borland.Vcl.TPixelFormat.pf1bit:
                case global::Borland.Vcl.TPixelFormat.pf4bit:
                case global::Borland.Vcl.TPixelFormat.pf8bit:
                case global::Borland.Vcl.TPixelFormat.pf15bit:
                case global::Borland.Vcl.TPixelFormat.pf16bit:
                case global::Borland.Vcl.TPixelFormat.pf24bit:
                {
                    DrawRect.Top = InTopPoint.Y;
                    DrawRect.Left = InTopPoint.X;
                    DrawRect.Right = DrawRect.Left + InSize.cx;
                    DrawRect.Bottom = DrawRect.Top + InSize.cy;
                    Canvas.StretchDraw(DrawRect, this.InternalImage);
                    break;
                }

                case global::Borland.Vcl.TPixelFormat.pfDevice:
                case global::Borland.Vcl.TPixelFormat.pf32bit:
                case global::Borland.Vcl.TPixelFormat.pfCustom:
                {
                    // BlendOp 0 is AC_SRC_OVER and AlphaFormat 1 is AC_SRC_ALPHA, so per-pixel
                    // alpha is combined with the constant InAlpha (255 adds no extra fade, 128
                    // roughly halves opacity). AlphaBlend expects premultiplied colours, which
                    // PremultiplyBitmap produced when InternalImage was built. The whole source
                    // bitmap is mapped onto InSize.
                    BlendFunc.BlendOp = 0;
                    BlendFunc.BlendFlags = 0;
                    BlendFunc.SourceConstantAlpha = InAlpha;
                    BlendFunc.AlphaFormat = 1;
                    global::Borland.Vcl.Units.Windows.AlphaBlend(Canvas.Handle, InTopPoint.X, InTopPoint.Y, InSize.cx, InSize.cy, this.InternalImage.Canvas.Handle, 0, 0, this.InternalImage.Width, this.InternalImage.Height, BlendFunc);
                    break;
                }
            }
        }

        /// <summary>
        /// Returns Numerator/Denominator as a double and throws OverflowException when the result
        /// is NaN or infinite, which happens exactly when Denominator is 0 (200/0 is infinite, 0/0
        /// is NaN). In the layout code this makes proportional stretching of an empty InternalImage
        /// throw instead of drawing.
        /// </summary>
        private static double CheckedRatio(int Numerator, int Denominator)
        {
            double Result = (double)Numerator / (double)Denominator;
            if (double.IsNaN(Result) || double.IsInfinity(Result))
            {
                throw new global::System.OverflowException();
            }
            return Result;
        }

        /// <summary>
        /// Lays out the picture in a box of InSize offset by Left and Top, then paints it through
        /// DrawImageCustom with AlphaValue. Nothing happens while Visible is false.
        /// </summary>
        public virtual void Draw(global::Borland.Vcl.TCanvas Canvas, global::Borland.Vcl.TSize InSize)
        {
            float ImageScale = default;
            global::Borland.Vcl.TSize DesireImageSize = default;
            if (this.Visible)
            {
                // A -1 Width or Height takes that dimension from InSize. Any other value,
                // including one copied in by AutoSize, overrides InSize.
                if (this.Width == -1)
                {
                    DesireImageSize.cx = InSize.cx;
                }
                else
                {
                    DesireImageSize.cx = this.Width;
                }
                if (this.Height == -1)
                {
                    DesireImageSize.cy = InSize.cy;
                }
                else
                {
                    DesireImageSize.cy = this.Height;
                }
                global::Borland.Vcl.TSize DestImageSize = DesireImageSize;
                // Stretch without Proportional leaves DestImageSize equal to the box, so the
                // picture fills it regardless of aspect ratio. With Stretch off, the bitmap's own
                // size is used.
                if (this.Stretch)
                {

                    // Both branches of the size test pick the smaller of the two ratios, so the
                    // picture scales up or down to fit the box with its aspect ratio kept.
                    // Example: box 200x100, image 400x100, ratios 0.5 and 1.0, scale 0.5, drawn
                    // size 200x50.
                    if (this.Proportional)
                    {
                        if ((this.InternalImage.Width > DesireImageSize.cx) || (this.InternalImage.Height > DesireImageSize.cy))
                        {
                            if (CheckedRatio(DesireImageSize.cx, this.InternalImage.Width) < CheckedRatio(DesireImageSize.cy, this.InternalImage.Height))
                            {
                                ImageScale = (float)CheckedRatio(DesireImageSize.cx, this.InternalImage.Width);
                            }
                            else
                            {
                                ImageScale = (float)CheckedRatio(DesireImageSize.cy, this.InternalImage.Height);
                            }
                        }
                        else if (CheckedRatio(DesireImageSize.cx, this.InternalImage.Width) < CheckedRatio(DesireImageSize.cy, this.InternalImage.Height))
                        {
                            ImageScale = (float)CheckedRatio(DesireImageSize.cx, this.InternalImage.Width);
                        }
                        else
                        {
                            ImageScale = (float)CheckedRatio(DesireImageSize.cy, this.InternalImage.Height);
                        }
                        DestImageSize.cy = ((global::System.Int32)global::System.Math.Round(this.InternalImage.Height * (double)ImageScale));
                        DestImageSize.cx = ((global::System.Int32)global::System.Math.Round(this.InternalImage.Width * (double)ImageScale));
                    }
                }
                else
                {
                    DestImageSize.cy = this.InternalImage.Height;
                    DestImageSize.cx = this.InternalImage.Width;
                }
                global::Borland.Vcl.TPoint DestTopPoint = default;
                if (this.HorizontalCenter)
                {
                    // Centering offsets by half the gap between the box and the drawn size, then
                    // adds Left. With the example above, X = round(100 - 100) + Left = Left and Y
                    // = round(50 - 25) + Top = 25 + Top. Math.Round rounds halves to even, so a
                    // 0.5 offset becomes 0. A picture larger than the box gives a negative offset.
                    DestTopPoint.X = ((global::System.Int32)(global::System.Math.Round(DesireImageSize.cx / (double)2 - DestImageSize.cx / (double)2) + Left));
                }
                else
                {
                    DestTopPoint.X = Left;
                }
                if (this.VerticalCenter)
                {
                    DestTopPoint.Y = ((global::System.Int32)(global::System.Math.Round(DesireImageSize.cy / (double)2 - DestImageSize.cy / (double)2) + Top));
                }
                else
                {
                    DestTopPoint.Y = Top;
                }
                this.DrawImageCustom(Canvas, DestTopPoint, DestImageSize, this.AlphaValue);
            }
        }

        /// <summary>
        /// Same layout as the other Draw overload, except that the box is placed at inTopPoint
        /// instead of at the Left and Top properties.
        /// </summary>
        public virtual void Draw(global::Borland.Vcl.TCanvas Canvas, global::Borland.Vcl.TSize InSize, global::Borland.Vcl.TPoint inTopPoint)
        {

            float ImageScale = default;
            global::Borland.Vcl.TSize DesireImageSize = default;
            global::Borland.Vcl.TSize DestImageSize = default;
            if (this.Visible)
            {
                if (this.Width == -1)
                {
                    DesireImageSize.cx = InSize.cx;
                }
                else
                {
                    DesireImageSize.cx = this.Width;
                }
                if (this.Height == -1)
                {
                    DesireImageSize.cy = InSize.cy;
                }
                else
                {
                    DesireImageSize.cy = this.Height;
                }
                DestImageSize = DesireImageSize;
                if (this.Stretch)
                {

                    if (this.Proportional)
                    {
                        if ((this.InternalImage.Width > DesireImageSize.cx) || (this.InternalImage.Height > DesireImageSize.cy))
                        {
                            if (CheckedRatio(DesireImageSize.cx, this.InternalImage.Width) < CheckedRatio(DesireImageSize.cy, this.InternalImage.Height))
                            {
                                ImageScale = (float)CheckedRatio(DesireImageSize.cx, this.InternalImage.Width);
                            }
                            else
                            {
                                ImageScale = (float)CheckedRatio(DesireImageSize.cy, this.InternalImage.Height);
                            }
                        }
                        else if (CheckedRatio(DesireImageSize.cx, this.InternalImage.Width) < CheckedRatio(DesireImageSize.cy, this.InternalImage.Height))
                        {
                            ImageScale = (float)CheckedRatio(DesireImageSize.cx, this.InternalImage.Width);
                        }
                        else
                        {
                            ImageScale = (float)CheckedRatio(DesireImageSize.cy, this.InternalImage.Height);
                        }
                        DestImageSize.cy = ((global::System.Int32)global::System.Math.Round(this.InternalImage.Height * (double)ImageScale));
                        DestImageSize.cx = ((global::System.Int32)global::System.Math.Round(this.InternalImage.Width * (double)ImageScale));
                    }
                }
                else
                {
                    DestImageSize.cy = this.InternalImage.Height;
                    DestImageSize.cx = this.InternalImage.Width;
                }
                global::Borland.Vcl.TPoint DestTopPoint = default;
                if (this.HorizontalCenter)
                {
                    DestTopPoint.X = ((global::System.Int32)(global::System.Math.Round(DesireImageSize.cx / (double)2 - DestImageSize.cx / (double)2) + inTopPoint.X));
                }
                else
                {
                    DestTopPoint.X = inTopPoint.X;
                }
                if (this.VerticalCenter)
                {
                    DestTopPoint.Y = ((global::System.Int32)(global::System.Math.Round(DesireImageSize.cy / (double)2 - DestImageSize.cy / (double)2) + inTopPoint.Y));
                }
                else
                {
                    DestTopPoint.Y = inTopPoint.Y;
                }
                this.DrawImageCustom(Canvas, DestTopPoint, DestImageSize, this.AlphaValue);
            }
        }

        /// <summary>
        /// Writes a scaled copy of FImage to OutBitmap whose longer side matches the request. Wider
        /// pictures take inWidth and all others, squares included, take inHeight; the other side
        /// follows by integer division. Example: 400x200 with inWidth 100 gives 100x50, and 200x400
        /// with inHeight 80 gives 40x80. Note that the parameters come height first.
        /// </summary>
        public virtual void GetThumbnail(global::Borland.Vcl.TBitmap OutBitmap, [global::System.Runtime.InteropServices.In] int inHeight, [global::System.Runtime.InteropServices.In] int inWidth)
        {
            global::Borland.Vcl.TRect Rect = default;
            global::Borland.Vcl.TBitmap Temp = new global::Borland.Vcl.TBitmap();
            try
            {
                Temp.Assign(this.FImage);
                Rect.Left = 0;
                Rect.Top = 0;
                if (Temp.Width > Temp.Height)
                {
                    Rect.Right = inWidth;
                    Rect.Bottom = inWidth * Temp.Height / Temp.Width;
                }
                else
                {
                    Rect.Bottom = inHeight;
                    // A picture with zero width and height reaches this branch and divides by
                    // zero, throwing DivideByZeroException.
                    Rect.Right = inHeight * Temp.Width / Temp.Height;
                }
                // The copy is stretched onto its own canvas at the top-left, then cropped to Rect
                // by resizing, so only the scaled part remains for OutBitmap.
                Temp.Canvas.StretchDraw(Rect, Temp);
                Temp.Width = Rect.Right;
                Temp.Height = Rect.Bottom;
                OutBitmap.Assign(Temp);
            }
            finally
            {
                Temp.Free();
            }
        }

        /// <summary>
        /// Uses the same box and centering rules as Draw with Left and Top, then calls the
        /// four-argument overload. Without Stretch, the natural size comes from FImage rather than
        /// InternalImage. AlphaValue is not applied on this path.
        /// </summary>
        public virtual void RotateDraw(global::Borland.Vcl.TCanvas Canvas, global::NorteNix.Core.Classes.BasicClasses.TDSRotateData Rotate, global::Borland.Vcl.TSize inSize)
        {
            float ImageScale = default;
            global::Borland.Vcl.TSize DesireImageSize = default;
            if (this.Visible)
            {
                if (this.Width == -1)
                {
                    DesireImageSize.cx = inSize.cx;
                }
                else
                {
                    DesireImageSize.cx = this.Width;
                }
                if (this.Height == -1)
                {
                    DesireImageSize.cy = inSize.cy;
                }
                else
                {
                    DesireImageSize.cy = this.Height;
                }
                global::Borland.Vcl.TSize DestImageSize = DesireImageSize;
                if (this.Stretch)
                {

                    if (this.Proportional)
                    {
                        if ((this.InternalImage.Width > DesireImageSize.cx) || (this.InternalImage.Height > DesireImageSize.cy))
                        {
                            if (CheckedRatio(DesireImageSize.cx, this.InternalImage.Width) < CheckedRatio(DesireImageSize.cy, this.InternalImage.Height))
                            {
                                ImageScale = (float)CheckedRatio(DesireImageSize.cx, this.InternalImage.Width);
                            }
                            else
                            {
                                ImageScale = (float)CheckedRatio(DesireImageSize.cy, this.InternalImage.Height);
                            }
                        }
                        else if (CheckedRatio(DesireImageSize.cx, this.InternalImage.Width) < CheckedRatio(DesireImageSize.cy, this.InternalImage.Height))
                        {
                            ImageScale = (float)CheckedRatio(DesireImageSize.cx, this.InternalImage.Width);
                        }
                        else
                        {
                            ImageScale = (float)CheckedRatio(DesireImageSize.cy, this.InternalImage.Height);
                        }
                        DestImageSize.cy = ((global::System.Int32)global::System.Math.Round(this.InternalImage.Height * (double)ImageScale));
                        DestImageSize.cx = ((global::System.Int32)global::System.Math.Round(this.InternalImage.Width * (double)ImageScale));
                    }
                }
                else
                {
                    DestImageSize.cy = this.FImage.Height;
                    DestImageSize.cx = this.FImage.Width;
                }
                global::Borland.Vcl.TPoint DestTopPoint = default;
                if (this.HorizontalCenter)
                {
                    DestTopPoint.X = ((global::System.Int32)(global::System.Math.Round(DesireImageSize.cx / (double)2 - DestImageSize.cx / (double)2) + Left));
                }
                else
                {
                    DestTopPoint.X = Left;
                }
                if (this.VerticalCenter)
                {
                    DestTopPoint.Y = ((global::System.Int32)(global::System.Math.Round(DesireImageSize.cy / (double)2 - DestImageSize.cy / (double)2) + Top));
                }
                else
                {
                    DestTopPoint.Y = Top;
                }
                this.RotateDraw(Canvas, Rotate, DestImageSize, DestTopPoint);
            }
        }

        /// <summary>
        /// The origin is moved to the rotation point and then rotated by Angle in degrees. The
        /// image is drawn relative to that point, so subtracting the pivot from inTop here gives
        /// an offset from the pivot.
        /// </summary>
        public virtual void RotateDraw(global::Borland.Vcl.TCanvas Canvas, global::NorteNix.Core.Classes.BasicClasses.TDSRotateData Rotate, global::Borland.Vcl.TSize inSize, global::Borland.Vcl.TPoint inTop)
        {
            // Wraps the canvas's device context in a GDI+ Graphics. Each GDI+ object created below
            // is freed in its own finally, innermost first.
            global::System.Drawing.Graphics MainGraphics = global::System.Drawing.Graphics.FromHdc(Canvas.Handle);
            try
            {
                global::System.Drawing.Drawing2D.Matrix IM = new global::System.Drawing.Drawing2D.Matrix();
                try
                {
                    IM.Translate(Rotate.RotateX, Rotate.RotareY);
                    MainGraphics.PixelOffsetMode = Rotate.ImagePixelOffsetMode;
                    MainGraphics.CompositingQuality = Rotate.ImageCompositingQuality;
                    MainGraphics.SmoothingMode = Rotate.ImageSmoothingMode;
                    MainGraphics.Transform = IM;
                    // Angle is in degrees. RotateTransform prepends the rotation to the
                    // translation already set, so positive angles turn clockwise on screen around
                    // the pivot.
                    MainGraphics.RotateTransform((global::System.Single)Rotate.Angle);
                    // The GDI+ bitmap is built from FImage's handle, so this path paints the
                    // unpremultiplied picture rather than InternalImage.
                    global::System.Drawing.Bitmap Img = global::System.Drawing.Image.FromHbitmap(this.FImage.Handle);
                    try
                    {
                        if (this.Transparent)
                        {
                            Img.MakeTransparent();
                        }
                        MainGraphics.DrawImage(Img, (global::System.Single)((double)inTop.X - Rotate.RotateX), (global::System.Single)((double)inTop.Y - Rotate.RotareY), (global::System.Single)inSize.cx, (global::System.Single)inSize.cy);
                    }
                    finally
                    {
                        global::Borland.Delphi.TObjectHelper.Free(Img);
                    }
                }
                finally
                {
                    global::Borland.Delphi.TObjectHelper.Free(IM);
                }
            }
            finally
            {
                global::Borland.Delphi.TObjectHelper.Free(MainGraphics);
            }
        }

        /// <summary>
        /// Returns the instance's own premultiplied InternalImage, the object DrawImageCustom
        /// paints, so its contents change whenever FImage does. It is hidden from the property
        /// browser and has no setter.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        public global::Borland.Vcl.TBitmap InternalBitmap
        {
            get
            {
                global::Borland.Vcl.TBitmap Result = this.InternalImage;
                return Result;
            }
        }
    }
}
