using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl.Units
{
    public sealed class SqlTimSt
    {
        /// <summary>
        /// Paired tables indexed by direction: index 0 holds +1 with the negative wrap amount,
        /// index 1 holds -1 with the positive one, e.g. moving a month forward past 12 subtracts
        /// 12.
        /// </summary>
        internal static readonly int[] IncrementAmount = { 1, -1 };
        internal static readonly int[] AdjustMonthAmt = { -12, 12 };
        internal static readonly int[] AdjustHoursAmt = { -24, 24 };
        internal static readonly int[] AdjustMinutesAmt = { -60, 60 };
        internal static readonly int[] AdjustSecondsAmt = { -60, 60 };
        internal static int FVarType;

        /// <summary>
        /// Registration happens on first use of the class so VarSQLTimeStamp returns a registered
        /// code.
        /// </summary>
        static SqlTimSt()
        {
            RegisterSqlTimeStampVariantType();
        }

        //
        //  Function: VarSQLTimeStampCreate
        //
        //  Purpose:   Create a custom TSQLTimeStamp variant
        //
        //   Inputs:
        //      ASQLTimeStamp: input TSQLTimeStamp value to create custom variant from
        //
        //   Output:
        //      ADest: custom variant
        //
        static public void VarSQLTimeStampCreate([Variant] ref object aDest, [In] TSQLTimeStamp ASQLTimeStamp)
        {
            // The timestamp is boxed into the object unchanged.
            aDest = ASQLTimeStamp;
        }

        //
        //  Function: VarSQLTimeStampCreate
        //
        //  Purpose:   Create a custom TSQLTimeStamp variant
        //
        //   Inputs:
        //      ASQLTimeStamp: input TSQLTimeStamp value to create custom variant from
        //
        //   Output:  Result: custom variant
        //
        [return: Variant]
        static public object VarSQLTimeStampCreate([In] TSQLTimeStamp ASQLTimeStamp) { object VarSQLTimeStampCreate_result = default(object); VarSQLTimeStampCreate(ref VarSQLTimeStampCreate_result, ASQLTimeStamp); return VarSQLTimeStampCreate_result; }

        //
        //  Function: VarSQLTimeStamp
        //
        //  Purpose:   function returns custom variant type
        //
        //   Output:  Result: variant type of TSQLTimeStamp
        //
        static public TSQLTimeStamp VarToSQLTimeStamp([Variant] object aValue)
        {
            if (aValue is TSQLTimeStamp) return (TSQLTimeStamp)aValue;
            global::System.DateTime D = SysUtils.ToDateTime(Variants.VarToDateTime(aValue));
            TSQLTimeStamp Result = new TSQLTimeStamp();
            Result.Year = (short)D.Year; Result.Month = (ushort)D.Month; Result.Day = (ushort)D.Day;
            Result.Hour = (ushort)D.Hour; Result.Minute = (ushort)D.Minute; Result.Second = (ushort)D.Second;
            Result.Fractions = (uint)D.Millisecond;
            return Result;
        }

        static public int VarSQLTimeStamp()
        {
            // Holds the code from RegisterSqlTimeStampVariantType; repeated registration replaces
            // it.
            int Result = FVarType;
            return Result;
        }
        //  Function: RegisterSqlTimeStampVariantType
        //
        //  Purpose:   Registers the custom TSQLTimeStamp variant type
        //
        static public void RegisterSqlTimeStampVariantType()
        {
            // Calling this again registers the type again and overwrites FVarType with the new
            // code.
            FVarType = Borland.Vcl.Units.Variants.RegisterCustomVariantType(typeof(Borland.Vcl.TSQLTimeStamp));
        }
    } // SqlTimSt
} // Borland.Vcl.Units
