/*
 * Draws an analog clock in this order: a background image, twelve marker images on a circle, three
 * rotated hand bitmaps, then a glass overlay with constant alpha. Every property setter wraps its
 * change in BeginUpDate/EndUpDate, so each change leads to one repaint and one change
 * notification. Images assigned through setters pass through ImageChange, which premultiplies them
 * for the AlphaBlend path and switches the matching visibility flag. DrawClockFace recomputes the
 * clock's top point and size on each paint, and the hands and glass then use them, so Paint must
 * draw the face first. The hands read the time through HandRequestTime and report changes through
 * HandChange, and a static counter tracks live instances.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

using NorteNix.Core.Classes.BasicClasses;
using NorteNix.Vcl.WinControls;

using Borland.Delphi;
using Borland.Delphi.Classes;
using Borland.Delphi.System;
using Borland.Delphi.Units;

using Borland.Vcl;
using Borland.Vcl.Classes;
using Borland.Vcl.Units;

using Color = System.Drawing.Color;
using Graphics = System.Drawing.Graphics;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace NorteNix.Vcl
{
    /// <summary>
    /// The hand objects and bitmaps are created and owned by this control and freed in Destroy;
    /// FClockSize and FClockTopPoint are layout results, not settings.
    /// </summary>
    [TUnitNameAttribute("NorteNix.Vcl.AnalogClock")]
    public class TDSAnalogClock : TClockBase
    {

        /// <summary>
        /// Subtracted from the smaller half-dimension of the control to give the marker radius in
        /// DrawClockFace.
        /// </summary>
        internal int FSpacing;       //Distance From Border
        internal TBitmap FBtnImage;     //Minute Small Button
        internal TBitmap FBackGround;   //Picture Behind The Clock
        internal bool FDisplayPoints;   //Minute Small Buttons On or Off
        /// <summary>
        /// Inset of the background and glass inside the spacing circle: it is added to the top
        /// point and subtracted twice from the size.
        /// </summary>
        internal int FBackGroundSpace;  //Clock Size Distance From Border
        /// <summary>
        /// Zero until the first paint; after that it is rewritten by every DrawClockFace call.
        /// </summary>
        internal TSize FClockSize;     //Save Clock Size
        internal TPoint FClockTopPoint; //Save Clock Top Point
        internal TBitmap FGlass;        //Glass On Top of The Clock
        internal bool FGlassVisible;    //Glass On or Off
        internal byte FGlassAlpha;      //Glass Transparency
        internal TSecHand FSecHand;
        internal TClockHand FHourHand, FMiniteHand;

        /// <summary>
        /// Each setter here brackets its change with BeginUpDate/EndUpDate, so a change made
        /// outside a batch repaints once and raises the change handler once.
        /// </summary>
        internal void SetSpacing(int Value)
        {
            BeginUpDate();
            FSpacing = Value;
            EndUpDate();
        }

        /// <summary>
        /// The image is copied into the owned bitmap and the caller's reference is not kept; it is
        /// then premultiplied, and markers are switched on or off by whether it is empty.
        /// </summary>
        internal void SetBtnImage(TBitmap Value)
        {
            BeginUpDate();
            FBtnImage.Assign(Value);
            ImageChange(FBtnImage);
            EndUpDate();
        }

        /// <summary>
        /// The image is copied into the owned bitmap and then premultiplied by ImageChange.
        /// </summary>
        internal void SetBackGround(TBitmap Value)
        {
            BeginUpDate();
            FBackGround.Assign(Value);
            ImageChange(FBackGround);
            EndUpDate();
        }

        internal void SetDisplayPoints(bool Value)
        {
            BeginUpDate();
            FDisplayPoints = Value;
            EndUpDate();
        }

        internal void SetBackGroundSpace(int Value)
        {
            BeginUpDate();
            FBackGroundSpace = Value;
            EndUpDate();
        }

        /// <summary>
        /// Copies the given hand's settings into the owned hand; the owned instance itself is never
        /// replaced.
        /// </summary>
        internal void SetSecHand(TSecHand Value)
        {
            BeginUpDate();
            FSecHand.Assign(Value);
            EndUpDate();
        }

        internal void SetHourHand(TClockHand Value)
        {
            BeginUpDate();
            FHourHand.Assign(Value);
            EndUpDate();
        }

        internal void SetMiniteHand(TClockHand Value)
        {
            BeginUpDate();
            FMiniteHand.Assign(Value);
            EndUpDate();
        }

        /// <summary>
        /// An empty glass image switches GlassVisible off and a non-empty one switches it on,
        /// overriding any earlier setting.
        /// </summary>
        internal void SetGlass(TBitmap Value)
        {
            BeginUpDate();
            FGlass.Assign(Value);
            ImageChange(FGlass);
            EndUpDate();
        }

        internal void SetGlassAlpha(byte Value)
        {
            BeginUpDate();
            FGlassAlpha = Value;
            EndUpDate();
        }

        internal void SetGlassVisible(bool Value)
        {
            BeginUpDate();
            FGlassVisible = Value;
            EndUpDate();
        }

        /// <summary>
        /// With the defaults (220x220, spacing 25, background space 10): centre 110, radius 85, top
        /// point 110 - 110 + 10 = 10, size 2 * (85 + 25 - 10) = 200.
        /// </summary>
        protected internal override void DrawClockFace()
        {
            int i, ARadius;
            int ACenterX = Width / 2;
            int ACenterY = Height / 2;
            // The smaller half-dimension sets the radius, so the face stays circular on a control
            // that is not square.
            if (ACenterY < ACenterX)
                ARadius = ACenterY - FSpacing;
            else
                ARadius = ACenterX - FSpacing;

            FClockTopPoint.Y = ACenterY - (ARadius + FSpacing) + BackGroundSpace;
            FClockTopPoint.X = ACenterX - (ARadius + FSpacing) + BackGroundSpace;
            FClockSize.cx = 2 * (ARadius + FSpacing - BackGroundSpace);
            FClockSize.cy = FClockSize.cx;

            // The background is stretched over the clock area with full constant alpha.
            if (FBackGround != null)
            {
                DrawImageGDI(FBackGround, FClockTopPoint, FClockSize, 255);
            }

            TPoint ABtnPoint = new TPoint();
            TSize ASize = new TSize();
            if (FDisplayPoints && FBtnImage != null)
            {
                // Angles of 30°, 60°, ... 360° place the markers at the 1 to 12 o'clock positions.
                // Sine gives x and minus cosine gives y because screen y grows downward; for i = 3
                // the angle is 90°, so on a default clock the marker is centred at (195, 110).
                for (i = 1; i <= 12; i++)
                {
                    double AAngle = 30 * i * System.Math.PI / 180d;
                    // Subtracting half the image size centres each marker on its point instead of
                    // putting its corner there.
                    ABtnPoint.X = (int)System.Math.Round(ACenterX + ARadius * System.Math.Sin(AAngle) - FBtnImage.Width / 2d);
                    ABtnPoint.Y = (int)System.Math.Round(ACenterY - ARadius * System.Math.Cos(AAngle) - FBtnImage.Height / 2d);
                    ASize.cx = FBtnImage.Width;
                    ASize.cy = FBtnImage.Height;
                    DrawImageGDI(FBtnImage, ABtnPoint, ASize, 255);
                }
            }

            // PaintComponent receives the full control size, not the clock area.
            ASize.cx = Width;
            ASize.cy = Height;
            PaintComponent(ASize);
        }

        /// <summary>
        /// The hands are drawn hour, then minute, then second, so the second hand ends up on top.
        /// Each hand is skipped when it is hidden or its bitmap is empty.
        /// </summary>
        protected internal virtual void DrawClockHands()
        {
            Graphics AGraphics;
            System.Drawing.Bitmap AHandBitmap;

            if (FHourHand.Visible && !FHourHand.Hand.Empty)
            {
                AGraphics = Graphics.FromHdc(Canvas.Handle);
                try
                {
                    // Process runs before TopPoint and Angle are read below.
                    FHourHand.Process();
                    AGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    AGraphics.CompositingQuality = CompositingQuality.HighQuality;
                    AGraphics.SmoothingMode = SmoothingMode.AntiAlias;
                    // The origin moves to the hand's point relative to the clock area, and the
                    // rotation is then applied about that origin, so the bitmap's top-left corner
                    // stays on that point while the image turns.
                    AGraphics.TranslateTransform(
                      (float)(FClockTopPoint.X + (double)FHourHand.TopPoint.X),
                      (float)(FClockTopPoint.Y + (double)FHourHand.TopPoint.Y));
                    AGraphics.RotateTransform(FHourHand.Angle);
                    // A GDI+ copy of the hand bitmap is made and freed on every paint, with
                    // colour-key transparency.
                    AHandBitmap = System.Drawing.Image.FromHbitmap(FHourHand.Hand.Handle);
                    try
                    {
                        AHandBitmap.MakeTransparent();
                        AGraphics.DrawImage(AHandBitmap, 0, 0, FHourHand.Hand.Width, FHourHand.Hand.Height);
                    }
                    finally
                    {
                        TObjectHelper.Free(AHandBitmap);
                    }
                }
                finally
                {
                    TObjectHelper.Free(AGraphics);
                }
            }

            if (FMiniteHand.Visible && !FMiniteHand.Hand.Empty)
            {
                AGraphics = Graphics.FromHdc(Canvas.Handle);
                try
                {
                    FMiniteHand.Process();
                    AGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    AGraphics.CompositingQuality = CompositingQuality.HighQuality;
                    AGraphics.SmoothingMode = SmoothingMode.AntiAlias;
                    AGraphics.TranslateTransform(
                      (float)(FClockTopPoint.X + (double)FMiniteHand.TopPoint.X),
                      (float)(FClockTopPoint.Y + (double)FMiniteHand.TopPoint.Y));
                    AGraphics.RotateTransform(FMiniteHand.Angle);
                    AHandBitmap = System.Drawing.Image.FromHbitmap(FMiniteHand.Hand.Handle);
                    try
                    {
                        AHandBitmap.MakeTransparent();
                        AGraphics.DrawImage(AHandBitmap, 0, 0, FMiniteHand.Hand.Width, FMiniteHand.Hand.Height);
                    }
                    finally
                    {
                        TObjectHelper.Free(AHandBitmap);
                    }
                }
                finally
                {
                    TObjectHelper.Free(AGraphics);
                }
            }

            if (FSecHand.Visible && !FSecHand.Hand.Empty)
            {
                AGraphics = Graphics.FromHdc(Canvas.Handle);
                try
                {
                    FSecHand.Process();
                    AGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    AGraphics.CompositingQuality = CompositingQuality.HighQuality;
                    AGraphics.SmoothingMode = SmoothingMode.AntiAlias;
                    AGraphics.TranslateTransform(
                      (float)(FClockTopPoint.X + (double)FSecHand.TopPoint.X),
                      (float)(FClockTopPoint.Y + (double)FSecHand.TopPoint.Y));
                    AGraphics.RotateTransform(FSecHand.Angle);
                    AHandBitmap = System.Drawing.Image.FromHbitmap(FSecHand.Hand.Handle);
                    try
                    {
                        AHandBitmap.MakeTransparent();
                        AGraphics.DrawImage(AHandBitmap, 0, 0, FSecHand.Hand.Width, FSecHand.Hand.Height);
                    }
                    finally
                    {
                        TObjectHelper.Free(AHandBitmap);
                    }
                }
                finally
                {
                    TObjectHelper.Free(AGraphics);
                }
            }
        }

        /// <summary>
        /// While an update batch is open, invalidation is skipped, because the closing EndUpDate
        /// invalidates anyway.
        /// </summary>
        protected internal void HandChange(object Sender)
        {
            if (UpdateCount == 0)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Sender must be a TBitmap or the cast throws. Only the button and glass bitmaps change a
        /// visibility flag, but every sender is premultiplied.
        /// </summary>
        protected internal void ImageChange(object Sender)
        {
            BeginUpDate();
            if (object.Equals(Sender, FBtnImage))
            {
                FDisplayPoints = !FBtnImage.Empty;
            }
            if (object.Equals(Sender, FGlass))
            {
                FGlassVisible = !FGlass.Empty;
            }
            TBitmap AImage = (TBitmap)Sender;
            // Premultiplied colours are the form DrawImageGDI's AlphaBlend path expects.
            PremultiplyBitmap(AImage);
            AImage.Transparent = true;
            EndUpDate();
        }

        /// <summary>
        /// The hands call this through their ReadTime delegate, so a ReadTime assigned on the clock
        /// takes priority over the system time for all three hands.
        /// </summary>
        protected internal TDateTime HandRequestTime()
        {
            if (ReadTime != null)
            {
                return ReadTime.Invoke();
            }
            return SysUtils.Now();
        }

        protected internal override void Paint()
        {
            base.Paint();
            DrawClockFace();
            DrawClockHands();
            // The glass is drawn last, using the top point and size that DrawClockFace computed in
            // this same paint, with FGlassAlpha as its constant alpha.
            if (FGlass != null && FGlassVisible)
            {
                DrawImageGDI(FGlass, FClockTopPoint, FClockSize, FGlassAlpha);
            }
        }

        /// <summary>
        /// base.Assign runs first. For another clock, its bitmaps are copied directly without
        /// ImageChange, so pixels that were already premultiplied are not scaled again. Its flags
        /// are then copied after the images.
        /// </summary>
        public override void Assign(MarshalByRefObject Source)
        {
            BeginUpDate();
            try
            {
                base.Assign(Source);
                if (Source is TDSAnalogClock)
                {
                    TDSAnalogClock AClock = (TDSAnalogClock)Source;
                    FBackGround.Assign(AClock.FBackGround);
                    FBackGroundSpace = AClock.FBackGroundSpace;
                    FBtnImage.Assign(AClock.FBtnImage);
                    FDisplayPoints = AClock.FDisplayPoints;
                    Height = AClock.Height;
                    Width = AClock.Width;
                    FHourHand.AssignPublic(AClock.FHourHand);
                    FMiniteHand.AssignPublic(AClock.FMiniteHand);
                    FSecHand.AssignPublic(AClock.FSecHand);
                    FSpacing = AClock.FSpacing;
                    FGlass.Assign(AClock.FGlass);
                    FGlassAlpha = AClock.FGlassAlpha;
                    FGlassVisible = AClock.FGlassVisible;
                    Enabled = AClock.Enabled;
                }
            }
            finally
            {
                EndUpDate();
            }
        }

        /// <summary>
        /// Construction runs inside one update batch, so all the defaults lead to a single repaint
        /// at the end. A failed resource load is swallowed and leaves that bitmap empty, and these
        /// loads do not go through ImageChange.
        /// </summary>
        public TDSAnalogClock(System.ComponentModel.Component AOwnwe)
            : base(AOwnwe)
        {
            BeginUpDate();
            Width = 220;
            Height = 220;
            FSpacing = 25;
            FBackGroundSpace = 10;
            FDisplayPoints = true;
            FGlassAlpha = 220;

            FBtnImage = new TBitmap();
            try
            {
                Units.AnalogClock.LoadFromResourceName((TStream)GetType().Assembly.GetManifestResourceStream("Button.png"), ref FBtnImage);
            }
            catch
            {
            }

            FBackGround = new TBitmap();
            try
            {
                Units.AnalogClock.LoadFromResourceName((TStream)GetType().Assembly.GetManifestResourceStream("BackGround.png"), ref FBackGround);
            }
            catch
            {
            }

            FGlass = new TBitmap();
            try
            {
                Units.AnalogClock.LoadFromResourceName((TStream)GetType().Assembly.GetManifestResourceStream("Glass.png"), ref FGlass);
            }
            catch
            {
            }
            // This overwrites the earlier 220, so a new clock starts with a glass alpha of 255.
            FGlassAlpha = 255;
            FGlassVisible = true;

            FSecHand = new TSecHand(this);
            TSecHand ASecHand = FSecHand;
            ASecHand.set_Name("SecondHand");
            ASecHand.Steps = 1;
            ASecHand.HandType = THandType.htSecHand;
            try
            {
                ASecHand.Hand.LoadFromStream((TStream)GetType().Assembly.GetManifestResourceStream("Sec_Hand.bmp"));
            }
            catch
            {
            }
            // All three hands share these two callbacks, so one ReadTime on the clock drives every
            // hand.
            ASecHand.set_OnChange(new TNotifyEvent(HandChange));
            ASecHand.set_ReadTime(new TGetTime(HandRequestTime));
            ASecHand.CenterPoint = 90f;
            // Marking the hands as subcomponents stores their properties with the clock rather
            // than as separate components.
            ASecHand.SetSubComponent(true);

            FMiniteHand = new TClockHand(this);
            TClockHand AMiniteHand = FMiniteHand;
            AMiniteHand.set_Name("MiniteHand");
            AMiniteHand.Steps = 0;
            AMiniteHand.HandType = THandType.htMiniteHand;
            try
            {
                AMiniteHand.Hand.LoadFromStream((TStream)GetType().Assembly.GetManifestResourceStream("Minite_Hand.bmp"));
            }
            catch
            {
            }
            AMiniteHand.set_OnChange(new TNotifyEvent(HandChange));
            AMiniteHand.set_ReadTime(new TGetTime(HandRequestTime));
            AMiniteHand.CenterPoint = 75f;
            AMiniteHand.SetSubComponent(true);

            FHourHand = new TClockHand(this);
            TClockHand AHourHand = FHourHand;
            AHourHand.set_Name("HourHand");
            AHourHand.Steps = 0;
            AHourHand.HandType = THandType.htHourHand;
            try
            {
                AHourHand.Hand.LoadFromStream((TStream)GetType().Assembly.GetManifestResourceStream("Hour_Hand.bmp"));
            }
            catch
            {
            }
            AHourHand.set_OnChange(new TNotifyEvent(HandChange));
            AHourHand.set_ReadTime(new TGetTime(HandRequestTime));
            AHourHand.CenterPoint = 60f;
            AHourHand.SetSubComponent(true);

            ClockDate.Top = 140;
            Text.Top = 35;
            EndUpDate();
            // Shared by all instances: it is raised here after construction, lowered in Destroy
            // and read by GetAnalogClockCount.
            Units.AnalogClock.AnalogClockCount++;
        }

        public override void Destroy()
        {
            if (!Disposed_)
            {
                // The owned bitmaps and hands are freed before base.Destroy, and only on the first
                // call.
                FGlass.Free();
                FMiniteHand.Free();
                FHourHand.Free();
                FSecHand.Free();
                FBackGround.Free();
                FBtnImage.Free();
                Units.AnalogClock.AnalogClockCount--;
                base.Destroy();
                Disposed_ = true;
            }
        }

        public override void ResetInternalClock()
        {
            // Turning Enabled off and then on restarts the second hand's timer.
            FSecHand.Timer.Enabled = false;
            FSecHand.Timer.Enabled = true;
        }

        public static long GetAnalogClockCount()
        {
            return Units.AnalogClock.AnalogClockCount;
        }

        [Browsable(true)]
        public TBitmap BackGround
        {
            get { return FBackGround; }
            set { SetBackGround(value); }
        }

        [Browsable(true)]
        [DefaultValue(10)]
        public int BackGroundSpace
        {
            get { return FBackGroundSpace; }
            set { SetBackGroundSpace(value); }
        }

        [Browsable(true)]
        public TBitmap BtnImage
        {
            get { return FBtnImage; }
            set { SetBtnImage(value); }
        }

        /// <summary>
        /// Read-only; this value is zero before the first paint and reflects the last DrawClockFace
        /// call after that.
        /// </summary>
        [Browsable(true)]
        public TSize ClockSize
        {
            get { return FClockSize; }
        }

        [Browsable(true)]
        public TPoint ClockTopPoint
        {
            get { return FClockTopPoint; }
        }

        /// <summary>
        /// This flag can also change as a side effect of assigning BtnImage.
        /// </summary>
        [DefaultValue((short)(-1))]
        [Browsable(true)]
        public bool PointsVisible
        {
            get { return FDisplayPoints; }
            set { SetDisplayPoints(value); }
        }

        [DefaultValue(220)]
        [Browsable(true)]
        public new int Height
        {
            get { return base.Height; }
            set { base.Height = value; }
        }

        [Browsable(true)]
        public TClockHand HourHand
        {
            get { return FHourHand; }
            set { SetHourHand(value); }
        }

        [Browsable(true)]
        [DefaultValue(220)]
        public new int Width
        {
            get { return base.Width; }
            set { base.Width = value; }
        }

        [Browsable(true)]
        public TClockHand MiniteHand
        {
            get { return FMiniteHand; }
            set { SetMiniteHand(value); }
        }

        [Browsable(true)]
        public TSecHand SecHand
        {
            get { return FSecHand; }
            set { SetSecHand(value); }
        }

        [Browsable(true)]
        [DefaultValue(25)]
        public int Spacing
        {
            get { return FSpacing; }
            set { SetSpacing(value); }
        }

        [Browsable(true)]
        public TBitmap Glass
        {
            get { return FGlass; }
            set { SetGlass(value); }
        }

        [Browsable(true)]
        [DefaultValue((short)220)]
        public byte GlassAlpha
        {
            // Constant alpha for the glass overlay: 0 hides it completely, and 255 leaves only the
            // image's own per-pixel alpha.
            get { return FGlassAlpha; }
            set { SetGlassAlpha(value); }
        }

        [Browsable(true)]
        [DefaultValue((short)(-1))]
        public bool GlassVisible
        {
            get { return FGlassVisible; }
            set { SetGlassVisible(value); }
        }

    }
}
