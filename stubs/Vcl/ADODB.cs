// Stand-in for VCL.NET's ADO components (Borland.Vcl.ADODB) and their base TCustomConnection
// (Borland.Vcl.Db): TADOConnection, TCustomADODataSet, TADOTable, TADOCommand, TParameter and the
// ADODB unit's functions. Jet is not rebuilt: TADOConnection takes the Data Source of its
// connection string (Provider=Microsoft.Jet.OLEDB.4.0;Data Source="<dir>\Database.mdb";...) and
// keeps that file as a System.Data DataSet in XML with its schema; an ADO data set works on the
// DataTable of that name, and a post or delete writes the file. ADO's COM objects (commands,
// parameters) are made through COM as ADO makes them. Called members only.
namespace Borland.Vcl
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.ComponentModel;
	using global::System.Data;
	using global::System.Data.Common;
	using global::System.Runtime.InteropServices;
	using Borland.Delphi;
	using Borland.Vcl.Units;
	using DelphiSystem = Borland.Delphi.Units.System;

	/// <summary>A connection and the data sets (its clients) told when it connects or disconnects.</summary>
	public class TCustomConnection : Component
	{
		protected internal bool Disposed_;
		private readonly List<KeyValuePair<object, TConnectChangeEvent>> FClients = new List<KeyValuePair<object, TConnectChangeEvent>>();
		private TNotifyEvent FAfterConnect, FAfterDisconnect, FBeforeConnect, FBeforeDisconnect;

		public TCustomConnection(Component AOwner) { TComponentHelper.Create(this, AOwner); }

		public class ClassFactory : ClassMetaType
		{
			public static ClassFactory Instance = new ClassFactory();
			public ClassFactory() { FInstanceTypeHandle = typeof(TCustomConnection).TypeHandle; }
			public virtual object CreateInstance(Component AOwner) { return new TCustomConnection(AOwner); }
		}

		public new virtual void Dispose()
		{
			if (!Disposed_)
			{
				Destroying();
				Close();
				ClearRefs();
				base.Dispose();
				Disposed_ = true;
			}
		}

		protected internal void Destroying() { TComponentHelper.Destroying(this); }

		/// <summary>Lets go of the client data sets.</summary>
		protected internal void ClearRefs()
		{
			foreach (KeyValuePair<object, TConnectChangeEvent> C in FClients.ToArray())
				if (C.Key is TCustomADODataSet) ((TCustomADODataSet)C.Key).Connection = null;
			FClients.Clear();
		}

		[Browsable(true)]
		[DefaultValue(false)]
		public bool Connected
		{
			get { return GetConnected(); }
			set { if (value) Open(); else Close(); }
		}

		public void Open()
		{
			if (GetConnected()) return;
			if (FBeforeConnect != null) FBeforeConnect(this);
			DoConnect();
			SendConnectEvent(true);
			if (FAfterConnect != null) FAfterConnect(this);
		}

		public void Close()
		{
			if (!GetConnected()) return;
			if (FBeforeDisconnect != null) FBeforeDisconnect(this);
			SendConnectEvent(false);
			DoDisconnect();
			if (FAfterDisconnect != null) FAfterDisconnect(this);
		}

		private void SendConnectEvent(bool Connecting)
		{
			foreach (KeyValuePair<object, TConnectChangeEvent> C in FClients.ToArray())
				if (C.Value != null) C.Value(this, Connecting);
		}

		protected internal virtual void DoConnect() { }
		protected internal virtual void DoDisconnect() { }
		protected internal virtual bool GetConnected() { return false; }

		protected internal virtual void RegisterClient(object Client, [DefaultParameterValue(null)] TConnectChangeEvent Event)
		{
			FClients.Add(new KeyValuePair<object, TConnectChangeEvent>(Client, Event));
		}

		protected internal virtual void UnRegisterClient(object Client)
		{
			FClients.RemoveAll(C => C.Key == Client);
		}

		public TNotifyEvent get_AfterConnect() { return FAfterConnect; }
		public void set_AfterConnect(TNotifyEvent Value) { FAfterConnect = Value; }
		public event TNotifyEvent AfterConnect { add { FAfterConnect = value; } remove { if (FAfterConnect == value) FAfterConnect = null; } }
		public TNotifyEvent get_AfterDisconnect() { return FAfterDisconnect; }
		public void set_AfterDisconnect(TNotifyEvent Value) { FAfterDisconnect = Value; }
		public event TNotifyEvent AfterDisconnect { add { FAfterDisconnect = value; } remove { if (FAfterDisconnect == value) FAfterDisconnect = null; } }
		public TNotifyEvent get_BeforeConnect() { return FBeforeConnect; }
		public void set_BeforeConnect(TNotifyEvent Value) { FBeforeConnect = Value; }
		public event TNotifyEvent BeforeConnect { add { FBeforeConnect = value; } remove { if (FBeforeConnect == value) FBeforeConnect = null; } }
		public TNotifyEvent get_BeforeDisconnect() { return FBeforeDisconnect; }
		public void set_BeforeDisconnect(TNotifyEvent Value) { FBeforeDisconnect = Value; }
		public event TNotifyEvent BeforeDisconnect { add { FBeforeDisconnect = value; } remove { if (FBeforeDisconnect == value) FBeforeDisconnect = null; } }
	}

	/// <summary>The database file named by the connection string, held as a DataSet while connected.</summary>
	public class TADOConnection : TCustomConnection
	{
		private string FConnectionString = "";
		private global::System.Data.DataSet FData;
		private string FFileName;

		public TADOConnection(Component AOwner) : base(AOwner) { }

		[Browsable(true)]
		public string ConnectionString { get { return FConnectionString; } set { FConnectionString = value ?? ""; } }

		/// <summary>Reads the file named by the connection string's Data Source, with its schema.</summary>
		protected internal override void DoConnect()
		{
			DbConnectionStringBuilder B = new DbConnectionStringBuilder();
			B.ConnectionString = FConnectionString;
			object Source;
			if (!B.TryGetValue("Data Source", out Source)) throw new EDatabaseError("The connection string names no Data Source");
			global::System.Data.DataSet D = new global::System.Data.DataSet();
			D.ReadXml(SysUtils.NativePath(Convert.ToString(Source)), XmlReadMode.ReadSchema);
			FFileName = SysUtils.NativePath(Convert.ToString(Source));
			FData = D;
		}

		protected internal override void DoDisconnect() { FData = null; }
		protected internal override bool GetConnected() { return FData != null; }

		/// <summary>The table of that name, connecting first.</summary>
		internal DataTable GetTable(string TableName)
		{
			Open();
			DataTable T = FData.Tables[TableName];
			if (T == null) throw new EDatabaseError("Table '" + TableName + "' is not in " + FFileName);
			return T;
		}

		/// <summary>Writes the tables back to the file.</summary>
		internal void Save()
		{
			FData.WriteXml(FFileName, XmlWriteMode.WriteSchema);
			FData.AcceptChanges();
		}
	}

	/// <summary>An ADO data set: its rows come from a table of its connection's file.</summary>
	public class TCustomADODataSet : TDataSet
	{
		private TADOConnection FConnection;

		public TCustomADODataSet(Component AOwner) : base(AOwner) { }

		protected override void Dispose(bool Disposing)
		{
			if (Disposing) Connection = null;
			base.Dispose(Disposing);
		}

		[Browsable(true)]
		public TADOConnection Connection
		{
			get { return FConnection; }
			set
			{
				if (value == FConnection) return;
				if (FConnection != null) FConnection.UnRegisterClient(this);
				FConnection = value;
				if (value != null) value.RegisterClient(this, ConnectChange);
			}
		}

		/// <summary>A data set closes with its connection.</summary>
		private void ConnectChange(object Sender, bool Connecting)
		{
			if (!Connecting) Close();
		}

		/// <summary>The name of the table to open.</summary>
		protected internal virtual string GetTableName()
		{
			Db.DatabaseError(DelphiSystem.LoadResString(typeof(ADOConst), "Borland.Vcl.ADOConst:SMissingCommandText"), this);
			return null;
		}

		protected internal override DataTable InternalOpen()
		{
			if (FConnection == null) Db.DatabaseError(DelphiSystem.LoadResString(typeof(ADOConst), "Borland.Vcl.ADOConst:SMissingConnection"), this);
			return FConnection.GetTable(GetTableName());
		}

		protected internal override void InternalSave() { FConnection.Save(); }

		/// <summary>Reads the rows again, as a new recordset: the cursor goes to the first.</summary>
		public void Requery(TExecuteOptions Options) { Reopen(); }
	}

	public class TADOTable : TCustomADODataSet
	{
		private string FTableName = "";

		public TADOTable(Component AOwner) : base(AOwner) { }

		[Browsable(true)]
		public string TableName { get { return FTableName; } set { CheckInactive(); FTableName = value ?? ""; } }

		protected internal override string GetTableName()
		{
			return FTableName != "" ? FTableName : base.GetTableName();
		}
	}

	/// <summary>An ADO command, over ADO's Command object.</summary>
	public class TADOCommand : Component
	{
		private static readonly Guid CLSID_Command = new Guid("00000507-0000-0010-8000-00AA006D2EA4");
		/// <summary>ADO's CommandTypeEnum for each TCommandType.</summary>
		private static readonly uint[] CommandTypeValues = { 8, 1, 2, 4, 256, 512 };
		private _Command FCommandObject;
		private string FCommandText = "";
		private TCommandType FCommandType = TCommandType.cmdText;
		private int FConnectionFlags;

		[Browsable(false)]
		public _Command CommandObject
		{
			get
			{
				if (FCommandObject == null) FCommandObject = (_Command)ADODB.CreateADOObject(CLSID_Command);
				return FCommandObject;
			}
		}

		[Browsable(true)]
		public string CommandText { get { return FCommandText; } set { FCommandText = value ?? ""; } }
		[Browsable(true)]
		public TCommandType CommandType { get { return FCommandType; } set { FCommandType = value; } }

		/// <summary>Sets or clears one of the flags that say what the command is doing with its connection.</summary>
		protected internal void SetConnectionFlag(int Flag, bool Value)
		{
			if (Value) FConnectionFlags |= Flag; else FConnectionFlags &= ~Flag;
		}

		/// <summary>Gives the command object the text and type to run.</summary>
		protected internal void Initialize(bool DoParseSQL)
		{
			CommandObject.CommandText = FCommandText;
			CommandObject.CommandType = CommandTypeValues[(int)FCommandType];
		}
	}

	/// <summary>A parameter of an ADO command, over ADO's Parameter object.</summary>
	public class TParameter : TCollectionItem
	{
		internal _Parameter FParameter;
		private string FName = "";
		private object FValue;

		public TParameter(TCollection Collection) : base(Collection) { }

		[Browsable(true)]
		public string Name
		{
			get { return FParameter != null ? FParameter.Name : FName; }
			set { FName = value ?? ""; if (FParameter != null) FParameter.Name = FName; }
		}

		[Browsable(true)]
		public object Value
		{
			get { return FValue; }
			set { FValue = value; if (FParameter != null) FParameter.Value = ADODB.VariantToOleVarData(value); }
		}

		/// <summary>The ADO Parameter object, made when first asked for.</summary>
		[Browsable(false)]
		public _Parameter ParameterObject
		{
			get
			{
				if (FParameter == null) FParameter = ((TParameters)Collection).Create_Parameter(Name, TFieldType.ftUnknown, TParameterDirection.pdInput, 0);
				return FParameter;
			}
		}

		public bool IsEqual(TParameter Value)
		{
			return SysUtils.CompareText(Name, Value.Name) == 0 && Equals(FValue, Value.FValue);
		}

		public override void Assign(MarshalByRefObject Source)
		{
			TParameter P = Source as TParameter;
			if (P == null) { base.Assign(Source); return; }
			Name = P.Name;
			Value = P.Value;
		}
	}

	/// <summary>ADO's ParameterDirectionEnum for each TParameterDirection.</summary>
	internal static class DirectionMappings
	{
		internal static readonly uint[] ValidDirectionValues = { 0, 1, 2, 3, 4 };
	}
}

namespace Borland.Vcl.Units
{
	using global::System;
	using global::System.Runtime.InteropServices;
	using Borland.Delphi;
	using Borland.Vcl;

	public sealed class ADODB
	{
		/// <summary>The variant for a parameter left out: varError with DISP_E_PARAMNOTFOUND.</summary>
		public static readonly object EmptyParam = new ErrorWrapper(unchecked((int)0x80020004));

		/// <summary>ADO's DataTypeEnum for each TFieldType, in TFieldType's order.</summary>
		public static readonly uint[] DataTypeValues =
		{
			0, 200, 2, 3, 18, 11, 5, 6, 131, 133, 134, 7, 128, 204, 3, 205, 201, 205, 201, 205, 205, 205, 0, 129, 202,
			20, 132, 12, 132, 136, 205, 201, 12, 13, 9, 72, 135, 131, 130, 203, 135, 0
		};

		/// <summary>Makes an ADO COM object; an ADO that is not installed gives SADOCreateError.</summary>
		public static object CreateADOObject(Guid ClassID)
		{
			try { return Activator.CreateInstance(Type.GetTypeFromCLSID(ClassID, true)); }
			catch (COMException) { throw new EDatabaseError(Borland.Delphi.Units.System.LoadResString(typeof(ADOConst), "Borland.Vcl.ADOConst:SADOCreateError")); }
		}

		public static string ExtractFieldName(string Fields, ref int Pos) { return Db.ExtractFieldName(Fields, ref Pos); }

		/// <summary>A variant as a VARIANT record: its type code and the value's bits at offset 8.</summary>
		public static TOleVarData VariantToOleVarData(object Value)
		{
			TOleVarData D = new TOleVarData();
			D.VT = (short)Variants.VarType(Value);
			if (Value is ErrorWrapper) D.lVal = ((ErrorWrapper)Value).ErrorCode;
			else if (Value is TDateTime) D.vDate = BitConverter.DoubleToInt64Bits((TDateTime)Value);
			else if (Value is Currency) D.cyVal = ((Currency)Value).ToOACurrency();
			else if (Value is string) { D.VT = 8; D.bStrVal = Marshal.StringToBSTR((string)Value); }
			else if (Value is bool) D.vBool = (bool)Value;
			else if (Value is double) D.dblVal = BitConverter.DoubleToInt64Bits((double)Value);
			else if (Value is float) D.fltVal = (float)Value;
			else if (Value is IConvertible && !(Value is DBNull)) D.int64Val = Convert.ToInt64(Value);
			return D;
		}
	}
}
