/*
 * Holds one parameter of a TParams collection: a variant value in FData, a field-type tag, null
 * and bound flags, and size, precision and scale details. The typed As... setters stamp FDataType
 * and then assign through Value, whose SetAsVariant sets the bound and null flags and, while the
 * type is still ftUnknown, infers it from the variant type. DataType, ParamType and Value read
 * through ParamRef, which can redirect to another parameter of the same name in the collection.
 * GetData, GetDataSize and SetData move the value to and from raw buffers laid out by DataType,
 * and raise a database error for unknown or unsupported types.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using Borland.Delphi;

namespace Borland.Vcl
{
	[Borland.Delphi.TUnitNameAttribute("Borland.Vcl.Db")]
	public class TParam : TCollectionItem
	{
		/// <summary>
		/// Cached target of ParamRef; null until the first ParamRef call, after which it is never
		/// resolved again.
		/// </summary>
		internal TParam FParamRef;

		internal string FNativeStr;

		/// <summary>
		/// The stored value. Clear and the constructor set it to Unassigned, and GetIsNull treats
		/// both Unassigned and Null as null.
		/// </summary>
		internal object FData;

		internal int FPrecision;

		internal int FNumericScale;

		/// <summary>
		/// Explicit null flag, set by Clear and by SetAsVariant; GetIsNull combines it with the
		/// state of FData.
		/// </summary>
		internal bool FNull;

		internal string FName;

		/// <summary>
		/// Type tag for FData. While it is ftUnknown, SetAsVariant infers a type from the value
		/// being assigned; a known type is kept as it is.
		/// </summary>
		internal TFieldType FDataType;

		/// <summary>
		/// True once a value other than Unassigned has been assigned, or after a field or parameter
		/// was copied in; stored_Value returns it.
		/// </summary>
		internal bool FBound;

		internal TParamType FParamType;

		internal int FSize;

		/// <summary>
		/// Resolves which parameter holds the shared type, parameter kind and value. With a
		/// collection and a non-empty Name it uses the collection's ParamByName for that name;
		/// otherwise it uses this instance. The result is cached, so a later rename or move to
		/// another collection does not change it.
		/// </summary>
		internal TParam ParamRef()
		{
			if ((object)FParamRef == null)
			{
				if ((object)base.Collection != null && !string.IsNullOrEmpty(Name))
				{
					FParamRef = (base.Collection as TParams).ParamByName(Name);
				}
				else
				{
					FParamRef = this;
				}
			}
			TParam result = FParamRef;
			return result;
		}

		/// <summary>
		/// Returns null when the parameter has no collection; otherwise asks the owning TParams for
		/// its dataset.
		/// </summary>
		internal TDataSet GetDataSet()
		{
			TDataSet result;
			if ((object)base.Collection == null)
			{
				result = null;
			}
			else
			{
				result = (base.Collection as TParams).GetDataSet();
			}
			return result;
		}

		/// <summary>
		/// Backs stored_Value, so Value is persisted only for bound parameters.
		/// </summary>
		internal bool IsParamStored()
		{
			bool result = Bound;
			return result;
		}

		internal TFieldType GetDataType()
		{
			TFieldType result = ParamRef().FDataType;
			return result;
		}

		internal TParamType GetParamType()
		{
			TParamType result = ParamRef().FParamType;
			return result;
		}

		internal void SetParamType(TParamType Value)
		{
			ParamRef().FParamType = Value;
		}

		/// <summary>
		/// Copies type, value, flags and metadata from another parameter; a null source does
		/// nothing. FDataType is set before Value, so SetAsVariant keeps the copied type instead of
		/// inferring a new one.
		/// </summary>
		protected internal void AssignParam(TParam Param)
		{
			if ((object)Param != null)
			{
				FDataType = Param.DataType;
				if (Param.IsNull)
				{
					// A null source clears the value, but FBound is still copied from the source
					// two steps later.
					Clear();
				}
				else
				{
					Value = Param.FData;
				}
				FBound = Param.Bound;
				Name = Param.Name;
				// The parameter kind is copied only when this one is still ptUnknown, so a kind
				// already set here wins.
				if (ParamType == TParamType.ptUnknown)
				{
					ParamType = Param.ParamType;
				}
				Size = Param.Size;
				Precision = Param.Precision;
				NumericScale = Param.NumericScale;
			}
		}

		/// <summary>
		/// A TField destination receives the raw FData; any other destination goes to the base
		/// implementation.
		/// </summary>
		protected internal override void AssignTo(MarshalByRefObject Dest)
		{
			if (Dest is TField)
			{
				(Dest as TField).Value = FData;
			}
			else
			{
				base.AssignTo(Dest);
			}
		}

		/// <summary>
		/// A null parameter yields TBcd.Empty(); otherwise the variant is converted with VarToBcd.
		/// Either result has CloneFraction called on it.
		/// </summary>
		protected internal TBcd GetAsFMTBCD()
		{
			TBcd result = default;

			if (IsNull)
			{
				result = TBcd.Empty();
				result.CloneFraction();
			}
			else
			{
				result = Units.FMTBcd.VarToBcd(FData);
				result.CloneFraction();
			}
			return result;
		}

		protected internal Currency GetAsBCD()
		{
			Currency result;
			if (IsNull)
			{
				result = (Currency)0;
			}
			else
			{
				result = (Currency)Convert.ToDouble(FData);
			}
			return result;
		}

		/// <summary>
		/// Each typed getter below returns a fixed default (false, 0, empty string or empty struct)
		/// when IsNull is true and converts FData otherwise. They read FData of this instance, not
		/// of ParamRef.
		/// </summary>
		protected internal bool GetAsBoolean()
		{
			bool result;
			if (IsNull)
			{
				result = false;
			}
			else
			{
				result = Convert.ToBoolean(FData);
			}
			return result;
		}

		protected internal TDateTime GetAsDateTime()
		{
			TDateTime result;
			if (IsNull)
			{
				result = (TDateTime)0;
			}
			else
			{
				result = Units.Variants.VarToDateTime(FData);
			}
			return result;
		}

		protected internal TSQLTimeStamp GetAsSQLTimeStamp()
		{
			TSQLTimeStamp result;
			if (IsNull)
			{
				result = TSQLTimeStamp.Empty();
			}
			else
			{
				result = Units.SqlTimSt.VarToSQLTimeStamp(FData);
			}
			return result;
		}

		protected internal Currency GetAsCurrency()
		{
			Currency result;
			if (IsNull)
			{
				result = (Currency)0;
			}
			else
			{
				result = (Currency)Convert.ToDouble(FData);
			}
			return result;
		}

		protected internal double GetAsFloat()
		{
			double result;
			if (IsNull)
			{
				result = 0d;
			}
			else
			{
				result = Convert.ToDouble(FData);
			}
			return result;
		}

		protected internal int GetAsInteger()
		{
			int result;
			if (IsNull)
			{
				result = 0;
			}
			else
			{
				result = Convert.ToInt32(FData);
			}
			return result;
		}

		protected internal string GetAsMemo()
		{
			string result;
			if (IsNull)
			{
				result = "";
			}
			else
			{
				result = Units.Variants.VarToStr(FData);
			}
			return result;
		}

		/// <summary>
		/// Boolean parameters are rendered with the true/false text from the DBConsts resources;
		/// every other type goes through VarToStr.
		/// </summary>
		protected internal string GetAsString()
		{
			string result;
			if (IsNull)
			{
				result = "";
			}
			else if (DataType == TFieldType.ftBoolean)
			{
				if (Convert.ToBoolean(FData))
				{
					result = Borland.Delphi.Units.System.LoadResString(typeof(Units.DBConsts), "Borland.Vcl.DBConsts:STextTrue");
				}
				else
				{
					result = Borland.Delphi.Units.System.LoadResString(typeof(Units.DBConsts), "Borland.Vcl.DBConsts:STextFalse");
				}
			}
			else
			{
				result = Units.Variants.VarToStr(FData);
			}
			return result;
		}

		[return: Variant]
		protected internal object GetAsVariant()
		{
			object result = ParamRef().FData;
			return result;
		}

		/// <summary>
		/// Null when FNull is set, or when FData is Null or Unassigned. For example, after Clear
		/// both conditions hold; after assigning 5, both are false and the method returns false.
		/// </summary>
		protected internal bool GetIsNull()
		{
			int result;
			if (!FNull && !Units.Variants.VarIsNull(FData) && !Units.Variants.VarIsClear(FData))
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
			return result != 0;
		}

		/// <summary>
		/// Each typed setter stamps its own FDataType on this instance before assigning Value.
		/// Because the type is then no longer ftUnknown, SetAsVariant keeps it instead of inferring
		/// one.
		/// </summary>
		protected internal void SetAsBCD([In] Currency Value)
		{
			FDataType = TFieldType.ftBCD;
			this.Value = Value;
		}

		protected internal void SetAsFMTBCD([In] TBcd Value)
		{
			FDataType = TFieldType.ftFMTBcd;
			// FMTBcd and SQL timestamp values are wrapped in their custom variant types before
			// they are stored.
			this.Value = Units.FMTBcd.VarFMTBcdCreate(Value);
		}

		protected internal void SetAsBlob([In] string Value)
		{
			FDataType = TFieldType.ftBlob;
			this.Value = Value;
		}

		protected internal void SetAsBoolean(bool Value)
		{
			FDataType = TFieldType.ftBoolean;
			this.Value = Value;
		}

		protected internal void SetAsCurrency([In] Currency Value)
		{
			FDataType = TFieldType.ftCurrency;
			this.Value = Value;
		}

		protected internal void SetAsDate([In] TDateTime Value)
		{
			FDataType = TFieldType.ftDate;
			this.Value = Value;
		}

		protected internal void SetAsDateTime([In] TDateTime Value)
		{
			FDataType = TFieldType.ftDateTime;
			this.Value = Value;
		}

		protected internal void SetAsSQLTimeStamp([In] TSQLTimeStamp Value)
		{
			FDataType = TFieldType.ftTimeStamp;
			this.Value = Units.SqlTimSt.VarSQLTimeStampCreate(Value);
		}

		protected internal void SetAsFloat([In] double Value)
		{
			FDataType = TFieldType.ftFloat;
			this.Value = Value;
		}

		protected internal void SetAsInteger(int Value)
		{
			FDataType = TFieldType.ftInteger;
			this.Value = Value;
		}

		protected internal void SetAsMemo([In] string Value)
		{
			FDataType = TFieldType.ftMemo;
			this.Value = Value;
		}

		/// <summary>
		/// An ftFixedChar parameter keeps that type when given a string; any other type becomes
		/// ftString.
		/// </summary>
		protected internal void SetAsString([In] string Value)
		{
			if (FDataType != TFieldType.ftFixedChar)
			{
				FDataType = TFieldType.ftString;
			}
			this.Value = Value;
		}

		protected internal void SetAsSmallInt(int Value)
		{
			FDataType = TFieldType.ftSmallint;
			this.Value = Value;
		}

		protected internal void SetAsTime([In] TDateTime Value)
		{
			FDataType = TFieldType.ftTime;
			this.Value = Value;
		}

		/// <summary>
		/// Only the parameter that ParamRef resolves to stores the value. If it is another
		/// instance, the call is forwarded to it and this instance's fields stay unchanged.
		/// </summary>
		protected internal void SetAsVariant([In][Variant] object Value)
		{
			if ((object)ParamRef() == this)
			{
				// Unassigned leaves the parameter unbound, and Null makes it bound but null. For
				// example, assigning Null gives Bound true and IsNull true, while assigning
				// Unassigned gives Bound false and IsNull true.
				FBound = !Units.Variants.VarIsClear(Value);
				this.FNull = ((!Units.Variants.VarIsClear(Value) && !Units.Variants.VarIsNull(Value)) ? 0 : 1) != 0;
				// Type inference runs only while the type is ftUnknown. The variant type code
				// picks a field type, and the custom SQL timestamp and FMTBcd variant types are
				// checked in the default branch. Anything else stays ftUnknown.
				if (FDataType == TFieldType.ftUnknown)
				{
					switch (Units.Variants.VarType(Value))
					{
						case 2:
						case 16:
						case 17:
							FDataType = TFieldType.ftSmallint;
							break;
						case 3:
						case 18:
							FDataType = TFieldType.ftInteger;
							break;
						case 6:
						case 14:
							FDataType = TFieldType.ftBCD;
							break;
						case 4:
						case 5:
						case 19:
							FDataType = TFieldType.ftFloat;
							break;
						case 23:
							FDataType = TFieldType.ftDateTime;
							break;
						case 11:
							FDataType = TFieldType.ftBoolean;
							break;
						case 8:
							if (FDataType != TFieldType.ftFixedChar)
							{
								FDataType = TFieldType.ftString;
							}
							break;
						case 20:
							FDataType = TFieldType.ftLargeint;
							break;
						default:
							if (Units.Variants.VarType(Value) == Units.SqlTimSt.VarSQLTimeStamp())
							{
								FDataType = TFieldType.ftTimeStamp;
							}
							else if (Units.Variants.VarType(Value) == Units.FMTBcd.VarFMTBcd())
							{
								FDataType = TFieldType.ftFMTBcd;
							}
							else
							{
								FDataType = TFieldType.ftUnknown;
							}
							break;
					}
				}
				// The variant is stored as given; no conversion to the inferred type takes place
				// here.
				FData = Value;
			}
			else
			{
				ParamRef().SetAsVariant(Value);
			}
		}

		protected internal void SetAsWord(int Value)
		{
			FDataType = TFieldType.ftWord;
			this.Value = Value;
		}

		/// <summary>
		/// Sets the type on the ParamRef target and then adapts its value. Without a dataset, or
		/// when the value is null, the value is cleared. Otherwise it is cast to the variant type
		/// that VarTypeMap gives for the new field type, and the value is cleared when the map
		/// gives 10 or the cast throws.
		/// </summary>
		protected internal void SetDataType(TFieldType Value)
		{
			ushort num;
			object destination = null;
			ParamRef().FDataType = Value;
			if (DataSet != null)
			{
				if (!ParamRef().IsNull)
				{
					num = Units.Db.VarTypeMap[(int)Value];
					if (num != 10)
					{
						try
						{
							Units.Variants.VarCast(ref destination, ParamRef().FData, num);
							ParamRef().FData = destination;
						}
						catch (Exception)
						{
							// A failed cast discards the value rather than leaving data that does
							// not match the new type.
							ParamRef().Clear();
						}
					}
					else
					{
						ParamRef().Clear();
					}
				}
				else
				{
					ParamRef().Clear();
				}
			}
			else
			{
				ParamRef().Clear();
			}
		}

		/// <summary>
		/// Assigns through Value without stamping a type, so a parameter that is still ftUnknown
		/// infers its type from the string.
		/// </summary>
		protected internal void SetText([In] string Value)
		{
			this.Value = Value;
		}

		/// <summary>
		/// Falls back to the base display name when no parameter name is set.
		/// </summary>
		protected internal override string GetDisplayName()
		{
			string result;
			if (string.IsNullOrEmpty(FName))
			{
				result = base.GetDisplayName();
			}
			else
			{
				result = FName;
			}
			return result;
		}

		protected internal TDataSet DataSet => GetDataSet();

		public TParam(TCollection Collection)
			 : base(Collection)
		{
			// Name is still empty here, so this first ParamRef call caches the instance itself in
			// FParamRef, and later ParamRef calls keep returning it.
			ParamType = TParamType.ptUnknown;
			// Assigning through DataType runs SetDataType, which can clear FData; FData and the
			// flags are therefore set explicitly afterwards.
			DataType = TFieldType.ftUnknown;
			FSize = 0;
			FPrecision = 0;
			FNumericScale = 0;
			FData = Units.Variants.Unassigned();
			FBound = false;
			FNull = true;
			FNativeStr = "";
		}

		public TParam(TParams AParams, TParamType AParamType)
			 : this(AParams)
		{
			ParamType = AParamType;
		}

		/// <summary>
		/// Dispatches on the source type, checking in this order: parameter, field, string list,
		/// stream-persistable object, and finally the base Assign.
		/// </summary>
		public override void Assign(MarshalByRefObject Source)
		{
			if (Source is TParam)
			{
				AssignParam(Source as TParam);
			}
			else if (Source is TField)
			{
				AssignField(Source as TField);
			}
			else if (Source is TStrings)
			{
				AssignMemoFromStrings(this, Source as TStrings);
			}
			else if (Source is IStreamPersist)
			{
				SaveAndLoadPersist(this, (IStreamPersist)Source);
			}
			else
			{
				base.Assign(Source);
			}
		}

		/// <summary>
		/// Copies the field's current value and metadata, then takes the field's name as the
		/// parameter name.
		/// </summary>
		public void AssignField(TField Field)
		{
			if (Field != null)
			{
				AssignFieldValue(Field, Field.Value);
				Name = Field.FieldName;
			}
		}

		public void AssignFieldValue(TField Field, [In][Variant] object Value)
		{
			if (Field != null)
			{
				// A fixed-character string field maps to ftFixedChar. A memo field whose Size
				// exceeds 255 is sent as ftString. Every other field keeps its own type. Setting
				// DataType here may clear or cast the old value before the new one is assigned.
				if (Field.DataType == TFieldType.ftString && (Field as TStringField).FixedChar)
				{
					DataType = TFieldType.ftFixedChar;
				}
				else if (Field.DataType == TFieldType.ftMemo && Field.Size > 255)
				{
					DataType = TFieldType.ftString;
				}
				else
				{
					DataType = Field.DataType;
				}
				// A Null field value clears the parameter; any other value is assigned through
				// Value under the type chosen above.
				if (Units.Variants.VarIsNull(Value))
				{
					Clear();
				}
				else
				{
					this.Value = Value;
				}
				Size = Field.DataSize;
				switch (Field.DataType)
				{
					// For BCD and FMTBcd fields, the field's Size is taken as the numeric scale.
					case TFieldType.ftBCD:
					case TFieldType.ftFMTBcd:
						NumericScale = Field.Size;
						break;
				}
				// The parameter is marked bound even when the field value was null.
				FBound = true;
			}
		}

		/// <summary>
		/// Resets the value to Unassigned and sets FNull. FBound, DataType and the size metadata
		/// are left as they are.
		/// </summary>
		public void Clear()
		{
			FNull = true;
			FData = Units.Variants.Unassigned();
		}

		/// <summary>
		/// Writes the value into unmanaged memory in the layout DataType selects. The caller must
		/// supply at least GetDataSize bytes, and ftUnknown, ftLargeint and the other listed types
		/// raise database errors instead of writing.
		/// </summary>
		public void GetData(IntPtr Buffer)
		{
			double valueInt64;
			string text;
			TTimeStamp dateStamp;
			TTimeStamp timeStamp;
			switch (DataType)
			{
				case TFieldType.ftUnknown:
					Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadResString(typeof(Units.DBConsts), "Borland.Vcl.DBConsts:SUnknownFieldType"), new object[] { Name }, DataSet);
					break;
				case TFieldType.ftString:
				case TFieldType.ftMemo:
				case TFieldType.ftFixedChar:
				case TFieldType.ftADT:
					{
						// The appended terminator is the extra byte that GetDataSize adds for
						// narrow strings. For example, "ab" is written as 3 bytes.
						text = GetAsString() + "\0";
						byte[] source = Borland.Delphi.Units.System.BytesOf(text);
						int sourceIndex = 0;
						IntPtr destination = Buffer;
						byte[] array = Borland.Delphi.Units.System.BytesOf(text);
						int length;
						if (array == null)
						{
							length = 0;
						}
						else
						{
							length = array.Length + 0;
						}
						System.Runtime.InteropServices.Marshal.Copy(source, sourceIndex, destination, length);
						break;
					}
				case TFieldType.ftSmallint:
					System.Runtime.InteropServices.Marshal.WriteInt16(Buffer, (short)GetAsInteger());
					break;
				case TFieldType.ftInteger:
				case TFieldType.ftAutoInc:
					System.Runtime.InteropServices.Marshal.WriteInt32(Buffer, GetAsInteger());
					break;
				case TFieldType.ftWord:
					// The value is truncated to 16 bits, so an integer such as 65535 is written as
					// the bit pattern of -1.
					System.Runtime.InteropServices.Marshal.WriteInt16(Buffer, unchecked((short)(ushort)GetAsInteger()));
					break;
				case TFieldType.ftBoolean:
					// A boolean is written as a 16-bit 0 or 1, matching the sizeof(ushort)
					// reported by GetDataSize.
					System.Runtime.InteropServices.Marshal.WriteInt16(Buffer, unchecked((short)(sbyte)(GetAsBoolean() ? 1 : 0)));
					break;
				case TFieldType.ftFloat:
				case TFieldType.ftCurrency:
					// The double is written as its 64-bit IEEE pattern in 8 bytes; ftCurrency goes
					// through the same float path.
					System.Runtime.InteropServices.Marshal.WriteInt64(Buffer, BitConverter.DoubleToInt64Bits(GetAsFloat() + 0.0));
					break;
				case TFieldType.ftBCD:
					// ftBCD and ftFMTBcd both write the 34-byte (0x22) serialized form of
					// AsFMTBCD.
					System.Runtime.InteropServices.Marshal.Copy(TBcd.ToBytes(AsFMTBCD), 0, Buffer, 0x22);
					break;
				case TFieldType.ftDate:
					// Dates write only the Date part of the timestamp, and times write only its
					// Time part, each as a 32-bit integer.
					dateStamp = Units.SysUtils.DateTimeToTimeStamp(AsDateTime);
					System.Runtime.InteropServices.Marshal.WriteInt32(Buffer, dateStamp.Date);
					break;
				case TFieldType.ftTime:
					timeStamp = Units.SysUtils.DateTimeToTimeStamp(AsDateTime);
					System.Runtime.InteropServices.Marshal.WriteInt32(Buffer, timeStamp.Time);
					break;
				case TFieldType.ftDateTime:
					{
						// Date-times are written as the millisecond count stored in a double, and
						// a NaN or infinite result throws OverflowException.
						valueInt64 = (double)(Units.SysUtils.TimeStampToMSecs(Units.SysUtils.DateTimeToTimeStamp(AsDateTime)));
						if (double.IsNaN(valueInt64) || double.IsInfinity(valueInt64))
						{
							throw new OverflowException();
						}
						System.Runtime.InteropServices.Marshal.WriteInt64(Buffer, BitConverter.DoubleToInt64Bits(valueInt64));
						break;
					}
				case TFieldType.ftBytes:
				case TFieldType.ftVarBytes:
					// Byte fields are copied only when FData is a variant array; otherwise the
					// buffer is left untouched.
					if (Units.Variants.VarIsArray(FData))
					{
						byte[] source2 = FData as byte[];
						int sourceIndex2 = 0;
						IntPtr destination2 = Buffer;
						byte[] array2 = FData as byte[];
						int length2;
						if (array2 == null)
						{
							length2 = 0;
						}
						else
						{
							length2 = array2.Length + 0;
						}
						System.Runtime.InteropServices.Marshal.Copy(source2, sourceIndex2, destination2, length2);
					}
					break;
				case TFieldType.ftBlob:
				case TFieldType.ftGraphic:
				case TFieldType.ftFmtMemo:
				case TFieldType.ftParadoxOle:
				case TFieldType.ftDBaseOle:
				case TFieldType.ftTypedBinary:
				case TFieldType.ftOraBlob:
				case TFieldType.ftOraClob:
					{
						// Blob types write the bytes of the string value with no terminator.
						byte[] source3 = Borland.Delphi.Units.System.BytesOf(GetAsString());
						int sourceIndex3 = 0;
						IntPtr destination3 = Buffer;
						text = GetAsString();
						int length3;
						if (text == null)
						{
							length3 = 0;
						}
						else
						{
							length3 = text.Length + 0;
						}
						System.Runtime.InteropServices.Marshal.Copy(source3, sourceIndex3, destination3, length3);
						break;
					}
				// Cursor, array, reference and dataset types write nothing.
				case TFieldType.ftCursor:
				case TFieldType.ftArray:
				case TFieldType.ftReference:
				case TFieldType.ftDataSet:
					break;
				case TFieldType.ftWideString:
				case TFieldType.ftWideMemo:
					{
						// Wide strings get a wide terminator, which matches the +2 added by
						// GetDataSize.
						text = GetAsString() + "\0";
						byte[] source4 = Borland.Delphi.Units.System.WideBytesOf(text);
						int sourceIndex4 = 0;
						IntPtr destination4 = Buffer;
						byte[] array3 = Borland.Delphi.Units.System.WideBytesOf(text);
						int length4;
						if (array3 == null)
						{
							length4 = 0;
						}
						else
						{
							length4 = array3.Length + 0;
						}
						System.Runtime.InteropServices.Marshal.Copy(source4, sourceIndex4, destination4, length4);
						break;
					}
				case TFieldType.ftTimeStamp:
					// The SQL timestamp is marshalled as a struct, and its size matches
					// sizeof(TSQLTimeStamp) in GetDataSize.
					System.Runtime.InteropServices.Marshal.StructureToPtr(AsSQLTimeStamp, Buffer, fDeleteOld: false);
					break;
				case TFieldType.ftFMTBcd:
					System.Runtime.InteropServices.Marshal.Copy(TBcd.ToBytes(AsFMTBCD), 0, Buffer, 0x22);
					break;
				case TFieldType.ftLargeint:
				case TFieldType.ftVariant:
				case TFieldType.ftInterface:
				case TFieldType.ftIDispatch:
				case TFieldType.ftGuid:
				case TFieldType.ftFixedWideChar:
				default:
					Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadResString(typeof(Units.DBConsts), "Borland.Vcl.DBConsts:SBadFieldType"), new object[] { Name }, DataSet);
					break;
			}
		}

		/// <summary>
		/// Appends the value to a managed byte buffer. Only byte and blob types are written, and
		/// cursor-like types are skipped silently. Every other known type, strings and numbers
		/// included, raises SBadFieldType.
		/// </summary>
		public void GetData(DBByteBuffer.TDBByteBuffer Buffer)
		{
			switch (DataType)
			{
				case TFieldType.ftUnknown:
					Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadResString(typeof(Units.DBConsts), "Borland.Vcl.DBConsts:SUnknownFieldType"), new object[] { Name }, DataSet);
					break;
				case TFieldType.ftBytes:
				case TFieldType.ftVarBytes:
					{
						if (Units.Variants.VarIsArray(FData))
						{
							Buffer.Append(FData as byte[]);
						}
						break;
					}
				case TFieldType.ftBlob:
				case TFieldType.ftGraphic:
				case TFieldType.ftFmtMemo:
				case TFieldType.ftParadoxOle:
				case TFieldType.ftDBaseOle:
				case TFieldType.ftTypedBinary:
				case TFieldType.ftOraBlob:
				case TFieldType.ftOraClob:
					Buffer.Append(GetAsString());
					break;
				case TFieldType.ftCursor:
				case TFieldType.ftArray:
				case TFieldType.ftReference:
				case TFieldType.ftDataSet:
					break;
				default:
					Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadResString(typeof(Units.DBConsts), "Borland.Vcl.DBConsts:SBadFieldType"), new object[] { Name }, DataSet);
					break;
			}
		}

		/// <summary>
		/// Reports how many bytes GetData writes for the current DataType. It raises the same
		/// errors as GetData for unknown or unsupported types.
		/// </summary>
		public unsafe int GetDataSize()
		{
			int result = 0;
			switch (DataType)
			{
				case TFieldType.ftUnknown:
					Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadResString(typeof(Units.DBConsts), "Borland.Vcl.DBConsts:SUnknownFieldType"), new object[] { Name }, DataSet);
					break;
				case TFieldType.ftString:
				case TFieldType.ftMemo:
				case TFieldType.ftFixedChar:
				case TFieldType.ftADT:
					{
						// Narrow strings count their bytes plus one terminator byte; wide strings
						// count their bytes plus two.
						byte[] array2 = Borland.Delphi.Units.System.BytesOf(Units.Variants.VarToStr(FData));
						result = ((array2 != null) ? array2.Length : 0) + 1;
						break;
					}
				case TFieldType.ftWideString:
				case TFieldType.ftWideMemo:
					{
						byte[] array = Borland.Delphi.Units.System.WideBytesOf(Units.Variants.VarToStr(FData));
						result = ((array != null) ? array.Length : 0) + 2;
						break;
					}
				case TFieldType.ftBoolean:
					result = sizeof(ushort);
					break;
				case TFieldType.ftBCD:
				case TFieldType.ftFMTBcd:
					result = 0x22;
					break;
				case TFieldType.ftTimeStamp:
					result = sizeof(TSQLTimeStamp);
					break;
				case TFieldType.ftFloat:
				case TFieldType.ftCurrency:
				case TFieldType.ftDateTime:
					result = 8;
					break;
				case TFieldType.ftInteger:
				case TFieldType.ftDate:
				case TFieldType.ftTime:
				case TFieldType.ftAutoInc:
					result = 4;
					break;
				case TFieldType.ftSmallint:
					result = 2;
					break;
				case TFieldType.ftWord:
					result = 2;
					break;
				case TFieldType.ftBytes:
				case TFieldType.ftVarBytes:
					if (Units.Variants.VarIsArray(FData))
					{
						// A byte array's size is its upper bound plus one. For example, an array
						// indexed 0..9 reports 10.
						result = Units.Variants.VarArrayHighBound(FData, 1) + 1;
					}
					else
					{
						result = 0;
					}
					break;
				case TFieldType.ftBlob:
				case TFieldType.ftGraphic:
				case TFieldType.ftFmtMemo:
				case TFieldType.ftParadoxOle:
				case TFieldType.ftDBaseOle:
				case TFieldType.ftTypedBinary:
				case TFieldType.ftOraBlob:
				case TFieldType.ftOraClob:
					{
						string text = Units.Variants.VarToStr(FData);
						// Blob size is the character count of the string value; no terminator is
						// counted.
						result = ((text != null) ? text.Length : 0);
						break;
					}
				case TFieldType.ftCursor:
				case TFieldType.ftArray:
				case TFieldType.ftReference:
				case TFieldType.ftDataSet:
					result = 0;
					break;
				default:
					Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadResString(typeof(Units.DBConsts), "Borland.Vcl.DBConsts:SBadFieldType"), new object[] { Name }, DataSet);
					break;
			}
			return result;
		}

		/// <summary>
		/// Opens the file with mode 0 and frees the stream in finally, even when loading fails.
		/// </summary>
		public void LoadFromFile([In] string FileName, TBlobType BlobType)
		{
			TStream tStream = new TFileStream(FileName, 0);
			try
			{
				LoadFromStream(tStream, BlobType);
			}
			finally
			{
				tStream.Free();
			}
		}

		/// <summary>
		/// The blob kind is cast directly to TFieldType, so it must share values with the field
		/// types. The stream is rewound first, so the whole stream is read wherever its position
		/// was.
		/// </summary>
		public void LoadFromStream(TStream Stream, TBlobType BlobType)
		{
			FDataType = (TFieldType)BlobType;
			Stream.Position = 0L;
			int num = (int)Stream.Size;
			// A negative size gives an empty array instead of an exception.
			byte[] buffer = new byte[num < 0 ? 0 : num];
			Stream.ReadBuffer(buffer, num);
			// The bytes are turned into characters and back through the ANSI encoding before
			// becoming the stored string. The type was set above, so no inference takes place.
			Value = Borland.Delphi.Units.System.StringOf(Borland.Delphi.Units.System.AnsiEncoding.GetBytes(Borland.Delphi.Units.System.BytesToChars(buffer)));
		}

		public void SetBlobData(byte[] Buffer, int Size)
		{
			// Decodes the first Size bytes with the platform's default encoding and stores them
			// through AsBlob, which sets the type to ftBlob.
			AsBlob = Encoding.Default.GetString(Buffer, 0, Size);
		}

		public void SetBlobData(IntPtr Buffer)
		{
			// Reads a zero-terminated ANSI string from unmanaged memory.
			AsBlob = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(Buffer);
		}

		/// <summary>
		/// Reads a value in the layout GetData writes, using machine byte order. Most branches
		/// assign through a typed setter, which also resets DataType to that setter's type. For
		/// example, ftGraphic data comes back through AsBlob as ftBlob.
		/// </summary>
		public void SetData(byte[] Buffer)
		{
			switch (DataType)
			{
				case TFieldType.ftUnknown:
					Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadResString(typeof(Units.DBConsts), "Borland.Vcl.DBConsts:SUnknownFieldType"), new object[] { Name }, DataSet);
					break;
				case TFieldType.ftString:
				case TFieldType.ftFixedChar:
					// Strings go through Value, so the current ftString or ftFixedChar type is
					// kept.
					Value = Borland.Delphi.Units.System.StringOf(Buffer);
					break;
				case TFieldType.ftSmallint:
					AsSmallInt = BitConverter.ToInt16(Buffer, 0);
					break;
				case TFieldType.ftInteger:
				case TFieldType.ftAutoInc:
					AsInteger = BitConverter.ToInt32(Buffer, 0);
					break;
				case TFieldType.ftWord:
					AsWord = BitConverter.ToUInt16(Buffer, 0);
					break;
				case TFieldType.ftBoolean:
					AsBoolean = (BitConverter.ToUInt16(Buffer, 0) != 0);
					break;
				case TFieldType.ftFloat:
					AsFloat = BitConverter.ToDouble(Buffer, 0);
					break;
				case TFieldType.ftCurrency:
					AsCurrency = (Currency)BitConverter.ToDouble(Buffer, 0);
					break;
				case TFieldType.ftBCD:
					// The BCD bytes are parsed and then converted to Currency, so the parameter
					// stores a Currency value under ftBCD.
					AsBCD = (Currency)TBcd.FromBytes(Buffer);
					break;
				case TFieldType.ftDate:
					{
						TTimeStamp tTimeStamp = default;

						// A date has its time part set to zero before the timestamp is converted.
						tTimeStamp.Time = 0;
						tTimeStamp.Date = BitConverter.ToInt32(Buffer, 0);
						AsDate = Units.SysUtils.TimeStampToDateTime(tTimeStamp);
						break;
					}
				case TFieldType.ftTime:
					{
						TTimeStamp tTimeStamp = default;

						tTimeStamp.Time = BitConverter.ToInt32(Buffer, 0);
						// A time is paired with a fixed day number so that only the time of day
						// comes from the buffer.
						tTimeStamp.Date = 693594;
						AsTime = Units.SysUtils.TimeStampToDateTime(tTimeStamp);
						break;
					}
				case TFieldType.ftDateTime:
					// The stored double is truncated to whole milliseconds before it is converted
					// back to a date-time.
					AsDateTime = Units.SysUtils.TimeStampToDateTime(Units.SysUtils.MSecsToTimeStamp(Borland.Delphi.Units.System.Trunc(BitConverter.ToDouble(Buffer, 0))));
					break;
				case TFieldType.ftBlob:
				case TFieldType.ftGraphic:
				case TFieldType.ftFmtMemo:
				case TFieldType.ftParadoxOle:
				case TFieldType.ftDBaseOle:
				case TFieldType.ftTypedBinary:
				case TFieldType.ftOraBlob:
				case TFieldType.ftOraClob:
					{
						byte[] buffer = Buffer;
						int length;
						if (Buffer == null)
						{
							length = 0;
						}
						else
						{
							length = Buffer.Length;
						}
						// A null buffer is passed on with a length of zero.
						SetBlobData(buffer, length);
						break;
					}
				case TFieldType.ftMemo:
					AsMemo = Borland.Delphi.Units.System.StringOf(Buffer);
					break;
				case TFieldType.ftCursor:
					// Cursor parameters store a zero byte directly, without touching the null or
					// bound flags.
					FData = (sbyte)0;
					break;
				case TFieldType.ftTimeStamp:
					AsSQLTimeStamp = TSQLTimeStamp.FromBytes(Buffer);
					break;
				case TFieldType.ftFMTBcd:
					AsFMTBCD = TBcd.FromBytes(Buffer);
					break;
				default:
					Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadResString(typeof(Units.DBConsts), "Borland.Vcl.DBConsts:SBadFieldType"), new object[] { Name }, DataSet);
					break;
			}
		}

		/// <summary>
		/// Reads from unmanaged memory in the same layouts as the byte-array overload. The pointer
		/// must cover the width DataType implies, for example 34 bytes for BCD types.
		/// </summary>
		public void SetData(IntPtr Buffer)
		{
			switch (DataType)
			{
				case TFieldType.ftUnknown:
					Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadResString(typeof(Units.DBConsts), "Borland.Vcl.DBConsts:SUnknownFieldType"), new object[] { Name }, DataSet);
					break;
				case TFieldType.ftString:
				case TFieldType.ftFixedChar:
					Value = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(Buffer);
					break;
				case TFieldType.ftSmallint:
					AsSmallInt = System.Runtime.InteropServices.Marshal.ReadInt16(Buffer);
					break;
				case TFieldType.ftInteger:
				case TFieldType.ftAutoInc:
					AsInteger = System.Runtime.InteropServices.Marshal.ReadInt32(Buffer);
					break;
				case TFieldType.ftWord:
					// The signed 16-bit read is reinterpreted as unsigned, so the bits 0xFFFF give
					// 65535.
					AsWord = unchecked((ushort)System.Runtime.InteropServices.Marshal.ReadInt16(Buffer));
					break;
				case TFieldType.ftBoolean:
					AsBoolean = (System.Runtime.InteropServices.Marshal.ReadInt16(Buffer) != 0);
					break;
				case TFieldType.ftFloat:
					AsFloat = BitConverter.Int64BitsToDouble(System.Runtime.InteropServices.Marshal.ReadInt64(Buffer));
					break;
				case TFieldType.ftCurrency:
					AsCurrency = (Currency)BitConverter.Int64BitsToDouble(System.Runtime.InteropServices.Marshal.ReadInt64(Buffer));
					break;
				case TFieldType.ftBCD:
					{
						byte[] bcdBytes = new byte[34];
						System.Runtime.InteropServices.Marshal.Copy(Buffer, bcdBytes, 0, bcdBytes.Length);
						AsBCD = (Currency)TBcd.FromBytes(bcdBytes);
						break;
					}
				case TFieldType.ftDate:
					{
						TTimeStamp tTimeStamp = default;

						tTimeStamp.Time = 0;
						tTimeStamp.Date = System.Runtime.InteropServices.Marshal.ReadInt32(Buffer);
						AsDate = Units.SysUtils.TimeStampToDateTime(tTimeStamp);
						break;
					}
				case TFieldType.ftTime:
					{
						TTimeStamp tTimeStamp = default;

						tTimeStamp.Time = System.Runtime.InteropServices.Marshal.ReadInt32(Buffer);
						tTimeStamp.Date = 693594;
						AsTime = Units.SysUtils.TimeStampToDateTime(tTimeStamp);
						break;
					}
				case TFieldType.ftDateTime:
					AsDateTime = Units.SysUtils.TimeStampToDateTime(Units.SysUtils.MSecsToTimeStamp(Borland.Delphi.Units.System.Trunc(BitConverter.Int64BitsToDouble(System.Runtime.InteropServices.Marshal.ReadInt64(Buffer)))));
					break;
				case TFieldType.ftBlob:
				case TFieldType.ftGraphic:
				case TFieldType.ftFmtMemo:
				case TFieldType.ftParadoxOle:
				case TFieldType.ftDBaseOle:
				case TFieldType.ftTypedBinary:
				case TFieldType.ftOraBlob:
				case TFieldType.ftOraClob:
					SetBlobData(Buffer);
					break;
				case TFieldType.ftMemo:
					AsMemo = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(Buffer);
					break;
				case TFieldType.ftCursor:
					FData = (sbyte)0;
					break;
				case TFieldType.ftTimeStamp:
					// The timestamp is read as a marshalled struct, mirroring StructureToPtr in
					// GetData.
					AsSQLTimeStamp = (TSQLTimeStamp)System.Runtime.InteropServices.Marshal.PtrToStructure(Buffer, typeof(TSQLTimeStamp));
					break;
				case TFieldType.ftFMTBcd:
					{
						byte[] fmtBcdBytes = new byte[34];
						System.Runtime.InteropServices.Marshal.Copy(Buffer, fmtBcdBytes, 0, fmtBcdBytes.Length);
						AsFMTBCD = TBcd.FromBytes(fmtBcdBytes);
						break;
					}
				default:
					Units.Db.DatabaseErrorFmt(Borland.Delphi.Units.System.LoadResString(typeof(Units.DBConsts), "Borland.Vcl.DBConsts:SBadFieldType"), new object[] { Name }, DataSet);
					break;
			}
		}

		[Browsable(false)]
		public Currency AsBCD
		{
			get
			{
				return GetAsBCD();
			}
			[param: In]
			set
			{
				SetAsBCD(value);
			}
		}

		[Browsable(false)]
		public TBcd AsFMTBCD
		{
			get
			{
				// The getter calls CloneFraction again on the value GetAsFMTBCD returns.
				TBcd result = default;

				result = GetAsFMTBCD();
				result.CloneFraction();
				return result;
			}
			[param: In]
			set
			{
				SetAsFMTBCD(value);
			}
		}

		/// <summary>
		/// Blob text is read with GetAsString, so a boolean blob would also read back as true/false
		/// text.
		/// </summary>
		[Browsable(false)]
		public string AsBlob
		{
			get
			{
				return GetAsString();
			}
			[param: In]
			set
			{
				SetAsBlob(value);
			}
		}

		[Browsable(false)]
		public bool AsBoolean
		{
			get
			{
				return GetAsBoolean();
			}
			set
			{
				SetAsBoolean(value);
			}
		}

		[Browsable(false)]
		public Currency AsCurrency
		{
			get
			{
				return GetAsCurrency();
			}
			[param: In]
			set
			{
				SetAsCurrency(value);
			}
		}

		/// <summary>
		/// AsDate, AsDateTime and AsTime all read the full date-time; only their setters differ in
		/// the type they stamp.
		/// </summary>
		[Browsable(false)]
		public TDateTime AsDate
		{
			get
			{
				return GetAsDateTime();
			}
			[param: In]
			set
			{
				SetAsDate(value);
			}
		}

		[Browsable(false)]
		public TDateTime AsDateTime
		{
			get
			{
				return GetAsDateTime();
			}
			[param: In]
			set
			{
				SetAsDateTime(value);
			}
		}

		[Browsable(false)]
		public double AsFloat
		{
			get
			{
				return GetAsFloat();
			}
			[param: In]
			set
			{
				SetAsFloat(value);
			}
		}

		[Browsable(false)]
		public int AsInteger
		{
			get
			{
				return GetAsInteger();
			}
			set
			{
				SetAsInteger(value);
			}
		}

		/// <summary>
		/// AsSmallInt and AsWord read through GetAsInteger and do no 16-bit range check on read.
		/// </summary>
		[Browsable(false)]
		public int AsSmallInt
		{
			get
			{
				return GetAsInteger();
			}
			set
			{
				SetAsSmallInt(value);
			}
		}

		[Browsable(false)]
		public TSQLTimeStamp AsSQLTimeStamp
		{
			get
			{
				return GetAsSQLTimeStamp();
			}
			[param: In]
			set
			{
				SetAsSQLTimeStamp(value);
			}
		}

		[Browsable(false)]
		public string AsMemo
		{
			get
			{
				return GetAsMemo();
			}
			[param: In]
			set
			{
				SetAsMemo(value);
			}
		}

		[Browsable(false)]
		public string AsString
		{
			get
			{
				return GetAsString();
			}
			[param: In]
			set
			{
				SetAsString(value);
			}
		}

		[Browsable(false)]
		public TDateTime AsTime
		{
			get
			{
				return GetAsDateTime();
			}
			[param: In]
			set
			{
				SetAsTime(value);
			}
		}

		[Browsable(false)]
		public int AsWord
		{
			get
			{
				return GetAsInteger();
			}
			set
			{
				SetAsWord(value);
			}
		}

		[Browsable(false)]
		public bool Bound
		{
			get
			{
				bool result = FBound;
				return result;
			}
			set
			{
				FBound = value;
			}
		}

		[Browsable(false)]
		public bool IsNull
		{
			// Computed on each read from FNull and FData of this instance.
			get
			{
				bool result = GetIsNull();
				return result;
			}
		}

		[Browsable(false)]
		public string NativeStr
		{
			get
			{
				string result = FNativeStr;
				return result;
			}
			set
			{
				FNativeStr = value;
			}
		}

		/// <summary>
		/// Reads as display text, with booleans rendered from the resources; writes assign through
		/// Value with no type stamp.
		/// </summary>
		[Browsable(false)]
		public string Text
		{
			get
			{
				return GetAsString();
			}
			[param: In]
			set
			{
				SetText(value);
			}
		}

		/// <summary>
		/// Reads and writes go through ParamRef, and assigning a type may cast or clear the
		/// existing value.
		/// </summary>
		[Browsable(true)]
		public TFieldType DataType
		{
			get
			{
				return GetDataType();
			}
			set
			{
				SetDataType(value);
			}
		}

		[DefaultValue(0)]
		[Browsable(true)]
		public int Precision
		{
			get
			{
				int result = FPrecision;
				return result;
			}
			set
			{
				FPrecision = value;
			}
		}

		[DefaultValue(0)]
		[Browsable(true)]
		public int NumericScale
		{
			get
			{
				int result = FNumericScale;
				return result;
			}
			set
			{
				FNumericScale = value;
			}
		}

		[Browsable(true)]
		public string Name
		{
			get
			{
				string result = FName;
				return result;
			}
			set
			{
				FName = value;
			}
		}

		[Browsable(true)]
		public TParamType ParamType
		{
			get
			{
				return GetParamType();
			}
			set
			{
				SetParamType(value);
			}
		}

		[Browsable(true)]
		[DefaultValue(0)]
		public int Size
		{
			get
			{
				int result = FSize;
				return result;
			}
			set
			{
				FSize = value;
			}
		}

		/// <summary>
		/// Reading goes through ParamRef. Writing runs SetAsVariant, which sets the flags and may
		/// infer the type.
		/// </summary>
		public object Value
		{
			get
			{
				object result = GetAsVariant();
				return result;
			}
			set
			{
				SetAsVariant(value);
			}
		}

		/// <summary>
		/// The Value property is persisted only when the parameter is bound.
		/// </summary>
		public bool stored_Value()
		{
			bool result = IsParamStored();
			return result;
		}

		/// <summary>
		/// Saves the source object into a memory stream and loads the bytes as graphic blob data.
		/// LoadFromStream rewinds the stream, which is needed because saving leaves the position at
		/// the end. The stream is freed in finally.
		/// </summary>
		private static void SaveAndLoadPersist([In] TParam Self, [In] IStreamPersist StreamPersist)
		{
			TMemoryStream tMemoryStream = new TMemoryStream();
			try
			{
				StreamPersist.SaveToStream((TStream)tMemoryStream);
				Self.LoadFromStream(tMemoryStream, TBlobType.ftGraphic);
			}
			finally
			{
				((TStream)tMemoryStream).Free();
			}
		}

		/// <summary>
		/// Stores the string list's combined text through AsMemo, so the type becomes ftMemo.
		/// </summary>
		private static void AssignMemoFromStrings([In] TParam Self, TStrings Source)
		{
			Self.AsMemo = Source.Text;
		}
	}
}
