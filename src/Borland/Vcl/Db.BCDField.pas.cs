/*
 * Implements a decimal field whose value is held and exchanged as Currency. The typed getters go
 * through GetValue, either directly or via GetAsCurrency; GetValue reads either a boxed Currency
 * from a managed dataset or an 8-byte OLE currency integer from an unmanaged buffer. The typed
 * setters go through SetAsCurrency, which applies the optional MinValue/MaxValue range check and
 * then writes by the matching path; the exception is SetAsString on empty text, which clears the
 * field instead. MinValue and MaxValue share state with FCheckRange, which their setters
 * recompute. BcdFieldFactory builds instances and rejects sizes above 32.
 */
using static Borland.Delphi.Units.System;
namespace Borland.Vcl
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    using Borland.Delphi;
    using Borland.Delphi.Exceptions;
    using Borland.Delphi.Units;

    using DBConsts =  Borland.Vcl.Units.DBConsts;
    using SysUtils =  Borland.Vcl.Units.SysUtils;
    using Utils =  Borland.Vcl.Units.Utils;
    using Variants =  Borland.Vcl.Units.Variants;
    using Db =  Borland.Vcl.Units.Db;

    /// <summary>
    /// TBCDField uses Binary Coded Decimal to hold decimal numbers accurate to 4 decimal places.
    /// </summary>

    [TUnitName("Borland.Vcl.Db")]
    public partial class TBCDField : TNumericField
    {
        /// <summary>
        /// When true and no format mask is set, GetText shows the value in currency style for
        /// display and fixed style for editing, both with CurrencyDecimals digits. When false it
        /// uses general format.
        /// </summary>
        internal bool FCurrency;
        /// <summary>
        /// Upper bound enforced by SetAsCurrency, but only while FCheckRange is true.
        /// </summary>
        internal Currency FMaxValue;
        internal Currency FMinValue;
        internal int FPrecision;
        /// <summary>
        /// Derived flag, recomputed by UpdateCheckRange on every MinValue or MaxValue assignment;
        /// it is true when either bound is nonzero. With MinValue 0 and MaxValue 100 it is true, so
        /// writing 150 calls RangeError(150, 0, 100). Setting both bounds back to 0 switches
        /// checking off.
        /// </summary>
        internal bool FCheckRange;

        public TBCDField(Component AOwner) : base(AOwner)
        {
            // Marks the field as ftBCD; a Size of 4 equals the DefaultValue(4) declared on the
            // Size property below.
            SetDataType(TFieldType.ftBCD);
            Size = 4;
        }

        internal void SetCurrency(bool Value)
        {
            // Only a real change triggers PropertyChanged(false), so assigning the current value
            // has no side effect.
            if( FCurrency != Value )
            {
                FCurrency = Value;
                PropertyChanged(false);
            }
        }

        internal void SetMaxValue(Currency Value)
        {
            FMaxValue = Value;
            // Each bound setter recalculates FCheckRange, so the order in which MinValue and
            // MaxValue are assigned does not change the resulting flag.
            UpdateCheckRange();
        }

        internal void SetMinValue(Currency Value)
        {
            FMinValue = Value;
            UpdateCheckRange();
        }

        internal void SetPrecision(int Value)
        {
            // Precision may only change while the owning dataset, if there is one, is inactive.
            // The value is clamped to 0..32, so 40 becomes 32 and -3 becomes 0, and
            // PropertyChanged fires only if the clamped value differs.
            if( DataSet != null )
            {
                DataSet.CheckInactive();
            }
            if( Value < 0 )
            {
                Value = 0;
            }
            if( Value > 32 )
            {
                Value = 32;
            }
            if( FPrecision != Value )
            {
                FPrecision = Value;
                PropertyChanged(false);
            }
        }

        internal void UpdateCheckRange()
        {
            FCheckRange = ((FMinValue != 0) || (FMaxValue != 0));
        }

        protected internal override void CopyData(nint Source, nint Dest)
        {
            // Moves exactly 8 bytes, the size of the OLE currency integer that GetValue and
            // SetAsCurrency exchange through unmanaged buffers.
            Marshal.WriteInt64(Dest, Marshal.ReadInt64(Source));
        }

        protected internal override TBcd GetAsBCD()
        {
            TBcd Result = default!;
            Currency V = default;
            // A null field yields an empty TBcd rather than a zero value; both branches call
            // CloneFraction on the result before returning it.
            if( !GetValue(ref V) )
            {
                Result = TBcd.Empty();
                Result.CloneFraction();
            }
            else
            {
                Result = (TBcd)V;
                Result.CloneFraction();
            }
            return Result;
        }

        protected internal override Currency GetAsCurrency()
        {
            Currency Result = default!;
            // A null field reads as 0, and GetAsFloat and GetAsInteger pass that 0 on because they
            // read through this method.
            if( !GetValue(ref Result) )
            {
                Result = 0;
            }
            return Result;
        }

        protected internal override double GetAsFloat()
        {
            return (double)GetAsCurrency();
        }

        protected internal override int GetAsInteger()
        {
            // Applies Currency.Round before the conversion to int instead of simply dropping the
            // fraction.
            return unchecked((int)(Currency.Round(GetAsCurrency())));
        }

        protected internal override string GetAsString()
        {
            string Result = default!;
            Currency V = default;
            if( GetValue(ref V) )
            {
                // Uses general format with a digits argument of 0, ignoring the Currency flag and
                // the format masks that GetText applies.
                Result = SysUtils.CurrToStrF(V, TFloatFormat.ffGeneral, 0);
            }
            else
            {
                Result = "";
            }
            return Result;
        }

        [return: Variant]
        protected internal override object GetAsVariant()
        {
            object Result = default!;
            Currency V = default;
            if( GetValue(ref V) )
            {
                Result = V;
            }
            else
            {
                // A null field becomes a Null variant, so variant readers can tell it apart from
                // the 0 that GetAsCurrency returns.
                Result = Variants.Null();
            }
            return Result;
        }

        protected internal override int GetDataSize()
        {
            // Reports 34 bytes as the field's data size, independent of Size and Precision.
            return 34;
        }

        protected internal override int GetDefaultWidth()
        {
            int Result = default!;
            // With Precision 10 the default width is 11 characters; a Precision of 0 leaves the
            // width to the inherited rule.
            if( FPrecision > 0 )
            {
                Result = FPrecision + 1;
            }
            else
            {
                Result = base.GetDefaultWidth();
            }
            return Result;
        }

        protected internal override void GetText(ref string Text, bool DisplayText)
        {
            Currency V = default;
            try
            {
                if( GetValue(ref V) )
                {
                    string Mask;
                    // DisplayFormat is used for display text, and also for editing when no
                    // EditFormat is set. For example, editing with an empty EditFormat and a
                    // DisplayFormat of "#,##0.00" formats through that DisplayFormat.
                    if( DisplayText || string.IsNullOrEmpty(EditFormat) )
                    {
                        Mask = DisplayFormat;
                    }
                    else
                    {
                        Mask = EditFormat;
                    }
                    if( string.IsNullOrEmpty(Mask) )
                    {
                        TFloatFormat Format;
                        int Precis;
                        // Without any mask, a Currency field shows currency style when displayed
                        // and fixed style when edited, both with SysUtils.CurrencyDecimals digits.
                        if( FCurrency )
                        {
                            if( DisplayText )
                            {
                                Format = TFloatFormat.ffCurrency;
                            }
                            else
                            {
                                Format = TFloatFormat.ffFixed;
                            }
                            Precis = SysUtils.CurrencyDecimals;
                        }
                        else
                        {
                            Format = TFloatFormat.ffGeneral;
                            Precis = 0;
                        }
                        Text = SysUtils.CurrToStrF(V, Format, Precis);
                    }
                    else
                    {
                        Text = SysUtils.FormatCurr(Mask, V);
                    }
                }
                else
                {
                    Text = "";
                }
            }
            catch( Exception )
            {
                // Any exception while reading or formatting the value is caught here, and the text
                // becomes the SBcdOverflow resource message.
                Text = ResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SBcdOverflow");
            }
        }

        /// <summary>
        /// Returns false for a null field and then leaves Value untouched, which is why callers set
        /// their own default. A managed field supplies a boxed Currency. Otherwise 8 bytes are read
        /// into a temporary unmanaged buffer and decoded as an OLE currency integer scaled by
        /// 10000, so a stored 123400 reads as 12.34.
        /// </summary>
        protected internal bool GetValue(ref Currency Value)
        {
            bool Result = default!;
            if( IsManaged )
            {
                object V;
                Result = GetData(out V, true);
                if( Result )
                {
                    Value = (Currency)V!;
                }
            }
            else
            {
                var TempBuffer = Marshal.AllocHGlobal(8);
                try
                {
                    Result = GetData(TempBuffer, false);
                    if( Result )
                    {
                        Value = Currency.FromOACurrency(Marshal.ReadInt64(TempBuffer));
                    }
                }
                finally
                {
                    // Freed in finally so the buffer is released even when GetData throws.
                    Marshal.FreeHGlobal(TempBuffer);
                }
            }
            return Result;
        }

        protected internal override void SetAsBCD(TBcd Value)
        {
            // Converting to Currency first sends BCD writes through the same range check and
            // storage path as the other setters.
            SetAsCurrency((Currency)Value);
        }

        protected internal override void SetAsCurrency(Currency Value)
        {
            // The range check runs before anything is written.
            if( FCheckRange )
            {
                if( ((Value < FMinValue) || (Value > FMaxValue)) )
                {
                    RangeError((double)Value, (double)FMinValue, (double)FMaxValue);
                }
            }
            if( DataSet.IsManaged )
            {
                SetData((object)Value, true);
            }
            else
            {
                var TempBuffer = Marshal.AllocHGlobal(8);
                try
                {
                    // Encodes the mirror image of GetValue: 1.5 is written as the 64-bit integer
                    // 15000.
                    Marshal.WriteInt64(TempBuffer, Value.ToOACurrency());
                    SetData(TempBuffer, false);
                }
                finally
                {
                    Marshal.FreeHGlobal(TempBuffer);
                }
            }
        }

        protected internal override void SetAsFloat(double Value)
        {
            SetAsCurrency((Currency)Value);
        }

        protected internal override void SetAsInteger(int Value)
        {
            SetAsCurrency((Currency)Value);
        }

        protected internal override void SetAsString(string Value)
        {
            // An empty or null string clears the field instead of storing 0.
            if( !string.IsNullOrEmpty(Value) )
            {
                Currency C;
                if( !SysUtils.TryStrToCurr(Value, out C) )
                {
                    // Unparsable text is reported with SInvalidFloatValue, naming the text and the
                    // field's DisplayName.
                    Db.DatabaseErrorFmt(ResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SInvalidFloatValue"), new object[]{Value, DisplayName}, null);
                }
                SetAsCurrency(C);
            }
            else
            {
                Clear();
            }
        }

        protected internal override void SetVarValue([Variant] object Value)
        {
            SetAsCurrency((Currency)Value);
        }


        /// <summary>
        /// IsValidChar accepts what TField.IsValidChar accepts, and also the decimal separator.
        /// </summary>

        public override bool IsValidChar(char InputChar)
        {
            bool Result = base.IsValidChar(InputChar);
            if( !Result )
            {
                // The separator is compared as a string, so it matches only when it is exactly
                // this single character.
                Result = InputChar.ToString() == SysUtils.DecimalSeparator;
            }
            return Result;
        }

        /// <summary>
        /// Value reads or writes the field as a Currency value.
        /// </summary>

        [Browsable(false)]
        public Currency Value
        {
            get
            {
                return GetAsCurrency(); 
            }

            set
            {
                SetAsCurrency(value);
            }
        }

        /// <summary>
        /// Currency determines whether the field is displayed as a currency amount rather than a floating-point value.
        /// </summary>

        [Browsable(true)]
        [DefaultValue((short)0)]
        public bool currency
        {
            get
            {
                return FCurrency; 
            }

            set
            {
                SetCurrency(value);
            }
        }

        /// <summary>
        /// MaxValue determines the maximum acceptable value of a BCD field.
        /// </summary>

        [Browsable(true)]
        public Currency MaxValue
        {
            get
            {
                return FMaxValue; 
            }

            set
            {
                SetMaxValue(value);
            }
        }

        /// <summary>
        /// MinValue determines the minimum acceptable value of a BCD field.
        /// </summary>

        [Browsable(true)]
        public Currency MinValue
        {
            get
            {
                return FMinValue; 
            }

            set
            {
                SetMinValue(value);
            }
        }

        /// <summary>
        /// Precision determines the number of significant digits in an acceptable value for the field.
        /// </summary>

        [Browsable(true)]
        [DefaultValue(0)]
        public int Precision
        {
            get
            {
                return FPrecision; 
            }

            set
            {
                SetPrecision(value);
            }
        }
        /// <summary>
        /// Redeclared to attach DefaultValue(4), which matches the Size set in the constructor.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(4)]
        public int Size
        {
            get
            {
                return base.Size; 
            }
            set
            {
                base.Size = value;
            }
        }
        static TBCDField()
        {
            // Forces the Db unit's class constructor to run before this class is used.
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }

/// <summary>
/// Creates TBCDField instances; its parent link points to the numeric field factory.
/// </summary>
[ComVisible(false)]
[CLSCompliant(false)]
public class BcdFieldFactory
: TNumericField.NumericFieldFactory
{

    internal static new BcdFieldFactory Instance;

    public BcdFieldFactory()
    {
        FInstanceTypeHandle = typeof(TBCDField).TypeHandle;
        FClassParent = TNumericField.NumericFieldFactory.Instance;
    }
    static BcdFieldFactory()
    {
        // Instance is assigned before TBCDField's class constructor is forced to run.
        Instance = new BcdFieldFactory();
        RuntimeHelpers.RunClassConstructor(typeof(TBCDField).TypeHandle);
    }

    protected internal override void CheckTypeSize(int Value)
    {
        // Sizes above 32 are rejected with SInvalidFieldSize; the same 32 is the upper clamp in
        // SetPrecision.
        if( Value > 32 )
        {
            Db.DatabaseError(ResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SInvalidFieldSize"), null);
        }
    }
            // constructors

            public override object Create(Component AOwner)
            {
                object result = default!;
                result = new TBCDField(AOwner);
                ;
                return result;
            }

        }
    }
}
