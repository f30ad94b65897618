/*
 * Defines database support types: index definitions held in an owning collection, an update error
 * that wraps codes and a cause, a list that owns unmanaged global-memory blocks, a minimal
 * screen/application object, and two record layouts. Each TIndexDef property setter except
 * GroupingLevel's goes through a private setter. That setter stores the value only when it differs
 * and then calls Changed(false), so the owning collection hears of real edits only. Assign copies
 * a whole index definition inside a BeginUpdate/EndUpdate bracket. TDBBufferList hands out
 * unmanaged pointers and records each one until FreeHGlobal or disposal releases it. The Free,
 * ClassType and Class* members in several classes forward to TObjectHelper.
 */
using System;
using System.Collections.Generic;

namespace Borland.Vcl {
    public partial class TIndexDef : TNamedItem {
        internal string FSource;

        /// <summary>
        /// Holds one text that reads as Expression when Options has ixExpression and as Fields
        /// otherwise; FieldExpression returns it raw whatever the flag says.
        /// </summary>
        internal string FFieldExpression;

        internal string FDescFields;

        internal string FCaseInsFields;

        /// <summary>
        /// Its ixExpression bit decides which of Expression and Fields may read and write
        /// FFieldExpression, so flipping the bit reinterprets the stored text rather than
        /// converting it.
        /// </summary>
        internal TIndexOptions FOptions;

        /// <summary>
        /// Written directly by the GroupingLevel setter, with no equality test and no Changed call.
        /// </summary>
        internal int FGroupingLevel;

        /// <summary>
        /// Returns the shared text only in expression mode; with ixExpression clear it reports an
        /// empty string even though FFieldExpression may hold field names.
        /// </summary>
        internal string GetExpression()
        {
            string _result = default(string);
            {
                if ((Options & TIndexOptions.ixExpression) != 0) {
                    _result = FFieldExpression;
                } else {
                    _result = "";
                }
            }
            return _result;
        }

        /// <summary>
        /// Mirror of GetExpression: with ixExpression clear and FFieldExpression "A;B", Fields
        /// gives "A;B" and Expression gives "".
        /// </summary>
        internal string GetFields()
        {
            string _result = default(string);
            {
                if ((Options & TIndexOptions.ixExpression) != 0) {
                    _result = "";
                } else {
                    _result = FFieldExpression;
                }
            }
            return _result;
        }

        /// <summary>
        /// Changed fires only when the value actually differs, so assigning the same options does
        /// not notify the collection.
        /// </summary>
        /// <summary>
        /// Expression and Fields share one text; each setter stores it only while ixExpression
        /// says the text is of its kind.
        /// </summary>
        internal void SetExpression(string Value)
        {
            if ((FOptions & TIndexOptions.ixExpression) != 0 && System.String.CompareOrdinal(Value, FFieldExpression) != 0) {
                FFieldExpression = Value;
                Changed(false);
            }
        }

        /// <summary>
        /// In expression mode the assignment is dropped without error, so a caller must clear
        /// ixExpression before setting Fields. CompareOrdinal is case-sensitive, so a change in
        /// letter case alone still counts as a change and fires Changed.
        /// </summary>
        internal void SetFields(string Value)
        {
            if ((FOptions & TIndexOptions.ixExpression) == 0 && System.String.CompareOrdinal(Value, FFieldExpression) != 0) {
                FFieldExpression = Value;
                Changed(false);
            }
        }

        /// <summary>
        /// Assigning the value already held, compared ordinally, changes nothing and sends no
        /// notification; SetCaseInsFields and SetSource below follow the same rule.
        /// </summary>
        internal void SetDescFields(string Value)
        {
            if (System.String.CompareOrdinal(Value, FDescFields) != 0) {
                FDescFields = Value;
                Changed(false);
            }
        }

        internal void SetCaseInsFields(string Value)
        {
            if (System.String.CompareOrdinal(Value, FCaseInsFields) != 0) {
                FCaseInsFields = Value;
                Changed(false);
            }
        }

        internal void SetOptions(TIndexOptions Value)
        {
            {
                if (Value != FOptions) {
                    {
                        FOptions = Value;
                    }
                    {
                        Changed(false);
                    }
                
                }
            }
        }

        internal void SetSource(string Value)
        {
            {
                if (System.String.CompareOrdinal(Value, FSource) != 0 ) {
                    {
                        FSource = Value;
                    }
                    {
                        Changed(false);
                    }
                
                }
            }
        }

        /// <summary>
        /// Falls back to the fixed label "&lt;Primary&gt;" only when the inherited display name is
        /// empty and ixPrimary is set; a primary index that has a name keeps it.
        /// </summary>
        protected internal override string GetDisplayName()
        {
            string _result = default(string);
            {
                string Result = "";
                Result = base.GetDisplayName();
                // The case-insensitive compare against "" amounts to a test for an empty name;
                // case plays no part when one side is empty.
                if (System.String.Compare(Result, "", true) == 0 && (FOptions & TIndexOptions.ixPrimary) != 0) {
                    Result = "<Primary>";
                }
                _result = Result;
            }
            return _result;
        }
        /// <summary>
        /// Writes the fields directly instead of through the setters, so construction raises no
        /// Changed call. The Fields text is stored even when Options includes ixExpression, and it
        /// will then read as Expression.
        /// </summary>
        public TIndexDef(TIndexDefs Owner, string Name, string Fields, TIndexOptions Options) : base(Owner)
        {
            this.FName = Name;
            this.FFieldExpression = Fields;
            this.FOptions = Options;
        }
        public override void Assign(MarshalByRefObject ASource)
        {
            {
                MarshalByRefObject _r = ASource; {
                    if (_r is TIndexDef) {
                        // BeginUpdate and EndUpdate bracket the eight property copies, and the
                        // finally block makes EndUpdate run even if a setter throws, so the
                        // collection's update bracket stays balanced. Both calls are skipped when
                        // the item has no collection.
                        if (Collection != null) {
                            {
                                Collection.BeginUpdate();
                            }
                        }
                        try {
                            TIndexDef Source = _r as TIndexDef;
                            {
                                // Options must be copied first so that the copied flag decides
                                // which of the later Expression and Fields assignments is
                                // accepted. Example: the source has ixExpression and expression
                                // "X". The flag is set here, Expression = "X" is stored, and
                                // Fields then reads "" from the source and SetFields drops it. If
                                // Options were copied last, the text would be lost whenever the
                                // target started in the other mode.
                                Options = Source.Options;
                            }
                            {
                                Name = Source.Name;
                            }
                            {
                                this.Source = Source.Source;
                            }
                            {
                                Expression = Source.Expression;
                            }
                            {
                                Fields = Source.Fields;
                            }
                            {
                                GroupingLevel = Source.GroupingLevel;
                            }
                            {
                                DescFields = Source.DescFields;
                            }
                            {
                                CaseInsFields = Source.CaseInsFields;
                            }
                        } finally {
                            if (Collection != null) {
                                {
                                    Collection.EndUpdate();
                                }
                            }
                        }
                    } else {
                        {
                            // Any source that is not a TIndexDef goes to the inherited TNamedItem
                            // Assign.
                            base.Assign(_r);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Hidden from the property browser; unlike Expression and Fields it ignores ixExpression
        /// and returns the stored text as is.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string FieldExpression {
            get {
                return FFieldExpression;
            }
        }
        [System.ComponentModel.Browsable(true)]
        public string CaseInsFields {
            get {
                return FCaseInsFields;
            }
            set {
                SetCaseInsFields(value);
            }
        }
        [System.ComponentModel.Browsable(true)]
        public string DescFields {
            get {
                return FDescFields;
            }
            set {
                SetDescFields(value);
            }
        }
        [System.ComponentModel.Browsable(true)]
        public string Expression {
            get {
                return GetExpression();
            }
            set {
                SetExpression(value);
            }
        }
        [System.ComponentModel.Browsable(true)]
        public string Fields {
            get {
                return GetFields();
            }
            set {
                SetFields(value);
            }
        }
        [System.ComponentModel.DefaultValue((short)0)]
        [System.ComponentModel.Browsable(true)]
        public TIndexOptions Options {
            get {
                TIndexOptions _result = default(TIndexOptions);
                {
                    _result = FOptions;
                }
                return _result;
            }
            set {
                SetOptions(value);
            }
        }
        [System.ComponentModel.Browsable(true)]
        public string Source {
            get {
                return FSource;
            }
            set {
                SetSource(value);
            }
        }
        [System.ComponentModel.DefaultValue(0)]
        [System.ComponentModel.Browsable(true)]
        public int GroupingLevel {
            get {
                int _result = default(int);
                {
                    _result = FGroupingLevel;
                }
                return _result;
            }
            // Unlike the other setters, this one neither compares nor notifies the collection, so
            // a grouping change alone raises no Changed call.
            set {
                {
                    FGroupingLevel = value;
                }
            }
        }

        public TIndexDef(TCollection Collection) : base(Collection)
        {
        }

        /// <summary>
        /// Exposes a shared Instance and records the TIndexDef type handle in the inherited field.
        /// </summary>
        public class IndexDefFactory : TNamedItem.NamedItemFactory {
            public static readonly IndexDefFactory Instance = new IndexDefFactory();
            public IndexDefFactory() { FInstanceTypeHandle = typeof(TIndexDef).TypeHandle; }
        }
    }

    /// <summary>
    /// Carries, alongside the native error message passed to the base exception, a context string,
    /// the current and previous error codes, and the exception that led to this one.
    /// </summary>
    public class EUpdateError : EDatabaseError, IDisposable {
        internal int FErrorCode;

        internal int FPreviousError;

        internal string FContext;

        internal Exception FOriginalException;

        protected internal bool Disposed_ = false;
        public EUpdateError(string NativeError, string Context, int ErrCode, int PrevError, Exception E) : base(NativeError)
        {
            this.FContext = Context;
            this.FErrorCode = ErrCode;
            this.FPreviousError = PrevError;
            this.FOriginalException = E;
        }
        /// <summary>
        /// Releases the wrapped exception through FreeAndNil. Disposed_ makes the release happen at
        /// most once, and later calls do nothing.
        /// </summary>
        public virtual void Dispose()
        {
            {
                if (! Disposed_) {
                    {
                        // FreeAndNil takes a ref object, so the field goes through an object local
                        // and is cast back to Exception afterwards.
                        object _o = FOriginalException;
                        Borland.Vcl.Units.SysUtils.FreeAndNil(ref _o);
                        FOriginalException = _o as Exception;
                    }
                    {
                        Disposed_ = true;
                    }
                
                }
            }
        }
        [System.ComponentModel.Browsable(false)]
        public string Context {
            get {
                return FContext;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public int ErrorCode {
            get {
                int _result = default(int);
                {
                    _result = FErrorCode;
                }
                return _result;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public int PreviousError {
            get {
                int _result = default(int);
                {
                    _result = FPreviousError;
                }
                return _result;
            }
        }
        [System.ComponentModel.Browsable(false)]
        public Exception OriginalException {
            get {
                return FOriginalException;
            }
        }
    }

    public partial class TDBBufferList : IDisposable {
        /// <summary>
        /// Every pointer handed out by AllocHGlobal and the StringToHGlobal methods is recorded
        /// here until FreeHGlobal or FreeList releases it.
        /// </summary>
        internal TList FList;

        protected internal bool Disposed_ = false;
        /// <summary>
        /// Frees each recorded block, then frees the list itself and writes the cleared reference
        /// back into FList. A later call sees FList as null and skips all the work.
        /// </summary>
        protected void FreeList()
        {
            {
                TList _r = FList; {
                    if (_r != null) {
                        {
                            int It;
                            {
                                int Tmp = _r.Count;
                                // The if guard keeps the do-while from running once on an empty
                                // list. Tmp fixes the upper bound before the loop, and the loop
                                // frees the blocks without removing them from the list.
                                It = 0; if (It <= Tmp - 1) 
                                    do {
                                        {
                                            System.Runtime.InteropServices.Marshal.FreeHGlobal((IntPtr)(_r.get_Items(It)));
                                        }
                                    } while (++It <= Tmp - 1);
                            }
                        }
                        object _o = _r;
                        Borland.Vcl.Units.SysUtils.FreeAndNil(ref _o);
                        FList = _o as TList;
                    }
                }
            }
        }
        public TDBBufferList()
        {
            FList = new TList();
        }
        public class DBBufferListFactory : Borland.Delphi.ClassMetaType {
            public DBBufferListFactory() { FInstanceTypeHandle = typeof(TDBBufferList).TypeHandle; }
        }
        /// <summary>
        /// FreeList runs before SuppressFinalize, and Disposed_ turns later calls into no-ops.
        /// </summary>
        public virtual void Dispose()
        {
            {
                if (! Disposed_) {
                    FreeList();
                        GC.SuppressFinalize(this);
                    Disposed_ = true;
                
                }
            }
        }
        /// <summary>
        /// Size goes straight to Marshal.AllocHGlobal; the pointer is recorded before it is
        /// returned, so disposal frees it even if the caller never does.
        /// </summary>
        public IntPtr AllocHGlobal(int Size)
        {
            IntPtr _result = default(IntPtr);
            {
                _result = System.Runtime.InteropServices.Marshal.AllocHGlobal(Size);
                FList.Add((object)(_result));
            }
            return _result;
        }
        /// <summary>
        /// Removing the pointer after freeing it keeps FreeList from freeing the same block a
        /// second time at disposal.
        /// </summary>
        public void FreeHGlobal(IntPtr Ptr)
        {
            System.Runtime.InteropServices.Marshal.FreeHGlobal(Ptr);
            FList.Remove((object)Ptr);
        }
        /// <summary>
        /// The Ansi, Auto and Uni variants differ only in the Marshal conversion they call; each
        /// result is recorded like an AllocHGlobal block and is released the same way.
        /// </summary>
        public IntPtr StringToHGlobalAnsi(string S)
        {
            IntPtr _result = default(IntPtr);
            {
                _result = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(S);
                FList.Add((object)(_result));
            }
            return _result;
        }
        public IntPtr StringToHGlobalAuto(string S)
        {
            IntPtr _result = default(IntPtr);
            {
                _result = System.Runtime.InteropServices.Marshal.StringToHGlobalAuto(S);
                FList.Add((object)(_result));
            }
            return _result;
        }
        public IntPtr StringToHGlobalUni(string S)
        {
            IntPtr _result = default(IntPtr);
            {
                _result = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(S);
                FList.Add((object)(_result));
            }
            return _result;
        }
        /// <summary>
        /// Free, ClassType, FieldAddress and Dispatch pass this instance to TObjectHelper. The
        /// static members take the class reference as Self and cast it to ClassMetaType.
        /// </summary>
        public void Free()
        {
            Borland.Delphi.TObjectHelper.Free(this);
        }
        public Borland.Delphi.ClassMetaType ClassType()
        {
            return Borland.Delphi.TObjectHelper.ClassType(this);
        }
        public static string ClassName(DBBufferListFactory Self)
        {
            string _result = default(string);
            {
                _result = Borland.Delphi.TObjectHelper.ClassName((Borland.Delphi.ClassMetaType)Self);
            }
            return _result;
        }
        public static bool ClassNameIs(DBBufferListFactory Self, string Name)
        {
            bool _result = default(bool);
            {
                _result = Borland.Delphi.TObjectHelper.ClassNameIs((Borland.Delphi.ClassMetaType)Self, Name);
            }
            return _result;
        }
        public static Borland.Delphi.ClassMetaType ClassParent(DBBufferListFactory Self)
        {
            Borland.Delphi.ClassMetaType _result = default(Borland.Delphi.ClassMetaType);
            {
                _result = Borland.Delphi.TObjectHelper.ClassParent((Borland.Delphi.ClassMetaType)Self);
            }
            return _result;
        }
        public static Type ClassInfo(DBBufferListFactory Self)
        {
            Type _result = default(Type);
            {
                _result = Borland.Delphi.TObjectHelper.ClassInfo((Borland.Delphi.ClassMetaType)Self);
            }
            return _result;
        }
        public static bool InheritsFrom(DBBufferListFactory Self, Borland.Delphi.ClassMetaType AClass)
        {
            bool _result = default(bool);
            {
                _result = Borland.Delphi.TObjectHelper.InheritsFrom((Borland.Delphi.ClassMetaType)Self, AClass);
            }
            return _result;
        }
        public static System.Reflection.MemberInfo MethodAddress(DBBufferListFactory Self, string AName)
        {
            System.Reflection.MemberInfo _result = default(System.Reflection.MemberInfo);
            _result = Borland.Delphi.TObjectHelper.MethodAddress((Borland.Delphi.ClassMetaType)Self, AName);
            return _result;
        }
        public static string MethodName(DBBufferListFactory Self, System.Reflection.MemberInfo ACode)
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
    }

    /// <summary>
    /// Groups a count, a type tag and a size. LayoutKind.Auto lets the runtime choose the field
    /// order, so the struct does not describe a fixed byte image.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    internal struct GraphicHeaderRecord {
        public ushort Count;

        public ushort HType;

        public int Size;
    }

    internal partial class DBScreenApplication : IDBScreen, IDBApplication {
        /// <summary>
        /// Cursor and title live only in these two fields; the interface getters and setters read
        /// and write them with no other effect.
        /// </summary>
        public TDBScreenCursor FCursor;

        public string FTitle;

        public TDBScreenCursor GetCursor()
        {
            TDBScreenCursor _result = default(TDBScreenCursor);
            {
                _result = FCursor;
            }
            return _result;
        }
        public void SetCursor(TDBScreenCursor Cursor)
        {
            {
                FCursor = Cursor;
            }
        }
        public string GetTitle()
        {
            string _result = default(string);
            {
                _result = FTitle;
            }
            return _result;
        }
        /// <summary>
        /// The body is empty, so any call through the IDBApplication interface returns at once
        /// without pumping messages.
        /// </summary>
        public void ProcessMessages()
        {
        }
        public void SetTitle(string Value)
        {
            {
                FTitle = Value;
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
        public static string ClassName(DBScreenApplicationFactory Self)
        {
            string _result = default(string);
            {
                _result = Borland.Delphi.TObjectHelper.ClassName((Borland.Delphi.ClassMetaType)Self);
            }
            return _result;
        }
        public static bool ClassNameIs(DBScreenApplicationFactory Self, string Name)
        {
            bool _result = default(bool);
            {
                _result = Borland.Delphi.TObjectHelper.ClassNameIs((Borland.Delphi.ClassMetaType)Self, Name);
            }
            return _result;
        }
        public static Borland.Delphi.ClassMetaType ClassParent(DBScreenApplicationFactory Self)
        {
            Borland.Delphi.ClassMetaType _result = default(Borland.Delphi.ClassMetaType);
            {
                _result = Borland.Delphi.TObjectHelper.ClassParent((Borland.Delphi.ClassMetaType)Self);
            }
            return _result;
        }
        public static Type ClassInfo(DBScreenApplicationFactory Self)
        {
            Type _result = default(Type);
            {
                _result = Borland.Delphi.TObjectHelper.ClassInfo((Borland.Delphi.ClassMetaType)Self);
            }
            return _result;
        }
        public static bool InheritsFrom(DBScreenApplicationFactory Self, Borland.Delphi.ClassMetaType AClass)
        {
            bool _result = default(bool);
            {
                _result = Borland.Delphi.TObjectHelper.InheritsFrom((Borland.Delphi.ClassMetaType)Self, AClass);
            }
            return _result;
        }
        public static System.Reflection.MemberInfo MethodAddress(DBScreenApplicationFactory Self, string AName)
        {
            System.Reflection.MemberInfo _result = default(System.Reflection.MemberInfo);
            _result = Borland.Delphi.TObjectHelper.MethodAddress((Borland.Delphi.ClassMetaType)Self, AName);
            return _result;
        }
        public static string MethodName(DBScreenApplicationFactory Self, System.Reflection.MemberInfo ACode)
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
        public DBScreenApplication()
        {
        }
        public class DBScreenApplicationFactory : Borland.Delphi.ClassMetaType {
            public DBScreenApplicationFactory() { FInstanceTypeHandle = typeof(DBScreenApplication).TypeHandle; }
        }
    }

    /// <summary>
    /// The explicit layout fixes the size at 16 bytes with packing 1: the type tag at offset 0,
    /// reserved slots at 2 and 4, and every value field at offset 8. Writing one value field
    /// therefore overwrites all the others.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit, Pack = 1, Size = 16)]
    public struct TOleVarData {
        [System.Runtime.InteropServices.FieldOffset(0)]
        public short VT;

        [System.Runtime.InteropServices.FieldOffset(2)]
        public short _Reserved1;

        [System.Runtime.InteropServices.FieldOffset(4)]
        public int _Reserved2;

        [System.Runtime.InteropServices.FieldOffset(8)]
        public byte bVal;

        [System.Runtime.InteropServices.FieldOffset(8)]
        public short iVal;

        [System.Runtime.InteropServices.FieldOffset(8)]
        public int lVal;

        [System.Runtime.InteropServices.FieldOffset(8)]
        public float fltVal;

        /// <summary>
        /// dblVal, cyVal and vDate are declared long, so reading them yields the raw 64-bit
        /// pattern, not a converted number.
        /// </summary>
        [System.Runtime.InteropServices.FieldOffset(8)]
        public long dblVal;

        [System.Runtime.InteropServices.FieldOffset(8)]
        public Borland.Delphi.WordBool vBool;

        [System.Runtime.InteropServices.FieldOffset(8)]
        public long cyVal;

        [System.Runtime.InteropServices.FieldOffset(8)]
        public long vDate;

        /// <summary>
        /// bStrVal and pArray are IntPtr, so they cover bytes 8 to 15 in a 64-bit process and only
        /// bytes 8 to 11 in a 32-bit one.
        /// </summary>
        [System.Runtime.InteropServices.FieldOffset(8)]
        public IntPtr bStrVal;

        [System.Runtime.InteropServices.FieldOffset(8)]
        public sbyte cVal;

        [System.Runtime.InteropServices.FieldOffset(8)]
        public ushort uiVal;

        [System.Runtime.InteropServices.FieldOffset(8)]
        public uint ulVal;

        [System.Runtime.InteropServices.FieldOffset(8)]
        public int intVal;

        [System.Runtime.InteropServices.FieldOffset(8)]
        public long int64Val;

        [System.Runtime.InteropServices.FieldOffset(8)]
        public IntPtr pArray;

        /// <summary>
        /// Reserved1 and Reserved2 overlay bytes 0 to 7 and 8 to 15, so the whole record can be
        /// read or copied as two longs.
        /// </summary>
        [System.Runtime.InteropServices.FieldOffset(0)]
        public long Reserved1;

        [System.Runtime.InteropServices.FieldOffset(8)]
        public long Reserved2;
    }
}
