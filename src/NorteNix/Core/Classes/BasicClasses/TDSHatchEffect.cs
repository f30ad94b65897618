/*
 * Holds a hatch fill's foreground colour, background colour and hatch style, and keeps a GDI+
 * HatchBrush built from them. Each setter wraps its change in BeginUpdate/EndUpdate, and the
 * overridden EndUpdate frees the old brush and builds a new one only when the inherited update
 * count reaches zero. The two colour objects send their changes to OnSubComponentChange, whose
 * empty update pair triggers that rebuild. Dispose frees the brush and both colours once, and a
 * nested factory creates default instances for the mini-property class mechanism.
 */
namespace NorteNix.Core.Classes.BasicClasses
{
    using Borland.Delphi;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Functionality/Encapsulation of Hatch Effect for Tdsoft Components.
    /// </summary>
    /// 
    [Borland.Delphi.TUnitName("NorteNix.Core.Classes.BasicClasses.DSHatchEffect")]
    public partial class TDSHatchEffect : TDSMiniProperty, System.IDisposable
    {
        internal TDSColour FColour, FBackGroundColour;
        internal System.Drawing.Drawing2D.HatchStyle FHatchStyle;
        /// <summary>
        /// Brush owned by this effect. It is rebuilt at every outermost EndUpdate and freed in
        /// Dispose.
        /// </summary>
        internal System.Drawing.Drawing2D.HatchBrush FGDIPBrush;

        [CLSCompliant(false)]
        [ComVisible(false)]
        public partial class HatchEffectFactory : TDSMiniProperty.MiniPropertyClass
        {
            /// <summary>
            /// Single factory object, created by the static constructor below.
            /// </summary>
            public static HatchEffectFactory Instance;
            public override System.Object CreateInstance()
            {
                System.Object Result = new TDSHatchEffect();
                return Result;
            }

            public HatchEffectFactory()
            {
                // Ties the factory to TDSHatchEffect and chains it to the base mini-property
                // prototype.
                this.FInstanceTypeHandle = typeof(TDSHatchEffect).TypeHandle;
                this.FClassParent = TDSMiniProperty.MiniPropertyClass.Prototype;
            }

            static HatchEffectFactory()
            {
                // Creates Instance, then forces TDSHatchEffect's static constructor so the
                // DSHatchEffect unit initialiser runs as well.
                Instance = new TDSHatchEffect.HatchEffectFactory();
                RuntimeHelpers.RunClassConstructor((typeof(TDSHatchEffect)).TypeHandle);
            }
        }

        // -----------------------------------------------------------------
        internal void SetBackGroundColour([In]TDSColour Value)
        {
            // Copies into the existing colour object so its OnChange hook survives. The update
            // pair rebuilds the brush unless an outer update is still open.
            BeginUpdate();
            this.FBackGroundColour.Assign(Value);
            EndUpdate();
        }

        // -----------------------------------------------------------------
        internal void SetColour([In]TDSColour Value)
        {
            BeginUpdate();
            this.FColour.Assign(Value);
            EndUpdate();
        }

        // -----------------------------------------------------------------
        internal void SetHatchStyle([In]System.Drawing.Drawing2D.HatchStyle Value)
        {
            // Rebuilds the brush with the new style through EndUpdate once no outer update
            // remains.
            BeginUpdate();
            this.FHatchStyle = Value;
            EndUpdate();
        }

        // -----------------------------------------------------------------
        protected internal void OnSubComponentChange(System.Object Sender)
        {
            // The try body is empty on purpose; the pair is there only to make EndUpdate rebuild
            // the brush after a colour object changes.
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
        public override void Assign(System.MarshalByRefObject Source)
        {
            // The copies from another hatch effect sit inside a BeginUpdate/EndUpdate pair, so
            // the brush is rebuilt once, after the hatch style has been copied as well.
            base.Assign(Source);

            {
                // When Source is not a hatch effect, only base.Assign runs and the brush is not
                // rebuilt here.
                TDSHatchEffect SourceHatch = ((object)Source) as TDSHatchEffect;
                if (!(SourceHatch == null))
                {
                    BeginUpdate();
                    this.FColour.Assign(SourceHatch.FColour);
                    this.FBackGroundColour.Assign(SourceHatch.FBackGroundColour);
                    // Fields are written directly because the surrounding update pair already
                    // handles the rebuild.
                    this.FHatchStyle = SourceHatch.FHatchStyle;
                    // Handlers are set again after the copies so that colour changes keep reaching
                    // this effect.
                    this.FColour.set_OnChange(new Borland.Vcl.TNotifyEvent(OnSubComponentChange));
                    this.FBackGroundColour.set_OnChange(new Borland.Vcl.TNotifyEvent(OnSubComponentChange));
                    this.EndUpdate();
                }
            }
        }

        // -----------------------------------------------------------------
        public TDSHatchEffect()
        {
            // Holds updates open while the colours and style are set; the closing EndUpdate builds
            // the first brush. No layout is needed, so this build does not depend on a size being
            // set.
            BeginUpdate();

            this.FColour = (new TDSColour());
            this.FColour.set_OnChange(new Borland.Vcl.TNotifyEvent(OnSubComponentChange));

            this.FBackGroundColour = (new TDSColour());
            this.FBackGroundColour.set_OnChange(new Borland.Vcl.TNotifyEvent(OnSubComponentChange));

            // Horizontal is HatchStyle value 0, which matches the DefaultValue on HatchStyleMode.
            this.FHatchStyle = System.Drawing.Drawing2D.HatchStyle.Horizontal;

            this.EndUpdate();
        }

        // -----------------------------------------------------------------
        public virtual void Dispose()
        {
            // Disposed_ guards the frees, so repeated Dispose calls release the brush and colours
            // only once.
            if (!this.Disposed_)
            {
                Borland.Delphi.TObjectHelper.Free(this.FGDIPBrush);
                this.FBackGroundColour.Free();
                this.FColour.Free();
                this.Disposed_ = true;
            }
        }

        // -----------------------------------------------------------------
        public override void EndUpdate()
        {
            // The base call runs first so that UpdateCount reflects the decrement; only the
            // outermost EndUpdate rebuilds the brush.
            base.EndUpdate();
            if (this.UpdateCount == 0)
            {
                // Any exception from freeing or building the brush is swallowed, so a failed
                // rebuild never escapes to the caller.
                try
                {
                    Borland.Delphi.TObjectHelper.Free(this.FGDIPBrush);
                    this.FGDIPBrush = new System.Drawing.Drawing2D.HatchBrush(
                        this.HatchStyleMode, this.Colour.Colour32Bit, this.BackGroundColour.Colour32Bit);
                }
                catch (System.Exception)
                {
                }
            }
        }

        // -----------------------------------------------------------------
        public override bool IsEqual(TDSMiniProperty Compare)
        {
            bool Result;
            // Returns false for null and for any mini-property that is not a hatch effect.
            if (Compare == null)
            {
                Result = false;
            }
            else
            {
                {
                    TDSHatchEffect CompareHatch = ((object)Compare) as TDSHatchEffect;
                    if (!(CompareHatch == null))
                    {
                        // All three settings must match: both colours and the hatch style.
                        Result = this.Colour.IsEqual(CompareHatch.Colour) && this.BackGroundColour.IsEqual(CompareHatch.BackGroundColour) && (this.HatchStyleMode == CompareHatch.HatchStyleMode);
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
        public System.Drawing.Drawing2D.HatchBrush GDIPBrush
        {
            get
            {
                // Returns the shared brush and not a copy; the next rebuild passes it to Free, so
                // callers should fetch it again after changes.
                System.Drawing.Drawing2D.HatchBrush Result = this.FGDIPBrush;

                return Result;
            }

        }

        // -----------------------------------------------------------------
        [System.ComponentModel.Browsable(true)]
        public TDSColour Colour
        {
            get
            {
                TDSColour Result = this.FColour;

                return Result;
            }

            [param: In()]
            set
            {
                // Routes through SetColour, which copies into the existing colour object and
                // rebuilds the brush.
                SetColour(value);
            }
        }

        // -----------------------------------------------------------------
        [System.ComponentModel.Browsable(true)]
        public TDSColour BackGroundColour
        {
            get
            {
                TDSColour Result = this.FBackGroundColour;

                return Result;
            }

            [param: In()]
            set
            {
                // Routes through SetBackGroundColour, with the same copy-then-rebuild path as
                // Colour.
                SetBackGroundColour(value);
            }
        }

        // -----------------------------------------------------------------
        /// <summary>
        /// Default value = Horizontal
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((int)0)]
        public System.Drawing.Drawing2D.HatchStyle HatchStyleMode
        {
            get
            {
                System.Drawing.Drawing2D.HatchStyle Result = this.FHatchStyle;

                return Result;
            }

            [param: In()]
            set
            {
                // Routes through SetHatchStyle, so the brush is rebuilt once no update is open.
                SetHatchStyle(value);
            }
        }


        // -----------------------------------------------------------------
        // -----------------------------------------------------------------

        static TDSHatchEffect()
        {
            // Forces the class constructor of the DSHatchEffect unit type before any
            // TDSHatchEffect is used.
            RuntimeHelpers.RunClassConstructor((typeof(NorteNix.Core.Classes.BasicClasses.Units.DSHatchEffect)).TypeHandle);
        }


    }
}
