/*
 * Keeps one colour in three forms that stay in step: separate alpha, red, green and blue bytes, a
 * Delphi TColor holding only red, green and blue, and a System.Drawing.Color with alpha, plus a
 * GDI+ SolidBrush built from that Color. TDSCustomColour holds the state. Writing a byte runs
 * MakeColourVal, which rebuilds the Color and the TColor from the bytes. Writing the TColor runs
 * MakeARGB, which splits it into bytes and resets alpha to 255. Both run inside
 * BeginUpdate/EndUpdate, and the outermost EndUpdate raises OnChange and then replaces the brush.
 * TDSColour republishes the protected members as public designer properties, and each class has a
 * nested metaclass whose CreateInstance builds that concrete class.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using NorteNix.Core.Classes.BasicClasses.Units;

namespace NorteNix.Core.Classes.BasicClasses
{
    [Borland.Delphi.TUnitName("NorteNix.Core.Classes.BasicClasses.DSColour")]
    public partial class TDSColour : NorteNix.Core.Classes.BasicClasses.TDSCustomColour
    {
        /// <summary>
        /// Public, browsable view of the protected base Colour. Setting it goes through SetColour,
        /// so the bytes are worked out again and Alpha becomes 255 whatever it held before.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public Borland.Vcl.TColor Colour
        {
            get
            {
                var Result = base.Colour;
                return Result;
            }
            [param: System.Runtime.InteropServices.InAttribute()]
            set
            {
                base.Colour = value;
            }
        }

        /// <summary>
        /// Forwards to the base Red, so each write rebuilds Colour32Bit, Colour and the brush. The
        /// designer default 0 matches what the parameterless constructor sets.
        /// </summary>
        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public byte Red
        {
            get
            {
                var Result = base.Red;
                return Result;
            }
            [param: System.Runtime.InteropServices.InAttribute()]
            set
            {
                base.Red = value;
            }
        }

        /// <summary>
        /// Same forwarding as Red; a write recomputes every packed form from all four bytes, not
        /// just the blue part.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)0)]
        public byte Blue
        {
            get
            {
                var Result = base.Blue;
                return Result;
            }
            [param: System.Runtime.InteropServices.InAttribute()]
            set
            {
                base.Blue = value;
            }
        }

        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public byte Green
        {
            get
            {
                var Result = base.Green;
                return Result;
            }
            [param: System.Runtime.InteropServices.InAttribute()]
            set
            {
                base.Green = value;
            }
        }

        /// <summary>
        /// Designer default 255 matches the constructors' default alpha. Assigning Colour also puts
        /// it back to 255.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue((short)255)]
        public byte Alpha
        {
            get
            {
                var Result = base.Alpha;
                return Result;
            }
            [param: System.Runtime.InteropServices.InAttribute()]
            set
            {
                base.Alpha = value;
            }
        }

        [System.CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public partial class ColourClass : NorteNix.Core.Classes.BasicClasses.TDSCustomColour.CustomColourClass
        {
            /// <summary>
            /// Singleton metaclass for TDSColour. It hides the base Prototype, so each level of the
            /// hierarchy keeps its own instance.
            /// </summary>
            public static new ColourClass Prototype;
            public ColourClass()
            {
                FInstanceTypeHandle = typeof(TDSColour).TypeHandle;
                // Links to the parent metaclass prototype, so the chain runs ColourClass,
                // CustomColourClass, MiniPropertyClass, as the classes themselves do.
                FClassParent = NorteNix.Core.Classes.BasicClasses.TDSCustomColour.CustomColourClass.Prototype;
            }

            static ColourClass()
            {
                Prototype = new TDSColour.ColourClass();
                // Forces TDSColour's static constructor, and through it the DSColour unit's, to
                // run once the prototype exists.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TDSColour).TypeHandle);
            }


            public override object CreateInstance() => new TDSColour();

            /// <summary>
            /// Overrides the virtual factory in CustomColourClass, so code holding a
            /// CustomColourClass reference that is really a ColourClass gets a TDSColour. Alpha
            /// defaults to 255.
            /// </summary>
            public override object CreateInstance(Borland.Vcl.TColor inColour, [System.Runtime.InteropServices.DefaultParameterValue((byte)255)] byte inAlphaValue) => new TDSColour(inColour, inAlphaValue);
        }

        /// <summary>
        /// Read-only. It returns the ARGB Color last stored by MakeColourVal or MakeARGB, not a
        /// value worked out on each read.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public System.Drawing.Color Colour32Bit
        {
            get
            {
                var Result = base.Colour32Bit;
                return Result;
            }
        }
        /// <summary>
        /// Runs the DSColour unit type's class constructor before any TDSColour member is used.
        /// </summary>
        static TDSColour()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Classes.BasicClasses.Units.DSColour).TypeHandle);
        }

        public TDSColour()
        {
        }

        /// <summary>
        /// The base constructor splits inColour into bytes and keeps inAlphaValue as given.
        /// </summary>
        public TDSColour(Borland.Vcl.TColor inColour, [System.Runtime.InteropServices.DefaultParameterValue((byte)255)]byte inAlphaValue) : base(inColour, inAlphaValue)
        {
        }

    }

    [Borland.Delphi.TUnitName("NorteNix.Core.Classes.BasicClasses.DSColour")]
    public partial class TDSCustomColour : NorteNix.Core.Classes.BasicClasses.TDSMiniProperty, System.IDisposable
    {
        /// <summary>
        /// Component bytes. Code that writes one must then run MakeColourVal, or FColourInt,
        /// FColour and the brush no longer match.
        /// </summary>
        internal byte FAlpha, FBlue, FGreen, FRed;
        /// <summary>
        /// Red, green and blue packed as a TColor; it carries no alpha.
        /// </summary>
        internal Borland.Vcl.TColor FColour;
        /// <summary>
        /// ARGB form used by equality, ToString and the brush.
        /// </summary>
        internal System.Drawing.Color FColourInt;
        /// <summary>
        /// Owned brush, replaced on every outermost EndUpdate and freed in Dispose. The
        /// constructors already reach such an EndUpdate through MakeColourVal, so it exists from
        /// construction on.
        /// </summary>
        internal System.Drawing.SolidBrush FGDIPBrush;

        internal void SetAlpha([System.Runtime.InteropServices.InAttribute()]byte Value)
        {
            FAlpha = Value;
            MakeColourVal();
        }

        internal void SetBlue([System.Runtime.InteropServices.InAttribute()]byte Value)
        {
            FBlue = Value;
            MakeColourVal();
        }

        /// <summary>
        /// Unlike the byte setters, this runs MakeARGB, so the TColor is the source and the bytes
        /// follow from it.
        /// </summary>
        internal void SetColour([System.Runtime.InteropServices.InAttribute()]Borland.Vcl.TColor Value)
        {
            FColour = Value;
            MakeARGB();
        }

        internal void SetGreen([System.Runtime.InteropServices.InAttribute()]byte Value)
        {
            FGreen = Value;
            MakeColourVal();
        }

        internal void SetRed([System.Runtime.InteropServices.InAttribute()]byte Value)
        {
            FRed = Value;
            MakeColourVal();
        }

        /// <summary>
        /// Derives both packed forms from the four bytes. The BeginUpdate/EndUpdate bracket makes a
        /// lone call raise OnChange and rebuild the brush once, while calls made inside an outer
        /// update only change values.
        /// </summary>
        protected internal virtual void MakeColourVal()
        {
            BeginUpdate();
            // Builds a Delphi hex literal of eight digits in alpha, red, green, blue order and
            // parses it. For alpha 255, red 16, green 32 and blue 48 the text is $FF102030, the
            // layout Color.FromArgb(int) reads with alpha in the top byte.
            int Hex = Borland.Vcl.Units.SysUtils.StrToInt("$" + Borland.Vcl.Units.SysUtils.IntToHex(Alpha, 2) + Borland.Vcl.Units.SysUtils.IntToHex(Red, 2) + Borland.Vcl.Units.SysUtils.IntToHex(Green, 2) + Borland.Vcl.Units.SysUtils.IntToHex(Blue, 2));
            FColourInt = System.Drawing.Color.FromArgb(Hex);
            // Windows RGB puts red in the lowest byte, then green, then blue, so red 16, green 32
            // and blue 48 give 0x302010. Alpha is dropped.
            FColour = (Borland.Vcl.TColor)((int)Borland.Vcl.Units.Windows.RGB(Red, Green, Blue));
            EndUpdate();
        }

        /// <summary>
        /// Works the other way from MakeColourVal: it splits FColour into bytes. A TColor has no
        /// alpha, so alpha is forced to 255 and any earlier transparency is lost.
        /// </summary>
        protected internal virtual void MakeARGB()
        {
            BeginUpdate();
            FAlpha = 255;
            // GetRValue, GetGValue and GetBValue read the lowest, second and third bytes; for
            // 0x302010 they give 16, 32 and 48.
            FRed = (byte)Borland.Vcl.Units.Windows.GetRValue((uint)FColour);
            FGreen = (byte)Borland.Vcl.Units.Windows.GetGValue((uint)FColour);
            FBlue = (byte)Borland.Vcl.Units.Windows.GetBValue((uint)FColour);
            // Same hex packing as MakeColourVal. FColour itself stays as assigned and is not
            // packed again from the bytes.
            int Hex = Borland.Vcl.Units.SysUtils.StrToInt("$" + Borland.Vcl.Units.SysUtils.IntToHex(Alpha, 2) + Borland.Vcl.Units.SysUtils.IntToHex(Red, 2) + Borland.Vcl.Units.SysUtils.IntToHex(Green, 2) + Borland.Vcl.Units.SysUtils.IntToHex(Blue, 2));
            FColourInt = System.Drawing.Color.FromArgb(Hex);
            EndUpdate();
        }

        /// <summary>
        /// Protected, so only subclasses such as TDSColour publish it. Reading returns the field;
        /// writing routes through SetColour.
        /// </summary>
        protected internal Borland.Vcl.TColor Colour
        {
            get
            {
                var Result = FColour;
                return Result;
            } 

            [param: System.Runtime.InteropServices.InAttribute()]
            set
            {
                SetColour(value);
            }
        }

        protected internal byte Red
        {
            get
            {
                var Result = FRed;
                return Result;
            }

            [param: System.Runtime.InteropServices.InAttribute()]
            set
            {
                SetRed(value);
            }
        }

        protected internal byte Blue
        {
            get
            {
                var Result = FBlue;
                return Result;
            }

            [param: System.Runtime.InteropServices.InAttribute()]
            set
            {
                SetBlue(value);
            }
        }

        protected internal byte Green
        {
            get
            {
                var Result = FGreen;
                return Result;
            }
            [param: System.Runtime.InteropServices.InAttribute()]
            set
            {
                SetGreen(value);
            }
        }

        protected internal byte Alpha
        {
            get
            {
                var Result = FAlpha;
                return Result;
            }
            [param: System.Runtime.InteropServices.InAttribute()]
            set
            {
                SetAlpha(value);
            }
        }

        /// <summary>
        /// Copies the handler through the base class and, for a colour source, the four bytes. The
        /// outer BeginUpdate keeps the nested updates in base.Assign and in each byte setter from
        /// raising OnChange, so the final EndUpdate raises it once and rebuilds the brush once.
        /// </summary>
        public override void Assign(System.MarshalByRefObject Source)
        {
            BeginUpdate();
            try
            {
                // This also copies the source's OnChange handler into this object, so the handler
                // that fires at the end is the source's.
                base.Assign(Source);
                NorteNix.Core.Classes.BasicClasses.TDSCustomColour Other;
                if (Source is global::NorteNix.Core.Classes.BasicClasses.TDSCustomColour)
                {
                    Other = (NorteNix.Core.Classes.BasicClasses.TDSCustomColour)Source;
                    Red = Other.Red;
                    Blue = Other.Blue;
                    Green = Other.Green;
                    // Each setter has already rerun MakeColourVal, but the count stays above zero
                    // throughout, so no event fires yet.
                    Alpha = Other.Alpha;
                }
            }
            finally
            {
                // Runs even if base.Assign throws, so the counter drops back and the packed forms
                // match whatever bytes are held.
                MakeColourVal();
                EndUpdate();
            }
        }

        protected internal System.Drawing.Color Colour32Bit
        {
            get
            {
                var Result = FColourInt;
                return Result;
            }
        }
        /// <summary>
        /// Starts as opaque black. MakeColourVal here also creates the first brush, and OnChange is
        /// still unset, so no event fires.
        /// </summary>
        public TDSCustomColour()
        {
            FRed = 0;
            FBlue = 0;
            FGreen = 0;
            FAlpha = 255;
            MakeColourVal();
        }

        [System.CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public partial class CustomColourClass : NorteNix.Core.Classes.BasicClasses.TDSMiniProperty.MiniPropertyClass
        {
            public static new CustomColourClass Prototype;
            public CustomColourClass()
            {
                FInstanceTypeHandle = typeof(TDSCustomColour).TypeHandle;
                FClassParent = NorteNix.Core.Classes.BasicClasses.TDSMiniProperty.MiniPropertyClass.Prototype;
            }

            static CustomColourClass()
            {
                Prototype = new TDSCustomColour.CustomColourClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TDSCustomColour).TypeHandle);
            }


            public override object CreateInstance() => new TDSCustomColour();

            /// <summary>
            /// Virtual so subclass metaclasses can return their own type. The alpha default of 255
            /// makes a call with only a TColor opaque.
            /// </summary>
            public virtual object CreateInstance(Borland.Vcl.TColor inColour, [System.Runtime.InteropServices.DefaultParameterValue((byte)255)] byte inAlphaValue) => new TDSCustomColour(inColour, inAlphaValue);
        }

        /// <summary>
        /// Takes red, green and blue from the low three bytes of the TColor and alpha from the
        /// argument. Unlike the Colour setter, it can therefore build a translucent colour.
        /// </summary>
        public TDSCustomColour(Borland.Vcl.TColor inColour, [System.Runtime.InteropServices.DefaultParameterValue((byte)255)] byte inAlphaValue)
        {
            FRed = Borland.Vcl.Units.Windows.GetRValue((uint)(int)inColour);
            FBlue = Borland.Vcl.Units.Windows.GetBValue((uint)(int)inColour);
            FGreen = Borland.Vcl.Units.Windows.GetGValue((uint)(int)inColour);
            FAlpha = inAlphaValue;
            MakeColourVal();
        }

        /// <summary>
        /// Frees the brush once; the Disposed_ flag makes any later call do nothing.
        /// </summary>
        public virtual void Dispose()
        {
            if (Disposed_ == false)
            {
                Borland.Delphi.TObjectHelper.Free(FGDIPBrush);

                Disposed_ = true;
            }
        }

        /// <summary>
        /// base.EndUpdate lowers the count and raises OnChange at zero. Only after that is the old
        /// brush freed and a new one made from FColourInt, so a handler running during OnChange
        /// still sees the earlier brush.
        /// </summary>
        public override void EndUpdate()
        {
            base.EndUpdate();
            if (UpdateCount == 0)
            {
                Borland.Delphi.TObjectHelper.Free(FGDIPBrush);
                FGDIPBrush = new System.Drawing.SolidBrush(FColourInt);
            }
        }

        public override string ToString()
        {
            // The base result is discarded. The text comes from Color.ToString, for example Color
            // [A=255, R=0, G=0, B=0] for the default colour.
            base.ToString();
            var Result = FColourInt.ToString();
            return Result;
        }

        /// <summary>
        /// Compares only the ARGB values, so two colours with the same bytes are equal whatever
        /// their handlers. A null or non-colour argument gives false.
        /// </summary>
        public override bool IsEqual(NorteNix.Core.Classes.BasicClasses.TDSMiniProperty Compare)
        {
            bool Result;
            if (Compare is NorteNix.Core.Classes.BasicClasses.TDSCustomColour)
            {
                Result = Colour32Bit == ((NorteNix.Core.Classes.BasicClasses.TDSCustomColour)Compare).Colour32Bit;
            }
            else
            {
                Result = false;
            }

            return Result;
        }

        /// <summary>
        /// Hidden from the designer. It returns the instance this object owns, which the next
        /// outermost EndUpdate or Dispose frees.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public System.Drawing.SolidBrush GDIPBrush
        {
            get
            {
                var Result = FGDIPBrush;
                return Result;
            }
        }
        static TDSCustomColour()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Classes.BasicClasses.Units.DSColour).TypeHandle);
        }

    }
}
