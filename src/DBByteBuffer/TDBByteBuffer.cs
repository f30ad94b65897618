/*
 * Keeps a fixed-capacity byte array with a write position, FUsed, and appends string or byte data
 * at that position. SetString and SetBytes first resize the array to exactly the size of the new
 * content, reset the position to 0 and then append, so the array ends up holding just that
 * content. Append alone never grows the array; CheckSpace throws ERangeError when the data would
 * run past the end. GetBytes returns the internal array itself at its full capacity.
 */
using System;
using System.Linq;

namespace DBByteBuffer
{
    public partial class TDBByteBuffer : IDisposable
    {
        /// <summary>
        /// Its length is the capacity; a null array counts as capacity 0 in CheckSpace.
        /// </summary>
        private byte[] FBuffer;
        private int FOffset;
        /// <summary>
        /// Number of bytes written so far and the offset where the next Append starts; only
        /// SetString and SetUpTo reset it.
        /// </summary>
        private int FUsed;

        protected internal bool Disposed_ = false;
        /// <summary>
        /// Rejects the write when FUsed + SpaceNeeded exceeds the capacity. Example: a 10-byte
        /// buffer with FUsed 8 accepts 2 more bytes but throws for 3.
        /// </summary>
        private void CheckSpace(int SpaceNeeded)
        {
            {
                byte[] _r = this.FBuffer; {
                    if (((_r != null ? _r.Length : 0)) < this.FUsed + SpaceNeeded) {
                        throw new Borland.Delphi.ERangeError("CheckSpace");
                    }
                }
            }
        }
        public TDBByteBuffer() {}
        /// <summary>
        /// Keeps a reference to the caller's array, not a copy. FUsed starts at 0, so the first
        /// Append overwrites that array from its start.
        /// </summary>
        public TDBByteBuffer(byte[] Buffer)
        {
            FBuffer = Buffer;
        }
        /// <summary>
        /// A negative Capacity yields an empty array.
        /// </summary>
        public TDBByteBuffer(int Capacity)
        {
            TDBByteBuffer_Construct(Capacity);
        }
        /// <summary>
        /// Only drops the array. Afterwards CheckSpace sees capacity 0, so any non-empty Append
        /// throws.
        /// </summary>
        public virtual void Dispose()
        {
            {
                if (! Disposed_) {
                    {
                        FBuffer = null;
                    }
                    {
                        Disposed_ = true;
                    }
                
                }
            }
        }
        /// <summary>
        /// The result has the full capacity length; bytes past FUsed keep earlier contents, or zero
        /// in a fresh array.
        /// </summary>
        public byte[] GetBytes()
        {
            byte[] _result = default(byte[]);
            {
                _result = FBuffer;
            }
            return _result;
        }
        public void SetString(string Value)
        {
            // The buffer is sized to the byte count of Value's byte form, so Append can copy all
            // of those bytes.
            TDBByteBuffer_Construct(Value != null ? Borland.Delphi.Units.System.BytesOf(Value).Length : 0);
            this.FOffset = 0;
            this.FUsed = 0;
            this.Append(Value);
        }
        public void SetBytes(byte[] Value)
        {
            TDBByteBuffer_SetUpTo(Value) ;
        }
        public void Append(string Value)
        {
            int len = 0;
            byte[] _r = Borland.Delphi.Units.System.BytesOf(Value);
            len = (_r != null ? _r.Length : 0);
            CheckSpace(len);
            {
                // len comes from the length of this byte array. The copy takes len bytes and
                // places them after the bytes already used.
                {
                    // Writes start at FUsed, so each append follows earlier contents.
                    System.Array.Copy(_r, 0, this.FBuffer, this.FUsed, len);
                    this.FUsed += len;
                }
            }
        }
        /// <summary>
        /// Same bounds rule as the string overload. CheckSpace runs before the copy, so a rejected
        /// append leaves FUsed and the contents unchanged.
        /// </summary>
        public void Append(byte[] Value)
        {
            int len = 0;
            len = (Value != null ? Value.Length : 0);
            CheckSpace(len);
            {
                byte[] _r = Value; {
                    System.Array.Copy(_r, 0, this.FBuffer, this.FUsed, len);
                    this.FUsed += len;
                }
            }
        }
        public void Free()
        {
            Borland.Delphi.TObjectHelper.Free(this);
        }
        public Borland.Delphi.ClassMetaType ClassType()
        {
            return Borland.Delphi.TObjectHelper.ClassType(this);
        }
        public static string ClassName(DBByteBufferFactory Self)
        {
            string _result = default(string);
            {
                _result = Borland.Delphi.TObjectHelper.ClassName((Borland.Delphi.ClassMetaType)Self);
            }
            return _result;
        }
        public static bool ClassNameIs(DBByteBufferFactory Self, string Name)
        {
            bool _result = default(bool);
            {
                _result = Borland.Delphi.TObjectHelper.ClassNameIs((Borland.Delphi.ClassMetaType)Self, Name);
            }
            return _result;
        }
        public static Borland.Delphi.ClassMetaType ClassParent(DBByteBufferFactory Self)
        {
            Borland.Delphi.ClassMetaType _result = default(Borland.Delphi.ClassMetaType);
            {
                _result = Borland.Delphi.TObjectHelper.ClassParent((Borland.Delphi.ClassMetaType)Self);
            }
            return _result;
        }
        public static Type ClassInfo(DBByteBufferFactory Self)
        {
            Type _result = default(Type);
            {
                _result = Borland.Delphi.TObjectHelper.ClassInfo((Borland.Delphi.ClassMetaType)Self);
            }
            return _result;
        }
        public static bool InheritsFrom(DBByteBufferFactory Self, Borland.Delphi.ClassMetaType AClass)
        {
            bool _result = default(bool);
            {
                _result = Borland.Delphi.TObjectHelper.InheritsFrom((Borland.Delphi.ClassMetaType)Self, AClass);
            }
            return _result;
        }
        public static System.Reflection.MemberInfo MethodAddress(DBByteBufferFactory Self, string AName)
        {
            System.Reflection.MemberInfo _result = default(System.Reflection.MemberInfo);
            _result = Borland.Delphi.TObjectHelper.MethodAddress((Borland.Delphi.ClassMetaType)Self, AName);
            return _result;
        }
        public static string MethodName(DBByteBufferFactory Self, System.Reflection.MemberInfo ACode)
        {
            string _result = default(string);
            {
                _result = Borland.Delphi.TObjectHelper.MethodName((Borland.Delphi.ClassMetaType)Self, ACode);
            }
            return _result;
        }
        public object FieldAddress(string AName)
        {
            object _result = default(object);
            _result = Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
            return _result;
        }
        public void Dispatch(ref object Message)
        {
            Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Reallocates to Capacity, with a negative value treated as 0. If an old array exists and
        /// Capacity is positive, the new array keeps the old leading bytes up to Capacity; for
        /// example, an old 10-byte array with Capacity 4 keeps its first 4 bytes. Otherwise the new
        /// array is all zero.
        /// </summary>
        private void TDBByteBuffer_Construct(int Capacity)
        {
            {
                byte[] _p = this.FBuffer; int Max = (Capacity < 0 ? 0 : Capacity);
                {
                    byte[] _p__retArg = new byte[Max];
                    byte[] _p_ = _p__retArg;
                    {
                        if (Capacity > 0 && _p != null) {
                            {
                                byte[] Resized = new byte[Capacity]; {
                                    int Count = _p.Length;
                                    if (Count > Capacity) { Count = Capacity; }
                                    if (Count > 0) { System.Array.Copy(_p, Resized, Count); }
                                }
                                _p_ = Resized;
                            }
                            
                        }
                    }
                    this.FBuffer = _p_;
                }
            }
            
        }

        /// <summary>
        /// Resizes the same way as TDBByteBuffer_Construct, but to AnUpTo's length, with null
        /// meaning an empty array. It then resets the position and appends, and the null check
        /// keeps Append from receiving null.
        /// </summary>
        private void TDBByteBuffer_SetUpTo(byte[] AnUpTo)
        {
            {
                byte[] _p = this.FBuffer; int Max = (AnUpTo != null ? AnUpTo.Length : 0);
                {
                    byte[] _p__retArg = new byte[Max];
                    byte[] _p_ = _p__retArg;
                    {
                        if (Max > 0 && _p != null) {
                            {
                                byte[] Resized = new byte[Max]; {
                                    int Count = _p.Length;
                                    if (Count > Max) { Count = Max; }
                                    if (Count > 0) { System.Array.Copy(_p, Resized, Count); }
                                }
                                _p_ = Resized;
                            }
                            
                        }
                    }
                    this.FBuffer = _p_;
                }
            }
            
            this.FOffset = 0;
            this.FUsed = 0;
            if (AnUpTo != null) {
                this.Append(AnUpTo);
            }
        }

        /// <summary>
        /// The class reference of TDBByteBuffer.
        /// </summary>
        public class DBByteBufferFactory : Borland.Delphi.ClassMetaType
        {
            /// <summary>
            /// Records TDBByteBuffer's type handle in the inherited FInstanceTypeHandle field.
            /// </summary>
            public DBByteBufferFactory()
            {
                this.FInstanceTypeHandle = typeof(TDBByteBuffer).TypeHandle;
            }
        }
    }
}
