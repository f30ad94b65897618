// Stand-in for the Delphi RTL unit Variants (Borland.Vcl.Units.Variants) and its VariantHelper.
// In Delphi for .NET a Variant is a System.Object: these are conversions on object, and the
// register of custom variant types (FMTBcd's TBcd, SqlTimSt's TSQLTimeStamp). As in Delphi for
// .NET, Unassigned is nil and Null is DBNull.Value. Called members only.
namespace Borland.Vcl
{
	using global::System;

	public static class VariantHelper
	{
		/// <summary>
		/// Delphi overloads op_Implicit by the type it returns and picks the one the value is
		/// assigned to; C# cannot, so this returns the variant as a Conversion, which becomes that
		/// type where it is used.
		/// </summary>
		public static Conversion op_Implicit(object AValue) { return new Conversion(AValue); }

		/// <summary>An Integer as a variant: the boxed number.</summary>
		public static object op_Implicit(int AValue) { return AValue; }

		public static object Unassigned() { return null; }

		/// <summary>True for a variant of type varError, with its code (SCODE).</summary>
		public static bool IsError(object V, out int AResult)
		{
			global::System.Runtime.InteropServices.ErrorWrapper E = V as global::System.Runtime.InteropServices.ErrorWrapper;
			AResult = E == null ? 0 : E.ErrorCode;
			return E != null;
		}

		/// <summary>An element of a variant array, by its indices.</summary>
		public static object get_Items(object V, int[] Indices) { return ((Array)V).GetValue(Indices); }
		public static void set_Items(object V, int[] Indices, object Value) { ((Array)V).SetValue(Value, Indices); }

		public struct Conversion
		{
			private readonly object FValue;
			internal Conversion(object AValue) { FValue = AValue; }

			/// <summary>Variant to string: the value's text; an unassigned variant gives ''.</summary>
			public static implicit operator string(Conversion V) { return Convert.ToString(V.FValue); }

			/// <summary>Variant to TBcd: through the variant's Double value, which TBcd converts.</summary>
			public static explicit operator TBcd(Conversion V) { return Convert.ToDouble(V.FValue); }
		}
	}
}

namespace Borland.Vcl
{
	/// <summary>An OleVariant is a System.Object as well.</summary>
	public static class OleVariantHelper
	{
		public static object op_Implicit(object AValue) { return AValue; }
	}
}

namespace Borland.Vcl.Units
{
	using global::System;
	using global::System.Collections.Generic;
	using Borland.Delphi;

	public sealed partial class Variants
	{
		public static object Null() { return DBNull.Value; }
		public static object Unassigned() { return null; }
		public static bool VarIsNull(object V) { return V is DBNull; }
		public static bool VarIsClear(object V) { return V == null; }
		public static bool VarIsArray(object V) { return V is Array; }
		public static int VarArrayHighBound(object V, int Dim) { return ((Array)V).GetUpperBound(Dim - 1); }

		/// <summary>Null and Unassigned give ''; other values their text.</summary>
		public static string VarToStr(object V) { return V == null || V is DBNull ? "" : Convert.ToString(V); }

		public static TDateTime VarToDateTime(object V)
		{
			if (V is TDateTime) return (TDateTime)V;
			if (V is DateTime) return SysUtils.FromDateTime((DateTime)V);
			if (V is string) return SysUtils.FromDateTime(DateTime.Parse((string)V));
			if (V == null || V is DBNull) throw new EVariantError("Invalid variant type conversion");
			return new TDateTime(Convert.ToDouble(V));
		}

		/// <summary>A variant array with the bounds given in pairs (low, high) per dimension; elements are variants.</summary>
		public static object VarArrayCreate(int[] Bounds, int AVarType)
		{
			int[] Lengths = new int[Bounds.Length / 2], Lows = new int[Bounds.Length / 2];
			for (int I = 0; I < Lengths.Length; I++) { Lows[I] = Bounds[2 * I]; Lengths[I] = Bounds[2 * I + 1] - Bounds[2 * I] + 1; }
			return Array.CreateInstance(typeof(object), Lengths, Lows);
		}

		/// <summary>The variant type code of a value (varEmpty 0, varNull 1, varSmallint 2 ... varInt64 20, varDateTime 23), custom types by their registered code.</summary>
		public static int VarType(object V)
		{
			if (V == null) return 0;
			if (V is DBNull) return 1;
			if (V is Array) return 0x2000 | 12;
			int I = CustomVariantTypes.IndexOf(V.GetType());
			if (I >= 0) return FirstCustomVarType + I;
			if (V is TDateTime) return 7;
			if (V is Currency) return 6;
			if (V is global::System.Runtime.InteropServices.ErrorWrapper) return 10;
			switch (Type.GetTypeCode(V.GetType()))
			{
				case TypeCode.Int16: return 2;
				case TypeCode.Int32: return 3;
				case TypeCode.Single: return 4;
				case TypeCode.Double: return 5;
				case TypeCode.String: return 8;
				case TypeCode.Boolean: return 11;
				case TypeCode.Decimal: return 14;
				case TypeCode.SByte: return 16;
				case TypeCode.Byte: return 17;
				case TypeCode.UInt16: return 18;
				case TypeCode.UInt32: return 19;
				case TypeCode.Int64: return 20;
				case TypeCode.UInt64: return 21;
				case TypeCode.DateTime: return 23;
				default: return 13;
			}
		}

		/// <summary>Converts Source to the variant type code AVarType; Null and Unassigned stay as they are.</summary>
		public static void VarCast(ref object Dest, object Source, int AVarType)
		{
			if (Source == null || Source is DBNull) { Dest = Source; return; }
			object S = Source is TDateTime ? (double)(TDateTime)Source : Source is Currency ? (decimal)(Currency)Source : Source;
			switch (AVarType)
			{
				case 2: Dest = Convert.ToInt16(S); break;
				case 3: Dest = Convert.ToInt32(S); break;
				case 4: Dest = Convert.ToSingle(S); break;
				case 5: Dest = Convert.ToDouble(S); break;
				case 6: Dest = new Currency(Convert.ToDecimal(S)); break;
				case 7: Dest = Source is string ? VarToDateTime(Source) : new TDateTime(Convert.ToDouble(S)); break;
				case 8: Dest = VarToStr(Source); break;
				case 11: Dest = Convert.ToBoolean(S); break;
				case 14: Dest = Convert.ToDecimal(S); break;
				case 16: Dest = Convert.ToSByte(S); break;
				case 17: Dest = Convert.ToByte(S); break;
				case 18: Dest = Convert.ToUInt16(S); break;
				case 19: Dest = Convert.ToUInt32(S); break;
				case 20: Dest = Convert.ToInt64(S); break;
				case 21: Dest = Convert.ToUInt64(S); break;
				case 23: Dest = SysUtils.ToDateTime(VarToDateTime(Source)); break;
				default: throw new EVariantError("Invalid variant type conversion");
			}
		}

		/// <summary>Custom variant codes follow the built-in variant types (varString $0100, varAny $0101).</summary>
		private const int FirstCustomVarType = 0x010F;

		/// <summary>The registered custom variant types; the code of each is FirstCustomVarType + its index.</summary>
		internal static readonly List<Type> CustomVariantTypes = new List<Type>();

		/// <summary>Registers a custom variant type and returns its new variant type code.</summary>
		public static int RegisterCustomVariantType(Type AType)
		{
			CustomVariantTypes.Add(AType);
			return FirstCustomVarType + CustomVariantTypes.Count - 1;
		}
	}
}
