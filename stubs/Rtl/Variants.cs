// Stand-in for the Delphi RTL unit Variants (Borland.Vcl.Units.Variants) and its VariantHelper.
// In Delphi for .NET a Variant is a System.Object: these are conversions on object, and the
// register of custom variant types (FMTBcd's TBcd, SqlTimSt's TSQLTimeStamp). Called members only.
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

namespace Borland.Vcl.Units
{
	using global::System;
	using global::System.Collections.Generic;

	public sealed partial class Variants
	{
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
