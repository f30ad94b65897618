/*
 * Holds the settings for a two-colour linear gradient and keeps a GDI+ LinearGradientBrush built
 * from them. The settings are the two colours, the angle, the angle-scaling flag, the wrap mode
 * and the layout rectangle. Every setter except the one for the layout wraps its change in
 * BeginUpdate/EndUpdate, and the overridden EndUpdate calls MakeBrush only when the inherited
 * update count falls back to zero, so nested changes produce a single rebuild. The two TDSColour
 * objects send their own changes to OnSubComponentChange, which runs an empty update pair just to
 * trigger that rebuild. Setting Layout skips the update pair and rebuilds at once, and a nested
 * factory creates default instances for the mini-property class mechanism.
 */
namespace NorteNix.Core.Classes.BasicClasses
{

	using Borland.Delphi;
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

    /// <summary>
    /// Encapsulation of Gradient Property as found in various Tdsoft components
    /// </summary>
    [Borland.Delphi.TUnitName("NorteNix.Core.Classes.BasicClasses.DSGradient")]
    public partial class TDSGradient : TDSMiniProperty, System.IDisposable
    {
        /// <summary>
        /// Passed to LinearGradientBrush as its angle-scaling flag, so when it is true the brush's
        /// transform also affects the gradient angle.
        /// </summary>
        internal bool FAngleScalable;
        /// <summary>
        /// Gradient angle in degrees, which LinearGradientBrush measures clockwise from the x-axis;
        /// zero runs the colours left to right.
        /// </summary>
        internal float FAngle;
        internal TDSColour FColour1, FColour2;
        /// <summary>
        /// Rectangle the gradient spans. It starts empty, so no brush can be built until a non-zero
        /// rectangle is assigned.
        /// </summary>
        internal System.Drawing.RectangleF FLayout;
        internal System.Drawing.Drawing2D.WrapMode FTextureWrapMode;
        /// <summary>
        /// Brush owned by this gradient; MakeBrush replaces it and hands the previous instance to
        /// Free. It stays null until one build succeeds.
        /// </summary>
        internal System.Drawing.Drawing2D.LinearGradientBrush FGDIPBrush;

        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class GradientFactory : TDSMiniProperty.MiniPropertyClass
        {
            /// <summary>
            /// Single factory object, created by the static constructor below.
            /// </summary>
            public static GradientFactory Instance;
            public override object CreateInstance()
            {
                object Result = new TDSGradient();
                return Result;
            }

            public GradientFactory()
            {
                // Ties the factory to the TDSGradient type and chains it to the base mini-property
                // prototype as its parent class.
                this.FInstanceTypeHandle = typeof(TDSGradient).TypeHandle;
                this.FClassParent = TDSMiniProperty.MiniPropertyClass.Prototype;
            }

            static GradientFactory()
            {
                // Creates the shared Instance first, then forces TDSGradient's static constructor
                // so that the DSGradient unit initialiser has also run before the factory is used.
                Instance = new TDSGradient.GradientFactory();
                RuntimeHelpers.RunClassConstructor((typeof(TDSGradient)).TypeHandle);
            }
        }

        // -----------------------------------------------------------------
        internal void SetAngleScalable([In]bool Value)
        {
            // The update pair makes EndUpdate rebuild the brush. If a caller is already inside
            // BeginUpdate, the rebuild waits until the outermost EndUpdate.
            BeginUpdate();
            this.FAngleScalable = Value;
            EndUpdate();
        }

        // -----------------------------------------------------------------
        internal void setAngle([In]float Value)
        {
            BeginUpdate();
            this.FAngle = Value;
            EndUpdate();
        }

        // -----------------------------------------------------------------
        internal void setColour1([In]TDSColour Value)
        {
            BeginUpdate();
            // Copies the values into the existing colour object instead of replacing the
            // reference, so the OnChange hook set in the constructor stays attached.
            this.FColour1.Assign(Value);
            EndUpdate();
        }

        // -----------------------------------------------------------------
        internal void setColour2([In]TDSColour Value)
        {
            BeginUpdate();
            this.FColour2.Assign(Value);
            EndUpdate();
        }

        // -----------------------------------------------------------------
        // Whenever we set the layout, we need to refresh for changes to occur.
        internal void SetLayout([In]System.Drawing.RectangleF Value)
        {
            // There is no update pair here, so the brush is rebuilt at once even while an outer
            // BeginUpdate is still open.
            this.FLayout = Value;
            MakeBrush();
        }

        // -----------------------------------------------------------------
        internal void SetWrapMode([In]System.Drawing.Drawing2D.WrapMode Value)
        {
            BeginUpdate();
            this.FTextureWrapMode = Value;
            EndUpdate();
        }

        // -----------------------------------------------------------------
        protected internal void OnSubComponentChange(System.Object Sender)
        {
            // The try body is empty on purpose; the update pair exists only so that EndUpdate
            // rebuilds the brush after a colour object changes.
            BeginUpdate();
            try
            {
            }
            finally
            {
                this.EndUpdate();
            }
        }

        // -----------------------------------------------------------------
        protected internal void MakeBrush()
        {
            // Any GDI+ failure here is swallowed; for example, a zero-width or zero-height layout
            // makes the LinearGradientBrush constructor throw, and the previous brush is kept.
            try
            {
                // The new brush is built before the old one is freed, so if construction throws,
                // FGDIPBrush still refers to the previous, live brush.
                System.Drawing.Drawing2D.LinearGradientBrush NewBrush = new System.Drawing.Drawing2D.LinearGradientBrush(this.Layout, this.Colour1.Colour32Bit, this.Colour2.Colour32Bit, this.Angle, this.AngleScalable);
                // The wrap mode is set before the swap, so the brush published through GDIPBrush
                // always carries the current TextureWrapMode.
                NewBrush.WrapMode = this.TextureWrapMode;
                Borland.Delphi.TObjectHelper.Free(this.FGDIPBrush);
                this.FGDIPBrush = NewBrush;
            }
            catch (System.Exception)
            {
            }
        }

        // -----------------------------------------------------------------
        public override void Assign(System.MarshalByRefObject Source)
        {
            // A single update pair wraps the whole copy, so the colour, angle and flag changes
            // lead to one rebuild. The finally block restores the update count even if base.Assign
            // or a copy throws.
            BeginUpdate();

            try
            {
                base.Assign(Source);

                {
                    TDSGradient SourceGradient = ((object)Source) as TDSGradient;
                    if (!(SourceGradient == null))
                    {
                        this.Colour1.Assign(SourceGradient.Colour1);
                        // The handler is set again after each copy so that the colour's change
                        // notifications keep reaching this gradient.
                        this.Colour1.set_OnChange(new Borland.Vcl.TNotifyEvent(OnSubComponentChange));

                        this.Colour2.Assign(SourceGradient.Colour2);
                        this.Colour2.set_OnChange(new Borland.Vcl.TNotifyEvent(OnSubComponentChange));

                        // These setters nest inside the open update, so they add no rebuilds.
                        // TextureWrapMode and Layout are not copied, so the target keeps its own.
                        this.Angle = SourceGradient.Angle;
                        this.AngleScalable = SourceGradient.AngleScalable;

                    }
                }
            }
            finally
            {
                this.EndUpdate();
            }
        }

        // -----------------------------------------------------------------
        public TDSGradient()
        {
            // Holds updates open while the colours and defaults are set. The single EndUpdate
            // below calls MakeBrush, which fails on the still-empty layout and leaves GDIPBrush
            // null until Layout is given a non-zero size.
            BeginUpdate();

            this.FColour1 = (new TDSColour());
            this.FColour1.set_OnChange(new Borland.Vcl.TNotifyEvent(OnSubComponentChange));

            this.FColour2 = (new TDSColour());
            this.FColour2.set_OnChange(new Borland.Vcl.TNotifyEvent(OnSubComponentChange));

            this.FAngle = 0;
            this.FAngleScalable = false;

            // Tile is WrapMode value 0, which matches the DefaultValue on TextureWrapMode.
            this.FTextureWrapMode = System.Drawing.Drawing2D.WrapMode.Tile;

            this.EndUpdate();

        }

        // -----------------------------------------------------------------
        public virtual void Dispose()
        {
            // Disposed_ guards the colour frees, so a second Dispose call does nothing.
            if (!this.Disposed_)
            {
                this.Colour2.Free();
                this.Colour1.Free();
                this.Disposed_ = true;
            }
        }

        // -----------------------------------------------------------------
        public override void EndUpdate()
        {
            // The base call runs first so that UpdateCount reflects the decrement. For example, a
            // count of 2 becomes 1 and nothing happens, while a count of 1 becomes 0 and the brush
            // is rebuilt.
            base.EndUpdate();
            if (this.UpdateCount == 0)
            {
                MakeBrush();
            }

        }

        // -----------------------------------------------------------------
        public override bool IsEqual(TDSMiniProperty Compare)
        {
            bool Result;
            // Returns false for null and for any mini-property that is not a gradient.
            if (Compare == null)
            {
                Result = false;
            }
            else
            {
                {
                    TDSGradient CompareGradient = ((object)Compare) as TDSGradient;
                    if (!(CompareGradient == null))
                    {
                        // Only the two colours and the angle take part. Two gradients with equal
                        // colours and an angle of 45 compare equal even if AngleScalable,
                        // TextureWrapMode or Layout differ.
                        Result = this.Colour1.IsEqual(CompareGradient.Colour1) && this.Colour2.IsEqual(CompareGradient.Colour2) && (this.Angle == CompareGradient.Angle);
                    }
                    else
                    {
                        Result = false;
                    }
                }
            }

            return Result;
        }

        // -----------------------------------------------------------------
        [System.ComponentModel.Browsable(false)]
        public System.Drawing.RectangleF Layout
        {
            get
            {
                System.Drawing.RectangleF Result = this.FLayout;
                return Result;
            }

            [param: In] set
            {
                // Goes through SetLayout, so every assignment rebuilds the brush immediately.
                SetLayout(value);
            }

        }

        // -----------------------------------------------------------------
        public void SetLayOutSilentMode(System.Drawing.RectangleF Value)
        {
        }


        // -----------------------------------------------------------------
        [System.ComponentModel.Browsable(false)]
        public System.Drawing.Drawing2D.LinearGradientBrush GDIPBrush
        {
            get
            {
                // Returns the shared brush and not a copy. It may be null, and the next rebuild
                // passes it to Free, so callers should fetch it again after any change.
                System.Drawing.Drawing2D.LinearGradientBrush Result = this.FGDIPBrush;

                return Result;
            }

        }
        // -----------------------------------------------------------------
        [System.ComponentModel.Browsable(true)]
        public TDSColour Colour1
        {
            get
            {
                TDSColour Result = this.FColour1;

                return Result;
            }

            [param: In()]
            set
            {
                // Assignment copies into the existing colour object rather than swapping the
                // reference.
                setColour1(value);
            }
        }


        // -----------------------------------------------------------------
        [System.ComponentModel.Browsable(true)]
        public TDSColour Colour2
        {
            get
            {
                TDSColour Result = this.FColour2;
                return Result;
            }

            [param: In()]
            set
            {
                setColour2(value);
            }
        }

        // -----------------------------------------------------------------
        [System.ComponentModel.Browsable(true)]
        public float Angle
        {
            get
            {
                float Result = this.FAngle;
                return Result;
            }

            [param: In()]
            set
            {
                // Routes through setAngle, so the brush is rebuilt once no update is open.
                setAngle(value);
            }
        }

        // -----------------------------------------------------------------
        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public bool AngleScalable
        {
            get
            {
                bool Result = this.FAngleScalable;
                return Result;
            }

            [param: In()]
            set
            {
                // Routes through SetAngleScalable, which rebuilds the brush through EndUpdate.
                SetAngleScalable(value);
            }
        }


        // -----------------------------------------------------------------
        /// <summary>
        /// Default: wmTile
        /// </summary>
        [System.ComponentModel.DefaultValue((int)0)]
        [System.ComponentModel.Browsable(true)]
        public System.Drawing.Drawing2D.WrapMode TextureWrapMode
        {
            get
            {
                System.Drawing.Drawing2D.WrapMode Result = this.FTextureWrapMode;
                return Result;
            }

            [param: In()]
            set
            {
                // Routes through SetWrapMode, so the new wrap mode reaches the brush on the next
                // rebuild.
                SetWrapMode(value);
            }
        }

        // -----------------------------------------------------------------
        // -----------------------------------------------------------------
        static TDSGradient()
        {
            // Forces the class constructor of the DSGradient unit type before any TDSGradient is
            // used.
            RuntimeHelpers.RunClassConstructor((typeof(NorteNix.Core.Classes.BasicClasses.Units.DSGradient)).TypeHandle);
        }


    }
}
