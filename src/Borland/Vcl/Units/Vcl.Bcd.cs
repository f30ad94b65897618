using System;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl.Units
{

    public sealed partial class FMTBcd
    {
        /// <summary>
        /// Table indexed by scale position; the non-zero run gives 10^-4 at index 7 through 10^14
        /// at index 25, so index 11 maps to 1 and each step multiplies by ten. Entries outside that
        /// run are zero and contribute nothing when used as a multiplier.
        /// </summary>
        internal static readonly Currency[] DValue = {
            0, 0, 0, 0, 0, 0, 0,
            .0001, .001, .01, .1,
            1, 10, 100, 1000, 10000, 100000, 1000000, 10000000, 100000000,
            1000000000, 10000000000, 100000000000, 1000000000000,
            10000000000000, 100000000000000,
            0, 0, 0, 0, 0
        };
        internal static int FVarType;

        /// <summary>
        /// Runs once before first use of any member, so FVarType is registered before VarFMTBcd can
        /// report it.
        /// </summary>
        static FMTBcd()
        {
            RegisterBcdVariantType();
        }

        //
        //  Function: CompareSignificantFractions
        //
        //  Purpose:   Compare fractional portion of a BCD number
        //
        //   Inputs:
        //      Bcd1, Bcd2: Binary coded decimals
        //
        //   Returns:
        //        -1 if Bcd1 is less than Bcd2
        //         0 if Bcd1 is equal to Bcd2
        //   +1 if Bcd1 is greater than Bcd2
        internal static int CompareSignificantFractions([In] TBcd Bcd1, [In] TBcd Bcd2, ushort IntDigits)
        {
            // IntDigits is not read here; comparison covers the digit bytes produced from each
            // value.
            int Result;
            int i;
            int Size1;
            int Size2;
            int Last;
            // Each value is unpacked into its own 64-byte buffer; NibbleArray2ByteArray returns
            // how many entries it filled.
            byte[] Buffer1 = new byte[64];
            byte[] Buffer2 = new byte[64];

            Result = 0;
            Size1 = NibbleArray2ByteArray(Bcd1, ref Buffer1);
            Size2 = NibbleArray2ByteArray(Bcd2, ref Buffer2);
            // Only the common prefix is compared byte by byte; the first difference decides the
            // result as -1 or +1.
            Last = System.Math.Min(Size1, Size2);
            for (i = 0; i <= Last - 1; i++)
            {
                if (((Buffer1)[i]) != ((Buffer2)[i]))
                {
                    Result = ((Buffer1)[i]) - ((Buffer2)[i]);
                    if (Result > 0)
                    {
                        Result = 1;
                    }
                    else
                    {
                        Result = -1;
                    }
                    return Result;
                }
            } /* for */

            // When the prefixes match, any non-zero trailing digit in the longer value makes it
            // larger; trailing zeros leave the result at 0.
            for (i = Last; i <= Size1 - 1; i++)
            {
                if (((Buffer1)[i]) != 0)
                {
                    Result = 1;
                }
            } /* for */

            // This loop runs after the Bcd1 loop, so if both had extra digits the later -1 would
            // win; in practice only one side can be longer than Last.
            for (i = Last; i <= Size2 - 1; i++)
            {
                if (((Buffer2)[i]) != 0)
                {
                    Result = -1;
                }
            } /* for */

            return Result;
        } // CompareSignificantFractions

        /// <summary>
        /// Unpacks the digits within Bcd's precision, one per byte and the most significant first,
        /// and returns how many it wrote.
        /// </summary>
        internal static int NibbleArray2ByteArray([In] TBcd Bcd, ref byte[] Buffer)
        {
            int i;
            for (i = 0; i <= Bcd.Precision - 1; i++)
            {
                Buffer[i] = (byte)((i % 2) == 0 ? Bcd[i / 2] >> 4 : Bcd[i / 2] & 15);
            }
            return Bcd.Precision;
        }
        //
        //  Function: VarFMTBcdCreate
        //
        //  Purpose:   Create a custom TBcd variant
        //
        //   Inputs:
        //      ABcd: input TBcd value to create custom variant from
        //
        //   Output:
        //      ADest: custom variant
        //
        static public void VarFMTBcdCreate([Variant] ref object ADest, [In] TBcd ABcd)
        {
            // The TBcd value itself is stored as the object, boxed because TBcd is passed as a
            // value.
            ADest = ABcd;
        }

        //
        //  Function: VarFMTBcdCreate
        //
        //  Purpose:   Create a custom TBcd variant
        //
        //   Inputs:
        //      ABcd: input TBcd value to create custom variant from
        //
        //   Output:  Result: custom variant
        //
        [return: Variant]
        static public object VarFMTBcdCreate([In] TBcd ABcd) { object VarFMTBcdCreate_result = default(object); VarFMTBcdCreate(ref VarFMTBcdCreate_result, ABcd); return VarFMTBcdCreate_result; }

        //
        //  Function: VarFMTBcd
        //
        //  Purpose:   function returns custom variant type
        //
        //   Output:  Result: VarFMTBcd Type
        //
        static public TBcd VarToBcd([Variant] object AValue) { return TBcd.FromObject(AValue); }

        static public int VarFMTBcd()
        {
            // Returns whatever RegisterBcdVariantType last stored; the static constructor runs
            // that before this is reached.
            int Result = FVarType;
            return Result;
        }

        //
        //  Function: BcdPrecision
        //
        //  Purpose:   function returns BCD precision
        //
        //   Inputs:
        //      Bcd: BCD to return precision of
        //
        //   Output:  Result: Precision of the BCD
        //
        static public ushort BcdPrecision([In] TBcd Bcd)
        {
            ushort Result = Bcd.SignificantDigits();
            return Result;
        }
        //
        //  Function: BcdScale
        //
        //  Purpose:   function returns BCD scale
        //
        //   Inputs:
        //      Bcd: BCD to return scale of
        //
        //   Output:  Result: Scale of the BCD
        //
        static public ushort BcdScale([In] TBcd Bcd)
        {
            ushort Result = Bcd.Scale();
            return Result;
        }
        //
        //  Function: IsBcdNegative
        //
        //  Purpose:   function if Bcd is negative
        //
        //   Inputs:
        //      Bcd: BCD to check if negative
        //
        //   Output:  Result: true if Bcd is negative
        //
        static public bool IsBcdNegative([In] TBcd Bcd)
        {
            bool Result = Bcd.IsNegative();
            return Result;
        }
        //
        //  Function: RegisterBcdVariantType
        //
        //  Purpose:   Registers the custom TBcd variant type
        //
        static public void RegisterBcdVariantType()
        {
            // Calling this again registers the type again and overwrites FVarType with the new
            // code.
            FVarType = Borland.Vcl.Units.Variants.RegisterCustomVariantType(typeof(Borland.Vcl.TBcd));
        }
    } // FMTBcd
} // Borland.Vcl.Units

namespace Borland.Vcl
{
    public class EBcdException : Exception
    {
        public EBcdException(string Msg) : base(Msg) { }
    }

    public class EBcdOverflowException : EBcdException
    {
        public EBcdOverflowException(string Msg) : base(Msg) { }
    }

    public class EBcdDivByZero : EBcdException
    {
        public EBcdDivByZero(string Msg) : base(Msg) { }
    }
}
