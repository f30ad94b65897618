// Stand-in for Delphi for .NET's System unit (Borland.Delphi.Units.System): string routines with
// Delphi's 1-based indices, byte/string conversion, Halt, ChDir, resource strings and the
// finalization list.
namespace Borland.Delphi.Units
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.Text;

	public sealed class System
	{
		private static readonly List<_FinalizeHandler> Finalizers = new List<_FinalizeHandler>();

		/// <summary>The exception being raised, as the compiler's try/except code records it.</summary>
		public static object ExceptionObject;

		public static readonly Encoding AnsiEncoding = Encoding.Default;

		public static int Pos(string SubStr, string S)
		{
			if (string.IsNullOrEmpty(SubStr) || string.IsNullOrEmpty(S)) return 0;
			return S.IndexOf(SubStr, StringComparison.Ordinal) + 1;
		}

		public static string StringOfChar(char Ch, int Count) { return Count <= 0 ? "" : new string(Ch, Count); }

		public static byte[] BytesOf(string S) { return S == null ? new byte[0] : AnsiEncoding.GetBytes(S); }
		public static byte[] WideBytesOf(string S) { return S == null ? new byte[0] : Encoding.Unicode.GetBytes(S); }
		public static string StringOf(byte[] Bytes) { return Bytes == null ? "" : AnsiEncoding.GetString(Bytes); }

		public static void Halt() { Halt(0); }

		/// <summary>Ends the program: the finalization sections run in reverse order first.</summary>
		public static void Halt(int ExitCode)
		{
			for (int i = Finalizers.Count - 1; i >= 0; i--)
			{
				try { Finalizers[i](); } catch (Exception) { }
			}
			Finalizers.Clear();
			Environment.Exit(ExitCode);
		}

		public static void ChDir(string S) { Environment.CurrentDirectory = Borland.Vcl.Units.SysUtils.NativePath(S); }

		/// <summary>Resource strings are not in the project: the key is the text.</summary>
		public static string LoadResString(Type UnitType, string Ident) { return Ident; }
		public static string ResString(Type UnitType, string Ident) { return LoadResString(UnitType, Ident); }

		/// <summary>Registers a unit's finalization section.</summary>
		public static void AddFinalization(_FinalizeHandler Handler) { Finalizers.Add(Handler); }

		/// <summary>Compares two strings ordinally; nil and '' are equal.</summary>
		public static int CompareStrings(string S1, string S2) { return string.CompareOrdinal(S1 ?? "", S2 ?? ""); }

		public static string CharToStr(char C) { return C.ToString(); }

		/// <summary>Copy(S, Index, Count) with 1-based Index.</summary>
		public static string Copy(string S, int Index, int Count)
		{
			if (S == null) return "";
			if (Index < 1) Index = 1;
			if (Index > S.Length || Count <= 0) return "";
			return S.Substring(Index - 1, Math.Min(Count, S.Length - Index + 1));
		}

		/// <summary>Insert(Source, S, Index) with 1-based Index.</summary>
		public static void Insert(string Source, ref string S, int Index)
		{
			S = S ?? "";
			if (Index < 1) Index = 1;
			if (Index > S.Length + 1) Index = S.Length + 1;
			S = S.Insert(Index - 1, Source ?? "");
		}

		/// <summary>Delete(S, Index, Count) with 1-based Index.</summary>
		public static void Delete(ref string S, int Index, int Count)
		{
			if (S == null || Index < 1 || Index > S.Length || Count <= 0) return;
			S = S.Remove(Index - 1, Math.Min(Count, S.Length - Index + 1));
		}

		/// <summary>S[Index + 1] := C: the compiler passes the 0-based index of the .NET string.</summary>
		public static void SetCharAt(ref string S, int Index, char C)
		{
			char[] A = S.ToCharArray();
			A[Index] = C;
			S = new string(A);
		}

		/// <summary>Widens each byte to a character.</summary>
		public static char[] BytesToChars(byte[] Bytes)
		{
			char[] Result = new char[Bytes.Length];
			for (int i = 0; i < Bytes.Length; i++) Result[i] = (char)Bytes[i];
			return Result;
		}

		/// <summary>Converts a floating value to Comp (Int64), truncating.</summary>
		public static long Trunc(double Value) { return (long)Math.Truncate(Value); }
	}
}
