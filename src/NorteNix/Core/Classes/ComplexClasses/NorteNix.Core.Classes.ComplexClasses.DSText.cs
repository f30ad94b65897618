/*
 * Declares two text classes that re-publish members inherited from TDSCustomText.
 * TDSTextWithOutText redeclares position, size, font, colour, alignment, trimming, fill,
 * rendering-hint and image settings as Browsable properties whose getters and setters pass
 * straight to the base members, so behaviour stays in the base and only the designer view changes.
 * TDSFormatText derives from it and adds Format in the same way. Each class has a nested ClassInfo
 * factory with a static Prototype; the chain runs from FormatTextClassInfo to
 * TextWithOutTextClassInfo to TDSCustomText.TextClassFactory, and each factory builds new
 * instances with or without an owner component.
 */
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Compilers;
using Borland.Vcl;
using Borland.Delphi.Units;

namespace NorteNix.Core.Classes.ComplexClasses
{
    [TUnitName("NorteNix.Core.Classes.ComplexClasses.DSText")]
    public partial class TDSFormatText : TDSTextWithOutText
    {
        /// <summary>
        /// This property hides the inherited Format. Code holding a TDSFormatText reference reaches
        /// this wrapper, while code holding a base-typed reference reaches base.Format directly;
        /// both end at base.Format, so any checks the base makes still run.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public string Format
        {
            get
            {
                string Result = base.Format;

                return Result;
            }
            [param: In]
            set
            {
                base.Format = value;
            }
        }

        /// <summary>
        /// The owner is passed to the base constructor; the parameterless form below relies on the
        /// base's parameterless constructor and sets no owner here.
        /// </summary>
        public TDSFormatText(System.ComponentModel.Component AOwner) : base(AOwner)
        {
        }

        public TDSFormatText()
        {
        }

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        public new partial class FormatTextClassInfo : TDSTextWithOutText.TextWithOutTextClassInfo
        {
            public static new FormatTextClassInfo Prototype;
            public FormatTextClassInfo()
            {
                this.FInstanceTypeHandle = typeof(TDSFormatText).TypeHandle;
				// The parent link is the factory of TDSTextWithOutText, matching the class
				// inheritance.
				this.FClassParent = TDSTextWithOutText.TextWithOutTextClassInfo.Prototype;
            }

            static FormatTextClassInfo()
            {
                TDSFormatText.FormatTextClassInfo.Prototype = new TDSFormatText.FormatTextClassInfo();
                // Runs TDSFormatText's static constructor once the prototype is stored, if it has
                // not already run.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TDSFormatText).TypeHandle);
            }

            /// <summary>
            /// Each call builds a new TDSFormatText, passing the owner through; the prototype
            /// itself is never handed out.
            /// </summary>
            public override object CreateInstance(System.ComponentModel.Component AOwner)
            {
				object Result = new TDSFormatText(AOwner);

                return Result;
            }

            /// <summary>
            /// An added overload that builds a TDSFormatText without an owner.
            /// </summary>
            public virtual object CreateInstance()
            {
				object Result = new TDSFormatText();

                return Result;
            }
        }
    }

    [TUnitName("NorteNix.Core.Classes.ComplexClasses.DSText")]
    public partial class TDSTextWithOutText : TDSCustomText
    {
        /// <summary>
        /// Each property below hides the inherited member of the same name and forwards both reads
        /// and writes to base, adding only designer attributes. No value is checked or changed
        /// here, so a negative Top or a zero Height reaches the base as given.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public int Top
        {
            get
            {
                int Result = base.Top;

                return Result;
            }
            [param: In]
            set
            {
                base.Top = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        public int Left
        {
            get
            {
                int Result = base.Left;

                return Result;
            }
            [param: In]
            set
            {
                base.Left = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        public int Width
        {
            get
            {
                int Result = base.Width;

                return Result;
            }
            [param: In]
            set
            {
                base.Width = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        public int Height
        {
            get
            {
                int Result = base.Height;

                return Result;
            }
            [param: In]
            set
            {
                base.Height = value;
            }
        }

        /// <summary>
        /// Font and Colour pass object references through: the setter hands the given object to the
        /// base, and any copying or ownership is decided there.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public TFont Font
        {
            get
            {
                TFont Result = base.Font;

                return Result;
            }
            [param: In]
            set
            {
                base.Font = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        public NorteNix.Core.Classes.BasicClasses.TDSColour Colour
        {
            get
            {
                NorteNix.Core.Classes.BasicClasses.TDSColour Result = base.Colour;

                return Result;
            }
            [param: In]
            set
            {
                base.Colour = value;
            }
        }


        /// <summary>
        /// These bool properties carry DefaultValue attributes that designers compare with the
        /// current value when deciding whether it was changed.
        /// </summary>
        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public bool UseCanvasFont
        {
            get
            {
                bool Result = base.UseCanvasFont;

                return Result;
            }
            [param: In]
            set
            {
                base.UseCanvasFont = value;
            }
        }


        [System.ComponentModel.DefaultValue((short) - 1)]
        [System.ComponentModel.Browsable(true)]
        public bool Visible
        {
            get
            {
                bool Result = base.Visible;

                return Result;
            }
            [param: In]
            set
            {
                base.Visible = value;
            }
        }


        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public bool WordWrap
        {
            get
            {
                bool Result = base.WordWrap;

                return Result;
            }
            [param: In]
            set
            {
                base.WordWrap = value;
            }
        }




        /// <summary>
        /// Both alignments use System.Drawing.StringAlignment, the type used by StringFormat for
        /// text placement, and both are marked with Center as their designer default.
        /// </summary>
        [System.ComponentModel.DefaultValue(System.Drawing.StringAlignment.Center)]
        [System.ComponentModel.Browsable(true)]
        public System.Drawing.StringAlignment AlignmentVertical
        {
            get
            {
                System.Drawing.StringAlignment Result = base.AlignmentVertical;

                return Result;
            }
            [param: In]
            set
            {
                base.AlignmentVertical = value;
            }
        }


        [System.ComponentModel.DefaultValue(System.Drawing.StringAlignment.Center)]
        [System.ComponentModel.Browsable(true)]
        public System.Drawing.StringAlignment Alignmenthorizontal
        {
            get
            {
                System.Drawing.StringAlignment Result = base.Alignmenthorizontal;

                return Result;
            }
            [param: In]
            set
            {
                base.Alignmenthorizontal = value;
            }
        }


        /// <summary>
        /// EllipsisCharacter is the System.Drawing.StringTrimming mode that cuts overflowing text
        /// at a character and appends an ellipsis.
        /// </summary>
        [System.ComponentModel.DefaultValue(System.Drawing.StringTrimming.EllipsisCharacter)]
        [System.ComponentModel.Browsable(true)]
        public System.Drawing.StringTrimming StringTrimmingCharacter
        {
            get
            {
                System.Drawing.StringTrimming Result = base.StringTrimmingCharacter;

                return Result;
            }
            [param: In]
            set
            {
                base.StringTrimmingCharacter = value;
            }
        }


        /// <summary>
        /// PaintMode, Texture, Gradient and HatchEffect are forwarded one by one; this class does
        /// not tie them together, so setting one leaves the others as they are.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)0)]
        public TextPaintMode PaintMode
        {
            get
            {
                TextPaintMode Result = base.PaintMode;

                return Result;
            }
            [param: In]
            set
            {
                base.PaintMode = value;
            }
        }


        [System.ComponentModel.Browsable(true)]
        public NorteNix.Core.Classes.BasicClasses.TDSTexture Texture
        {
            get
            {
                NorteNix.Core.Classes.BasicClasses.TDSTexture Result = base.Texture;

                return Result;
            }
            [param: In]
            set
            {
                base.Texture = value;
            }
        }


        [System.ComponentModel.Browsable(true)]
        public NorteNix.Core.Classes.BasicClasses.TDSGradient Gradient
        {
            get
            {
                NorteNix.Core.Classes.BasicClasses.TDSGradient Result = base.Gradient;

                return Result;
            }
            [param: In]
            set
            {
                base.Gradient = value;
            }
        }


        [System.ComponentModel.Browsable(true)]
        public NorteNix.Core.Classes.BasicClasses.TDSHatchEffect HatchEffect
        {
            get
            {
                NorteNix.Core.Classes.BasicClasses.TDSHatchEffect Result = base.HatchEffect;

                return Result;
            }
            [param: In]
            set
            {
                base.HatchEffect = value;
            }
        }


        /// <summary>
        /// A System.Drawing.Text hint that GDI+ applies when drawing text; AntiAlias is the value
        /// marked as default.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(System.Drawing.Text.TextRenderingHint.AntiAlias)]
        public System.Drawing.Text.TextRenderingHint RenderingHint
        {
            get
            {
                System.Drawing.Text.TextRenderingHint Result = base.RenderingHint;

                return Result;
            }
            [param: In]
            set
            {
                base.RenderingHint = value;
            }
        }

        /// <summary>
        /// The image settings (Image, ImagePosition, ImageBackGround, ImageTextSpace) are forwarded
        /// unchanged, with no clamping of ImageTextSpace.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public NorteNix.Core.Classes.BasicClasses.TDSMiniImage Image
        {
            get
            {
                NorteNix.Core.Classes.BasicClasses.TDSMiniImage Result = base.Image;

                return Result;
            }
            [param: In]
            set
            {
                base.Image = value;
            }
        }

        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public TImagePosition ImagePosition
        {
            get
            {
                TImagePosition Result = base.ImagePosition;

                return Result;
            }
            [param: In]
            set
            {
                base.ImagePosition = value;
            }
        }

        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public bool ImageBackGround
        {
            get
            {
                bool Result = base.ImageBackGround;

                return Result;
            }
            [param: In]
            set
            {
                base.ImageBackGround = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        public int ImageTextSpace
        {
            get
            {
                int Result = base.ImageTextSpace;

                return Result;
            }
            [param: In]
            set
            {
                base.ImageTextSpace = value;
            }
        }

        /// <summary>
        /// As in TDSFormatText, only the owner-taking form passes an owner to the base.
        /// </summary>
        public TDSTextWithOutText(System.ComponentModel.Component AOwner) : base(AOwner)
        {
        }

        public TDSTextWithOutText()
        {
        }

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        public new partial class TextWithOutTextClassInfo : TDSCustomText.TextClassFactory
        {
            public static new TextWithOutTextClassInfo Prototype;
            public TextWithOutTextClassInfo()
            {
                this.FInstanceTypeHandle = typeof(TDSTextWithOutText).TypeHandle;
				// The parent link is TDSCustomText.TextClassFactory.Prototype, so
				// FormatTextClassInfo's chain continues through here to that factory.
				this.FClassParent = TDSCustomText.TextClassFactory.Prototype;
            }

            static TextWithOutTextClassInfo()
            {
                TextWithOutTextClassInfo.Prototype = new TDSTextWithOutText.TextWithOutTextClassInfo();
                // Runs TDSTextWithOutText's static constructor after the prototype exists.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TDSTextWithOutText).TypeHandle);
            }

            /// <summary>
            /// The override taking an owner and the added parameterless overload each return a new
            /// TDSTextWithOutText on every call.
            /// </summary>
            public override object CreateInstance(System.ComponentModel.Component AOwner)
            {
				object Result = new TDSTextWithOutText(AOwner);

                return Result;
            }

            public virtual object CreateInstance()
            {
                object Result = new TDSTextWithOutText();

                return Result;
            }
        }
    }
}
