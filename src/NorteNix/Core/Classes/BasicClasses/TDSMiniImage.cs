/*
 * Narrows TDSCustomImage for designer use by re-declaring some of its properties with new.
 * Position, size, centring, stretch, proportional and auto-size are marked Browsable(false) so
 * property browsers hide them. Image, AlphaValue, Transparent and Visible stay browsable and carry
 * DefaultValue attributes. Every accessor only forwards to the base member, so runtime behaviour
 * is unchanged; a nested factory creates instances, either default or from a bitmap, and chains to
 * the custom-image factory.
 */
namespace NorteNix.Core.Classes.BasicClasses
{
    using Borland.Delphi;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Special Delphi Image component
    /// </summary>
    [Borland.Delphi.TUnitName("NorteNix.Core.Classes.BasicClasses.DSImage")]
    public partial class TDSMiniImage : TDSCustomImage
    {
        [System.CLSCompliant(false)]
        [ComVisible(false)]
        public partial class MiniImageFactory : TDSCustomImage.ImageClassFactory
        {
            /// <summary>
            /// Declared new, so it hides the base factory's Instance; code reaching it through
            /// ImageClassFactory gets the base factory instead.
            /// </summary>
            public static new MiniImageFactory Instance;
            public override System.Object CreateInstance()
            {
                // Returns a TDSMiniImage typed as object, so that factory callers receive this
                // subclass.
                System.Object Result = new TDSMiniImage();
                return Result;
            }

            /// <summary>
            /// Passes the bitmap and the gv argument unchanged to the FromBitmap constructor. When
            /// b is omitted, it defaults to gv value 0.
            /// </summary>
            public override System.Object CreateInstanceFromBitmap(Borland.Vcl.TBitmap inBitmap, [In][DefaultParameterValue((TDSCustomImage.gv)(0))] TDSCustomImage.gv b)
            {
                System.Object Result = new TDSMiniImage(inBitmap, b);
                return Result;
            }

            public MiniImageFactory()
            {
                // Links this factory to TDSMiniImage, with the base image factory's Instance as the
                // parent class.
                this.FInstanceTypeHandle = typeof(TDSMiniImage).TypeHandle;
                this.FClassParent = TDSCustomImage.ImageClassFactory.Instance;
            }

            static MiniImageFactory()
            {
                // Creates Instance, then forces TDSMiniImage's static constructor so the DSImage
                // unit initialiser also runs.
                Instance = new TDSMiniImage.MiniImageFactory();
                RuntimeHelpers.RunClassConstructor((typeof(TDSMiniImage)).TypeHandle);
            }
        }

        // -----------------------------------------------------------------
        [System.ComponentModel.Browsable(false)]
        public new int Top
        {
            get
            {
                int Result = base.Top;
                return Result;
            }

            [param: In()]
            set
            {
                base.Top = value;
            }
        }

        // -----------------------------------------------------------------
        [System.ComponentModel.Browsable(false)]
        public new int Left
        {
            get
            {
                int Result = base.Left;
                return Result;
            }

            [param: In()]
            set
            {
                base.Left = value;
            }
        }

        // -----------------------------------------------------------------
        [System.ComponentModel.Browsable(false)]
        public new int Width
        {
            get
            {
                int Result = base.Width;
                return Result;
            }

            [param: In()]
            set
            {
                base.Width = value;
            }
        }

        // -----------------------------------------------------------------
        [System.ComponentModel.Browsable(false)]
        public new int Height
        {
            get
            {
                int Result = base.Height;
                return Result;
            }

            [param: In()]
            set
            {
                base.Height = value;
            }
        }

        // -----------------------------------------------------------------
        [System.ComponentModel.Browsable(false)]
        public new bool HorizontalCenter
        {
            get
            {
                bool Result = base.HorizontalCenter;
                return Result;
            }

            [param: In()]
            set
            {
                base.HorizontalCenter = value;
            }
        }

        // -----------------------------------------------------------------
        [System.ComponentModel.Browsable(false)]
        public new bool VerticalCenter
        {
            get
            {
                bool Result = base.VerticalCenter;
                return Result;
            }

            [param: In()]
            set
            {
                base.VerticalCenter = value;
            }
        }

        // -----------------------------------------------------------------
        [System.ComponentModel.Browsable(false)]
        public new bool Stretch
        {
            get
            {
                bool Result = base.Stretch;
                return Result;
            }

            [param: In()]
            set
            {
                base.Stretch = value;
            }
        }

        // -----------------------------------------------------------------
        [System.ComponentModel.Browsable(false)]
        public new bool Proportional
        {
            get
            {
                bool Result = base.Proportional;
                return Result;
            }

            [param: In()]
            set
            {
                base.Proportional = value;
            }
        }

        // -----------------------------------------------------------------
        [System.ComponentModel.Browsable(false)]
        public new bool AutoSize
        {
            get
            {
                bool Result = base.AutoSize;
                return Result;
            }

            [param: In()]
            set
            {
                base.AutoSize = value;
            }
        }

        // -----------------------------------------------------------------
        [System.ComponentModel.Browsable(true)]
        public new Borland.Vcl.TBitmap Image
        {
            get
            {
                Borland.Vcl.TBitmap Result = base.Image;
                return Result;
            }

            [param: In()]
            set
            {
                base.Image = value;
            }
        }

        // -----------------------------------------------------------------
        [System.ComponentModel.DefaultValue((short)255)]
        [System.ComponentModel.Browsable(true)]
        public new byte AlphaValue
        {
            get
            {
                byte Result = base.AlphaValue;
                return Result;
            }

            [param: In()]
            set
            {
                base.AlphaValue = value;
            }
        }

        // -----------------------------------------------------------------
        [System.ComponentModel.DefaultValue((short)(-1))]
        [System.ComponentModel.Browsable(true)]
        public new bool Transparent
        {
            get
            {
                bool Result = base.Transparent;
                return Result;
            }

            [param: In()]
            set
            {
                base.Transparent = value;
            }
        }

        // -----------------------------------------------------------------
        [System.ComponentModel.DefaultValue((short)(-1))]
        [System.ComponentModel.Browsable(true)]
        public new bool Visible
        {
            get
            {
                bool Result = base.Visible;
                return Result;
            }

            [param: In()]
            set
            {
                base.Visible = value;
            }
        }

        // -----------------------------------------------------------------
        // -----------------------------------------------------------------

        static TDSMiniImage()
        {
            // Forces the class constructor of the DSImage unit type before any TDSMiniImage is
            // used.
            RuntimeHelpers.RunClassConstructor((typeof(NorteNix.Core.Classes.BasicClasses.Units.DSImage)).TypeHandle);
        }


        // -----------------------------------------------------------------
        public TDSMiniImage()
        {
        }

        // -----------------------------------------------------------------
        [Borland.Delphi.TIdentifier("FromBitmap")]
        public TDSMiniImage(Borland.Vcl.TBitmap inBitmap, [In()][DefaultParameterValue((TDSCustomImage.gv)(0))] TDSCustomImage.gv b)
            : base(inBitmap, b)
        {

        }
    }
}
