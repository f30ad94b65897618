/*
 * Exposes a text component, TDSText, whose every property forwards to the same-named member of
 * TDSCustomText and is re-declared with new so it can carry Browsable(true) and, for some,
 * DefaultValue attributes for design-time tools. A nested TextFactory holds one static prototype,
 * links to the base text factory through FClassParent, and builds TDSText instances with or
 * without an owner. Class setup is chained: first use of TextFactory creates its prototype, then
 * runs TDSText's static constructor, which in turn runs DSText's class constructor.
 */
using Borland.Delphi;
using Borland.Vcl;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using NorteNix.Core.Classes.ComplexClasses.Units;
using NorteNix.Core.Classes.BasicClasses;

namespace NorteNix.Core.Classes.ComplexClasses {
    /// <summary>
    /// TDSText adds no state of its own, only re-declared properties, a static constructor and two
    /// constructors, so all behaviour comes from TDSCustomText.
    /// </summary>
    [TUnitName("NorteNix.Core.Classes.ComplexClasses.DSText")]
    public class TDSText : TDSCustomText {
        [CLSCompliant(false)]
        [ComVisible(false)]
        public class TextFactory : TDSCustomText.TextClassFactory {
            /// <summary>
            /// Declared with new, so this is a separate static slot from any inherited member of
            /// that name; only TextFactory's static constructor fills it.
            /// </summary>
            public static new TextFactory FPrototype;
            public static new TextFactory Prototype { get { return FPrototype; } }
            /// <summary>
            /// Ties this factory to the TDSText type and records the base text factory's prototype
            /// as its parent, so the factory chain follows the class hierarchy.
            /// </summary>
            public TextFactory() {
                FInstanceTypeHandle = typeof(TDSText).TypeHandle;
                FClassParent = TDSCustomText.TextClassFactory.Prototype;
            }

            /// <summary>
            /// The static constructor stores the singleton factory in FPrototype before forcing TDSText's
            /// class constructor, so the factory is in place before any class-level setup of
            /// TDSText runs.
            /// </summary>
            static TextFactory() {
                FPrototype = new TextFactory();
                RuntimeHelpers.RunClassConstructor(typeof(TDSText).TypeHandle);
            }

            /// <summary>
            /// Owner-taking path that overrides the base factory method; the new component is
            /// returned as object, so callers must cast to TDSText.
            /// </summary>
            public override object CreateInstance(Component AOwner) {
                object result = new TDSText(AOwner);
                return result;
            }

            /// <summary>
            /// Declared virtual rather than override, so through a base-factory reference this
            /// method is never the one called; only a TextFactory-typed reference reaches it.
            /// </summary>
            public virtual object CreateInstance() {
                object result = new TDSText();
                return result;
            }
        }

        /// <summary>
        /// Like every re-declared property below, Top adds no logic: getter and setter call
        /// straight through to TDSCustomText, so any validation or repaint comes from the base.
        /// </summary>
        [Browsable(true)]
        public new int Top {
            get {
                return base.Top;
            }
            // Applies InAttribute to the setter's value parameter; it does not change how the
            // value is stored.
            [param: In]
            set {
                base.Top = value;
            }
        }

        [Browsable(true)]
        public new int Left {
            get {
                return base.Left;
            }
            [param: In]
            set {
                base.Left = value;
            }
        }

        [Browsable(true)]
        public new int Width {
            get {
                return base.Width;
            }
            [param: In]
            set {
                base.Width = value;
            }
        }

        [Browsable(true)]
        public new int Height {
            get {
                return base.Height;
            }
            [param: In]
            set {
                base.Height = value;
            }
        }

        [Browsable(true)]
        public new string Text {
            get {
                return base.Text;
            }
            [param: In]
            set {
                base.Text = value;
            }
        }

        /// <summary>
        /// Font, Colour, the position and size properties and the effect objects carry no
        /// DefaultValue, so design-time serialization cannot skip them by comparing with a declared
        /// default.
        /// </summary>
        [Browsable(true)]
        public new TFont Font {
            get {
                return base.Font;
            }
            [param: In]
            set {
                base.Font = value;
            }
        }

        [Browsable(true)]
        public new TDSColour Colour {
            get {
                return base.Colour;
            }
            [param: In]
            set {
                base.Colour = value;
            }
        }

        /// <summary>
        /// DefaultValue only tells designers which value counts as unchanged (here false) so it can
        /// be left out when saving; the actual starting value is set by the base, not by this
        /// attribute.
        /// </summary>
        [DefaultValue(false)]
        [Browsable(true)]
        public new bool UseCanvasFont {
            get {
                return base.UseCanvasFont;
            }
            [param: In]
            set {
                base.UseCanvasFont = value;
            }
        }

        [Browsable(true)]
        [DefaultValue(true)]
        public new bool Visible {
            get {
                return base.Visible;
            }
            [param: In]
            set {
                base.Visible = value;
            }
        }

        [DefaultValue(false)]
        [Browsable(true)]
        public new bool WordWrap {
            get {
                return base.WordWrap;
            }
            [param: In]
            set {
                base.WordWrap = value;
            }
        }

        /// <summary>
        /// Both alignment properties declare Center as their default, meaning midway between the
        /// Near and Far edges of the layout area.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(StringAlignment.Center)]
        public new StringAlignment AlignmentVertical {
            get {
                return base.AlignmentVertical;
            }
            [param: In]
            set {
                base.AlignmentVertical = value;
            }
        }

        [DefaultValue(StringAlignment.Center)]
        [Browsable(true)]
        public new StringAlignment Alignmenthorizontal {
            get {
                return base.Alignmenthorizontal;
            }
            [param: In]
            set {
                base.Alignmenthorizontal = value;
            }
        }

        /// <summary>
        /// EllipsisCharacter is the GDI+ trimming mode that cuts at the last whole character that
        /// fits and appends an ellipsis.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(StringTrimming.EllipsisCharacter)]
        public new StringTrimming StringTrimmingCharacter {
            get {
                return base.StringTrimmingCharacter;
            }
            [param: In]
            set {
                base.StringTrimmingCharacter = value;
            }
        }

        [DefaultValue(TextPaintMode.psNormal)]
        [Browsable(true)]
        public new TextPaintMode PaintMode {
            get {
                return base.PaintMode;
            }
            [param: In]
            set {
                base.PaintMode = value;
            }
        }

        [Browsable(true)]
        public new TDSTexture Texture {
            get {
                return base.Texture;
            }
            [param: In]
            set {
                base.Texture = value;
            }
        }

        [Browsable(true)]
        public new TDSGradient Gradient {
            get {
                return base.Gradient;
            }
            [param: In]
            set {
                base.Gradient = value;
            }
        }

        [Browsable(true)]
        public new TDSHatchEffect HatchEffect {
            get {
                return base.HatchEffect;
            }
            [param: In]
            set {
                base.HatchEffect = value;
            }
        }

        /// <summary>
        /// AntiAlias is the GDI+ hint for antialiased glyphs drawn without hinting.
        /// </summary>
        [DefaultValue(TextRenderingHint.AntiAlias)]
        [Browsable(true)]
        public new TextRenderingHint RenderingHint {
            get {
                return base.RenderingHint;
            }
            [param: In]
            set {
                base.RenderingHint = value;
            }
        }

        [Browsable(true)]
        public new TDSMiniImage Image {
            get {
                return base.Image;
            }
            [param: In]
            set {
                base.Image = value;
            }
        }

        [DefaultValue(TImagePosition.ipClipText)]
        [Browsable(true)]
        public new TImagePosition ImagePosition {
            get {
                return base.ImagePosition;
            }
            [param: In]
            set {
                base.ImagePosition = value;
            }
        }

        [DefaultValue(false)]
        [Browsable(true)]
        public new bool ImageBackGround {
            get {
                return base.ImageBackGround;
            }
            [param: In]
            set {
                base.ImageBackGround = value;
            }
        }

        /// <summary>
        /// Integer spacing forwarded unchanged; any handling of zero or negative values lies in the
        /// base.
        /// </summary>
        [Browsable(true)]
        public new int ImageTextSpace {
            get {
                return base.ImageTextSpace;
            }
            [param: In]
            set {
                base.ImageTextSpace = value;
            }
        }

        /// <summary>
        /// Forces DSText's class constructor before TDSText is first used; the runtime runs each
        /// class constructor at most once, so reaching this through TextFactory's static
        /// constructor does not repeat it.
        /// </summary>
        static TDSText() {
            RuntimeHelpers.RunClassConstructor(typeof(DSText).TypeHandle);
        }

        /// <summary>
        /// Passes the owner to the base constructor; TextFactory.CreateInstance(Component) uses
        /// this overload.
        /// </summary>
        public TDSText(Component AOwner) : base(AOwner) {
        }

        /// <summary>
        /// Owner-less overload used by the parameterless CreateInstance; it implicitly calls the
        /// base parameterless constructor.
        /// </summary>
        public TDSText() {
        }
    }
}
