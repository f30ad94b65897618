/*
 * Declares the image object's fields and its factory plumbing. The static constructors force the
 * DSImage unit's class constructor to run, and the nested ImageClassFactory singleton creates
 * instances either empty or from a bitmap.
 */
namespace NorteNix.Core.Classes.BasicClasses
{
    [global::Borland.Delphi.TUnitNameAttribute("NorteNix.Core.Classes.BasicClasses.DSImage")]
    public partial class TDSCustomImage :
        global::NorteNix.Core.Classes.BasicClasses.TDSMiniProperty,
        global::System.IDisposable
    {
        /// <summary>
        /// FImage holds the picture as supplied; InternalImage is the premultiplied copy that
        /// ImageChange rebuilds and DrawImageCustom paints.
        /// </summary>
        internal global::Borland.Vcl.TBitmap FImage, InternalImage;
        internal byte FAlphaValue;
        /// <summary>
        /// FWidth and FHeight use -1 for "take this size from the caller", and hold the picture's
        /// size while FAutoSize is on.
        /// </summary>
        internal int FLeft, FTop, FWidth, FHeight;
        internal bool FTransparent, FStretch, FHorizontalCenter, FVerticalCenter, FProportional, FVisible, FAutoSize;
        public enum gv : byte { }

        static TDSCustomImage()
        {
            // Runs the DSImage unit's class constructor before this type is used, so that unit's
            // setup happens first.
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorteNix.Core.Classes.BasicClasses.Units.DSImage).TypeHandle);
        }

        [global::System.CLSCompliant(false), global::System.Runtime.InteropServices.ComVisible(false)]
        public class ImageClassFactory :
            global::NorteNix.Core.Classes.BasicClasses.TDSMiniProperty.MiniPropertyClass
        {
            public static ImageClassFactory Instance;
            public ImageClassFactory()
            {
                this.FInstanceTypeHandle = typeof(TDSCustomImage).TypeHandle;
                this.FClassParent = global::NorteNix.Core.Classes.BasicClasses.TDSMiniProperty.MiniPropertyClass.Prototype;
            }
            static ImageClassFactory()
            {
                // The singleton is built first; TDSCustomImage's static constructor, and through
                // it the DSImage unit's, is then forced to run.
                Instance = new global::NorteNix.Core.Classes.BasicClasses.TDSCustomImage.ImageClassFactory();
                global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TDSCustomImage).TypeHandle);
            }
            public override object CreateInstance()
            {
                object Result = new NorteNix.Core.Classes.BasicClasses.TDSCustomImage();
                return Result;
            }
            /// <summary>
            /// Passes both arguments to the bitmap constructor, so the new instance gets its own
            /// copy of inBitmap.
            /// </summary>
            public virtual object CreateInstanceFromBitmap(global::Borland.Vcl.TBitmap inBitmap, [global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.DefaultParameterValue(default(TDSCustomImage.gv))] global::NorteNix.Core.Classes.BasicClasses.TDSCustomImage.gv inMode)
            {
                object Result = new NorteNix.Core.Classes.BasicClasses.TDSCustomImage(inBitmap, inMode);
                return Result;
            }
        }
        #region Nested Types
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
        internal partial struct PixelColor
        {
            static PixelColor()
            {
                global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::NorteNix.Core.Classes.BasicClasses.Units.DSImage).TypeHandle);
            }
        }

        #endregion
    }
}
