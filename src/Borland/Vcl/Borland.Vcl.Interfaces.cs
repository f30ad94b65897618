/*
 * Shared declarations for the database code: small enums, callback delegates for login,
 * credentials, index changes and sessions, internal structs that group a few values, the
 * IDBSession, IDBApplication and IProviderSupport contracts, and COM interop interfaces over ADO's
 * collections, fields, properties, parameters, construction helpers and event sinks. No member
 * here has a body, so the types only fix shapes that other code fills in or calls. The ComImport
 * interfaces are bound by their GUIDs and by the order of their members, which the runtime maps
 * onto COM vtable slots. Enum members without a written value take their numbers from declaration
 * order, so that order is part of their meaning.
 */
namespace Borland.Vcl
{
	using System;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Security.Permissions;
	using System.Text;
	using Borland.Delphi;
	using Borland.Delphi.Units;

	public enum TableBehaviorFlags : byte {
		tbFocusRect = 0,
		tbAllowTimer = 1
	}

	/// <summary>
	/// AUserName and APassword are passed by ref, so the handler can replace both, and the caller
	/// then sees the new values; the database name comes in by value.
	/// </summary>
	public delegate bool LoginHandler(string ADatabaseName, ref string AUserName, ref string APassword);

	public enum RowMatchMode : byte {
		rmExact = 0,
		rmCenter = 1
	}

	public delegate bool LoginWithReadOnlyHandler(string ADatabaseName, ref string AUserName, ref string APassword, bool NameReadOnly);
	public delegate bool CredentialsHandler(ref string AUserName, ref string APassword);
	public delegate void IndexChangeHandler(int CurIndex);
	public delegate bool SessionHandler(IDBSession ASession);

	/// <summary>
	/// LayoutKind.Auto lets the runtime arrange these fields as it likes, so none of the holder
	/// structs below can be marshaled to native code or read by offset. Being structs, they are
	/// copied on assignment: the copy's value fields are independent, but reference fields such as
	/// TFiler or a StringBuilder still point at the same object.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	internal struct FilerHolder {
		public TFiler Filer;
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct ErrorRecordsetHolder {
		public Error pError;
		public _Recordset pRecordset;
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct CommandConnectionInfo {
		public string CommandText;
		public string ConnectionString;
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct ConnectionSourceInfo {
		public object ActiveConnection;
		public object Source;
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct ValueLoadState {
		public string Value;
		public bool Loading;
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct SqlTokenScanState {
		public string SQL;
		public TSQLToken CurSection;
		public IDENTIFIEROption idOption;
		public bool DotStart;
		public int TokenStart;
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct ParamsHolder {
		public TParams AParams;
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct FilerContext {
		public TFiler Filer;
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct AutoIncFlag {
		public bool HasAutoIncProp;
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct NativeBufferInfo {
		public IntPtr Buffer;
		public bool NativeFormat;
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct FilerWrapper {
		public TFiler Filer;
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct OleBufferInfo {
		public TOleVarData LData;
		public IntPtr Buffer;
		public IntPtr DataPtr;
		public bool NativeFormat;
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct FrameRectInfo {
		public TRect ARect;
		public byte FrameOffs;
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct ShiftStateHolder {
		public TShiftState Shift;
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct ResultHolder {
		public string Result;
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct BindingFlag {
		public bool Binding;
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct DataEventInfo {
		public object Info;
		public TDataEvent Event;
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct RenameValueInfo {
		public string OldName;
		public string Value;
	}

	/// <summary>
	/// A copied CharBufferState gets its own CurChar but shares Buffer, so appending through one
	/// copy shows up in the other.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	internal struct CharBufferState {
		public char CurChar;
		public StringBuilder Buffer;
	}

	/// <summary>
	/// TPasswordDialog drives this interface: AddPassword and RemovePassword receive the edit box's
	/// text, and RemoveAllPasswords takes no argument.
	/// </summary>
	[Guid("CC2448FB-B672-4BA2-93F7-77CBEDA815FE"), TUnitName("Borland.Vcl.Db")]
	public interface IDBSession {
		void AddPassword([In] string APassword);
		void RemovePassword([In] string APassword);
		void RemoveAllPasswords();
	}

	[TUnitName("Borland.Vcl.Db"), Guid("FAA0DF76-EC6A-48AA-9754-2D36DF815C0D")]
	public interface IDBApplication {
		void ProcessMessages();
	}

	[TUnitName("Borland.Vcl.Db"), Guid("7AF8F684-0660-47B5-A1B3-E168D2ACB908")]
	public interface IProviderSupport {
		void PSEndTransaction(bool Commit);
		void PSExecute();
		/// <summary>
		/// ResultSet is passed by ref, so an implementation can hand a result object back through
		/// it in addition to the int it returns.
		/// </summary>
		int PSExecuteStatement([In] string ASQL, TParams AParams, ref object ResultSet);
		void PSGetAttributes(TList List);
		string PSGetCommandText();
		TPSCommandType PSGetCommandType();
		TIndexDef PSGetDefaultOrder();
		string PSGetKeyFields();
		TParams PSGetParams();
		string PSGetQuoteChar();
		string PSGetTableName();
		EUpdateError PSGetUpdateException(Exception E, EUpdateError Prev);
		bool PSInTransaction();
		bool PSIsSQLBased();
		bool PSIsSQLSupported();
		void PSReset();
		void PSSetParams(TParams AParams);
		void PSSetCommandText([In] string CommandText);
		void PSStartTransaction();
	}

	/// <summary>
	/// As a dual interface, its vtable starts with IDispatch's methods ahead of these, and the Guid
	/// must equal the IID the COM object answers to in QueryInterface, or casts to Errors fail.
	/// </summary>
	[TUnitName("Borland.Vcl.ADOInt")]
	[ComImport, Guid("00000501-0000-0010-8000-00AA006D2EA4"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface Errors {
		/// <summary>
		/// Members map to vtable slots in declaration order, property getters and setters included;
		/// reordering or inserting any member shifts every later call onto the wrong COM method.
		/// </summary>
		[Browsable(false)]
		int Count
		{
			get;
		}
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object _NewEnum();
		void Refresh();
		[Browsable(false)]
		Error this[[OleVariant] object Index]
		{
			get;
		}
		void Clear();
	}

	[TUnitName("Borland.Vcl.ADOInt")]
	[ComImport, Guid("00000500-0000-0010-8000-00AA006D2EA4"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface Error {
		[Browsable(false)]
		int Number
		{
			get;
		}
		[Browsable(false)]
		string Source
		{
			get;
		}
		[Browsable(false)]
		string Description
		{
			get;
		}
		[Browsable(false)]
		string HelpFile
		{
			get;
		}
		[Browsable(false)]
		int HelpContext
		{
			get;
		}
		[Browsable(false)]
		string SQLState
		{
			get;
		}
		[Browsable(false)]
		int NativeError
		{
			get;
		}
	}

	/// <summary>
	/// The event sink interfaces are IUnknown-based, so their slots follow straight after
	/// IUnknown's three methods; an implementer must keep exactly this method order.
	/// </summary>
	[TUnitName("Borland.Vcl.ADOInt")]
	[ComImport, Guid("00000402-0000-0010-8000-00AA006D2EA4"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ConnectionEventsVt {
		/// <summary>
		/// adStatus is passed by ref, so a sink can write a status value back to ADO; pError and
		/// pConnection are passed in only.
		/// </summary>
		void InfoMessage([In] Error pError, [TOleEnum] ref uint adStatus, [In] _Connection pConnection);
		void BeginTransComplete(int TransactionLevel, [In] Error pError, [TOleEnum] ref uint adStatus, [In] _Connection pConnection);
		void CommitTransComplete([In] Error pError, [TOleEnum] ref uint adStatus, [In] _Connection pConnection);
		void RollbackTransComplete([In] Error pError, [TOleEnum] ref uint adStatus, [In] _Connection pConnection);
		/// <summary>
		/// Source, CursorType, LockType and Options are all passed by ref, so a sink can change
		/// them before ADO carries out the command.
		/// </summary>
		void WillExecute(ref string Source, [TOleEnum] ref uint CursorType, [TOleEnum] ref uint LockType, ref int Options, [TOleEnum] ref uint adStatus, [In] _Command pCommand, [In] _Recordset pRecordset, [In] _Connection pConnection);
		void ExecuteComplete(int RecordsAffected, [In] Error pError, [TOleEnum] ref uint adStatus, [In] _Command pCommand, [In] _Recordset pRecordset, [In] _Connection pConnection);
		void WillConnect(ref string ConnectionString, ref string UserID, ref string Password, ref int Options, [TOleEnum] ref uint adStatus, [In] _Connection pConnection);
		void ConnectComplete([In] Error pError, [TOleEnum] ref uint adStatus, [In] _Connection pConnection);
		void Disconnect([TOleEnum] ref uint adStatus, [In] _Connection pConnection);
	}

	[ComImport, Guid("00000403-0000-0010-8000-00AA006D2EA4"), TUnitName("Borland.Vcl.ADOInt"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface RecordsetEventsVt {
		void WillChangeField(int cFields, [OleVariant] object Fields, [TOleEnum] ref uint adStatus, [In] _Recordset pRecordset);
		void FieldChangeComplete(int cFields, [OleVariant] object Fields, [In] Error pError, [TOleEnum] ref uint adStatus, [In] _Recordset pRecordset);
		/// <summary>
		/// adReason arrives by value, so among these arguments only adStatus can be changed by the
		/// sink.
		/// </summary>
		void WillChangeRecord([TOleEnum] uint adReason, int cRecords, [TOleEnum] ref uint adStatus, [In] _Recordset pRecordset);
		void RecordChangeComplete([TOleEnum] uint adReason, int cRecords, [In] Error pError, [TOleEnum] ref uint adStatus, [In] _Recordset pRecordset);
		void WillChangeRecordset([TOleEnum] uint adReason, [TOleEnum] ref uint adStatus, [In] _Recordset pRecordset);
		void RecordsetChangeComplete([TOleEnum] uint adReason, [In] Error pError, [TOleEnum] ref uint adStatus, [In] _Recordset pRecordset);
		void WillMove([TOleEnum] uint adReason, [TOleEnum] ref uint adStatus, [In] _Recordset pRecordset);
		void MoveComplete([TOleEnum] uint adReason, [In] Error pError, [TOleEnum] ref uint adStatus, [In] _Recordset pRecordset);
		/// <summary>
		/// fMoreData is a 16-bit WordBool passed by ref, so the sink writes its answer back in that
		/// width.
		/// </summary>
		void EndOfRecordset(ref WordBool fMoreData, [TOleEnum] ref uint adStatus, [In] _Recordset pRecordset);
		void FetchProgress(int Progress, int MaxProgress, [TOleEnum] ref uint adStatus, [In] _Recordset pRecordset);
		void FetchComplete([In] Error pError, [TOleEnum] ref uint adStatus, [In] _Recordset pRecordset);
	}

	/// <summary>
	/// CreateObject hands back the created object wrapped in a VARIANT.
	/// </summary>
	[TUnitName("Borland.Vcl.ADOInt")]
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("BD96C556-65A3-11D0-983A-00C04FC29E34")]
	public interface IDataspace {
		[return: OleVariant]
		object CreateObject([In] string bstrProgid, [In] string bstrConnection);
		[Browsable(false)]
		int InternetTimeout
		{
			get;
			set;
		}
	}

	[Guid("00000283-0000-0010-8000-00AA006D2EA4"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComImport, TUnitName("Borland.Vcl.ADOInt")]
	public interface ADORecordsetConstruction {
		[Browsable(false)]
		object Rowset
		{
			// The getter's return and the setter's parameter both carry MarshalAs IUnknown, so a
			// value read and a value written cross as the same kind of pointer.
			[return: MarshalAs(UnmanagedType.IUnknown)]
			get;
			[param: MarshalAs(UnmanagedType.IUnknown)]
			[param: In]
			set;
		}
		[Browsable(false)]
		int Chapter
		{
			get;
			set;
		}
		[Browsable(false)]
		object RowPosition
		{
			[return: MarshalAs(UnmanagedType.IUnknown)]
			get;
			[param: MarshalAs(UnmanagedType.IUnknown)]
			[param: In]
			set;
		}
	}

	/// <summary>
	/// Unlike the dual interfaces around it, this one is IUnknown-based, so it has no IDispatch
	/// slots and cannot be late-bound.
	/// </summary>
	[ComImport, TUnitName("Borland.Vcl.ADOInt"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("00000517-0000-0010-8000-00AA006D2EA4")]
	public interface ADOCommandConstruction {
		[Browsable(false)]
		object OLEDBCommand
		{
			[return: MarshalAs(UnmanagedType.IUnknown)]
			get;
			[param: MarshalAs(UnmanagedType.IUnknown)]
			[param: In]
			set;
		}
	}

	[TUnitName("Borland.Vcl.ADOInt"), Guid("0000054D-0000-0010-8000-00AA006D2EA4"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComImport]
	public interface Fields {
		[Browsable(false)]
		int Count
		{
			get;
		}
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object _NewEnum();
		void Refresh();
		[Browsable(false)]
		Field this[[OleVariant] object Index]
		{
			get;
		}
		void Append([In] string Name, [TOleEnum] uint Type_, int DefinedSize, [TOleEnum] uint Attrib);
		void Delete([OleVariant] object Index);
	}

	[TUnitName("Borland.Vcl.ADOInt")]
	[Guid("0000054C-0000-0010-8000-00AA006D2EA4"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface Field {
		[Browsable(false)]
		Properties Properties
		{
			get;
		}
		[Browsable(false)]
		int ActualSize
		{
			get;
		}
		[Browsable(false)]
		int Attributes
		{
			get;
			set;
		}
		[Browsable(false)]
		int DefinedSize
		{
			get;
			set;
		}
		[Browsable(false)]
		string Name
		{
			get;
		}
		[Browsable(false), TOleEnum]
		uint Type_ {
			[return: TOleEnum]
			get;
			[param: TOleEnum]
			set;
		}
		[Browsable(false)]
		TOleVarData Value
		{
			get;
			set;
		}
		[Browsable(false)]
		byte Precision
		{
			get;
			set;
		}
		[Browsable(false)]
		byte NumericScale
		{
			get;
			set;
		}
		/// <summary>
		/// AppendChunk and GetChunk move long data in pieces; GetChunk(Length) returns up to Length
		/// units as a VARIANT.
		/// </summary>
		void AppendChunk([OleVariant] object Data);
		[return: OleVariant]
		object GetChunk(int Length);
		[OleVariant, Browsable(false)]
		object OriginalValue
		{
			[return: OleVariant]
			get;
		}
		[Browsable(false), OleVariant]
		object UnderlyingValue
		{
			[return: OleVariant]
			get;
		}
		[Browsable(false)]
		object DataFormat
		{
			[return: MarshalAs(UnmanagedType.IUnknown)]
			get;
			[param: MarshalAs(UnmanagedType.IUnknown)]
			[param: In]
			set;
		}
	}

	[Guid("00000504-0000-0010-8000-00AA006D2EA4"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsDual), TUnitName("Borland.Vcl.ADOInt")]
	public interface Properties {
		[Browsable(false)]
		int Count
		{
			get;
		}
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object _NewEnum();
		void Refresh();
		[Browsable(false)]
		Property_ this[[OleVariant] object Index]
		{
			get;
		}
	}

	[Guid("00000503-0000-0010-8000-00AA006D2EA4"), TUnitName("Borland.Vcl.ADOInt"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComImport]
	public interface Property_ {
		/// <summary>
		/// Value is read and written as a VARIANT in both directions.
		/// </summary>
		[OleVariant, Browsable(false)]
		object Value
		{
			[return: OleVariant]
			get;
			[param: OleVariant]
			set;
		}
		[Browsable(false)]
		string Name
		{
			get;
		}
		[TOleEnum, Browsable(false)]
		uint Type_ {
			[return: TOleEnum]
			get;
		}
		[Browsable(false)]
		int Attributes
		{
			get;
			set;
		}
	}

	[TUnitName("Borland.Vcl.ADOInt"), Guid("0000050D-0000-0010-8000-00AA006D2EA4"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComImport]
	public interface Parameters {
		[Browsable(false)]
		int Count
		{
			get;
		}
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object _NewEnum();
		void Refresh();
		/// <summary>
		/// The parameter object is marshaled as an IDispatch pointer, not as a VARIANT.
		/// </summary>
		void Append([In, MarshalAs(UnmanagedType.IDispatch)] object Object_);
		void Delete([OleVariant] object Index);
		[Browsable(false)]
		_Parameter this[[OleVariant] object Index]
		{
			get;
		}
	}

	/// <summary>
	/// Values come from position: coEQ is 3, coLIKE 30 and coASSIGN 37, so inserting a member
	/// renumbers everything after it.
	/// </summary>
	[TUnitName("Borland.Vcl.DBCommon")]
	public enum TCANOperator : byte {
		coNOTDEFINED,
		coISBLANK,
		coNOTBLANK,
		coEQ,
		coNE,
		coGT,
		coLT,
		coGE,
		coLE,
		coNOT,
		coAND,
		coOR,
		coTUPLE2,
		coFIELD2,
		coCONST2,
		coMINUS,
		coADD,
		coSUB,
		coMUL,
		coDIV,
		coMOD,
		coREM,
		coSUM,
		coCOUNT,
		coMIN,
		coMAX,
		coAVG,
		coCONT,
		coUDF2,
		coCONTINUE2,
		coLIKE,
		coIN,
		coLIST2,
		coUPPER,
		coLOWER,
		coFUNC2,
		coLISTELEM2,
		coASSIGN
	}

	/// <summary>
	/// idKeepQuotes is 0, so a zero-initialized field of this type reads as idKeepQuotes.
	/// </summary>
	[TUnitName("Borland.Vcl.DBCommon")]
	public enum IDENTIFIEROption : byte {
		idKeepQuotes,
		idMixCase,
		idMakeLowerCase,
		idMakeUpperCase
	}

	/// <summary>
	/// Each flag is 1 shifted left by the matching TColumnValue ordinal, so cvTitleFont (ordinal 8)
	/// is 256 and cvColor | cvFont is 5. Both enums must gain members together, and ushort leaves
	/// room for 16 flags.
	/// </summary>
	[Serializable, Flags, TUnitName("Borland.Vcl.DBGrids"), TSetElementType(typeof(TColumnValue))]
	public enum TColumnValues : ushort {
		cvColor = 1,
		cvWidth = 2,
		cvFont = 4,
		cvAlignment = 8,
		cvReadOnly = 16,
		cvTitleColor = 32,
		cvTitleCaption = 64,
		cvTitleAlignment = 128,
		cvTitleFont = 256,
		cvImeMode = 512,
		cvImeName = 1024
	}

	[TUnitName("Borland.Vcl.DBGrids")]
	public enum TColumnValue : byte {
		cvColor,
		cvWidth,
		cvFont,
		cvAlignment,
		cvReadOnly,
		cvTitleColor,
		cvTitleCaption,
		cvTitleAlignment,
		cvTitleFont,
		cvImeMode,
		cvImeName
	}

	[TUnitName("Borland.Vcl.DBGrids")]
	public enum TColumnButtonStyle : byte {
		cbsAuto,
		cbsEllipsis,
		cbsNone
	}

	[TUnitName("Borland.Vcl.Db")]
	public enum TAutoRefreshFlag : byte {
		arNone,
		arAutoInc,
		arDefault
	}

	/// <summary>
	/// Members count up from ftBlob = 15 to ftWideMemo = 39, matching the subrange attribute; they
	/// must keep TFieldType's numbers, and a member added after ftWideMemo would be 40, outside the
	/// declared range.
	/// </summary>
	[TSubrange, TUInt32SubrangeAttribute(15u, 39u, typeof(TFieldType)), TUnitName("Borland.Vcl.Db")]
	public enum TBlobType : byte {
		ftBlob = 15,
		ftMemo,
		ftGraphic,
		ftFmtMemo,
		ftParadoxOle,
		ftDBaseOle,
		ftTypedBinary,
		ftCursor,
		ftFixedChar,
		ftWideString,
		ftLargeint,
		ftADT,
		ftArray,
		ftReference,
		ftDataSet,
		ftOraBlob,
		ftOraClob,
		ftVariant,
		ftInterface,
		ftIDispatch,
		ftGuid,
		ftTimeStamp,
		ftFMTBcd,
		ftFixedWideChar,
		ftWideMemo
	}

	[TUnitName("Borland.Vcl.Db")]
	public enum TBlobStreamMode : byte {
		bmRead,
		bmWrite,
		bmReadWrite
	}

	[TUnitName("Borland.Vcl.Db")]
	public enum TBookmarkFlag : byte {
		bfCurrent,
		bfBOF,
		bfEOF,
		bfInserted
	}

	/// <summary>
	/// ltUnspecified is 0, so a zero-initialized field of this type reads as unspecified.
	/// </summary>
	[TUnitName("Borland.Vcl.ADODB")]
	public enum TADOLockType : byte {
		ltUnspecified,
		ltReadOnly,
		ltPessimistic,
		ltOptimistic,
		ltBatchOptimistic
	}

	[TUnitName("Borland.Vcl.ADODB")]
	public enum TAffectRecords : byte {
		arCurrent,
		arFiltered,
		arAll,
		arAllChapters
	}

	/// <summary>
	/// cmdUnknown is 0, so it is the value of an unset field; cmdTableDirect is 5.
	/// </summary>
	[TUnitName("Borland.Vcl.ADODB")]
	public enum TCommandType : byte {
		cmdUnknown,
		cmdText,
		cmdTable,
		cmdStoredProc,
		cmdFile,
		cmdTableDirect
	}
}
