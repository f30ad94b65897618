/*
 * Republishes the inherited Steps value of a clock hand on TSecHand so that designers list it, and
 * forwards reads and writes to the base TClockHand member. The nested SecHandClassInfo keeps a
 * static Prototype linked to TClockHand.ClockHandFactory's prototype and builds new TSecHand
 * instances with or without an owner.
 */
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Compilers;
using Borland.Vcl;
using Borland.Delphi.Units;

namespace NorteNix.Vcl
{
    [TUnitName("NorteNix.Vcl.AnalogClock")]
    public partial class TSecHand : TClockHand
    {
        /// <summary>
        /// As a byte, Steps can only hold 0 to 255; the value goes to base.Steps unchanged.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public byte Steps
        {
            get
            {
                byte Result = base.Steps;

                return Result;
            }
            [param: In]
            set
            {
                base.Steps = value;
            }
        }
		
		
        /// <summary>
        /// The owner is passed to the TClockHand constructor; the parameterless form sets none
        /// here.
        /// </summary>
        public TSecHand(System.ComponentModel.Component AOwnwe) : base(AOwnwe)
        {
        }

        public TSecHand()
        {
        }

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        public new partial class SecHandClassInfo : TClockHand.ClockHandFactory
        {
            public static new SecHandClassInfo Prototype;
            public SecHandClassInfo()
            {
                this.FInstanceTypeHandle = typeof(TSecHand).TypeHandle;
                this.FClassParent = TClockHand.ClockHandFactory.Prototype;
            }

            static SecHandClassInfo()
            {
                TSecHand.SecHandClassInfo.Prototype = new TSecHand.SecHandClassInfo();
                // Runs TSecHand's static constructor once the prototype is stored, if it has not
                // already run.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSecHand).TypeHandle);
            }

            /// <summary>
            /// Each call returns a new TSecHand, never the prototype.
            /// </summary>
            public override object CreateInstance(System.ComponentModel.Component AOwnwe)
            {
				object Result = new TSecHand(AOwnwe);

                return Result;
            }

            public virtual object CreateInstance()
            {
                object Result = new TSecHand();

                return Result;
            }
        }
    }
}
