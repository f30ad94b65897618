/*
 * Base for numeric fields, holding the display and edit format masks and the right-justified
 * default alignment. TBCDField.GetText reads DisplayFormat and EditFormat to choose a mask, and
 * TBCDField.SetAsCurrency reports out-of-range writes through RangeError. Both mask setters notify
 * through PropertyChanged only when the text changes. NumericFieldFactory builds instances with
 * the generic field factory as its parent.
 */
using static Borland.Delphi.Units.System;
namespace Borland.Vcl
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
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
    /// TNumericField is the parent class for numeric fields such as TBCDField.
    /// </summary>

    [TUnitName("Borland.Vcl.Db")]
    public partial class TNumericField : TField
    {
        /// <summary>
        /// TBCDField.GetText treats a null mask and an empty mask alike and then falls back to its
        /// built-in formats.
        /// </summary>
        internal string FDisplayFormat;
        internal string FEditFormat;

        /// <summary>
        /// Reports SFieldRangeError with the arguments in the order value, DisplayName, minimum,
        /// maximum. Taking doubles lets any numeric subclass pass converted bounds; for example,
        /// TBCDField passes (150, 0, 100) for 150 against a 0..100 range.
        /// </summary>
        protected internal void RangeError(double Value, double Min, double Max)
        {
            Db.DatabaseErrorFmt(ResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SFieldRangeError"), new object[]{Value, DisplayName, Min, Max}, null);
        }

        protected internal void SetDisplayFormat(string Value)
        {
            // String inequality compares contents, so only a different mask triggers
            // PropertyChanged(false); null and empty count as different here.
            if( FDisplayFormat != Value )
            {
                FDisplayFormat = Value;
                PropertyChanged(false);
            }
        }

        protected internal void SetEditFormat(string Value)
        {
            if( FEditFormat != Value )
            {
                FEditFormat = Value;
                PropertyChanged(false);
            }
        }
        public TNumericField(Component AOwner) : base(AOwner)
        {
            // Right justification is the default, matching the DefaultValue on the Alignment
            // property.
            Alignment = TAlignment.taRightJustify;
        }


        /// <summary>
        /// Alignment reads or writes the alignment of the field's value in the control when displayed.
        /// </summary>

        [Browsable(true)]
        [DefaultValue(TAlignment.taRightJustify)]
        public TAlignment Alignment
        {
            get
            {
                return base.Alignment; 
            }
            set
            {
                base.Alignment = value;
            }
        }

        /// <summary>
        /// DisplayFormat determines how the value is formatted when displayed in the control.
        /// </summary>

        [Browsable(true)]
        public string DisplayFormat
        {
            get
            {
                return FDisplayFormat; 
            }
            set
            {
                SetDisplayFormat(value);
            }
        }

        /// <summary>
        /// EditFormat determines how the value is formatted when it appears in an edit control connected to the field.
        /// </summary>

        [Browsable(true)]
        public string EditFormat
        {
            get
            {
                return FEditFormat; 
            }
            set
            {
                SetEditFormat(value);
            }
        }
        static TNumericField()
        {
            // Forces the Db unit's class constructor to run before this class is used.
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }

[ComVisible(false)]
[CLSCompliant(false)]
public class NumericFieldFactory
: TField.FieldFactory
{

    internal static new NumericFieldFactory Instance;

    public NumericFieldFactory()
    {
        FInstanceTypeHandle = typeof(TNumericField).TypeHandle;
        FClassParent = TField.FieldFactory.Instance;
    }
    static NumericFieldFactory()
    {
        // Instance is assigned before TNumericField's class constructor is forced to run;
        // BcdFieldFactory reads it as its parent.
        Instance = new NumericFieldFactory();
        RuntimeHelpers.RunClassConstructor(typeof(TNumericField).TypeHandle);
    }

            // constructors

            public override object Create(Component AOwner)
            {
                object result = default!;
                result = new TNumericField(AOwner);
                ;
                return result;
            }

        }
    }
}
