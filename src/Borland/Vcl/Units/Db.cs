/*
 * Shared database-layer helpers and globals: error raising, field-name parsing, variant-to-field
 * type mapping, float formatting, character tests, graphic header packing and a lazily created
 * buffer list. DatabaseError is the one place that throws EDatabaseError, and the other error
 * helpers format a message and pass it there. InitializeScreens must run before DBScreen or
 * DBApplication is read, since nothing else here assigns them.
 */
using system = global::System;
using DelphiUnits = global::Borland.Delphi.Units;
namespace Borland.Vcl.Units
{
	public sealed class Db
	{
		public static readonly global::System.String[] FieldTypeNames;
		public static readonly global::System.Int32[] FieldTypeVarMap;
		public static global::Borland.Vcl.LoginHandler LoginDialogProc;
		public static global::Borland.Vcl.LoginWithReadOnlyHandler LoginDialogExProc;
		public static global::Borland.Vcl.CredentialsHandler RemoteLoginDialogProc;
		public static global::Borland.Vcl.IndexChangeHandler ScreenCursorProc;
		public static global::Borland.Vcl.SessionHandler PasswordDialog;
		public static global::Borland.Vcl.IDBScreen DBScreen;
		public static global::Borland.Vcl.IDBApplication DBApplication;
		internal static global::Borland.Vcl.TDBBufferList NativeDBBuffers;
		internal static readonly global::System.Byte[] TypeSizes;
		internal static readonly global::Borland.Vcl.TDataEvent[] DataEvents;
		internal static readonly global::System.Byte[][] BoolValues;
		internal static global::System.Byte[] Literals;
		internal static readonly global::System.UInt16[] VarTypeMap;
		internal static readonly global::Borland.Vcl.TFieldType[] BaseFieldTypes;
		/// <summary>
		/// Creates the list on the first call and returns that same instance on every later call.
		/// </summary>
		internal static global::Borland.Vcl.TDBBufferList NativeBuffers()
		{
			if (NativeDBBuffers == null)
			{
				NativeDBBuffers = new global::Borland.Vcl.TDBBufferList();
			}
			global::Borland.Vcl.TDBBufferList result = NativeDBBuffers;
			return result;
		}
		/// <summary>
		/// Wraps Delphi-style Delete, so Index1 is 1-based: deleting Count 2 at Index1 2 from
		/// "abcd" leaves "ad".
		/// </summary>
		internal static void StrDelete(ref global::System.String Dest, global::System.Int32 Index1, global::System.Int32 Count)
		{
			DelphiUnits.System.Delete(ref Dest, Index1, Count);
		}
		/// <summary>
		/// Same 1-based rule: inserting "X" at Index 2 into "abcd" gives "aXbcd".
		/// </summary>
		internal static void StrInsert([global::System.Runtime.InteropServices.InAttribute] global::System.String Src, ref global::System.String Dest, global::System.Int32 Index)
		{
			DelphiUnits.System.Insert(Src, ref Dest, Index);
		}
		internal static void ResetState()
		{
		}
		internal static unsafe global::System.Byte[] GraphicHeaderToBytes([global::System.Runtime.InteropServices.InAttribute] global::Borland.Vcl.GraphicHeaderRecord Value)
		{
			global::System.Byte[] result = default(global::System.Byte[]);
			global::System.Byte[] previous = result;
			// The buffer length comes from the record's unmanaged size, which must be at least 8
			// bytes for the three writes below to fit.
			global::System.UInt32 headerSize = ((global::System.UInt32)(sizeof(global::Borland.Vcl.GraphicHeaderRecord)));
			global::System.Byte[] source = previous;
			global::System.UInt32 length = headerSize;
			if (((global::System.Int32)headerSize) < 0)
			{
				length = 0;
			}
			global::System.Byte[] buffer = new global::System.Byte[(global::System.Int32)length];
			global::System.Byte[] target = buffer;
			if (((global::System.Int32)headerSize) > 0)
			{
				if (source != null)
				{
					global::System.Int32 copyCount;
					if ((copyCount = source.Length) > ((global::System.Int32)headerSize))
					{
						copyCount = ((global::System.Int32)headerSize);
					}
					if (copyCount > 0)
					{
						global::System.Array.Copy((global::System.Array)(source), (global::System.Array)(target), copyCount);
					}
				}
			}
			result = buffer;
			// Count goes to offset 0 and HType to offset 2, two bytes each, and Size goes to
			// offset 4 as four bytes. All three are written in the machine's byte order by
			// BitConverter.
			system.BitConverter.GetBytes(Value.Count).CopyTo((system.Array)(result), 0);
			system.BitConverter.GetBytes(Value.HType).CopyTo((system.Array)(result), 2);
			system.BitConverter.GetBytes(Value.Size).CopyTo((system.Array)(result), 4);
			return result;
		}
		/// <summary>
		/// Reads the same offsets that GraphicHeaderToBytes writes, so ABytes needs at least 8
		/// bytes or BitConverter throws.
		/// </summary>
		internal static global::Borland.Vcl.GraphicHeaderRecord BytesToGraphicHeader([global::System.Runtime.InteropServices.InAttribute] global::System.Byte[] ABytes)
		{
			global::Borland.Vcl.GraphicHeaderRecord result;
			result.Count = (global::System.UInt16)(system.BitConverter.ToUInt16(ABytes, 0));
			result.HType = (global::System.UInt16)(system.BitConverter.ToUInt16(ABytes, 2));
			result.Size = (global::System.Int32)(system.BitConverter.ToUInt32(ABytes, 4));
			return result;
		}
		/// <summary>
		/// Always throws. A component with a non-empty name prefixes the message, so Table1 with
		/// message X gives "Table1: X". A null or unnamed component leaves the message unchanged.
		/// </summary>
		public static void DatabaseError([global::System.Runtime.InteropServices.InAttribute] global::System.String AMessage, [global::System.Runtime.InteropServices.DefaultParameterValueAttribute(null)] global::System.ComponentModel.Component Component)
		{
			if (Component != null && DelphiUnits.System.CompareStrings(TComponentHelper.get_Name(Component), "") != 0)
			{
				throw new global::Borland.Vcl.EDatabaseError(SysUtils.Format("%s: %s", new global::System.Object[]{TComponentHelper.get_Name(Component), AMessage}));
			}
			throw new global::Borland.Vcl.EDatabaseError(AMessage);
		}
		/// <summary>
		/// AMessage is a format string that is filled from Args first, so this method also always
		/// throws.
		/// </summary>
		public static void DatabaseErrorFmt([global::System.Runtime.InteropServices.InAttribute] global::System.String AMessage, [global::System.Runtime.InteropServices.InAttribute] global::System.Object[] Args, [global::System.Runtime.InteropServices.DefaultParameterValueAttribute(null)] global::System.ComponentModel.Component Component)
		{
			DatabaseError(SysUtils.Format(AMessage, Args), Component);
		}
		public static global::Borland.Vcl.TField GetFieldProperty(global::Borland.Vcl.TDataSet DataSet, global::System.ComponentModel.Component Control, [global::System.Runtime.InteropServices.InAttribute] global::System.String FieldName)
		{
			global::Borland.Vcl.TField result = DataSet.FindField(FieldName);
			// Because the error path throws, callers never receive null.
			if (result == null)
			{
				DatabaseErrorFmt(DelphiUnits.System.LoadResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SFieldNotFound"), new global::System.Object[]{FieldName}, Control);
			}
			return result;
		}
		/// <summary>
		/// Reads one semicolon-separated name from 1-based Pos and moves Pos past the separator.
		/// For "A; B" from Pos 1, the scan stops at the ';' at 2, returns "A" and sets Pos to 3.
		/// The next call returns the trimmed "B" and sets Pos to 5, one past the end.
		/// </summary>
		public static global::System.String ExtractFieldName([global::System.Runtime.InteropServices.InAttribute] global::System.String Fields, ref global::System.Int32 Pos)
		{
			global::System.Int32 i = Pos;
			while (i <= (Fields != null ? Fields.Length : 0) && Fields[i - 1] != ';')
			{
				i++;
			}
			global::System.String result = SysUtils.Trim(DelphiUnits.System.Copy(Fields, Pos, i - Pos));
			if (i <= (Fields != null ? Fields.Length : 0) && Fields[i - 1] == ';')
			{
				i++;
			}
			Pos = i;
			return result;
		}
		/// <summary>
		/// Maps a variant type code through fixed case labels, for example 8 to ftString and 20 to
		/// ftLargeint.
		/// </summary>
		public static global::Borland.Vcl.TFieldType VarTypeToDataType(global::System.Int32 VarType)
		{
			switch (VarType)
			{
				case 2:
				case 16:
				case 17:
				{
					return TFieldType.ftSmallint;
				}
				case 3:
				case 18:
				{
					return TFieldType.ftInteger;
				}
				case 6:
				case 14:
				{
					return TFieldType.ftBCD;
				}
				case 7:
				case 23:
				{
					return TFieldType.ftDateTime;
				}
				case 11:
				{
					return TFieldType.ftBoolean;
				}
				case 4:
				case 5:
				case 19:
				{
					return TFieldType.ftFloat;
				}
				case 8:
				{
					return TFieldType.ftString;
				}
				case 20:
				{
					return TFieldType.ftLargeint;
				}
				case 0:
				default:
				{
					// The SQL timestamp and FMT BCD codes come from functions rather than
					// constants, so they cannot be case labels and are compared here. Code 0 and
					// any unlisted code that matches neither gives ftUnknown.
					if (VarType == SqlTimSt.VarSQLTimeStamp())
					{
						return TFieldType.ftTimeStamp;
					}
					else if (VarType == FMTBcd.VarFMTBcd())
					{
						return TFieldType.ftFMTBcd;
					}
					else
					{
						return TFieldType.ftUnknown;
					}
				}
			}
		}
		/// <summary>
		/// Raises the list index error with the bad Index, prefixed by the dataset's name when it
		/// has one.
		/// </summary>
		internal static void TFieldsGetFieldError(global::System.Int32 Index, global::Borland.Vcl.TDataSet Dataset)
		{
			DatabaseError(SysUtils.Format(DelphiUnits.System.LoadResString(typeof(RTLConsts), "Borland.Vcl.RTLConsts:SListIndexError"), new global::System.Object[]{Index}), Dataset);
		}
		internal static global::System.String FormatFloatText(global::System.Double F, global::System.String FmtStr, global::System.Int32 Precision, global::System.Boolean FCurrency, global::System.Boolean DisplayText)
		{
			global::Borland.Vcl.TFloatFormat Format;
			global::System.Int32 Digits;
			global::System.String result;
			// An empty format string selects a built-in format. Currency fields get ffCurrency for
			// display and ffFixed otherwise, both with CurrencyDecimals digits, and all other
			// fields get ffGeneral. Precision is used only on this branch.
			if (DelphiUnits.System.CompareStrings(FmtStr, "") == 0)
			{
				if (FCurrency)
				{
					if (DisplayText)
					{
						Format = TFloatFormat.ffCurrency;
					}
					else
					{
						Format = TFloatFormat.ffFixed;
					}
					Digits = SysUtils.CurrencyDecimals;
				}
				else
				{
					Format = TFloatFormat.ffGeneral;
					Digits = 0;
				}
				result = SysUtils.FloatToStrF(F, Format, Precision, Digits);
			}
			else
			{
				// A non-empty FmtStr takes over completely and ignores Precision, FCurrency and
				// DisplayText.
				result = SysUtils.FormatFloat(FmtStr, F);
			}
			return result;
		}
		/// <summary>
		/// True only for line feed, carriage return, space, ')', ',' and ';'.
		/// </summary>
		internal static global::System.Boolean NameDelimiter(global::System.Char CurChar)
		{
			switch (CurChar)
			{
				case '\xa':
				case '\xd':
				case ' ':
				case ')':
				case ',':
				case ';':
				{
					return true;
				}
			}
			return false;
		}
		internal static global::System.Boolean IsLiteral(global::System.Char CurChar)
		{
			switch (CurChar)
			{
				case '\'':
				case '"':
				case '`':
				{
					return true;
				}
			}
			return false;
		}
		public static void Finalization()
		{
			// Frees the list only if NativeBuffers created it.
			if (NativeDBBuffers != null)
			{
				NativeDBBuffers.Free();
			}
		}
		public static void InitializeScreens()
		{
			// One object fills both globals, so DBScreen and DBApplication refer to the same
			// instance.
			DBScreen = new global::Borland.Vcl.DBScreenApplication();
			DBApplication = (global::Borland.Vcl.IDBApplication)(DBScreen);
		}
	}
}
