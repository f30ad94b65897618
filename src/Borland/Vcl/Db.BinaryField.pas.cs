/*
 * Base for binary fields exchanged as byte arrays. String reads turn the array into text with
 * StringOf, and string writes turn text into bytes with BytesOf, padding or cutting them to Size.
 * Variant writes accept only arrays, and assigning Text is refused. The amount of buffer data
 * handled follows DataSize, which subclasses define. BinaryFieldFactory builds instances and
 * rejects a size of 0.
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
    /// TBinaryField is the parent class for binary fields such as TBytesField and TVarBytesField.
    /// </summary>

    [TUnitName("Borland.Vcl.Db")]
    public class TBinaryField : Borland.Vcl.TField
    {

        protected internal override void CopyData(nint Source, nint Dest)
        {
            // Copies DataSize bytes one at a time, so the length follows the subclass's
            // GetDataSize: Size for TBytesField, and Size plus two for TVarBytesField.
            for( int I = 0; I <= DataSize - 1; I ++ )
            {
                Marshal.WriteByte(Dest, I, Marshal.ReadByte(Source, I));
            }
        }

        protected internal override string GetAsString()
        {
            string Result = default!;
            var Data = GetAsByteArray();
            // A null or zero-length array yields an empty string.
            if( (Data != null ? ((Array)Data).Length : 0) == 0 )
            {
                Result = "";
            }
            else
            {
                Result = StringOf(Data);
            }
            return Result;
        }

        protected internal override void GetText(ref string Text, bool DisplayText)
        {
            // Calls the inherited TField.GetAsString directly, not this class's override.
            Text = base.GetAsString();
        }

        [return: Variant]
        protected internal override object GetAsVariant()
        {
            // The variant is the byte array itself.
            return GetAsByteArray();
        }

        protected internal override void SetAsString(string Value)
        {
            if( !string.IsNullOrEmpty(Value) )
            {
                var AData = BytesOf(Value);
                // Bytes are fitted to Size. With Size 4, six bytes keep the first four, and two
                // bytes gain two zero bytes. A negative Size gives an empty array.
                if( (AData != null ? ((Array)AData).Length : 0) != Size )
                {
                    var Resized = new byte[(Size < 0 ? 0 : Size)];
                    if( AData != null )
                    {
                        Array.Copy(AData, Resized, (AData.Length < Resized.Length ? AData.Length : Resized.Length));
                    }
                    AData = Resized;
                }
                SetAsByteArray(AData);
            }
            else
            {
                // Empty or null text clears the field.
                Clear();
            }
        }

        protected internal override void SetText(string Value)
        {
            // Text cannot be assigned on binary fields; AccessError builds the exception thrown
            // here.
            throw AccessError("Text");
        }

        protected internal override void SetVarValue([Variant] object Value)
        {
            if( Variants.VarIsArray(Value) )
            {
                // Array variants are passed on as byte[]; any other variant is reported with
                // SInvalidVarByteArray and the DisplayName.
                SetAsByteArray(Value as byte[]);
            }
            else
            {
                Db.DatabaseErrorFmt(ResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SInvalidVarByteArray"), new object[]{DisplayName}, null);
            }
        }
        public TBinaryField(Component AOwner) : base(AOwner)
        {
        }

        /// <summary>
        /// Size specifies the length in bytes of the field.
        /// </summary>

        [Browsable(true)]
        [DefaultValue(16)]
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
        static TBinaryField()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }

[ComVisible(false)]
[CLSCompliant(false)]
public class BinaryFieldFactory
: TField.FieldFactory
{

    internal static new BinaryFieldFactory Instance;

    public BinaryFieldFactory()
    {
        FInstanceTypeHandle = typeof(TBinaryField).TypeHandle;
        FClassParent = TField.FieldFactory.Instance;
    }
    static BinaryFieldFactory()
    {
        Instance = new BinaryFieldFactory();
        RuntimeHelpers.RunClassConstructor(typeof(TBinaryField).TypeHandle);
    }

    protected internal override void CheckTypeSize(int Value)
    {
        // Only a size of exactly 0 is rejected here.
        if( Value == 0 )
        {
            Db.DatabaseError(ResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SInvalidFieldSize"), null);
        }
    }
            // constructors

            public override object Create(Component AOwner)
            {
                object result = default!;
                result = new TBinaryField(AOwner);
                ;
                return result;
            }

        }
    }
}
