/*
 * Variable-length binary field: the buffer holds Size bytes plus a two-byte prefix, and
 * FActualSize remembers how many bytes the last write supplied so a read returns that many. Before
 * any write FActualSize is -1, and a read returns the whole DataSize. Reads and writes choose a
 * managed-object path or an unmanaged-buffer path from the IsManaged flag.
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
    /// TVarBytesField is used for access to binary data fields of varying size from the
    /// database.
    /// 
    /// Its data size is the field Size plus two bytes; the actual length of the stored
    /// bytes is tracked separately.
    /// </summary>

    [TUnitName("Borland.Vcl.Db")]
    public partial class TVarBytesField : Borland.Vcl.TBytesField
    {
        /// <summary>
        /// Length of the last array written; a null array sets it to 0, and reads cap it at
        /// DataSize.
        /// </summary>
        internal int FActualSize;

        protected internal override int GetDataSize()
        {
            // With Size 16 this is 18 bytes.
            return Size + sizeof(ushort);
        }

        protected internal override void SetAsByteArray(byte[] Value)
        {
            FActualSize = (Value != null ? ((Array)Value).Length : 0);

            // Only an array exactly DataSize long is written here. With Size 16, an 18-byte array
            // takes this path, while a 5-byte array goes to the inherited SetAsByteArray and
            // leaves FActualSize at 5.
            if( FActualSize == DataSize )
            {
                if( DataSet.IsManaged )
                {
                    SetData((object)Value, true);
                }
                else
                {
                    var TempBuffer = Marshal.AllocHGlobal(DataSize);
                    try
                    {
                        // Copies the array into a temporary unmanaged buffer that the finally
                        // block releases.
                        Marshal.Copy((byte[])Value, 0, TempBuffer, DataSize);
                        SetData(TempBuffer, true);
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(TempBuffer);
                    }
                }
            }
            else
            {
                base.SetAsByteArray((byte[])Value);
            }
        }

        protected internal override byte[] GetAsByteArray()
        {
            byte[] Result = default!;
            // Managed fields return the stored array as it is.
            if( IsManaged )
            {
                object V;
                GetData(out V, true);
                Result = (byte[])V!;
            }
            else
            {
                var TempBuffer = Marshal.AllocHGlobal(DataSize);
                try
                {
                    if( !GetData(TempBuffer, false) )
                    {
                        // A null field reads as an empty array, not null.
                        Result = new byte[0];
                    }
                    else
                    {
                        // A value of -1 or an oversized length falls back to DataSize. With Size
                        // 16 and no write yet, the read returns 18 bytes; after a 5-byte write it
                        // returns 5.
                        if( FActualSize == -1 || FActualSize > DataSize )
                        {
                            FActualSize = DataSize;
                        }
                        Result = new byte[FActualSize];
                        Marshal.Copy((IntPtr)TempBuffer, Result, 0, FActualSize);
                    }
                }
                finally
                {
                    Marshal.FreeHGlobal(TempBuffer);
                }
            }
            return Result;
        }
        public TVarBytesField(Component AOwner) : base(AOwner)
        {
            SetDataType(TFieldType.ftVarBytes);
            Size = 16;
            // -1 marks that no array has been written yet.
            FActualSize = -1;
        }
        static TVarBytesField()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }

        [ComVisible(false)]
        [CLSCompliant(false)]
        public class VarBytesFieldFactory
        : TBytesField.BytesFieldFactory
        {

            internal static new VarBytesFieldFactory Instance;

            public VarBytesFieldFactory()
            {
                FInstanceTypeHandle = typeof(TVarBytesField).TypeHandle;
                FClassParent = TBytesField.BytesFieldFactory.Instance;
            }
            static VarBytesFieldFactory()
            {
                Instance = new VarBytesFieldFactory();
                RuntimeHelpers.RunClassConstructor(typeof(TVarBytesField).TypeHandle);
            }

            // constructors

            public override object Create(Component AOwner)
            {
                object result = default!;
                result = new TVarBytesField(AOwner);
                ;
                return result;
            }

        }
    }
}
