/*
 * Subclass of TDSText that adds no behaviour of its own. Its constructors pass straight to
 * TDSText, and TextWithOutArrangeClass is the metaclass whose CreateInstance methods build this
 * type, with or without an owner component.
 */
using System;
using Borland.Delphi;
using NorteNix.Core.Classes.ComplexClasses;

namespace NorteNix.Vcl
{
    [Borland.Delphi.TUnitName("NorteNix.Vcl.ClockBase")]
    public partial class TDSTextWithOutArrange : NorteNix.Core.Classes.ComplexClasses.TDSText
    {
        static TDSTextWithOutArrange()
        {
            // Runs the ClockBase unit type's class constructor, the unit named in TUnitName.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Vcl.Units.ClockBase).TypeHandle);
        }

        public TDSTextWithOutArrange(System.ComponentModel.Component AOwner) : base(AOwner)
        {
        }

        public TDSTextWithOutArrange()
        {
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        [System.CLSCompliant(false)]
        public partial class TextWithOutArrangeClass : NorteNix.Core.Classes.ComplexClasses.TDSText.TextFactory
        {
            public static new TextWithOutArrangeClass Prototype;
            public TextWithOutArrangeClass()
            {
                FInstanceTypeHandle = typeof(TDSTextWithOutArrange).TypeHandle;
                // Chains this metaclass to the TDSText factory prototype.
                FClassParent = NorteNix.Core.Classes.ComplexClasses.TDSText.TextFactory.Prototype;
            }

            static TextWithOutArrangeClass()
            {
                Prototype = new TDSTextWithOutArrange.TextWithOutArrangeClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TDSTextWithOutArrange).TypeHandle);
            }


            /// <summary>
            /// Overrides the owner-taking factory so that TextFactory callers get this subclass.
            /// </summary>
            public override object CreateInstance(System.ComponentModel.Component AOwner) => new TDSTextWithOutArrange(AOwner);

            public virtual object CreateInstance() => new TDSTextWithOutArrange();
        }
    }
}
