/*
 * Keeps a TADOCommand's parameters as an owned collection of TParameter items and mirrors them
 * into the ADO command object's Parameters collection. Items are built either by parsing ":name"
 * markers out of the command text, which ParseSQL also rewrites to "?", or by copying the
 * parameter list the provider reports. Values are read and written by name through the ParamValues
 * indexer, where a ';'-separated name list addresses several parameters at once as a variant
 * array. Every item change sets FModified through Update, and AppendParameters then rebuilds the
 * ADO collection from the items and clears the flag.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
	[TUnitNameAttribute("Borland.Vcl.ADODB")]
	public partial class TParameters : TOwnedCollection
	{
		/// <summary>
		/// CreateParameter treats a value that is an error variant carrying this code as "no value
		/// supplied" and leaves the ADO parameter's value untouched.
		/// </summary>
		private const int DISP_E_PARAMNOTFOUND = unchecked((int)0x80020004);
		/// <summary>
		/// Set by Update whenever an item changes and cleared only by AppendParameters after it has
		/// pushed the items to ADO.
		/// </summary>
		internal bool FModified;

		private static void InitFromSQL([In] TParameters Self)
		{
			// DoCreate true clears the collection and adds one item per marker; the rewritten SQL
			// that ParseSQL returns is discarded here.
			Self.ParseSQL(Self.Command.CommandText, true);
		}

		internal TADOCommand GetCommand()
		{
			TADOCommand Result;
			// The owner must be a TADOCommand or null; any other owner type makes the cast throw
			// InvalidCastException.
			Result = (TADOCommand)GetOwner();
			return Result;
		}
		
		internal TParameter GetItem(int Index)
		{
			TParameter Result;
			// Yields null rather than throwing when the stored item is not a TParameter.
			Result = base.get_Items(Index) as TParameter;
			return Result;
		}
		
		internal Parameters GetParamCollection()
		{
			Parameters Result;
			Result = Command.CommandObject.Parameters;
			return Result;
		}
		
		[return: Variant]
		internal object GetParamValue([In] string ParamName)
		{
			object Result = default(object);
			int I;
			TList ParamList;
			// A ';' marks a list of names, for example "A;B", which produces a two-element array
			// holding A's value at index 0 and B's at index 1.
			if (Borland.Delphi.Units.System.Pos(";", ParamName) != 0)
			{
				ParamList = new TList();
				try
				{
					// Resolves through ParamByName, so an unknown name raises before the array is
					// created; the finally block still frees the list.
					GetParamList(ParamList, ParamName);
					// Element type 12 is the COM VARTYPE for variant, so each element can hold any
					// parameter value.
					Result = Borland.Vcl.Units.Variants.VarArrayCreate(new int[]{0, ParamList.Count - 1}, 12);
					for (I = 0; I <= ParamList.Count - 1; I++)
					{
						VariantHelper.set_Items(Result, new int[]{I}, (ParamList.get_Items(I) as TParameter).Value);
					}
				}
				finally
				{
					ParamList.Free();
				}
			}
			else
			{
				Result = ParamByName(ParamName).Value;
			}
			return Result;
		}
		
		internal void SetItem(int Index, [In] TParameter Value)
		{
			base.SetItem(Index, Value);
		}
		
		internal void SetParamValue([In] string ParamName, [In, Variant] object Value)
		{
			if (Borland.Delphi.Units.System.Pos(";", ParamName) != 0)
			{
				int I;
				TList ParamList = new TList();
				try
				{
					GetParamList(ParamList, ParamName);
					for (I = 0; I <= ParamList.Count - 1; I++)
					{
						(ParamList.get_Items(I) as TParameter).Value = VariantHelper.get_Items(Value, new int[]{I});
					}
				}
				finally
				{
					ParamList.Free();
				}
			}
			else
			{
				ParamByName(ParamName).Value = Value;
			}
		}
		
		private static void InternalInitParameters([In] TParameters Self)
		{
			int I = default(int);
			_Parameter PSource = default(_Parameter);
			_Parameter PDest = default(_Parameter);
			_Command CommandObject = Self.Command.CommandObject;
			try
			{
				// Asks the provider to describe the command's parameters before they are copied.
				CommandObject.Parameters.Refresh();
				for (I = 0; I <= CommandObject.Parameters.Count - 1; I++)
				{
					PSource = CommandObject.Parameters[I];
					// Each copy is a new ADO parameter with the source's name, type, direction and
					// size and no value. It reaches the command's collection only when
					// AppendParameters runs.
					PDest = CommandObject.CreateParameter(PSource.Name, PSource.Type_, PSource.Direction, PSource.Size, Borland.Vcl.Units.ADODB.EmptyParam);
					PDest.Precision = PSource.Precision;
					PDest.NumericScale = PSource.NumericScale;
					PDest.Attributes = PSource.Attributes;
					Self.AddParameter().FParameter = PDest;
				}
			}
			catch (System.Exception E)
			{
				// Non-Exception throws are unwrapped, then the exception object is set and
				// immediately cleared, so the failure is swallowed and any items already added
				// remain.
				object ExceptObject = E is RuntimeWrappedException ? ((RuntimeWrappedException)E).WrappedException : E;
				{
					Borland.Delphi.Units.System.ExceptionObject = ExceptObject;
					Borland.Delphi.Units.System.ExceptionObject = null;
				}
			}
		}
		
		/// <summary>
		/// Supplies the component named in error messages. When the command belongs to a
		/// TCustomADODataSet, that dataset is reported instead of the command.
		/// </summary>
		private static System.ComponentModel.Component GetCollectionOwner([In] TParameters Self)
		{
			System.ComponentModel.Component Result = default(System.ComponentModel.Component);
			Result = Self.GetCommand();
			if (Result != null && TComponentHelper.get_Owner(Result) is TCustomADODataSet)
				Result = TComponentHelper.get_Owner(Self.Command);
			return Result;
		}
		
		private static bool IsDelimiter([In] ref CharBufferState Info)
		{
			bool Result;
			// These characters end an unquoted parameter name; ':' and '(' are not among them.
			Result = Info.CurChar == ' ' || Info.CurChar == ',' || Info.CurChar == ';' || Info.CurChar == ')' || Info.CurChar == '\r' || Info.CurChar == '\n';
			return Result;
		}
		
		private static bool IsQuoteChar([In] ref CharBufferState Info)
		{
			return Info.CurChar == '"' || Info.CurChar == '\'' || Info.CurChar == '`';
		}

		/// <summary>
		/// Reads from StartIndex up to the '\0' that ParseSQL wrote and drops one leading and one
		/// trailing quote. For a buffer ":\"my name\"\0" and StartIndex 1, it skips to 2, stops at
		/// the '\0', sees a '"' before it and returns my name.
		/// </summary>
		private static string GetStrippedParamName([In] ref CharBufferState Info, int StartIndex)
		{
			int I;
			string Result;
			if (Info.Buffer[StartIndex] == '"' || Info.Buffer[StartIndex] == '\'' || Info.Buffer[StartIndex] == '`')
				StartIndex++;
			I = StartIndex;
			while (!(Info.Buffer[I] == 0))
				I++;
			if (Info.Buffer[I - 1] == '"' || Info.Buffer[I - 1] == '\'' || Info.Buffer[I - 1] == '`')
				Result = Info.Buffer.ToString(StartIndex, I - StartIndex - 1);
			else
				Result = Info.Buffer.ToString(StartIndex, I - StartIndex - 0);
			return Result;
		}
		
		[ComVisible(false), CLSCompliant(false)]
		public class ParametersFactory : TOwnedCollection.OwnedCollectionBase
		{
			/// <summary>
			/// Singleton created by the static constructor; instances record the collection type
			/// and chain to the parent factory.
			/// </summary>
			public static new ParametersFactory Instance;
			public ParametersFactory()
			{
				FInstanceTypeHandle = typeof(TParameters).TypeHandle;
				FClassParent = TOwnedCollection.OwnedCollectionBase.Instance;
			}
			
			static ParametersFactory()
			{
				Instance = new TParameters.ParametersFactory();
				// Forces TParameters' static constructor, and with it the ADODB unit setup, to run
				// before the factory is used.
				RuntimeHelpers.RunClassConstructor(typeof(TParameters).TypeHandle);
			}
			
			public virtual object CreateInstance(System.MarshalByRefObject AOwner, [TAliasTypeAttribute(typeof(TCollectionItem.CollectionItemClass))] TCollectionItem.CollectionItemClass ItemClass)
			{
				object Result;
				Result = new TParameters(AOwner, ItemClass);
				return Result;
			}
		}
		
		public TParameters(System.MarshalByRefObject AOwner, [TAliasTypeAttribute(typeof(TCollectionItem.CollectionItemClass))] TCollectionItem.CollectionItemClass ItemClass) : base(AOwner, ItemClass)
		{
		}
		
		protected internal _Parameter Create_Parameter([In] string Name, TFieldType DataType, [DefaultParameterValue(TParameterDirection.pdInput)] TParameterDirection Direction, [DefaultParameterValue(0)] int Size)
		{
			_Parameter Result;
			// Field type and direction are mapped through lookup tables indexed by enum ordinal.
			// The new object starts with a Null value and is not appended to the ADO collection.
			Result = Command.CommandObject.CreateParameter(Name, Borland.Vcl.Units.ADODB.DataTypeValues[(int)DataType], DirectionMappings.ValidDirectionValues[(int)Direction], Size, OleVariantHelper.op_Implicit(Borland.Vcl.Units.Variants.Null()));
			return Result;
		}
		
		protected internal override int GetAttrCount()
		{
			int Result = 0;
			// Two attributes are exposed: index 0 is the name and index 1 is the value, matching
			// GetAttr and GetItemAttr.
			Result = 2;
			return Result;
		}
		
		protected internal override string GetAttr(int Index)
		{
			string Result = "";
			switch (Index)
			{
				case 0:
					Result = Borland.Delphi.Units.System.LoadResString(typeof(Borland.Vcl.Units.ADOConst), "Borland.Vcl.ADOConst:sNameAttr");
					break;
				
				case 1:
					Result = Borland.Delphi.Units.System.LoadResString(typeof(Borland.Vcl.Units.ADOConst), "Borland.Vcl.ADOConst:sValueAttr");
					break;
			}
			return Result;
		}
		
		protected internal override string GetItemAttr(int Index, int ItemIndex)
		{
			string Result = "";
			switch (Index)
			{
				case 0:
					Result = ((TParameter)get_Items(ItemIndex)).Name;
					if (Borland.Delphi.Units.System.CompareStrings(Result, "") == 0)
						Result = System.Convert.ToString(ItemIndex);
					break;
				
				case 1:
					Result = Borland.Vcl.Units.Variants.VarToStr(((TParameter)get_Items(ItemIndex)).Value);
					break;
			}
			return Result;
		}

		public TParameter AddParameter()
		{
			TParameter Result;
			Result = (TParameter)Add();
			return Result;
		}
		
		/// <summary>
		/// Matching is by case-insensitive name, not position. Source items with no match here are
		/// skipped, and with duplicate names only the first is assigned.
		/// </summary>
		public void AssignValues(TParameters Value)
		{
			int I;
			TParameter SourceParam;
			for (I = 0; I <= Value.Count - 1; I++)
			{
				SourceParam = FindParam(((TParameter)Value.get_Items(I)).Name);
				if (SourceParam != null)
					SourceParam.Assign(Value.get_Items(I));
			}
		}
		
		public TParameter CreateParameter([In] string Name, TFieldType DataType, TParameterDirection Direction, int Size, [OleVariant] object Value)
		{
			TParameter Result = default(TParameter);
			int SError = 0;
			Result = AddParameter();
			Result.FParameter = Create_Parameter(Name, DataType, Direction, Size);
			// A value is written unless it is the DISP_E_PARAMNOTFOUND error variant, so passing
			// EmptyParam creates a parameter without a value.
			if (!(VariantHelper.IsError(OleVariantHelper.op_Implicit(Value), out SError) && SError == DISP_E_PARAMNOTFOUND))
				Result.FParameter.Value = Borland.Vcl.Units.ADODB.VariantToOleVarData(OleVariantHelper.op_Implicit(Value));
			return Result;
		}
		
		public TParameter FindParam([In] string Value)
		{
			TParameter Result = default(TParameter);
			int I;
			for (I = 0; I <= Count - 1; I++)
			{
				Result = base.get_Items(I) as TParameter;
				// CompareText ignores case, and the first match in index order wins.
				if (Borland.Vcl.Units.SysUtils.CompareText(Result.Name, Value) == 0)
					return Result;
			}
			Result = null;
			return Result;
		}
		
		public void GetParamList(TList List, [In] string ParamNames)
		{
			int StartPos = 1;
			// StartPos is 1-based and is advanced by ExtractFieldName past each ';'-separated
			// name. A null or empty list adds nothing.
			while (StartPos <= ((ParamNames != null) ? ParamNames.Length : 0))
			{
				List.Add(ParamByName(Borland.Vcl.Units.ADODB.ExtractFieldName(ParamNames, ref StartPos)));
			}
		}

		public bool IsEqual(TParameters Value)
		{
			int I;
			bool Result = default(bool);
			// Counts must match first; items are then compared pairwise in index order, so the
			// same parameters in a different order are unequal.
			Result = Count == Value.Count;
			if (Result)
			{
				for (I = 0; I <= Count - 1; I++)
				{
					Result = get_Items(I).IsEqual(Value.get_Items(I));
					if (!Result)
						break;
				}
			}
			return Result;
		}
		
		public TParameter ParamByName([In] string Value)
		{
			TParameter Result;
			Result = FindParam(Value);
			if (Result == null)
				Borland.Vcl.Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SParameterNotFound"), new object[]{Value}, GetCollectionOwner(this));
			return Result;
		}

		public string ParseSQL(string SQL, bool DoCreate)
		{
			bool ReplaceQuotes = true;
			CharBufferState Info = default(CharBufferState);
			// The trailing '\0' is a sentinel that stops both scans and keeps the Buffer[I + 1]
			// lookahead in range.
			Info.Buffer = new System.Text.StringBuilder(SQL + "\0");
			if (DoCreate)
				Clear();
			int I = 0;
			int StartPos = 0;
			bool InQuote = false;
			string Result;
			bool QuotedName = false;
			do 
			{
				Info.CurChar = Info.Buffer[I];
				// A ':' outside quotes that is not followed by another ':' starts a marker. For
				// "a=:id and b::int" the result is "a=? and b:int" with one item named id.
				if ((Info.CurChar == ':') && !InQuote && Info.Buffer[I + 1] != ':')
				{
					StartPos = I;
					// Quote characters toggle InQuote, because ReplaceQuotes is always true here,
					// so a quoted name may contain delimiters.
					while ((Info.CurChar != 0) && (InQuote || !IsDelimiter(ref Info)))
					{
						I = I + 1;
						Info.CurChar = Info.Buffer[I];
						if (IsQuoteChar(ref Info))
						{
							InQuote = InQuote != ReplaceQuotes;
							if (I == StartPos + 1)
								QuotedName = true;
						}
					}
					// The '\0' temporarily ends the name for extraction and is replaced by the
					// saved delimiter afterwards.
					Info.Buffer[I] = '\0';
					string ParamName;
					if (QuotedName)
					{
						ParamName = GetStrippedParamName(ref Info, StartPos + 1);
						QuotedName = false;
					}
					else
					{
						int NameEnd;
						for (NameEnd = StartPos + 1; Info.Buffer[NameEnd] != 0; NameEnd++);
						ParamName = Info.Buffer.ToString(StartPos + 1, NameEnd - (StartPos + 1));
					}
					if (DoCreate)
						AddParameter().Name = ParamName;
					Info.Buffer[I] = Info.CurChar;
					Info.Buffer[StartPos] = '?';
					StartPos = StartPos + 1;
					Info.Buffer.Remove(StartPos, I - StartPos);
					I = StartPos;
				}
				else
					if ((Info.CurChar == ':') && !InQuote && Info.Buffer[I + 1] == ':')
						Info.Buffer.Remove(I, 1);
					else
						if (IsQuoteChar(ref Info))
							InQuote = InQuote != ReplaceQuotes;
				I = I + 1;
			}
			while (Info.CurChar != 0 && I != Info.Buffer.Length);
			// When the scan ended on the sentinel, it is trimmed so the returned text matches the
			// input apart from the replacements.
			if (Info.CurChar == 0)
				Info.Buffer.Length = Info.Buffer.Length - 1;
			Result = Info.Buffer.ToString();
			return Result;
		}
		protected internal void AppendParameters()
		{
			int I;
			if (Modified)
			{
				try
				{
					// Appending a placeholder and then deleting every entry from the end empties
					// the ADO collection even when it started empty. Any error in this step is
					// swallowed.
					ParameterCollection.Append(Create_Parameter("_", TFieldType.ftInteger, TParameterDirection.pdInput, 0));
					for (I = ParameterCollection.Count - 1; I >= 0; I--)
					{
						ParameterCollection.Delete(I);
					}
				}
				catch (System.Exception E)
				{
					object ExceptObject = E is RuntimeWrappedException ? ((RuntimeWrappedException)E).WrappedException : E;
					{
						Borland.Delphi.Units.System.ExceptionObject = ExceptObject;
						Borland.Delphi.Units.System.ExceptionObject = null;
					}
				}
				// Items are appended in collection order, so ADO sees parameters in the order the
				// "?" markers appear.
				for (I = 0; I <= Count - 1; I++)
				{
					ParameterCollection.Append(get_Items(I).ParameterObject);
				}
				FModified = false;
			}
		}
		
		protected internal override void Update(TCollectionItem Item)
		{
			// The inherited Update is not called; the change only marks the collection for the
			// next AppendParameters.
			FModified = true;
		}
		
		public bool Refresh()
		{
			bool Result = default(bool);
			// Connection flag 4 stays set while the command initializes and the list is rebuilt,
			// and the finally block clears it even on failure.
			Command.SetConnectionFlag(4, true);
			try
			{
				Command.Initialize(false);
				Result = InternalRefresh();
				return Result;
			}
			finally
			{
				Command.SetConnectionFlag(4, false);
			}
		}
		
		protected internal bool InternalRefresh()
		{
			// Parameters are rebuilt by parsing the command text for cmdText commands and from the
			// provider otherwise. The result reports whether at least one parameter exists.
			BeginUpdate();
			try
			{
				Clear();
				if (Command.CommandType == TCommandType.cmdText)
					InitFromSQL(this);
				else
					InternalInitParameters(this);
				return Count > 0;
			}
			finally
			{
				EndUpdate();
			}
		}
		
		protected internal bool Modified
		{
			get
			{
				bool Result = default(bool);
				Result = FModified;
				return Result;
			}
		}
		
		[Browsable(false)]
		public TADOCommand Command
		{
			get
			{
				TADOCommand Result = default(TADOCommand);
				Result = GetCommand();
				return Result;
			}
		}
		
		public TParameter get_Items(int Index)
		{
			TParameter _Result;
			TParameter Result = default(TParameter);
			_Result = GetItem(Index);
			Result = _Result;
			return Result;
		}
		
		public void set_Items(int Index, [In] TParameter Value)
		{
			SetItem(Index, Value);
		}
		/// <summary>
		/// Exposed as ParamValues. A name list such as "A;B" gets or sets several values at once
		/// through a variant array.
		/// </summary>
		[IndexerName("ParamValues")]
		[Browsable(false)]
		public object this[[In] string ParamName]
		{
			[return: Variant]
			get
			{
				object _GetParamValue;
				object Result = default(object);
				_GetParamValue = GetParamValue(ParamName);
				Result = _GetParamValue;
				return Result;
			}
			
			[param: In]
			[param: Variant]
			set
			{
				SetParamValue(ParamName, value);
			}
		}
		
		[Browsable(false)]
		public Parameters ParameterCollection
		{
			get
			{
				Parameters Result = default(Parameters);
				Result = GetParamCollection();
				return Result;
			}
		}
		
		static TParameters()
		{
			// Runs the ADODB unit's static constructor so its tables, such as DataTypeValues, are
			// ready before any parameter is created.
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ADODB).TypeHandle);
		}
	}
}
