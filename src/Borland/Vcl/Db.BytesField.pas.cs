/*
 * Fixed-size binary field whose data size equals Size, so the CopyData inherited from TBinaryField
 * moves exactly Size bytes. The constructor sets the type to ftBytes and Size to 16.
 * BytesFieldFactory builds instances with BinaryFieldFactory as its parent and inherits its size
 * check.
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
    /// TBytesField holds binary data of a fixed size, which is read and written as an array of bytes.
    /// Its data size equals the field Size.
    /// </summary>

    [TUnitName("Borland.Vcl.Db")]
    public class TBytesField : TBinaryField
    {

        protected internal override int GetDataSize()
        {
            // With Size 16 the record buffer holds 16 bytes; TVarBytesField overrides this to add
            // two.
            return Size;
        }
        public TBytesField(Component AOwner) : base(AOwner)
        {
            SetDataType(TFieldType.ftBytes);
            // 16 equals the DefaultValue(16) declared on TBinaryField.Size.
            Size = 16;
        }
        static TBytesField()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }

        [ComVisible(false)]
        [CLSCompliant(false)]
        public class BytesFieldFactory
        : TBinaryField.BinaryFieldFactory
        {

            internal static new BytesFieldFactory Instance;

            public BytesFieldFactory()
            {
                FInstanceTypeHandle = typeof(TBytesField).TypeHandle;
                FClassParent = TBinaryField.BinaryFieldFactory.Instance;
            }
            static BytesFieldFactory()
            {
                // Instance is assigned before TBytesField's class constructor is forced to run.
                Instance = new BytesFieldFactory();
                RuntimeHelpers.RunClassConstructor(typeof(TBytesField).TypeHandle);
            }

            // constructors

            public override object Create(Component AOwner)
            {
                object result = default!;
                result = new TBytesField(AOwner);
                ;
                return result;
            }

        }
    }
}
