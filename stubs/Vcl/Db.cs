// Stand-in for the data access core of VCL.NET's Db unit (Borland.Vcl): TDataSet, TField and the
// field classes the layouts name, TFields, TDataSource, TDataLink, TDetailDataLink, TNamedItem,
// TDefCollection, TParams and EDatabaseError. Jet and ADO are not rebuilt: a data set works on
// one System.Data.DataTable that its descendant opens (ADODB.cs), on the rows of that table, in
// the table's order. Field values are read from and written to the rows for real; Post and Delete
// have the descendant save the table. A data set tells its data sources, and they their data
// links, of every change, as VCL's DataEvent does. Called members only.
namespace Borland.Vcl
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.ComponentModel;
	using global::System.Globalization;
	using global::System.Runtime.InteropServices;
	using Borland.Delphi;
	using Borland.Vcl.Units;
	using DelphiSystem = Borland.Delphi.Units.System;
	using DataColumn = global::System.Data.DataColumn;
	using DataRow = global::System.Data.DataRow;
	using DataRowState = global::System.Data.DataRowState;
	using DataTable = global::System.Data.DataTable;

	public class EDatabaseError : Exception { public EDatabaseError(string Msg) : base(Msg) { } }

	public delegate void TDataSetNotifyEvent(TDataSet DataSet);
	public delegate void TFieldNotifyEvent(TField Sender);
	public delegate void TDataChangeEvent(object Sender, TField Field);
	public delegate void TFieldSetTextEvent(TField Sender, string Text);

	/// <summary>The screen as the database layer sees it; the program calls none of its members.</summary>
	public interface IDBScreen { }

	// ---- fields ----

	public class TField : Component
	{
		private TDataSet FDataSet;
		private string FFieldName = "";
		private string FDisplayLabel = "";
		private TFieldType FDataType;
		private TFieldKind FFieldKind = TFieldKind.fkData;
		private TAlignment FAlignment;
		private int FSize, FDisplayWidth;
		private bool FReadOnly, FVisible = true;
		/// <summary>The table column the field is bound to while its data set is open.</summary>
		internal DataColumn FColumn;

		public event TFieldNotifyEvent OnChange;
		private TFieldSetTextEvent FOnSetText;
		/// <summary>Takes the text a control gives the field instead of the field's own conversion.</summary>
		public event TFieldSetTextEvent OnSetText { add { FOnSetText = value; } remove { if (FOnSetText == value) FOnSetText = null; } }
		public TFieldSetTextEvent get_OnSetText() { return FOnSetText; }

		public TField(Component AOwner) { TComponentHelper.Create(this, AOwner); }

		public class FieldFactory : ClassMetaType
		{
			public static FieldFactory Instance = new FieldFactory();
			public FieldFactory() { FInstanceTypeHandle = typeof(TField).TypeHandle; }
			public virtual object Create(Component AOwner) { return new TField(AOwner); }

			/// <summary>A plain field has no size.</summary>
			protected internal virtual void CheckTypeSize(int Value)
			{
				if (Value != 0) Db.DatabaseError(DelphiSystem.LoadResString(typeof(DBConsts), DBConsts.SInvalidFieldSize), null);
			}
		}

		protected override void Dispose(bool Disposing)
		{
			if (Disposing && FDataSet != null)
			{
				FDataSet.Close();
				FDataSet.FFields.FList.Remove(this);
				FDataSet = null;
			}
			base.Dispose(Disposing);
		}

		/// <summary>A field written inside its data set's object in a layout belongs to that data set.</summary>
		public void SetParentComponent(Component Value)
		{
			if (Value is TDataSet) DataSet = (TDataSet)Value;
		}

		public void FreeNotification(Component AComponent) { TComponentHelper.FreeNotification(this, AComponent); }

		// ---- properties ----

		[Browsable(false)]
		public TDataSet DataSet
		{
			get { return FDataSet; }
			set
			{
				if (value == FDataSet) return;
				if (FDataSet != null) { FDataSet.CheckInactive(); FDataSet.FFields.FList.Remove(this); }
				if (value != null) { value.CheckInactive(); value.FFields.FList.Add(this); }
				FDataSet = value;
			}
		}

		[Browsable(true)]
		public string FieldName { get { return FFieldName; } set { FFieldName = value ?? ""; } }
		[Browsable(false)]
		public string FullName { get { return FFieldName; } }
		[Browsable(true)]
		public string DisplayLabel { get { return FDisplayLabel != "" ? FDisplayLabel : FFieldName; } set { FDisplayLabel = value ?? ""; PropertyChanged(true); } }
		[Browsable(false)]
		public string DisplayName { get { return DisplayLabel; } }
		[Browsable(true)]
		public int DisplayWidth { get { return FDisplayWidth > 0 ? FDisplayWidth : GetDefaultWidth(); } set { FDisplayWidth = value; PropertyChanged(true); } }
		[Browsable(true)]
		public bool Visible { get { return FVisible; } set { if (FVisible != value) { FVisible = value; PropertyChanged(true); } } }
		[Browsable(true)]
		public bool ReadOnly { get { return FReadOnly; } set { FReadOnly = value; PropertyChanged(false); } }
		[Browsable(true)]
		public string EditMask { get; set; }
		[Browsable(false)]
		public TFieldType DataType { get { return FDataType; } }
		[Browsable(true)]
		public TFieldKind FieldKind { get { return FFieldKind; } set { FFieldKind = value; } }
		/// <summary>The field of the data set whose value a lookup field looks up.</summary>
		[Browsable(true)]
		public string KeyFields { get; set; }

		[Browsable(true)]
		public TAlignment Alignment
		{
			get { return FAlignment; }
			set { if (FAlignment != value) { FAlignment = value; PropertyChanged(false); } }
		}

		/// <summary>The size can change only while the data set is closed, and the field class decides which sizes it takes.</summary>
		[Browsable(true)]
		public int Size
		{
			get { return FSize; }
			set
			{
				if (FDataSet != null) FDataSet.CheckInactive();
				for (Type T = GetType(); ; T = T.BaseType)
				{
					FieldFactory F = ClassMetaType.Of(T) as FieldFactory;
					if (F != null) { F.CheckTypeSize(value); break; }
				}
				FSize = value;
			}
		}

		[Browsable(false)]
		public int DataSize { get { return GetDataSize(); } }
		[Browsable(false)]
		public bool CanModify { get { return !FReadOnly && FDataSet != null && FDataSet.CanModify; } }
		[Browsable(false)]
		public bool IsNull { get { object V; return !GetData(out V, true); } }
		protected internal bool IsManaged { get { return FDataSet == null || FDataSet.IsManaged; } }

		protected internal void SetDataType(TFieldType Value) { FDataType = Value; }

		/// <summary>Tells the data set's controls that a display property changed.</summary>
		protected internal void PropertyChanged(bool LayoutAffected)
		{
			if (FDataSet != null && FDataSet.Active) FDataSet.DataEvent(LayoutAffected ? TDataEvent.deLayoutChange : TDataEvent.deDataSetChange, null);
		}

		protected internal void Change() { if (OnChange != null) OnChange(this); }

		protected internal Exception AccessError(string TypeName)
		{
			return new EDatabaseError(SysUtils.Format(DelphiSystem.LoadResString(typeof(DBConsts), DBConsts.SFieldAccessError), new object[] { DisplayName, TypeName }));
		}

		// ---- the value, through the data set ----

		/// <summary>The field's value in the active record; false when it is null.</summary>
		protected internal bool GetData(out object Value, bool NativeFormat)
		{
			if (FDataSet == null) Db.DatabaseErrorFmt(DelphiSystem.LoadResString(typeof(DBConsts), DBConsts.SDataSetMissing), new object[] { DisplayName }, null);
			Value = FDataSet.GetFieldValue(this);
			return Value != null;
		}

		protected internal void SetData(object Value, bool NativeFormat)
		{
			if (FDataSet == null) Db.DatabaseErrorFmt(DelphiSystem.LoadResString(typeof(DBConsts), DBConsts.SDataSetMissing), new object[] { DisplayName }, null);
			FDataSet.SetFieldValue(this, Value);
		}

		/// <summary>The value in native form in Buffer: a currency as its OLE CY integer, bytes as they are.</summary>
		protected internal bool GetData(IntPtr Buffer, bool NativeFormat)
		{
			object V;
			if (!GetData(out V, NativeFormat)) return false;
			if (V is byte[]) Marshal.Copy((byte[])V, 0, Buffer, global::System.Math.Min(((byte[])V).Length, DataSize));
			else if (V is Currency || V is decimal) Marshal.WriteInt64(Buffer, decimal.ToOACurrency(V is Currency ? (decimal)(Currency)V : (decimal)V));
			else throw AccessError("Buffer");
			return true;
		}

		protected internal void SetData(IntPtr Buffer, bool NativeFormat)
		{
			if (FDataType == TFieldType.ftBCD || FDataType == TFieldType.ftCurrency) { SetData(Currency.FromOACurrency(Marshal.ReadInt64(Buffer)), NativeFormat); return; }
			byte[] B = new byte[DataSize];
			Marshal.Copy(Buffer, B, 0, B.Length);
			SetData(B, NativeFormat);
		}

		protected internal virtual void CopyData(nint Source, nint Dest)
		{
			for (int I = 0; I < DataSize; I++) Marshal.WriteByte(Dest, I, Marshal.ReadByte(Source, I));
		}

		protected internal virtual int GetDataSize() { return 0; }
		protected internal virtual int GetDefaultWidth() { return 10; }

		public virtual void Clear() { SetData(null, true); }

		/// <summary>Any character may be typed into a field; into a numeric one only a sign or a digit.</summary>
		public virtual bool IsValidChar(char InputChar)
		{
			return !(this is TNumericField) || InputChar == '+' || InputChar == '-' || (InputChar >= '0' && InputChar <= '9');
		}

		// Each field class converts the value it holds; what it does not hold it refuses.
		protected internal virtual bool GetAsBoolean() { throw AccessError("Boolean"); }
		protected internal virtual void SetAsBoolean(bool Value) { throw AccessError("Boolean"); }
		protected internal virtual TDateTime GetAsDateTime() { throw AccessError("DateTime"); }
		protected internal virtual void SetAsDateTime(TDateTime Value) { throw AccessError("DateTime"); }
		protected internal virtual double GetAsFloat() { throw AccessError("Float"); }
		protected internal virtual void SetAsFloat(double Value) { throw AccessError("Float"); }
		protected internal virtual Currency GetAsCurrency() { throw AccessError("Currency"); }
		protected internal virtual void SetAsCurrency(Currency Value) { throw AccessError("Currency"); }
		protected internal virtual TBcd GetAsBCD() { throw AccessError("BCD"); }
		protected internal virtual void SetAsBCD(TBcd Value) { throw AccessError("BCD"); }
		protected internal virtual int GetAsInteger() { throw AccessError("Integer"); }
		protected internal virtual void SetAsInteger(int Value) { throw AccessError("Integer"); }
		protected internal virtual void SetAsString(string Value) { throw AccessError("String"); }
		protected internal virtual void SetVarValue([Variant] object Value) { throw AccessError("Variant"); }

		/// <summary>A field without a text form shows its class, as "(Bytes)".</summary>
		protected internal virtual string GetAsString()
		{
			string N = GetType().Name;
			return "(" + N.Substring(1, N.Length - (N.EndsWith("Field") ? 6 : 1)) + ")";
		}

		protected internal virtual byte[] GetAsByteArray()
		{
			object V;
			return GetData(out V, true) ? (byte[])V : null;
		}

		protected internal virtual void SetAsByteArray(byte[] Value) { SetData(Value, true); }

		[return: Variant]
		protected internal virtual object GetAsVariant()
		{
			object V;
			return GetData(out V, true) ? V : Variants.Null();
		}

		/// <summary>Null or Unassigned clears the field; another value goes to the field class.</summary>
		protected internal void SetAsVariant([Variant] object Value)
		{
			if (Variants.VarIsNull(Value) || Variants.VarIsClear(Value)) Clear();
			else SetVarValue(Value);
		}

		protected internal virtual void GetText(ref string Text, bool DisplayText) { Text = GetAsString(); }
		protected internal virtual void SetText(string Value) { SetAsString(Value); }

		[Browsable(false)]
		public object Value { get { return GetAsVariant(); } set { SetAsVariant(value); } }
		[Browsable(false)]
		public bool AsBoolean { get { return GetAsBoolean(); } set { SetAsBoolean(value); } }
		[Browsable(false)]
		public TDateTime AsDateTime { get { return GetAsDateTime(); } set { SetAsDateTime(value); } }
		[Browsable(false)]
		public int AsInteger { get { return GetAsInteger(); } set { SetAsInteger(value); } }
		[Browsable(false)]
		public string AsString { get { return GetAsString(); } set { SetAsString(value); } }
		[Browsable(false)]
		public string Text { get { string S = ""; GetText(ref S, false); return S; } set { if (FOnSetText != null) FOnSetText(this, value); else SetText(value); } }
		[Browsable(false)]
		public string DisplayText { get { string S = ""; GetText(ref S, true); return S; } }
	}

	public class TStringField : TField
	{
		public TStringField(Component AOwner) : base(AOwner) { SetDataType(TFieldType.ftString); Size = 20; }

		public class StringFieldFactory : FieldFactory
		{
			public StringFieldFactory() { FInstanceTypeHandle = typeof(TStringField).TypeHandle; }
			public override object Create(Component AOwner) { return new TStringField(AOwner); }
			protected internal override void CheckTypeSize(int Value)
			{
				if (Value < 0) Db.DatabaseError(DelphiSystem.LoadResString(typeof(DBConsts), DBConsts.SInvalidFieldSize), null);
			}
		}

		[Browsable(false)]
		public new string Value { get { return GetAsString(); } set { SetAsString(value); } }
		/// <summary>Whether the text has a fixed length (CHAR rather than VARCHAR).</summary>
		[Browsable(true)]
		public bool FixedChar { get; set; }
		protected internal override int GetDataSize() { return Size + 1; }
		protected internal override int GetDefaultWidth() { return Size; }
		protected internal override string GetAsString() { object V; return GetData(out V, true) ? Convert.ToString(V) : ""; }
		protected internal override void SetAsString(string Value) { SetData(Value, true); }
		protected internal override void SetVarValue([Variant] object Value) { SetAsString(Variants.VarToStr(Value)); }
	}

	public class TWideStringField : TStringField
	{
		public TWideStringField(Component AOwner) : base(AOwner) { SetDataType(TFieldType.ftWideString); }
		protected internal override int GetDataSize() { return (Size + 1) * 2; }
	}

	/// <summary>A memo: text of any length.</summary>
	public class TMemoField : TField
	{
		public TMemoField(Component AOwner) : base(AOwner) { SetDataType(TFieldType.ftMemo); }

		[Browsable(false)]
		public new string Value { get { return GetAsString(); } set { SetAsString(value); } }
		protected internal override string GetAsString() { object V; return GetData(out V, true) ? Convert.ToString(V) : ""; }
		protected internal override void SetAsString(string Value) { SetData(Value, true); }
		protected internal override void SetVarValue([Variant] object Value) { SetAsString(Variants.VarToStr(Value)); }
	}

	public class TIntegerField : TNumericField
	{
		public TIntegerField(Component AOwner) : base(AOwner) { SetDataType(TFieldType.ftInteger); }

		[Browsable(false)]
		public new int Value { get { return GetAsInteger(); } set { SetAsInteger(value); } }
		protected internal override int GetDataSize() { return 4; }
		protected internal override int GetAsInteger() { object V; return GetData(out V, true) ? Convert.ToInt32(V) : 0; }
		protected internal override void SetAsInteger(int Value) { SetData(Value, true); }
		protected internal override string GetAsString() { object V; return GetData(out V, true) ? Convert.ToInt32(V).ToString(CultureInfo.CurrentCulture) : ""; }

		protected internal override void SetAsString(string Value)
		{
			if (string.IsNullOrEmpty(Value)) { Clear(); return; }
			int I;
			if (!int.TryParse(Value, NumberStyles.Integer, CultureInfo.CurrentCulture, out I))
				Db.DatabaseErrorFmt(DelphiSystem.LoadResString(typeof(DBConsts), DBConsts.SInvalidIntegerValue), new object[] { Value, DisplayName }, null);
			SetAsInteger(I);
		}

		protected internal override void SetVarValue([Variant] object Value) { SetAsInteger(Convert.ToInt32(Value)); }
	}

	public class TSmallintField : TIntegerField
	{
		public TSmallintField(Component AOwner) : base(AOwner) { SetDataType(TFieldType.ftSmallint); }
		protected internal override int GetDataSize() { return 2; }
	}

	/// <summary>A number the database gives each new row.</summary>
	public class TAutoIncField : TIntegerField
	{
		public TAutoIncField(Component AOwner) : base(AOwner) { SetDataType(TFieldType.ftAutoInc); }
	}

	public class TBooleanField : TField
	{
		public TBooleanField(Component AOwner) : base(AOwner) { SetDataType(TFieldType.ftBoolean); }

		[Browsable(false)]
		public new bool Value { get { return GetAsBoolean(); } set { SetAsBoolean(value); } }
		protected internal override int GetDataSize() { return 2; }
		protected internal override bool GetAsBoolean() { object V; return GetData(out V, true) && Convert.ToBoolean(V); }
		protected internal override void SetAsBoolean(bool Value) { SetData(Value, true); }

		private static string TextOf(bool Value)
		{
			return DelphiSystem.LoadResString(typeof(DBConsts), Value ? DBConsts.STextTrue : DBConsts.STextFalse);
		}

		protected internal override string GetAsString() { object V; return GetData(out V, true) ? TextOf(Convert.ToBoolean(V)) : ""; }

		/// <summary>Takes the true or the false text, in any case.</summary>
		protected internal override void SetAsString(string Value)
		{
			if (string.IsNullOrEmpty(Value)) Clear();
			else if (SysUtils.CompareText(Value, TextOf(true)) == 0) SetAsBoolean(true);
			else if (SysUtils.CompareText(Value, TextOf(false)) == 0) SetAsBoolean(false);
			else Db.DatabaseErrorFmt(DelphiSystem.LoadResString(typeof(DBConsts), DBConsts.SInvalidBoolValue), new object[] { Value, DisplayName }, null);
		}

		protected internal override void SetVarValue([Variant] object Value) { SetAsBoolean(Convert.ToBoolean(Value)); }
	}

	public class TDateTimeField : TField
	{
		public TDateTimeField(Component AOwner) : base(AOwner) { SetDataType(TFieldType.ftDateTime); }

		[Browsable(false)]
		public new TDateTime Value { get { return GetAsDateTime(); } set { SetAsDateTime(value); } }
		protected internal override int GetDataSize() { return 8; }
		protected internal override TDateTime GetAsDateTime() { object V; return GetData(out V, true) ? Variants.VarToDateTime(V) : new TDateTime(0); }
		protected internal override void SetAsDateTime(TDateTime Value) { SetData(Value, true); }
		protected internal override string GetAsString() { object V; return GetData(out V, true) ? SysUtils.DateTimeToStr(Variants.VarToDateTime(V)) : ""; }

		[return: Variant]
		protected internal override object GetAsVariant() { object V; return GetData(out V, true) ? (object)Variants.VarToDateTime(V) : Variants.Null(); }
		protected internal override void SetVarValue([Variant] object Value) { SetAsDateTime(Variants.VarToDateTime(Value)); }
	}

	/// <summary>A field whose value is a data set of its own (a nested table); the files here hold none.</summary>
	public class TDataSetField : TField
	{
		public TDataSetField(Component AOwner) : base(AOwner) { SetDataType(TFieldType.ftDataSet); }
		[Browsable(false)]
		public TDataSet NestedDataSet { get; set; }
	}

	/// <summary>The fields of a data set as a list of their names, each with its field as the object.</summary>
	public class TFieldList : TStringList
	{
		public new TField this[int Index] { get { return (TField)get_Objects(Index); } }
	}

	/// <summary>The fields of a data set, in their order.</summary>
	public class TFields
	{
		internal readonly List<TField> FList = new List<TField>();

		public int Count { get { return FList.Count; } }

		public TField FindField(string FieldName)
		{
			foreach (TField F in FList) if (SysUtils.CompareText(F.FieldName, FieldName) == 0) return F;
			return null;
		}
	}

	// ---- the data set ----

	/// <summary>
	/// A data set over the rows of a DataTable. The cursor is an index into the list of rows taken
	/// when the data set opens (a row being inserted stands in the list at its place until it is
	/// posted or cancelled; a row being edited keeps its new values apart until it is posted, so
	/// the table, which other data sets save, holds only posted values). Other data sets on the
	/// same table see posted rows after Requery, Refresh or Resync, as ADO's recordsets do.
	/// </summary>
	public class TDataSet : Component
	{
		private TDataSetState FState = TDataSetState.dsInactive;
		internal readonly TFields FFields;
		internal readonly List<TDataSource> FDataSources = new List<TDataSource>();
		private bool FDefaultFields, FModified, FBof = true, FEof = true;
		private DataTable FTable;
		internal readonly List<DataRow> FRows = new List<DataRow>();
		/// <summary>The cursor, -1 when there are no rows.</summary>
		internal int FCurrent = -1;
		/// <summary>The row the fields read: the cursor's, or the one a data link shows for the moment.</summary>
		internal int FDisplay = -1;
		/// <summary>The row being inserted; it enters the table when posted.</summary>
		private DataRow FNewRow;
		/// <summary>The values of the row being edited; they go into the row when posted.</summary>
		private object[] FBuffer;
		/// <summary>Bookmarks: each row's number in the order the data set first saw it.</summary>
		private readonly Dictionary<DataRow, int> FOrdinals = new Dictionary<DataRow, int>();
		private int FNextOrdinal;

		public event TDataSetNotifyEvent AfterInsert;
		public event TDataSetNotifyEvent AfterPost;

		public TDataSet(Component AOwner)
		{
			FFields = new TFields();
			TComponentHelper.Create(this, AOwner);
		}

		protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				Close();
				foreach (TDataSource S in FDataSources.ToArray()) S.DataSet = null;
				foreach (TField F in FFields.FList.ToArray()) F.DataSet = null;
			}
			base.Dispose(Disposing);
		}

		// ---- what a descendant gives ----

		/// <summary>The table the data set works on, opened.</summary>
		protected internal virtual DataTable InternalOpen() { throw new EDatabaseError(GetType().Name + " has no table to open"); }
		/// <summary>Makes the posted or deleted rows permanent.</summary>
		protected internal virtual void InternalSave() { }
		protected internal virtual void InternalClose() { }
		protected internal virtual void UpdateIndexDefs() { }

		// ---- state ----

		[Browsable(true)]
		[DefaultValue(false)]
		public bool Active
		{
			get { return FState != TDataSetState.dsInactive; }
			set { if (value != Active) { if (value) DoOpen(); else DoClose(); } }
		}

		public void Open() { Active = true; }
		public void Close() { Active = false; }

		[Browsable(false)]
		public TDataSetState State { get { return FState; } }
		[Browsable(false)]
		public bool Modified { get { return FModified; } }
		[Browsable(false)]
		public bool Eof { get { return FEof; } }
		[Browsable(false)]
		public bool Bof { get { return FBof; } }

		/// <summary>The fields, by name, as they are now.</summary>
		[Browsable(false)]
		public TFieldList FieldList
		{
			get
			{
				TFieldList L = new TFieldList();
				foreach (TField F in FFields.FList) L.AddObject(F.FullName, F);
				return L;
			}
		}

		/// <summary>Whether nested fields show as their own data sets; the tables here are flat.</summary>
		[Browsable(false)]
		public bool ObjectView { get { return false; } }
		/// <summary>This stand-in never stops telling the controls of changes.</summary>
		public bool ControlsDisabled() { return false; }
		[Browsable(false)]
		public bool DefaultFields { get { return FDefaultFields; } }
		/// <summary>The rows are kept as .NET objects, never in native record buffers.</summary>
		[Browsable(false)]
		public bool IsManaged { get { return true; } }
		/// <summary>The file behind the data set can always be written.</summary>
		[Browsable(false)]
		public bool CanModify { get { return true; } }
		[Browsable(false)]
		public bool IsUniDirectional { get { return false; } }
		/// <summary>Every row has its number (RecNo).</summary>
		public bool IsSequenced() { return true; }
		public bool IsEmpty() { return FRows.Count == 0; }

		[Browsable(false)]
		public int RecordCount { get { CheckActive(); return FRows.Count; } }

		[Browsable(false)]
		public int RecNo
		{
			get { return FState == TDataSetState.dsInactive ? 0 : FCurrent + 1; }
			set { CheckBrowseMode(); MoveCursor(value - 1, false, false); }
		}

		public void CheckActive()
		{
			if (!Active) Db.DatabaseError(DelphiSystem.LoadResString(typeof(DBConsts), DBConsts.SDataSetClosed), this);
		}

		public void CheckInactive()
		{
			if (Active) Db.DatabaseError(DelphiSystem.LoadResString(typeof(DBConsts), DBConsts.SDataSetOpen), this);
		}

		private void SetState(TDataSetState Value)
		{
			if (FState == Value) return;
			FState = Value;
			FModified = false;
			DataEvent(TDataEvent.deUpdateState, null);
		}

		/// <summary>Tells the data sources, and through them the data links, of a change.</summary>
		protected internal virtual void DataEvent(TDataEvent Event, object Info)
		{
			foreach (TDataSource S in FDataSources.ToArray()) S.DataEvent(Event, Info);
		}

		// ---- opening and closing ----

		private void DoOpen()
		{
			try
			{
				FTable = InternalOpen();
				if (FFields.Count == 0)
				{
					FDefaultFields = true;
					foreach (DataColumn C in FTable.Columns) CreateDefaultField(C);
				}
				foreach (TField F in FFields.FList)
				{
					F.FColumn = FTable.Columns[F.FieldName];
					if (F.FColumn == null) Db.DatabaseErrorFmt(DelphiSystem.LoadResString(typeof(DBConsts), DBConsts.SFieldNotFound), new object[] { F.DisplayName }, this);
				}
			}
			catch (Exception)
			{
				ReleaseFields();
				throw;
			}
			FOrdinals.Clear();
			LoadRows();
			FCurrent = FDisplay = FRows.Count > 0 ? 0 : -1;
			FBof = true;
			FEof = FRows.Count == 0;
			SetState(TDataSetState.dsBrowse);
			DataEvent(TDataEvent.deDataSetChange, null);
		}

		/// <summary>A field for a column, when the data set has no persistent fields.</summary>
		private void CreateDefaultField(DataColumn C)
		{
			TField F;
			if (C.DataType == typeof(int)) F = C.AutoIncrement ? new TAutoIncField(this) : new TIntegerField(this);
			else if (C.DataType == typeof(short)) F = new TSmallintField(this);
			else if (C.DataType == typeof(bool)) F = new TBooleanField(this);
			else if (C.DataType == typeof(DateTime)) F = new TDateTimeField(this);
			else if (C.DataType == typeof(string) && C.MaxLength > 0 && C.MaxLength <= 255) { F = new TWideStringField(this); F.Size = C.MaxLength; }
			else if (C.DataType == typeof(string)) F = new TMemoField(this);
			else
			{
				Db.DatabaseErrorFmt(DelphiSystem.LoadResString(typeof(DBConsts), DBConsts.SUnknownFieldType), new object[] { C.ColumnName }, this);
				return;
			}
			F.FieldName = C.ColumnName;
			F.DataSet = this;
		}

		private void DoClose()
		{
			if (FState == TDataSetState.dsEdit || FState == TDataSetState.dsInsert) Cancel();
			SetState(TDataSetState.dsInactive);
			InternalClose();
			ReleaseFields();
			FRows.Clear();
			FOrdinals.Clear();
			FCurrent = FDisplay = -1;
			FBof = FEof = true;
		}

		/// <summary>Unbinds the fields from the table; fields made for it go.</summary>
		private void ReleaseFields()
		{
			foreach (TField F in FFields.FList) F.FColumn = null;
			if (FDefaultFields)
			{
				foreach (TField F in FFields.FList.ToArray()) { F.DataSet = null; F.Dispose(); }
				FDefaultFields = false;
			}
			FTable = null;
		}

		/// <summary>Takes the table's rows; a row seen before keeps its bookmark, a new one gets the next.</summary>
		private void LoadRows()
		{
			FRows.Clear();
			foreach (DataRow R in FTable.Rows)
			{
				if (R.RowState == DataRowState.Deleted) continue;
				FRows.Add(R);
				if (!FOrdinals.ContainsKey(R)) FOrdinals[R] = ++FNextOrdinal;
			}
		}

		/// <summary>Rereads the rows and numbers them anew (a new recordset); the cursor goes to the first.</summary>
		protected internal void Reopen()
		{
			CheckBrowseMode();
			FOrdinals.Clear();
			FNextOrdinal = 0;
			LoadRows();
			MoveCursor(0, true, FRows.Count == 0, TDataEvent.deDataSetChange);
		}

		/// <summary>Rereads the rows, staying on the current one while it is still there.</summary>
		public void Resync(TResyncMode Mode)
		{
			CheckActive();
			DataRow Current = FCurrent >= 0 ? FRows[FCurrent] : null;
			LoadRows();
			int I = Current == null ? -1 : FRows.IndexOf(Current);
			MoveCursor(I >= 0 ? I : FCurrent, false, false, TDataEvent.deDataSetChange);
		}

		public void Refresh()
		{
			CheckBrowseMode();
			Resync(0);
		}

		// ---- moving ----

		/// <summary>Puts the cursor on a row (kept within the rows) and tells the controls.</summary>
		private void MoveCursor(int Index, bool Bof, bool Eof, TDataEvent Event = TDataEvent.deDataSetScroll)
		{
			int Old = FCurrent;
			FCurrent = FDisplay = FRows.Count == 0 ? -1 : global::System.Math.Max(0, global::System.Math.Min(Index, FRows.Count - 1));
			FBof = Bof || FRows.Count == 0;
			FEof = Eof || FRows.Count == 0;
			DataEvent(Event, FCurrent - Old);
		}

		public void First() { CheckBrowseMode(); MoveCursor(0, true, false); }
		public void Last() { CheckBrowseMode(); MoveCursor(FRows.Count - 1, false, true); }
		public void Next() { MoveBy(1); }

		/// <summary>Moves the cursor; at either end it stops there and sets Eof or Bof. Returns how far it moved.</summary>
		public int MoveBy(int Distance)
		{
			CheckBrowseMode();
			if (Distance == 0) return 0;
			int Target = FCurrent + Distance;
			int Old = FCurrent;
			MoveCursor(Target, Distance < 0 && Target < 0, Distance > 0 && Target >= FRows.Count);
			return FCurrent - Old;
		}

		/// <summary>Makes the fields read another row for a moment, as a grid does to draw its rows.</summary>
		internal void SetActiveRecord(int Index)
		{
			if (Index >= 0 && Index < FRows.Count) FDisplay = Index;
		}

		public bool Locate(string KeyFields, [Variant] object KeyValues, TLocateOptions Options)
		{
			CheckBrowseMode();
			List<TField> Keys = new List<TField>();
			int Pos = 1;
			while (Pos <= KeyFields.Length) Keys.Add(FieldByName(Db.ExtractFieldName(KeyFields, ref Pos)));
			object[] Values = Keys.Count == 1 ? new object[] { KeyValues } : (object[])KeyValues;
			for (int I = 0; I < FRows.Count; I++)
			{
				bool Match = true;
				for (int K = 0; K < Keys.Count && Match; K++) Match = Matches(FRows[I], Keys[K].FColumn, Values[K], Options);
				if (Match) { MoveCursor(I, false, false); return true; }
			}
			return false;
		}

		private static bool Matches(DataRow Row, DataColumn Column, object Key, TLocateOptions Options)
		{
			object V = Row[Column];
			if (Key == null || Key is DBNull) return V is DBNull;
			if (V is DBNull) return false;
			if (V is string)
			{
				string S = (string)V, K = Variants.VarToStr(Key);
				StringComparison C = (Options & TLocateOptions.loCaseInsensitive) != 0 ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture;
				return (Options & TLocateOptions.loPartialKey) != 0 ? S.StartsWith(K, C) : string.Equals(S, K, C);
			}
			return V.Equals(ToColumnType(Key, Column));
		}

		/// <summary>The current row's bookmark; going to one whose row is gone raises EDatabaseError.</summary>
		[Browsable(false)]
		public string Bookmark
		{
			get { return FCurrent < 0 ? "" : FOrdinals[FRows[FCurrent]].ToString(CultureInfo.InvariantCulture); }
			set
			{
				if (string.IsNullOrEmpty(value)) return;
				CheckBrowseMode();
				int I = FRows.FindIndex(R => FOrdinals[R].ToString(CultureInfo.InvariantCulture) == value);
				if (I < 0) Db.DatabaseError(DelphiSystem.LoadResString(typeof(DBConsts), DBConsts.SRecordNotFound), this);
				MoveCursor(I, false, false);
			}
		}

		/// <summary>Whether the row of Bookmark is still in the data set.</summary>
		public bool BookmarkValid(string Bookmark)
		{
			return FRows.Exists(R => FOrdinals[R].ToString(CultureInfo.InvariantCulture) == Bookmark);
		}

		/// <summary>-1, 0 or 1 as the row of Bookmark1 comes before, is, or comes after the row of Bookmark2.</summary>
		public int CompareBookmarks(string Bookmark1, string Bookmark2)
		{
			Func<string, int> Place = B => FRows.FindIndex(R => FOrdinals[R].ToString(CultureInfo.InvariantCulture) == B);
			return global::System.Math.Sign(Place(Bookmark1).CompareTo(Place(Bookmark2)));
		}

		// ---- fields ----

		public TField FindField(string FieldName) { return FFields.FindField(FieldName); }

		public TField FieldByName(string FieldName)
		{
			TField F = FFields.FindField(FieldName);
			if (F == null) Db.DatabaseErrorFmt(DelphiSystem.LoadResString(typeof(DBConsts), DBConsts.SFieldNotFound), new object[] { FieldName }, this);
			return F;
		}

		/// <summary>The fields named in a list separated by semicolons.</summary>
		public void GetFieldList(TList List, string FieldNames)
		{
			int Pos = 1;
			while (Pos <= (FieldNames ?? "").Length) List.Add(FieldByName(Db.ExtractFieldName(FieldNames, ref Pos)));
		}

		/// <summary>A field's value in the row it reads; nil when null, or when another data set deleted the row.</summary>
		internal object GetFieldValue(TField Field)
		{
			if (FState == TDataSetState.dsInactive || FDisplay < 0 || Field.FColumn == null) return null;
			DataRow R = FRows[FDisplay];
			object V;
			if (FState == TDataSetState.dsEdit && FDisplay == FCurrent) V = FBuffer[Field.FColumn.Ordinal];
			else if (R.RowState == DataRowState.Deleted || (R.RowState == DataRowState.Detached && R != FNewRow)) return null;
			else V = R[Field.FColumn];
			return V is DBNull ? null : V;
		}

		internal void SetFieldValue(TField Field, object Value)
		{
			if (FState != TDataSetState.dsEdit && FState != TDataSetState.dsInsert) Db.DatabaseError(DelphiSystem.LoadResString(typeof(DBConsts), DBConsts.SNotEditing), this);
			object V = Value == null ? DBNull.Value : ToColumnType(Value, Field.FColumn);
			if (FState == TDataSetState.dsEdit) FBuffer[Field.FColumn.Ordinal] = V; else FNewRow[Field.FColumn] = V;
			FModified = true;
			Field.Change();
			DataEvent(TDataEvent.deFieldChange, Field);
		}

		private static object ToColumnType(object Value, DataColumn Column)
		{
			if (Value is TDateTime) return Column.DataType == typeof(DateTime) ? (object)SysUtils.ToDateTime((TDateTime)Value) : Convert.ChangeType((double)(TDateTime)Value, Column.DataType);
			if (Value is Currency) Value = (decimal)(Currency)Value;
			return Convert.ChangeType(Value, Column.DataType, CultureInfo.CurrentCulture);
		}

		// ---- editing ----

		/// <summary>Leaves an edit: posts it when a field changed, else cancels it.</summary>
		public void CheckBrowseMode()
		{
			CheckActive();
			DataEvent(TDataEvent.deCheckBrowseMode, null);
			if (FState == TDataSetState.dsEdit || FState == TDataSetState.dsInsert)
			{
				UpdateRecord();
				if (FModified) Post(); else Cancel();
			}
		}

		/// <summary>Has the controls write what they hold into the fields.</summary>
		public void UpdateRecord()
		{
			if (FState != TDataSetState.dsEdit && FState != TDataSetState.dsInsert) Db.DatabaseError(DelphiSystem.LoadResString(typeof(DBConsts), DBConsts.SNotEditing), this);
			DataEvent(TDataEvent.deUpdateRecord, null);
		}

		/// <summary>Edits the current row; with no rows, inserts one.</summary>
		public void Edit()
		{
			if (FState == TDataSetState.dsEdit || FState == TDataSetState.dsInsert) return;
			if (Active && FRows.Count == 0) { Insert(); return; }
			CheckBrowseMode();
			FBuffer = FRows[FCurrent].ItemArray;
			SetState(TDataSetState.dsEdit);
			DataEvent(TDataEvent.deRecordChange, null);
		}

		/// <summary>A new row before the current one.</summary>
		public void Insert() { BeginInsert(FCurrent < 0 ? 0 : FCurrent, false); }
		/// <summary>A new row after the last.</summary>
		public void Append() { BeginInsert(FRows.Count, true); }

		private void BeginInsert(int At, bool AtEnd)
		{
			CheckBrowseMode();
			At = global::System.Math.Min(At, FRows.Count);
			FNewRow = FTable.NewRow();
			FRows.Insert(At, FNewRow);
			FOrdinals[FNewRow] = ++FNextOrdinal;
			FCurrent = FDisplay = At;
			FBof = false;
			FEof = AtEnd;
			SetState(TDataSetState.dsInsert);
			DataEvent(TDataEvent.deDataSetChange, null);
			if (AfterInsert != null) AfterInsert(this);
		}

		/// <summary>Writes the edited or inserted row to the table, and the table to its file.</summary>
		public void Post()
		{
			UpdateRecord();
			DataEvent(TDataEvent.deCheckBrowseMode, null);
			if (FState == TDataSetState.dsEdit)
			{
				FRows[FCurrent].ItemArray = FBuffer;
				FBuffer = null;
			}
			else
			{
				FTable.Rows.Add(FNewRow);
				FNewRow = null;
			}
			InternalSave();
			SetState(TDataSetState.dsBrowse);
			DataEvent(TDataEvent.deDataSetChange, null);
			if (AfterPost != null) AfterPost(this);
		}

		/// <summary>Drops the edit or the new row.</summary>
		public void Cancel()
		{
			if (FState == TDataSetState.dsEdit) FBuffer = null;
			else if (FState == TDataSetState.dsInsert)
			{
				FRows.RemoveAt(FCurrent);
				FOrdinals.Remove(FNewRow);
				FNewRow = null;
				FCurrent = FDisplay = global::System.Math.Min(FCurrent, FRows.Count - 1);
				FBof = FEof = FRows.Count == 0;
			}
			else return;
			SetState(TDataSetState.dsBrowse);
			DataEvent(TDataEvent.deDataSetChange, null);
		}

		/// <summary>Deletes the current row from the table and its file; a row being inserted is dropped.</summary>
		public void Delete()
		{
			CheckActive();
			if (FState == TDataSetState.dsInsert) { Cancel(); return; }
			if (FRows.Count == 0) Db.DatabaseError(DelphiSystem.LoadResString(typeof(DBConsts), DBConsts.SDataSetEmpty), this);
			DataRow R = FRows[FCurrent];
			FBuffer = null;
			R.Delete();
			InternalSave();
			FRows.RemoveAt(FCurrent);
			FOrdinals.Remove(R);
			FCurrent = FDisplay = global::System.Math.Min(FCurrent, FRows.Count - 1);
			FBof = FEof = FRows.Count == 0;
			SetState(TDataSetState.dsBrowse);
			DataEvent(TDataEvent.deDataSetChange, null);
		}
	}

	// ---- data sources and data links ----

	/// <summary>Joins data-aware controls (through their data links) to a data set.</summary>
	public class TDataSource : Component
	{
		private TDataSet FDataSet;
		internal readonly List<TDataLink> FDataLinks = new List<TDataLink>();
		private TDataSetState FState = TDataSetState.dsInactive;

		public event TDataChangeEvent OnDataChange;

		public TDataSource(Component AOwner) { TComponentHelper.Create(this, AOwner); }

		public void FreeNotification(Component AComponent) { TComponentHelper.FreeNotification(this, AComponent); }

		protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				foreach (TDataLink L in FDataLinks.ToArray()) L.DataSource = null;
				DataSet = null;
			}
			base.Dispose(Disposing);
		}

		[Browsable(true)]
		public TDataSet DataSet
		{
			get { return FDataSet; }
			set
			{
				if (value == FDataSet) return;
				if (FDataSet != null) FDataSet.FDataSources.Remove(this);
				FDataSet = value;
				if (value != null) value.FDataSources.Add(this);
				UpdateState();
			}
		}

		[Browsable(false)]
		public TDataSetState State { get { return FState; } }

		public void Edit()
		{
			if (FState == TDataSetState.dsBrowse) FDataSet.Edit();
		}

		private void UpdateState()
		{
			TDataSetState NewState = FDataSet != null ? FDataSet.State : TDataSetState.dsInactive;
			if (NewState == FState) return;
			FState = NewState;
			foreach (TDataLink L in FDataLinks.ToArray()) L.UpdateState();
		}

		internal void DataEvent(TDataEvent Event, object Info)
		{
			if (Event == TDataEvent.deUpdateState) { UpdateState(); return; }
			if (FState == TDataSetState.dsInactive) return;
			foreach (TDataLink L in FDataLinks.ToArray()) L.DataEvent(Event, Info);
			if (OnDataChange == null) return;
			if (Event == TDataEvent.deFieldChange) OnDataChange(this, (TField)Info);
			else if (Event == TDataEvent.deRecordChange || Event == TDataEvent.deDataSetChange || Event == TDataEvent.deDataSetScroll || Event == TDataEvent.deLayoutChange) OnDataChange(this, null);
		}
	}

	/// <summary>
	/// A control's (or a master's) link to a data source. It is active while the data source's data
	/// set is open and editing while that is in edit or insert mode; it sees a window of BufferCount
	/// rows that follows the cursor, ActiveRecord being the cursor's place in it.
	/// </summary>
	public class TDataLink : MarshalByRefObject
	{
		protected internal bool Disposed_;
		private TDataSource FDataSource;
		private bool FActive, FEditing, FReadOnly, FUpdating, FVisualControl, FDataSourceFixed;
		private int FBufferCount = 1;
		/// <summary>The row at the top of the link's window.</summary>
		private int FFirstRecord;

		public class DataLinkClassFactory : ClassMetaType
		{
			public static DataLinkClassFactory Instance = new DataLinkClassFactory();
			public DataLinkClassFactory() { FInstanceTypeHandle = typeof(TDataLink).TypeHandle; }
		}

		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				// A link being freed tells its control nothing more.
				FActive = FEditing = FDataSourceFixed = false;
				DataSource = null;
				Disposed_ = true;
			}
		}


		public TDataSource DataSource
		{
			get { return FDataSource; }
			set
			{
				if (value == FDataSource) return;
				if (FDataSourceFixed) Db.DatabaseError(DelphiSystem.LoadResString(typeof(DBConsts), DBConsts.SDataSourceChange), null);
				if (FDataSource != null) FDataSource.FDataLinks.Remove(this);
				FDataSource = value;
				if (value != null) value.FDataLinks.Add(this);
				UpdateState();
			}
		}

		public TDataSet DataSet { get { return FDataSource == null ? null : FDataSource.DataSet; } }
		public bool Active { get { return FActive; } }
		public bool Editing { get { return FEditing; } }
		public bool ReadOnly { get { return FReadOnly; } set { FReadOnly = value; UpdateState(); } }
		public bool VisualControl { get { return FVisualControl; } set { FVisualControl = value; } }
		public bool DataSourceFixed { get { return FDataSourceFixed; } set { FDataSourceFixed = value; } }
		public bool Eof { get { return FActive && DataSet.Eof; } }
		public bool BOF { get { return FActive && DataSet.Bof; } }

		public int BufferCount
		{
			get { return FBufferCount; }
			set { if (value != FBufferCount) { FBufferCount = global::System.Math.Max(1, value); if (FActive) UpdateRange(); } }
		}

		public int ActiveRecord
		{
			get { return FActive ? global::System.Math.Max(0, DataSet.FDisplay) - FFirstRecord : 0; }
			set { if (FActive) DataSet.SetActiveRecord(FFirstRecord + value); }
		}

		/// <summary>The rows in the window.</summary>
		public int RecordCount
		{
			get { return FActive ? global::System.Math.Max(0, global::System.Math.Min(FBufferCount, DataSet.FRows.Count - FFirstRecord)) : 0; }
		}

		/// <summary>An action aimed at the control goes to its data source.</summary>
		public bool ExecuteAction(TBasicAction Action) { return FDataSource != null && TComponentHelper.ExecuteAction(FDataSource, Action); }
		public bool UpdateAction(TBasicAction Action) { return FDataSource != null && TComponentHelper.UpdateAction(FDataSource, Action); }

		/// <summary>Puts the data set into edit mode when the data source allows it; true when it is editing.</summary>
		public bool Edit()
		{
			if (!FReadOnly && FDataSource != null) FDataSource.Edit();
			return FEditing;
		}

		public void UpdateRecord()
		{
			FUpdating = true;
			try { UpdateData(); }
			finally { FUpdating = false; }
		}

		internal void UpdateState()
		{
			TDataSetState S = FDataSource == null ? TDataSetState.dsInactive : FDataSource.State;
			if (FActive != (S != TDataSetState.dsInactive))
			{
				FActive = S != TDataSetState.dsInactive;
				FFirstRecord = 0;
				if (FActive) UpdateRange();
				ActiveChanged();
			}
			bool E = (S == TDataSetState.dsEdit || S == TDataSetState.dsInsert) && !FReadOnly;
			if (FEditing != E) { FEditing = E; EditingChanged(); }
		}

		/// <summary>Keeps the cursor's row in the window; returns how many rows the window moved.</summary>
		private int UpdateRange()
		{
			int Old = FFirstRecord, Count = DataSet.FRows.Count, Cur = DataSet.FCurrent;
			if (Cur < FFirstRecord) FFirstRecord = global::System.Math.Max(Cur, 0);
			else if (Cur >= FFirstRecord + FBufferCount) FFirstRecord = Cur - FBufferCount + 1;
			if (FFirstRecord > Count - FBufferCount) FFirstRecord = global::System.Math.Max(0, Count - FBufferCount);
			return FFirstRecord - Old;
		}

		protected internal virtual int MoveBy(int Distance) { return DataSet.MoveBy(Distance); }

		protected internal virtual void DataEvent(TDataEvent Event, object Info)
		{
			switch (Event)
			{
				case TDataEvent.deFieldChange:
				case TDataEvent.deRecordChange:
					if (!FUpdating) RecordChanged((TField)Info);
					break;
				case TDataEvent.deDataSetChange:
				case TDataEvent.deDataSetScroll:
				case TDataEvent.deLayoutChange:
					int Distance = UpdateRange();
					if (Event == TDataEvent.deDataSetScroll) DataSetScrolled(Distance);
					else if (Event == TDataEvent.deLayoutChange) LayoutChanged();
					else DataSetChanged();
					break;
				case TDataEvent.deUpdateRecord:
					UpdateRecord();
					break;
				case TDataEvent.deCheckBrowseMode:
					CheckBrowseMode();
					break;
				case TDataEvent.deFocusControl:
					FocusControl((TField)Info);
					break;
			}
		}

		protected internal virtual void ActiveChanged() { }
		protected internal virtual void CheckBrowseMode() { }
		protected internal virtual void EditingChanged() { }
		protected internal virtual void FocusControl(TField Field) { }
		protected internal virtual void RecordChanged(TField Field) { }
		protected internal virtual void UpdateData() { }
		protected internal virtual void DataSetChanged() { RecordChanged(null); }
		protected internal virtual void DataSetScrolled(int Distance) { DataSetChanged(); }
		protected internal virtual void LayoutChanged() { DataSetChanged(); }
	}

	/// <summary>A data link through which a detail data set follows its master.</summary>
	public class TDetailDataLink : TDataLink
	{
		public class DataLinkFactory : DataLinkClassFactory
		{
			public static new DataLinkFactory Instance = new DataLinkFactory();
			public DataLinkFactory() { FInstanceTypeHandle = typeof(TDetailDataLink).TypeHandle; FClassParent = DataLinkClassFactory.Instance; }
		}

		protected internal virtual TDataSet GetDetailDataSet() { return null; }
	}

	// ---- named definitions and parameters ----

	/// <summary>A collection item with a name (index and field definitions).</summary>
	public class TNamedItem : TCollectionItem
	{
		protected internal string FName = "";

		public class NamedItemFactory : TCollectionItem.CollectionItemClass
		{
			public NamedItemFactory() { FInstanceTypeHandle = typeof(TNamedItem).TypeHandle; }
		}

		public TNamedItem(TCollection Collection) : base(Collection) { }

		[Browsable(true)]
		public string Name { get { return FName; } set { if (FName != value) { FName = value ?? ""; Changed(false); } } }

		protected internal override string GetDisplayName() { return FName; }
	}

	/// <summary>The named definitions of a data set, found by name.</summary>
	public class TDefCollection : TOwnedCollection
	{
		protected internal TDataSet FDataSet;
		private bool FUpdated;

		public class DefCollectionFactory : TOwnedCollection.OwnedCollectionBase
		{
			public static DefCollectionFactory Instance = new DefCollectionFactory();
			public DefCollectionFactory() { FInstanceTypeHandle = typeof(TDefCollection).TypeHandle; }
		}

		public TDefCollection(TDataSet ADataSet, MarshalByRefObject AOwner, TCollectionItem.CollectionItemClass AClass) : base(AOwner, AClass) { FDataSet = ADataSet; }

		public TDataSet DataSet { get { return FDataSet; } }

		public new TNamedItem this[int Index] { get { return (TNamedItem)get_Items(Index); } set { SetItem(Index, value); } }

		public int IndexOf(string AName)
		{
			for (int I = 0; I < Count; I++) if (SysUtils.CompareText(((TNamedItem)get_Items(I)).Name, AName) == 0) return I;
			return -1;
		}

		public TNamedItem Find(string AName)
		{
			int I = IndexOf(AName);
			return I < 0 ? null : (TNamedItem)get_Items(I);
		}

		/// <summary>Fills the definitions through AMethod once, until they change.</summary>
		public void UpdateDefs(TDefUpdateMethod AMethod)
		{
			if (FUpdated) return;
			BeginUpdate();
			try { AMethod(); }
			finally { EndUpdate(); }
			FUpdated = true;
		}

		protected internal override void Update(TCollectionItem Item) { FUpdated = false; }
	}

	/// <summary>The parameters of a data set or command.</summary>
	public class TParams : TCollection
	{
		private readonly MarshalByRefObject FOwner;

		public TParams(MarshalByRefObject Owner) : base(ClassMetaType.Of(typeof(TParam))) { FOwner = Owner; }

		protected internal override MarshalByRefObject GetOwner() { return FOwner; }
		public TDataSet GetDataSet() { return FOwner as TDataSet; }

		public TParam FindParam(string Value)
		{
			foreach (TParam P in this) if (SysUtils.CompareText(P.Name, Value) == 0) return P;
			return null;
		}

		public TParam ParamByName(string Value)
		{
			TParam P = FindParam(Value);
			if (P == null) Db.DatabaseErrorFmt(DelphiSystem.LoadResString(typeof(DBConsts), DBConsts.SParameterNotFound), new object[] { Value }, GetDataSet());
			return P;
		}
	}
}
