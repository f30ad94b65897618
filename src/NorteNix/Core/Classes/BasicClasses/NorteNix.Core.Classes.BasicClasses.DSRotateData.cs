/*
 * Holds the rotation settings of a drawn element: an angle, X and Y rotate values, and three GDI+
 * modes (pixel offset, compositing, smoothing) used when drawing images. Every public setter calls
 * an internal Set method, which wraps the single field write in the base class's
 * BeginUpdate/EndUpdate pair, so each change is bracketed the same way. Both constructors open
 * their own BeginUpdate/EndUpdate pair around initialisation, and the property setters they call
 * open and close their pairs inside it. The nested RotateDataClassInfo gives the type a shared
 * Prototype linked to TDSMiniProperty.MiniPropertyClass.
 */
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Compilers;
using Borland.Vcl;
using Borland.Delphi.Units;

namespace NorteNix.Core.Classes.BasicClasses
{
    [TUnitName("NorteNix.Core.Classes.BasicClasses.DSRotateData")]
    public abstract partial class TDSRotateData : TDSMiniProperty
    {
        /// <summary>
        /// The getters read these fields directly; besides the Set methods below, only the
        /// constructors write them, and the rotation fields are written there without going through
        /// a setter.
        /// </summary>
        internal float FAngle, FRotareY, FRotateX;
        /// <summary>
        /// The constructors set these GDI+ image modes to HighQuality, HighQuality and AntiAlias
        /// unless the second constructor is given other values.
        /// </summary>
        internal System.Drawing.Drawing2D.CompositingQuality FImageCompositingQuality;
        internal System.Drawing.Drawing2D.PixelOffsetMode FImagePixelOffsetMode;
        internal System.Drawing.Drawing2D.SmoothingMode FImageSmoothingMode;

        /// <summary>
        /// Each Set method stores the value between BeginUpdate and EndUpdate with no range check,
        /// so any float, including negatives, values over 360 or NaN, is kept as given.
        /// </summary>
        internal void SetAngle([In] float Value)
        {
            base.BeginUpdate();

            this.FAngle = Value;

            base.EndUpdate();
        }

        internal void SetRotareY([In] float Value)
        {
            base.BeginUpdate();

            this.FRotareY = Value;

            base.EndUpdate();
        }

        internal void SetRotateX([In] float Value)
        {
            base.BeginUpdate();

            this.FRotateX = Value;

            base.EndUpdate();
        }


        /// <summary>
        /// The quality modes follow the same pattern; the enum value is stored unchecked, so a
        /// number outside the enum's named members is kept too.
        /// </summary>
        internal void SetImageCompositingQuality([In] System.Drawing.Drawing2D.CompositingQuality Value)
        {
            base.BeginUpdate();

            this.FImageCompositingQuality = Value;

            base.EndUpdate();
        }

        internal void SetImagePixelOffsetMode([In] System.Drawing.Drawing2D.PixelOffsetMode Value)
        {
            base.BeginUpdate();

            this.FImagePixelOffsetMode = Value;

            base.EndUpdate();
        }

        internal void SetImageSmoothingMode([In] System.Drawing.Drawing2D.SmoothingMode Value)
        {
            base.BeginUpdate();

            this.FImageSmoothingMode = Value;

            base.EndUpdate();
        }


        public TDSRotateData()
        {
            // This outer BeginUpdate/EndUpdate pair encloses the three property setters below,
            // each of which opens and closes its own pair inside it.
            BeginUpdate();
            // Written straight to the fields, so no Set method and no inner update pair runs for
            // the rotation values.
            this.FAngle = 0.0f;
            this.FRotareY = 0.0f;
            this.FRotateX = 0.0f;

            // Assigned through the properties, so each passes through its Set method; the first
            // two match the DefaultValue attributes on those properties.
            this.ImagePixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            this.ImageCompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            this.ImageSmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            EndUpdate();
        }

        /// <summary>
        /// Parameters arrive as angle, X, Y, and X and Y go to their own fields: TDSRotateData(30,
        /// 5, 10, ...) gives Angle 30, RotateX 5, RotareY 10.
        /// </summary>
        public TDSRotateData(float inAngle, float inX, float inY,
          [DefaultParameterValue(System.Drawing.Drawing2D.PixelOffsetMode.HighQuality)] System.Drawing.Drawing2D.PixelOffsetMode inOffsetMode,
          [DefaultParameterValue(System.Drawing.Drawing2D.CompositingQuality.HighQuality)] System.Drawing.Drawing2D.CompositingQuality inCompositingQuality,
          [DefaultParameterValue(System.Drawing.Drawing2D.SmoothingMode.AntiAlias)] System.Drawing.Drawing2D.SmoothingMode inSmoothingMode)
        {
            BeginUpdate();
            this.FAngle = inAngle;
            this.FRotareY = inY;
            this.FRotateX = inX;
            this.ImagePixelOffsetMode = inOffsetMode;
            this.ImageCompositingQuality = inCompositingQuality;
            this.ImageSmoothingMode = inSmoothingMode;
            EndUpdate();
        }


        /// <summary>
        /// Browsable(true) lists the property in a property grid; the getter returns FAngle, and
        /// the setter goes through SetAngle and its update pair.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public float Angle
        {
            get
            {
                float Result = this.FAngle;

                return Result;
            }
            [param: In]
            set
            {
                this.SetAngle(value);
            }
        }

        [System.ComponentModel.Browsable(true)]
        public float RotateX
        {
            get
            {
                float Result = this.FRotateX;

                return Result;
            }
            [param: In]
            set
            {
                this.SetRotateX(value);
            }
        }


        [System.ComponentModel.Browsable(true)]
        public float RotareY
        {
            get
            {
                float Result = this.FRotareY;

                return Result;
            }
            [param: In]
            set
            {
                this.SetRotareY(value);
            }
        }

        /// <summary>
        /// DefaultValue lets designers treat HighQuality as the unchanged value, for example when
        /// deciding whether to serialise it.
        /// </summary>
        [System.ComponentModel.DefaultValue(System.Drawing.Drawing2D.PixelOffsetMode.HighQuality)]
        [System.ComponentModel.Browsable(true)]
        public System.Drawing.Drawing2D.PixelOffsetMode ImagePixelOffsetMode
        {
            get
            {
                System.Drawing.Drawing2D.PixelOffsetMode Result = this.FImagePixelOffsetMode;

                return Result;
            }
            [param: In]
            set
            {
                this.SetImagePixelOffsetMode(value);
            }
        }


        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(System.Drawing.Drawing2D.CompositingQuality.HighQuality)]
        public System.Drawing.Drawing2D.CompositingQuality ImageCompositingQuality
        {
            get
            {
                System.Drawing.Drawing2D.CompositingQuality Result = this.FImageCompositingQuality;

                return Result;
            }
            [param: In]
            set
            {
                this.SetImageCompositingQuality(value);
            }
        }


        [System.ComponentModel.Browsable(true)]
        public System.Drawing.Drawing2D.SmoothingMode ImageSmoothingMode
        {
            get
            {
                System.Drawing.Drawing2D.SmoothingMode Result = this.FImageSmoothingMode;

                return Result;
            }
            [param: In]
            set
            {
                this.SetImageSmoothingMode(value);
            }
        }


        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        public new partial class RotateDataClassInfo : TDSMiniProperty.MiniPropertyClass
        {
            /// <summary>
            /// Single shared instance per type, created by the static constructor below.
            /// </summary>
            public static new RotateDataClassInfo Prototype;
            public RotateDataClassInfo()
            {
                this.FInstanceTypeHandle = typeof(TDSRotateData).TypeHandle;
                // Takes the parent factory's Prototype as it stands when this runs, so the chain
                // leads up to TDSMiniProperty's factory.
                this.FClassParent = TDSMiniProperty.MiniPropertyClass.Prototype;
            }

            static RotateDataClassInfo()
            {
                TDSRotateData.RotateDataClassInfo.Prototype = new TDSRotateData.RotateDataClassInfo();
                // After the prototype is stored, forces TDSRotateData's static constructor to run
                // if it has not already run.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TDSRotateData).TypeHandle);
            }

            /// <summary>
            /// TDSRotateData is abstract, so neither overload builds an instance; both return null
            /// whatever arguments they get.
            /// </summary>
            public override object CreateInstance()
            {
                object Result = null;

                return Result;
            }

            public virtual object CreateInstance(float inAngle, float inX, float inY, [DefaultParameterValue(System.Drawing.Drawing2D.PixelOffsetMode.HighQuality)] System.Drawing.Drawing2D.PixelOffsetMode inOffsetMode, [DefaultParameterValue(System.Drawing.Drawing2D.CompositingQuality.HighQuality)] System.Drawing.Drawing2D.CompositingQuality inCompositingQuality, [DefaultParameterValue(System.Drawing.Drawing2D.SmoothingMode.AntiAlias)] System.Drawing.Drawing2D.SmoothingMode inSmoothingMode)
            {
                object Result = null;

                return Result;
            }
        }
    }
}
