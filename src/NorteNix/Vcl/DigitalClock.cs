/*
 * Digital clock control built on TClockBase that repaints itself on a timer, drawing a background
 * image and the current time as formatted, textured text. The constructor sets sizes, fonts and
 * colours, loads the background and the texture from embedded resources, and connects the timer to
 * TimerTic. TimerTic only invalidates the control. Paint then draws the face through DrawClockFace
 * and the time string through FTimeDisplay. A counter in Units.DigitalClock goes up for each clock
 * constructed and down in Destroy, and GetClockCount returns it.
 */
using System;
using Borland.Vcl;
using Borland.Delphi;
using NorteNix.Core.Classes;
using NorteNix.Core.Classes.ComplexClasses;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Runtime.InteropServices;
namespace NorteNix.Vcl
{
    public class TDSDigitalClock : TClockBase
    {
        /// <summary>Destroys the digital clock.
        /// </summary>
        override public void Destroy()
        {
            // Disposed_ makes repeated calls do nothing, so the shared count drops only once per
            // clock. Owned parts are freed before base.Destroy, and the flag is set last.
            if (!Disposed_)
            {
                FTimeDisplay.Free();
                FBackGround.Free();
                Timer.Free();
                --Units.DigitalClock.DigitalClockCount;
                base.Destroy();
                Disposed_ = true;
            }
        }
        override public void ResetInternalClock()
        {
            // Turning the timer off and on restarts its interval, so the next tick comes a full
            // UpdateDelay after this call.
            Timer.Enabled = false;
            Timer.Enabled = true;
        }

        static public long GetClockCount()
        {
            long Result = Units.DigitalClock.DigitalClockCount;
            return Result;
        }

        #region Private Fields

        /// <summary>
        /// Drawing area, equal to the control size minus the margins. DrawClockFace recomputes it
        /// on every paint, and Paint passes it to the time text painter.
        /// </summary>
        internal Borland.Vcl.TSize ClockSize;
        /// <summary>The background image of the clock.
        /// </summary>
        [Browsable(true)]
        public Borland.Vcl.TBitmap BackGround
        {
            get { return this.FBackGround; }
            set
            {
                SetBackGround(value);
            }
        }
        internal Borland.Vcl.TBitmap FBackGround;
        internal NorteNix.Core.Classes.ComplexClasses.TDSFormatText FTimeDisplay;

        [Browsable(true)]
        public NorteNix.Core.Classes.ComplexClasses.TDSFormatText TimeDisplay
        {
            get { return this.FTimeDisplay; }
            set { SetTimeDisplay(value); }
        }

        [DefaultValue(1000)]
        [Browsable(true)]
        public int UpdateDelay
        {
            get { return this.FUpdateDelay; }
            set { SetUpdateDelay(value); }
        }
        internal int FUpdateDelay;
        internal Borland.Vcl.TTimer Timer;

        /// <summary>
        /// Height and Width are redeclared so the designer defaults match the 136 by 220 size set
        /// in the constructor. Both accessors pass straight through to the base.
        /// </summary>
        [DefaultValue(136)]
        [Browsable(true)]
        new public int Height
        {
            get { return base.Height; }
            set
            {
                base.Height = value;
            }
        }

        [DefaultValue(220)]
        [Browsable(true)]
        new public int Width
        {
            get { return base.Width; }
            set
            {
                base.Width = value;
            }
        }

        #endregion
        #region Protected Methods
        protected internal virtual void SetBackGround([In] Borland.Vcl.TBitmap Value)
        {
            BeginUpDate();
            FBackGround.Assign(Value);
            EndUpDate();
        }
        protected internal virtual void SetTimeDisplay([In] NorteNix.Core.Classes.ComplexClasses.TDSFormatText Value)
        {
            BeginUpDate();
            FTimeDisplay.Assign(Value);
            EndUpDate();
        }
        protected internal virtual void SetUpdateDelay([In] int Value)
        {
            // Zero or negative values are ignored and the previous delay stays. Because Value is
            // positive here, the cast to uint cannot wrap.
            if (Value > 0)
            {
                BeginUpDate();
                FUpdateDelay = Value;
                Timer.Interval = ((uint)(Value));
                EndUpDate();
            }
        }


        protected internal override void DrawClockFace()
        {
            TPoint P = default(TPoint);
            P.X = (int)(Margins.Left);
            P.Y = (int)(Margins.Top);
            // Example: a width of 220 with left and right margins of 5 gives a cx of 210. The
            // background is drawn from point (left, top) over that size.
            ClockSize.cx = base.Width - ((int)(Margins.Left) +
              (int)(Margins.Right));
            ClockSize.cy = base.Height - ((int)(Margins.Top) + (int)(Margins.Bottom));
            if (FBackGround != null)
            {
                DrawImageGDI(FBackGround, P, ClockSize, 255);
            }
            PaintComponent(ClockSize);
        }
        protected internal virtual void ImageChange(object Sender)
        {
            // Runs when the background bitmap changes, premultiplying its pixels and marking it
            // transparent. It is attached after the constructor's own load and premultiply, so
            // those steps do not trigger it.
            BeginUpDate();
            TBitmap Bitmap = (TBitmap)Sender;
            PremultiplyBitmap(Bitmap);
            (Bitmap).Transparent = true;
            EndUpDate();
        }
        protected internal virtual void TimerTic(object Sender)
        {
            // Only invalidates the control. Paint reads the time, so each repaint shows the value
            // current at that moment.
            this.Invalidate();
        }
        protected internal override void SubComponentChange(object Sender)
        {
            base.SubComponentChange(Sender);
        }
        protected internal override void Paint()
        {
            base.Paint();
            DrawClockFace();
            TDateTime Dt;
            // A ReadTime delegate, when one is assigned, supplies the time instead of the system
            // clock.
            if (ReadTime != null)
            {
                Dt = ReadTime();
            }
            else
            {
                Dt = Borland.Vcl.Units.SysUtils.Now();
            }
            string SD = "";
            // If the TimeDisplay format raises an error, the string is built with HH:nn:SS
            // instead, so the paint still completes.
            try
            {
                Borland.Vcl.Units.SysUtils.DateTimeToString(ref SD, FTimeDisplay.Format,
                  Dt);
            }
            catch
            {
                Borland.Vcl.Units.SysUtils.DateTimeToString(ref SD, (string)("HH:nn:SS"),
                  Dt);
            }
            FTimeDisplay.Paint(this.Canvas, ClockSize, SD, (float)(1.0));
        }
        #endregion
        #region Class Constructor


        /// <summary>Creates a Digital Clock
        /// </summary>
        /// <param name="AOwnwe">The owner, which is usually the form on which 
        /// the clock is placed.</param>
        public TDSDigitalClock(System.ComponentModel.Component AOwnwe)
            : base(AOwnwe)
        {
            // All the property assignments below are wrapped in BeginUpDate and EndUpDate, like
            // the property setters.
            BeginUpDate();
            Height = 136;
            Width = 220;
            Margins.OnChange = new Borland.Vcl.TNotifyEvent(this.SubComponentChange);
            Timer = new TTimer(this);
            TTimer ATimer = Timer;
            ATimer.Interval = ((uint)(1000));
            ATimer.OnTimer = new TNotifyEvent(TimerTic);
            FUpdateDelay = 1000;
            FBackGround = new TBitmap();
            // A missing or unreadable background resource is ignored. The bitmap then stays empty,
            // and DrawClockFace still draws it because it is not null.
            try
            {
                Units.DigitalClock.LoadFromResourceName((Borland.Vcl.TStream)(this.GetType().Assembly.GetManifestResourceStream("Digital_BackGround.png")), ref FBackGround);
                PremultiplyBitmap(FBackGround);
            }
            catch (Exception)
            {
            }
            (FBackGround).OnChange = new TNotifyEvent(ImageChange);
            Text.Colour.Colour = (TColor)(15793151);
            Text.Top = 105;
            Caption.Colour.Colour = (TColor)(16777215);
            Caption.Top = 3;
            Caption.Font.Height = -(15);
            ClockDate.Top = 84;
            ClockDate.Font.Size = 13;
            ClockDate.Font.Style = TFontStyles.fsBold;
            ClockDate.Font.Name = "Orbit-B BT";
            ClockDate.Colour.Colour = (TColor)(33023);
            FTimeDisplay = new NorteNix.Core.Classes.ComplexClasses.TDSFormatText(this);
            FTimeDisplay.Width = -1;
            FTimeDisplay.Height = -1;
            FTimeDisplay.set_Name("TimeDisplay");
            FTimeDisplay.Format = "HH:nn:SS";
            FTimeDisplay.Top = 40;
            FTimeDisplay.Font.Name = "Orbit-B BT";
            FTimeDisplay.Font.Size = 20;
            FTimeDisplay.Font.Style = TFontStyles.fsBold;
            // On success the loaded texture is handed to TimeDisplay. If loading fails, the bitmap
            // is freed here.
            TBitmap Bitmap = new TBitmap();
            try
            {
                Units.DigitalClock.LoadFromResourceName((Borland.Vcl.TStream)(this.GetType().Assembly.GetManifestResourceStream("Texture.png")), ref Bitmap);
                FTimeDisplay.Texture.Texture = Bitmap;
            }
            catch (Exception)
            {
                (Bitmap).Free();
            }
            FTimeDisplay.PaintMode = TextPaintMode.tpmTexture;
            // TimeDisplay is marked as a subcomponent, and its OnChange is routed to
            // SubComponentChange so that edits to it reach the clock.
            FTimeDisplay.SetSubComponent(true);
            FTimeDisplay.OnChange += (TNotifyEvent)(this.SubComponentChange);
            EndUpDate();
            // The shared count is raised only after construction has finished.
            ++(Units.DigitalClock.DigitalClockCount);

        }
        #endregion
    }
}
