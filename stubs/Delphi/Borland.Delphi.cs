// Stand-in for the Borland Delphi for .NET runtime (Borland.Delphi.dll): the attributes the
// compiler put on units and members, TDateTime, Currency, the Bool types, class references
// (ClassMetaType), TObjectHelper and the RTL exceptions. Written from the callers in src/.
namespace Borland.Delphi
{
	using global::System;
	using global::System.Reflection;

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class TUnitNameAttribute : Attribute { public TUnitNameAttribute(string Name) { } }
	[AttributeUsage(AttributeTargets.All)] public class TOleEnumAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public class OleVariantAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public class VariantAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public class TResourceKeyStringAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public class TComponentNameAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public class HRESULTAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public class THandleAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public class TCaptionAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public class TImeNameAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public class TDateAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public class TTimeAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public class IInterfaceAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public class TAliasTypeAttribute : Attribute { public TAliasTypeAttribute(Type T) { } }
	[AttributeUsage(AttributeTargets.All)] public class TSetElementTypeAttribute : Attribute { public TSetElementTypeAttribute(Type T) { } }
	[AttributeUsage(AttributeTargets.All)] public class TIdentifierAttribute : Attribute { public TIdentifierAttribute(string Name) { } }
	[AttributeUsage(AttributeTargets.All)] public class MessageMethodAttribute : Attribute { public readonly int Msg; public MessageMethodAttribute(int Msg) { this.Msg = Msg; } }
	[AttributeUsage(AttributeTargets.All)] public class TSubrangeAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public class TUInt32SubrangeAttribute : Attribute { public TUInt32SubrangeAttribute(uint Min, uint Max, Type BaseType) { } }

	public enum TMethodKind : uint { mkClassFunction, StaticMethod }

	[AttributeUsage(AttributeTargets.All)]
	public class TMethodAttribute : Attribute
	{
		public TMethodAttribute(uint Kind) { }
		public TMethodAttribute(TMethodKind Kind) { }
	}

	public delegate void _FinalizeHandler();

	/// <summary>Delphi's TDateTime: days since 30 Dec 1899 in the integer part, time of day in the fraction.</summary>
	[Serializable]
	public struct TDateTime : IComparable
	{
		private double FValue;
		public TDateTime(double Value) { FValue = Value; }
		public static implicit operator TDateTime(double Value) { return new TDateTime(Value); }
		public static implicit operator double(TDateTime Value) { return Value.FValue; }
		public static bool operator ==(TDateTime A, TDateTime B) { return A.FValue == B.FValue; }
		public static bool operator !=(TDateTime A, TDateTime B) { return A.FValue != B.FValue; }
		public static bool operator <(TDateTime A, TDateTime B) { return A.FValue < B.FValue; }
		public static bool operator >(TDateTime A, TDateTime B) { return A.FValue > B.FValue; }
		public static bool operator <=(TDateTime A, TDateTime B) { return A.FValue <= B.FValue; }
		public static bool operator >=(TDateTime A, TDateTime B) { return A.FValue >= B.FValue; }
		public override bool Equals(object Obj) { return Obj is TDateTime && ((TDateTime)Obj).FValue == FValue; }
		public override int GetHashCode() { return FValue.GetHashCode(); }
		public int CompareTo(object Obj) { return FValue.CompareTo(Convert.ToDouble(Obj is TDateTime ? (double)(TDateTime)Obj : Obj)); }
		public override string ToString() { return Borland.Vcl.Units.SysUtils.DateTimeToStr(this); }
	}

	/// <summary>Delphi's Currency: a fixed-point number with four decimals, kept here as a decimal.</summary>
	[Serializable]
	public struct Currency : IComparable
	{
		/// <summary>
		/// Kept as a decimal, so this stub holds values beyond the ±922,337,203,685,477.5807 that
		/// Delphi's 64-bit Currency can store; here such values only fail in ToOACurrency, which
		/// throws OverflowException.
		/// </summary>
		private decimal FValue;
		public Currency(decimal Value) { FValue = decimal.Round(Value, 4); }
		public static implicit operator Currency(decimal Value) { return new Currency(Value); }
		public static implicit operator Currency(double Value) { return new Currency((decimal)Value); }
		public static implicit operator Currency(long Value) { return new Currency(Value); }
		public static implicit operator decimal(Currency Value) { return Value.FValue; }
		public static explicit operator double(Currency Value) { return (double)Value.FValue; }
		public static Currency operator +(Currency A, Currency B) { return new Currency(A.FValue + B.FValue); }
		public static Currency operator -(Currency A, Currency B) { return new Currency(A.FValue - B.FValue); }
		public static Currency operator -(Currency A) { return new Currency(-A.FValue); }
		public static Currency operator *(Currency A, Currency B) { return new Currency(A.FValue * B.FValue); }
		public static bool operator ==(Currency A, Currency B) { return A.FValue == B.FValue; }
		public static bool operator !=(Currency A, Currency B) { return A.FValue != B.FValue; }
		public static bool operator <(Currency A, Currency B) { return A.FValue < B.FValue; }
		public static bool operator >(Currency A, Currency B) { return A.FValue > B.FValue; }
		public static bool operator <=(Currency A, Currency B) { return A.FValue <= B.FValue; }
		public static bool operator >=(Currency A, Currency B) { return A.FValue >= B.FValue; }
		public override bool Equals(object Obj) { return Obj is Currency && ((Currency)Obj).FValue == FValue; }
		public override int GetHashCode() { return FValue.GetHashCode(); }
		public int CompareTo(object Obj) { return FValue.CompareTo(((Currency)Obj).FValue); }
		public override string ToString() { return FValue.ToString(); }
		/// <summary>Rounds to a whole number, halves to even, as Delphi's Round does.</summary>
		public static long Round(Currency Value) { return (long)decimal.Round(Value.FValue, MidpointRounding.ToEven); }
		/// <summary>The OLE Automation CY encoding: the value times 10000 as a 64-bit integer.</summary>
		public static Currency FromOACurrency(long Cy) { return new Currency(decimal.FromOACurrency(Cy)); }
		public long ToOACurrency() { return decimal.ToOACurrency(FValue); }
	}

	/// <summary>A Windows BOOL as Delphi declares it: any non-zero value is true.</summary>
	public struct LongBool
	{
		private int FValue;
		public static readonly LongBool False = new LongBool(0);
		public LongBool(int Value) { FValue = Value; }
		public static implicit operator LongBool(bool Value) { return new LongBool(Value ? -1 : 0); }
		public static implicit operator bool(LongBool Value) { return Value.FValue != 0; }
		public static explicit operator int(LongBool Value) { return Value.FValue; }
		public static explicit operator LongBool(int Value) { return new LongBool(Value); }
		public static bool operator ==(LongBool A, LongBool B) { return (A.FValue != 0) == (B.FValue != 0); }
		public static bool operator !=(LongBool A, LongBool B) { return !(A == B); }
		public override bool Equals(object Obj) { return Obj is LongBool && this == (LongBool)Obj; }
		public override int GetHashCode() { return FValue != 0 ? 1 : 0; }
	}

	public struct WordBool
	{
		/// <summary>
		/// This stub only converts from bool; Delphi's WordBool also converts back to Boolean and
		/// can be tested directly, which this struct cannot.
		/// </summary>
		private short FValue;
		public WordBool(short Value) { FValue = Value; }
		public static implicit operator WordBool(bool Value) { return new WordBool((short)(Value ? -1 : 0)); }
	}

	/// <summary>
	/// A Delphi class reference. Each class's nested factory derives from it and sets
	/// FInstanceTypeHandle to the class it makes.
	/// </summary>
	public class ClassMetaType
	{
		protected internal RuntimeTypeHandle FInstanceTypeHandle;
		protected internal ClassMetaType FClassParent;

		public Type InstanceType { get { return Type.GetTypeFromHandle(FInstanceTypeHandle); } }

		/// <summary>Makes the class reference of a .NET type: its nested factory where it has one.</summary>
		public static ClassMetaType Of(Type T)
		{
			if (T == null) return null;
			foreach (Type N in T.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!typeof(ClassMetaType).IsAssignableFrom(N) || N.IsAbstract || N.GetConstructor(Type.EmptyTypes) == null) continue;
				ClassMetaType M = (ClassMetaType)Activator.CreateInstance(N, true);
				if (M.FInstanceTypeHandle.Equals(T.TypeHandle)) return M;
			}
			ClassMetaType R = new ClassMetaType();
			R.FInstanceTypeHandle = T.TypeHandle;
			return R;
		}

	}

	/// <summary>The members Delphi's TObject adds to System.Object.</summary>
	public static class TObjectHelper
	{
		/// <summary>Delphi's Free, which may be called on nil: nil is ignored; otherwise the object's own Dispose runs.</summary>
		public static void Free(this object Self)
		{
			if (Self == null) return;
			MethodInfo M = FindDispose(Self.GetType());
			if (M != null) M.Invoke(Self, null);
			else if (Self is IDisposable) ((IDisposable)Self).Dispose();
		}

		private static MethodInfo FindDispose(Type T)
		{
			for (; T != null; T = T.BaseType)
			{
				MethodInfo M = T.GetMethod("Dispose", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (M != null) return M;
			}
			return null;
		}

		public static ClassMetaType ClassType(object Self) { return ClassMetaType.Of(Self.GetType()); }
		public static string ClassName(ClassMetaType Self) { return Self.InstanceType.Name; }
		public static bool ClassNameIs(ClassMetaType Self, string Name) { return string.Equals(ClassName(Self), Name, StringComparison.OrdinalIgnoreCase); }
		public static ClassMetaType ClassParent(ClassMetaType Self) { return Self.FClassParent ?? ClassMetaType.Of(Self.InstanceType.BaseType); }
		public static Type ClassInfo(ClassMetaType Self) { return Self.InstanceType; }
		public static bool InheritsFrom(ClassMetaType Self, ClassMetaType AClass) { return AClass != null && AClass.InstanceType.IsAssignableFrom(Self.InstanceType); }
		public static MemberInfo MethodAddress(ClassMetaType Self, string AName) { return Self.InstanceType.GetMethod(AName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase); }
		public static string MethodName(ClassMetaType Self, MemberInfo ACode) { return ACode == null ? "" : ACode.Name; }
		public static object FieldAddress(object Self, string AName)
		{
			FieldInfo F = Self.GetType().GetField(AName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase);
			return F == null ? null : F.GetValue(Self);
		}
		/// <summary>
		/// Empty in this stub, so no message method is ever called; Delphi's Dispatch calls the
		/// method declared for the message's ID, or DefaultHandler when there is none.
		/// </summary>
		public static void Dispatch(object Self, ref object Message) { }
	}

	public class EAbort : Exception { }
	public class EConvertError : Exception { public EConvertError(string Msg) : base(Msg) { } }
	public class ERangeError : Exception { public ERangeError(string Msg) : base(Msg) { } }
	public class EVariantError : Exception { public EVariantError(string Msg) : base(Msg) { } }
}

namespace Borland.Delphi.System { }
namespace Borland.Delphi.Classes { }
namespace Borland.Delphi.Compilers { }
