/*
 * Holds the settings for a piece of text drawn on a canvas (string, font, colour, position, size,
 * alignment, trimming, rendering hint, fill style and an optional small image) and paints it with
 * GDI+. Setters that accept a value store it between BeginUpdate and EndUpdate. The owned font,
 * colour, texture, gradient, hatch and image objects are created in the constructor, and their
 * OnChange is routed to SubPrpertyChange, so edits inside them reach this object. Paint builds a
 * layout box from Left, Top, Width and Height, draws the image first and moves the text box around
 * it, then picks a brush by PaintMode and draws the string. Assign copies every setting from
 * another instance, and the Save/Load methods stream the component to or from a stream or file.
 */
using Borland.Delphi;
using Borland.Vcl;
using NorteNix.Core.Classes.BasicClasses;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Runtime.InteropServices;

namespace NorteNix.Core.Classes.ComplexClasses
{
    [Borland.Delphi.TUnitName("NorteNix.Core.Classes.ComplexClasses.DSText")]
    public partial class TDSCustomText : TDSProperty, System.IDisposable
    {
        /// <summary>
        /// FText is what Paint draws when the caller passes no CustomText.
        /// </summary>
        internal string FText, FFormat;
        /// <summary>
        /// Owned font, freed in Dispose; Paint ignores it when FUseOwnerFont selects the canvas
        /// font instead.
        /// </summary>
        internal TFont FFont;
        internal TDSColour FColour;
        /// <summary>
        /// FUseOwnerFont makes Paint take Canvas.Font. With FImageBackGround true the text box is
        /// left where it is, so the image sits behind the text.
        /// </summary>
        internal bool FUseOwnerFont, FVisible, FWordWrap, FImageBackGround;
        /// <summary>
        /// An FWidth or FHeight of -1 tells Paint to use cx or cy of the size it is given.
        /// FImageTextSpace is the gap added between image and text when the image is not a
        /// background.
        /// </summary>
        internal int FHeight, FLeft, FTop, FWidth, FImageTextSpace;
        internal StringAlignment FAlignmentvertical, FAlignmenthorizontal;
        /// <summary>
        /// Chooses which brush Paint fills the glyphs with.
        /// </summary>
        internal TextPaintMode FPaintMode;
        internal StringTrimming FStringTrimmingCharacter;
        /// <summary>
        /// Texture, hatch and gradient are owned fill sources that Paint reads only when PaintMode
        /// selects them.
        /// </summary>
        internal TDSTexture FTexture;
        internal TDSHatchEffect FHatcheffect;
        internal TDSGradient FGradient;
        internal TextRenderingHint FRenderingHint;
        /// <summary>
        /// Drawn before the text; FImagePosition picks its horizontal place.
        /// </summary>
        internal TDSMiniImage FImage;
        internal TImagePosition FImagePosition;

        /// <summary>
        /// Mode values passed to TFileStream by SaveComponentResToFile and
        /// LoadComponentResFromFile.
        /// </summary>
        private const ushort FileModeCreate = 0xFFFF;
        private const ushort FileModeOpenRead = 0;

        private void InitializeComponent()
        {
        }
        internal void SetText(string Value)
        {
            BeginUpdate();
            FText = Value;
            EndUpdate();
        }
        internal void SetFont(TFont Value)
        {
            BeginUpdate();
            try
            {
                // Copies the incoming font's settings into the owned FFont instead of replacing
                // the object, so the OnChange hook set in the constructor stays attached.
                FFont.Assign(Value);
                SubPrpertyChange(FFont);
            }
            finally
            {
            }
            EndUpdate();
        }
        internal void SetColour(TDSColour Value)
        {
            BeginUpdate();
            try
            {
                FColour.Assign(Value);
                SubPrpertyChange(FFont);
            }
            finally
            {
            }
            EndUpdate();
        }
        internal void SetUseOwnerFont(bool Value)
        {
            BeginUpdate();
            FUseOwnerFont = Value;
            EndUpdate();
        }
        internal void SetHeight(int Value)
        {
            // -1 is the value for "fill the height Paint is given". Anything lower throws before
            // BeginUpdate is called, so FHeight keeps its old value.
            if (Value >= -1)
            {
                BeginUpdate();
                FHeight = Value;
                EndUpdate();
            }
            else
            {
                throw new System.Exception("Value must be within the following range. (X >= -1)");
            }
        }
        internal void SetLeft(int Value)
        {
            BeginUpdate();
            FLeft = Value;
            EndUpdate();
        }
        internal void SetTop(int Value)
        {
            BeginUpdate();
            FTop = Value;
            EndUpdate();
        }
        internal void SetWidth(int Value)
        {
            // Same rule as SetHeight: -1 fills Size.cx, and lower values throw with FWidth
            // unchanged.
            if (Value >= -1)
            {
                BeginUpdate();
                FWidth = Value;
                EndUpdate();
            }
            else
            {
                throw new System.Exception("Value must be within the following range. (X >= -1)");
            }
        }
        internal void SetVisible(bool Value)
        {
            BeginUpdate();
            FVisible = Value;
            EndUpdate();
        }
        internal void SetWordWrap(bool Value)
        {
            BeginUpdate();
            FWordWrap = Value;
            EndUpdate();
        }
        internal void SetAlignmentvertical(StringAlignment Value)
        {
            BeginUpdate();
            FAlignmentvertical = Value;
            EndUpdate();
        }
        internal void SetPaintMode(TextPaintMode Value)
        {
            BeginUpdate();
            FPaintMode = Value;
            EndUpdate();
        }
        internal void SetAlignmenthorizontal(StringAlignment Value)
        {
            BeginUpdate();
            FAlignmenthorizontal = Value;
            EndUpdate();
        }
        internal void SetStringTrimmingCharacter(StringTrimming Value)
        {
            BeginUpdate();
            FStringTrimmingCharacter = Value;
            EndUpdate();
        }
        internal void SetTexture(TDSTexture Value)
        {
            BeginUpdate();
            try
            {
                FTexture.Assign(Value);
                SubPrpertyChange(FTexture);
            }
            finally
            {
            }
            EndUpdate();
        }
        internal void SetHatcheffect(TDSHatchEffect Value)
        {
            BeginUpdate();
            try
            {
                FHatcheffect.Assign(Value);
                SubPrpertyChange(FHatcheffect);
            }
            finally
            {
            }
            EndUpdate();
        }
        internal void setGradient(TDSGradient Value)
        {
            BeginUpdate();
            try
            {
                FGradient.Assign(Value);
                SubPrpertyChange(FGradient);
            }
            finally
            {
            }
            EndUpdate();
        }
        internal void setFormat(string Value)
        {
            BeginUpdate();
            FFormat = Value;
            EndUpdate();
        }
        internal void SetRenderingHint(TextRenderingHint Value)
        {
            BeginUpdate();
            FRenderingHint = Value;
            EndUpdate();
        }
        /// <summary>
        /// Copies into the owned FImage rather than replacing it, keeping the OnChange hook from
        /// the constructor.
        /// </summary>
        internal void SetImage(TDSMiniImage Value)
        {
            BeginUpdate();
            FImage.Assign(Value);
            EndUpdate();
        }
        internal void SetImageBackGround(bool Value)
        {
            BeginUpdate();
            FImageBackGround = Value;
            EndUpdate();
        }
        internal void SetImagePosition(TImagePosition Value)
        {
            BeginUpdate();
            FImagePosition = Value;
            EndUpdate();
        }
        internal void SetImageTextSpace(int Value)
        {
            BeginUpdate();
            FImageTextSpace = Value;
            EndUpdate();
        }
        /// <summary>
        /// Target of OnChange for each owned sub-object, and called directly by the sub-object
        /// setters. It passes the sender to the base handler, then opens and closes an update of
        /// its own.
        /// </summary>
        protected internal override void SubPrpertyChange(object Sender)
        {
            base.SubPrpertyChange(Sender);
            BeginUpdate();
            try
            {
            }
            finally
            {
            }
            EndUpdate();
        }
        /// <summary>
        /// Rebuilds a System.Drawing.FontStyle by testing the four style bits one by one and adding
        /// 1, 2, 4 or 8. A bold, underlined font gives 1 + 4 = 5, that is Bold | Underline. Any
        /// other bits in AFont.Style are dropped.
        /// </summary>
        protected internal System.Drawing.FontStyle GetFontStiyle(TFont AFont) { byte Result = default; if (((int)AFont.Style & (int)System.Drawing.FontStyle.Bold) != 0) Result = 1; if (((int)AFont.Style & (int)System.Drawing.FontStyle.Italic) != 0) Result += 2; if (((int)AFont.Style & (int)System.Drawing.FontStyle.Underline) != 0) Result += 4; if (((int)AFont.Style & (int)System.Drawing.FontStyle.Strikeout) != 0) Result += 8; return ((System.Drawing.FontStyle)(Result)); }
        /// <summary>
        /// Each property reads its field directly and writes through the matching setter, so
        /// property writes get the range checks and the update bracket.
        /// </summary>
        protected internal string Text
        {
            get { string Result = default; Result = (FText); return Result; }
            [param: In] set { SetText(value); }
        }
        protected internal TFont Font
        {
            get { TFont Result = default; Result = (FFont); return Result; }
            [param: In] set { SetFont(value); }
        }
        protected internal TDSColour Colour
        {
            get { TDSColour Result = default; Result = (FColour); return Result; }
            [param: In] set { SetColour(value); }
        }
        /// <summary>
        /// Exposed as UseCanvasFont but stored in FUseOwnerFont.
        /// </summary>
        protected internal bool UseCanvasFont
        {
            get { bool Result = default; Result = (FUseOwnerFont); return Result; }
            [param: In] set { SetUseOwnerFont(value); }
        }
        protected internal int Top
        {
            get { int Result = default; Result = (FTop); return Result; }
            [param: In] set { SetTop(value); }
        }
        protected internal int Left
        {
            get { int Result = default; Result = (FLeft); return Result; }
            [param: In] set { SetLeft(value); }
        }
        protected internal int Width
        {
            get { int Result = default; Result = (FWidth); return Result; }
            [param: In] set { SetWidth(value); }
        }
        protected internal int Height
        {
            get { int Result = default; Result = (FHeight); return Result; }
            [param: In] set { SetHeight(value); }
        }
        protected internal bool Visible
        {
            get { bool Result = default; Result = (FVisible); return Result; }
            [param: In] set { SetVisible(value); }
        }
        protected internal bool WordWrap
        {
            get { bool Result = default; Result = (FWordWrap); return Result; }
            [param: In] set { SetWordWrap(value); }
        }
        protected internal StringAlignment AlignmentVertical
        {
            get { StringAlignment Result = default; Result = (FAlignmentvertical); return Result; }
            [param: In] set { SetAlignmentvertical(value); }
        }
        protected internal StringAlignment Alignmenthorizontal
        {
            get { StringAlignment Result = default; Result = (FAlignmenthorizontal); return Result; }
            [param: In] set { SetAlignmenthorizontal(value); }
        }
        protected internal StringTrimming StringTrimmingCharacter
        {
            get { StringTrimming Result = default; Result = (FStringTrimmingCharacter); return Result; }
            [param: In] set { SetStringTrimmingCharacter(value); }
        }
        protected internal TextPaintMode PaintMode
        {
            get { TextPaintMode Result = default; Result = (FPaintMode); return Result; }
            [param: In] set { SetPaintMode(value); }
        }
        protected internal TDSTexture Texture
        {
            get { TDSTexture Result = default; Result = (FTexture); return Result; }
            [param: In] set { SetTexture(value); }
        }
        protected internal TDSGradient Gradient
        {
            get { TDSGradient Result = default; Result = (FGradient); return Result; }
            [param: In] set { setGradient(value); }
        }
        protected internal TDSHatchEffect HatchEffect
        {
            get { TDSHatchEffect Result = default; Result = (FHatcheffect); return Result; }
            [param: In] set { SetHatcheffect(value); }
        }
        protected internal string Format
        {
            get { string Result = default; Result = (FFormat); return Result; }
            [param: In] set { setFormat(value); }
        }
        protected internal TextRenderingHint RenderingHint
        {
            get { TextRenderingHint Result = default; Result = (FRenderingHint); return Result; }
            [param: In] set { SetRenderingHint(value); }
        }
        protected internal TDSMiniImage Image
        {
            get { TDSMiniImage Result = default; Result = (FImage); return Result; }
            [param: In] set { SetImage(value); }
        }
        protected internal TImagePosition ImagePosition
        {
            get { TImagePosition Result = default; Result = (FImagePosition); return Result; }
            [param: In] set { SetImagePosition(value); }
        }
        protected internal bool ImageBackGround
        {
            get { bool Result = default; Result = (FImageBackGround); return Result; }
            [param: In] set { SetImageBackGround(value); }
        }
        protected internal int ImageTextSpace
        {
            get { int Result = default; Result = (FImageTextSpace); return Result; }
            [param: In] set { SetImageTextSpace(value); }
        }
        public override void Assign(System.MarshalByRefObject Source) {
            // Plain settings are copied through the properties, so the Width/Height range checks
            // apply, while sub-objects are copied with Assign so the owned instances remain. The
            // OnChange handlers are hooked again afterwards, and the image settings go straight
            // into their fields. If Source is not a TDSCustomText, only the base part is copied.
            // The update bracket is closed in finally even if a setter throws.
            BeginUpdate(); try { base.Assign(Source); if (Source is TDSCustomText) { var Temp = ((TDSCustomText)(Source)); Text = Temp.Text; Font.Assign(Temp.Font); Colour.Assign(Temp.Colour); UseCanvasFont = Temp.UseCanvasFont; Top = Temp.Top; Left = Temp.Left; Width = Temp.Width; Height = Temp.Height; Visible = Temp.Visible; WordWrap = Temp.WordWrap; AlignmentVertical = Temp.AlignmentVertical; Alignmenthorizontal = Temp.Alignmenthorizontal; PaintMode = Temp.PaintMode; Texture.Assign(Temp.Texture); Gradient.Assign(Temp.Gradient); HatchEffect.Assign(Temp.HatchEffect); Format = Temp.Format; FFont.OnChange = SubPrpertyChange; FColour.OnChange += SubPrpertyChange; FTexture.OnChange += SubPrpertyChange; FGradient.OnChange += SubPrpertyChange; FHatcheffect.OnChange += SubPrpertyChange; FImage.Assign(Temp.Image); FImage.OnChange += SubPrpertyChange; FImagePosition = Temp.ImagePosition; FImageBackGround = Temp.ImageBackGround; FImageTextSpace = Temp.ImageTextSpace; } } finally { EndUpdate(); } }
        public TDSCustomText(System.ComponentModel.Component AOwner) : base(AOwner) {
            // Runs inside one BeginUpdate/EndUpdate pair, so the property setters it calls
            // (UseCanvasFont, StringTrimmingCharacter, ImagePosition, ImageBackGround) all happen
            // within that open update. Each owned sub-object is created here and has its OnChange
            // pointed at SubPrpertyChange. Image centring is turned off so that only the point
            // Paint computes places the image. Defaults are: visible, centred both ways, ellipsis
            // trimming, anti-aliased, solid paint, image on the left with no gap.
            InitializeComponent(); BeginUpdate(); FText = string.Empty; FFont = new TFont(); FFont.OnChange = SubPrpertyChange; FColour = new TDSColour(); FColour.OnChange += SubPrpertyChange; UseCanvasFont = false; FTop = 0; FLeft = 0; FVisible = true; FWordWrap = false; FAlignmentvertical = System.Drawing.StringAlignment.Center; FAlignmenthorizontal = System.Drawing.StringAlignment.Center; StringTrimmingCharacter = System.Drawing.StringTrimming.EllipsisCharacter; FTexture = new TDSTexture(); FTexture.OnChange += SubPrpertyChange; FGradient = new TDSGradient(); FGradient.OnChange += SubPrpertyChange; FHatcheffect = new TDSHatchEffect(); FHatcheffect.OnChange += SubPrpertyChange; FRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias; FPaintMode = TextPaintMode.tpmSolid; FImage = new TDSMiniImage(); FImage.HorizontalCenter = false; FImage.VerticalCenter = false; FImage.OnChange += SubPrpertyChange; ImagePosition = TImagePosition.ipLeft; ImageBackGround = false; FImageTextSpace = 0; EndUpdate();
        }
        /// <summary>
        /// Disposed_ makes a second call do nothing. The owned sub-objects are freed before the
        /// base class is disposed.
        /// </summary>
        public virtual void Dispose() { if (!Disposed_) { FImage.Free(); FHatcheffect.Free(); FGradient.Free(); FTexture.Free(); FColour.Free(); FFont.Free(); base.Dispose(); Disposed_ = true; } }
        /// <summary>
        /// Draws nothing when Visible is false, and a null or empty CustomText falls back to Text.
        /// FontScaleRatio multiplies the font's pixel height: Height -16 with ratio 1.5 gives a
        /// 24-pixel GDI+ font, and a negative ratio is turned into its magnitude, so -1.5 acts like
        /// 1.5. In tpmTexture mode an empty texture falls back to the colour brush. The gradient is
        /// handed the layout box before its brush is read.
        /// </summary>
        public virtual void Paint(TCanvas Canvas, TSize Size, [DefaultParameterValue("")] string CustomText, [DefaultParameterValue((float)(1))] float FontScaleRatio) {
            // A Width or Height of -1 takes Size.cx or Size.cy. With ipCenter, a box width of 200,
            // an image width of 40 and Left 5, the image x is round(100 - 20) + 10 = 90. Unless
            // ImageBackGround is set, the text box then moves: ipLeft sets X to image width plus
            // gap (32 + 4 = 36, replacing Left), ipCenter moves Y below the image, ipRight narrows
            // the width. Without WordWrap the box height becomes one rounded font line. The origin
            // is shifted to the box corner before rotating by Orientation / -10 degrees (900 gives
            // -90), so the text turns about that corner.
            if (Visible) { System.Drawing.RectangleF LayOutRect = default; TPoint MRes = default; LayOutRect.X = Left; LayOutRect.Y = Top; if (Width == -1) LayOutRect.Width = Size.cx; else LayOutRect.Width = Width; if (Height == -1) LayOutRect.Height = Size.cy; else LayOutRect.Height = Height; { System.Drawing.Graphics GPGraph = default; System.Drawing.StringFormat SF = default; TFont mCanvasfont = default; if (UseCanvasFont) { mCanvasfont = Canvas.Font; } else mCanvasfont = Font; { System.Drawing.Font GPFont = default; System.Drawing.FontFamily FontFamily = default; System.Drawing.Brush GPBrush = default; string mCustomText = default; if (string.IsNullOrEmpty(CustomText)) { mCustomText = Text; } else mCustomText = CustomText; if (FImage.Visible) { MRes.Y = 0; switch (ImagePosition) { case TImagePosition.ipLeft: { MRes.X = (int)(2 * Left); break; } case TImagePosition.ipCenter: { MRes.X = (int)(System.Math.Round(LayOutRect.Width / 2d - FImage.Image.Width / 2d) + (2 * Left)); break; } case TImagePosition.ipRight: { MRes.X = (int)(System.Math.Round((double)LayOutRect.Width - (double)FImage.Image.Width) + (2 * Left)); break; } } FImage.Draw(Canvas, Size, MRes); if (!ImageBackGround) { switch (ImagePosition) { case TImagePosition.ipLeft: { LayOutRect.X = FImage.Image.Width + ImageTextSpace; break; } case TImagePosition.ipCenter: { LayOutRect.Y = FImage.Image.Height + ImageTextSpace; break; } case TImagePosition.ipRight: { LayOutRect.Width = (float)((double)LayOutRect.Width - (double)FImage.Image.Width - ImageTextSpace); break; } } } } FontFamily = (new System.Drawing.FontFamily(mCanvasfont.Name)); try { if (FontScaleRatio <= 0) { FontScaleRatio = (float)(System.Math.Abs(FontScaleRatio * -1d)); } GPFont = (new System.Drawing.Font(FontFamily, (float)(-1 * mCanvasfont.Height * (double)FontScaleRatio), GetFontStiyle(mCanvasfont), System.Drawing.GraphicsUnit.Pixel)); try { GPGraph = System.Drawing.Graphics.FromHdc((System.IntPtr)(Canvas.Handle)); try { switch (PaintMode) { case TextPaintMode.tpmTexture: if (FTexture.Texture.Empty) { GPBrush = Colour.GDIPBrush; } else GPBrush = Texture.GDIPBrush; break; case TextPaintMode.tpmGrident: FGradient.SetLayOutSilentMode((LayOutRect)); GPBrush = FGradient.GDIPBrush; break; case TextPaintMode.tpmHatch: GPBrush = FHatcheffect.GDIPBrush; break; default: GPBrush = Colour.GDIPBrush; break; } try { SF = new System.Drawing.StringFormat(); try { SF.Alignment = Alignmenthorizontal; SF.LineAlignment = AlignmentVertical; SF.Trimming = StringTrimmingCharacter; GPGraph.TextRenderingHint = RenderingHint; if (!WordWrap) LayOutRect.Height = ((float)(System.Math.Round((double)GPFont.GetHeight(GPGraph)))); GPGraph.CompositingQuality = (System.Drawing.Drawing2D.CompositingQuality.HighQuality); GPGraph.PixelOffsetMode = (System.Drawing.Drawing2D.PixelOffsetMode.HighQuality); GPGraph.TranslateTransform(LayOutRect.X, LayOutRect.Y); LayOutRect.X = 0; LayOutRect.Y = 0; GPGraph.RotateTransform((float)(((float)(mCanvasfont.Orientation / -10d)))); GPGraph.DrawString(mCustomText, GPFont, GPBrush, LayOutRect, SF); } finally { TObjectHelper.Free(SF); } } finally { } } finally { TObjectHelper.Free(GPGraph); } } finally { TObjectHelper.Free(GPFont); } } finally { TObjectHelper.Free(FontFamily); } } } }
        }
        public override void SaveComponentResToStream(TStream Stream, [DefaultParameterValue(true)] bool FromStart) {
            // With FromStart the stream is rewound to 0 before writing; otherwise the component is
            // written at the current position. A null stream gets nothing beyond the base call.
            base.SaveComponentResToStream(Stream, FromStart); if (Stream != null) { if (FromStart) Stream.Position = (0); Stream.WriteComponent((Component)(this)); }
        }
        public override void SaveComponentResToFile([In] string FileName) {
            // Creates the file with FileModeCreate and writes from its start. The stream is freed
            // in finally even if writing throws.
            base.SaveComponentResToFile(FileName); { var Stream = new TFileStream(FileName, FileModeCreate); try { SaveComponentResToStream(Stream, true); } finally { Stream.Free(); } }
        }
        public override void LoadComponentResFromStream(TStream Stream, [DefaultParameterValue(true)] bool FromStart) {
            // Mirrors the save: it rewinds when FromStart is set, then reads the stored properties
            // back into this instance.
            base.LoadComponentResFromStream(Stream, FromStart); if (Stream != null) { if (FromStart) Stream.Position = (0); Stream.ReadComponent((Component)(this)); }
        }
        public override void LoadComponentResFromFile([In] string FileName) {
            // Opens the file with FileModeOpenRead and always reads from the start; the stream is
            // freed in finally.
            base.LoadComponentResFromFile(FileName); { var Stream = new TFileStream(FileName, FileModeOpenRead); try { LoadComponentResFromStream(Stream, true); } finally { Stream.Free(); } }
        }
        /// <summary>
        /// Forces the DSText unit's class constructor to run before this type is first used.
        /// </summary>
        static TDSCustomText() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Classes.ComplexClasses.Units.DSText).TypeHandle); }
        public TDSCustomText() {}
        [System.CLSCompliant(false), System.Runtime.InteropServices.ComVisible(false)]
        public class TextClassFactory : TDSProperty.PropertyClass {
            public static TextClassFactory FPrototype;
            public static TextClassFactory Prototype { get { return FPrototype; } }
            public override object CreateInstance(System.ComponentModel.Component AOwner) { object classInstance = new TDSCustomText(AOwner); return classInstance; }
            public virtual object CreateInstance() { object classInstance = new TDSCustomText(); return classInstance; }
            /// <summary>
            /// After creating the prototype, forces TDSCustomText's static constructor, and through
            /// it the DSText unit's, to run.
            /// </summary>
            static TextClassFactory() { FPrototype = new TextClassFactory(); System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TDSCustomText).TypeHandle); }
            public TextClassFactory() { FInstanceTypeHandle = typeof(TDSCustomText).TypeHandle; FClassParent = TDSProperty.PropertyClass.DSPropertyPrototype; }
        }
    }
}
