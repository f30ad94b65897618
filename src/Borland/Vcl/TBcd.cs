/*
 * Stores a decimal number as packed binary-coded decimal: a digit count, a byte whose top bit is
 * the sign and whose low six bits are the scale, and 32 bytes holding two digits each, most
 * significant first. Addition and subtraction align both operands with NormalizeBcdPair and then
 * add or subtract nibble by nibble. Multiplication and division turn both values into digit
 * strings with ToString, work on those strings and read the answer back through Parse and
 * TryParse. Comparison checks the sign, then the count of significant integer digits, then the
 * aligned digits. Format splits a format string into sections, strips out the currency symbol and
 * literal text, lays out the digits and puts the removed text back. FFraction is an array held by
 * a struct, so copies share it until CloneFraction gives one its own, and the code calls
 * CloneFraction after copying a value.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using DelphiSystem = Borland.Delphi.Units.System;
using SysUtils = Borland.Vcl.Units.SysUtils;
using FMTBcdUnit = Borland.Vcl.Units.FMTBcd;
using DBConsts = Borland.Vcl.Units.DBConsts;

namespace Borland.Vcl
{
	using Borland.Delphi;

	[StructLayout(LayoutKind.Sequential, Pack=1)]
	[TUnitNameAttribute("Borland.Vcl.FMTBcd")]
	public partial struct TBcd : IComparable, IConvertible
	{
		/// <summary>
		/// Count of digits held in FFraction; ToString reports overflow for a precision of 0 or
		/// above 64.
		/// </summary>
		internal byte FPrecision;
		/// <summary>
		/// Bit 128 marks a negative value and the low six bits (mask 63) give the scale, the number
		/// of digits after the decimal point, so the scale runs from 0 to 63. ReverseNegative and
		/// the places that set the sign with (x &amp; 63) | 128 clear bit 64.
		/// </summary>
		internal byte FSignSpecialPlaces;
		/// <summary>
		/// Digit i lives in byte i / 2, in the high nibble when i is even and the low nibble when
		/// it is odd, so "12.5" parsed as digits 0, 1, 2, 5 is bytes 0x01 0x25 with precision 4 and
		/// scale 1. Copying the struct copies only the array reference; call CloneFraction on a
		/// copy before changing its digits, or the original changes too.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=32)]
		internal byte[] FFraction;

		/// <summary>
		/// Adds two digit characters and the incoming carry R, returns the one-character units
		/// digit and leaves the new carry in R. Example: '7' plus '5' with carry 0 gives 12, so "2"
		/// comes back and R becomes 1.
		/// </summary>
		private static string AddChars(char V, char M, ref byte R)
		{
			string result;
			byte i;
			i = (byte)(V - '0' + (M - '0') + R);
			if ( i > 9 )
			{
				result = CharToStr( (char)(i - 10 + 48) );
				R = 1;
			}
			else
			{
				result = CharToStr( (char)(i + 48) );
				R = 0;
			}
			if ( CompareStrings(result, "") == 0 )
			{
				result = "0";
			}
			return result;
		}
		
		/// <summary>
		/// Puts MoneySymbol into Output at the 1-based CurrencyPos: position 1 prefixes it, a
		/// position at or beyond the length appends it, and anything between splits the text before
		/// that character. Example: "1234" with position 3 and "$" gives "12$34".
		/// </summary>
		private static void AddCurrency(ref string Output, [In] int CurrencyPos, [In] string MoneySymbol)
		{
			if ( CurrencyPos == 1 )
			{
				Output = MoneySymbol + Output;
			}
			else
			{
				if ( CurrencyPos >= (Output != null ? Output.Length : 0) )
				{
					Output += MoneySymbol;
				}
				else
				{
					Output = Copy(Output, 1, CurrencyPos - 1) + MoneySymbol + Copy(Output, CurrencyPos, (( Output != null ) ? Output.Length : 0));
				}
			}
		}
		
		/// <summary>
		/// Puts back the literals that ExtractLiterals took out. LiteralPos is the length of Output
		/// plus one minus the length of the stripped format, clamped at 0, and is added to each
		/// literal's position to allow for the characters formatting added. A literal at position 0
		/// is prefixed, one whose shifted position falls inside Output is inserted there, and the
		/// rest are appended. Example: format "0 kg" stripped to "0" and output "12" give
		/// LiteralPos 2, so " kg" at position 1 lands at 3, past the end, and "12 kg" results.
		/// </summary>
		private static void AddLiterals(TList LiteralList, ref string Output, [In] string Format)
		{
			int i;
			int P;
			int LiteralPos;
			int j;
			LiteralItem Literal;
			LiteralPos = ((( Output != null ) ? Output.Length : 0) + 1) - (( Format != null ) ? Format.Length : 0);
			if ( LiteralPos < 0 )
			{
				LiteralPos = 0;
			}
			j = 0;
			for ( i = j; i <= LiteralList.Count - 1; i++ )
			{
				Literal = (LiteralItem)(LiteralList[i]);
				P = Literal.Position;
				if ( P == 0 )
				{
					Output = Literal.Value + Output;
				}
				else
				{
					if ( (P + LiteralPos) < (( Output != null ) ? Output.Length : 0) )
					{
						P = P + LiteralPos;
						Output = Copy(Output, 1, P - 1) + Literal.Value + Copy(Output, P, ((( Output != null ) ? Output.Length : 0) - (P - 1)));
					}
					else
					{
						Output += Literal.Value;
					}
				}
				// Each item is freed as it is used, so the list cannot be walked again afterwards.
				Literal.Free();
			}
		}
		
		/// <summary>
		/// Adds two magnitudes that NormalizeBcdPair has already given the same precision and
		/// scale; signs are handled by the caller.
		/// </summary>
		private static void AddNormalizedFractions([In] TBcd BcdIn1, [In] TBcd BcdIn2, ref TBcd BcdOut)
		{
			AddSubtractNormalizedFractions(BcdIn1, BcdIn2, ref BcdOut, false);
		}
		
		/// <summary>
		/// Adds two unsigned digit strings right to left, padding the shorter with '0' and writing
		/// a final carry as a new leading "1". An empty or "0" operand returns the other unchanged.
		/// Example: "95" plus "7" gives "2" carry 1, then "0" carry 1, then the carry, so "102".
		/// </summary>
		private static string AddStrings([In] string V, [In] string M)
		{
			string Result;
			int i;
			int LenV;
			int LenM;
			int L;
			string OneResult;
			byte R;
			int FromV;
			int FromM;
			char CharV;
			char CharM;
			if ( CompareStrings(V, "") == 0 || CompareStrings(V, "0") == 0 )
			{
				Result = M;
				return Result;
			}
			if ( CompareStrings(M, "") == 0 || CompareStrings(M, "0") == 0 )
			{
				Result = V;
				return Result;
			}
			R = 0;
			LenV = V != null ? V.Length : 0;
			LenM = M != null ? M.Length : 0;
			L = Math.Max(LenV, LenM);
			Result = "";
			// i counts places from the right, so FromV and FromM are the 1-based positions of the
			// current digit in each string.
			for ( i = 0; i <= L - 1; i++ )
			{
				FromV = LenV - i;
				FromM = LenM - i;
				if ( i < LenV )
				{
					CharV = V[FromV - 1];
				}
				else
				{
					CharV = '0';
				}
				if ( i < LenM )
				{
					CharM = M[FromM - 1];
				}
				else
				{
					CharM = '0';
				}
				OneResult = AddChars(CharV, CharM, ref R);
				Result = OneResult + Result;
			}
			if ( R > 0 )
			{
				Result = "1" + Result;
			}
			return Result;
		}
		
		/// <summary>
		/// Adds or subtracts two aligned magnitudes digit by digit from the least significant end,
		/// low nibble then high nibble of each byte, passing the carry or borrow MT on to the next
		/// digit. The result takes BcdIn1's precision, and BcdOut's digit array must already exist.
		/// Subtraction needs BcdIn1 to be at least BcdIn2 in magnitude. A carry or borrow out of
		/// the first byte is dropped, which is why operator+ asks NormalizeBcdPair for a spare
		/// leading digit.
		/// </summary>
		private static void AddSubtractNormalizedFractions([In] TBcd BcdIn1, [In] TBcd BcdIn2, ref TBcd BcdOut, bool Subtract)
		{
			int I;
			byte D1;
			byte D2;
			sbyte T;
			sbyte T2;
			byte MT;
			BcdOut.FPrecision = BcdIn1.FPrecision;
			// With an even precision the last digit is the low nibble of byte precision / 2 - 1;
			// with an odd one it is the high nibble of byte precision / 2, whose low nibble is
			// processed along with it.
			if ( (BcdIn1.FPrecision & 1) == 0 )
			{
				I = (BcdIn1.FPrecision >> 1) - 1;
			}
			else
			{
				I = BcdIn1.FPrecision >> 1;
			}
			MT = 0;
			while ( I >= 0 )
			{
				D1 = (byte)(BcdIn1.FFraction[I] & 15);
				D2 = (byte)(BcdIn2.FFraction[I] & 15);
				if ( Subtract )
				{
					// Example subtracting 0x01 from 0x20: the low digits give 0 - 1 = -1, kept as
					// 9 with borrow 1; the high digits then give 2 - 1 = 1, so the byte becomes
					// 0x19.
					T = checked( (sbyte)(D1 - (D2 + MT)) );
					if ( T < 0 )
					{
						MT = 1;
						T = checked( (sbyte)(T + 10) );
					}
					else
					{
						MT = 0;
					}
				}
				else
				{
					// Example adding 0x19 and 0x03: the low digits give 9 + 3 = 12, kept as 2 with
					// carry 1; the high digits give 1 + 0 + 1 = 2, so the byte becomes 0x22.
					T = checked( (sbyte)(D1 + D2 + MT) );
					MT = checked( (byte)(T / 10) );
					T = (sbyte)(T % 10);
				}
				D1 = (byte)(BcdIn1.FFraction[I] >> 4);
				D2 = (byte)(BcdIn2.FFraction[I] >> 4);
				if ( Subtract )
				{
					T2 = checked( (sbyte)(D1 - (D2 + MT)) );
					if ( T2 < 0 )
					{
						MT = 1;
						T2 = checked( (sbyte)(T2 + 10) );
					}
					else
					{
						MT = 0;
					}
				}
				else
				{
					T2 = checked( (sbyte)(D1 + D2 + MT) );
					MT = checked( (byte)(T2 / 10) );
					T2 = (sbyte)(T2 % 10);
				}
				// The two result digits are packed back into one byte, high digit first.
				D1 = checked( (byte)(T2 << 4) );
				D1 = (byte)(D1 | (T & 15));
				BcdOut.FFraction[I] = D1;
				I = I - 1;
			}
		}
		
		/// <summary>
		/// Places the decimal separator in a digit string after trimming its leading zeros. DecPos
		/// 0 puts "0" and the separator in front; a positive DecPos also inserts that many zeros
		/// after the separator; a negative DecPos leaves -DecPos digits before the separator,
		/// padding with zeros when the string is shorter. Examples with "25" and '.' as separator:
		/// DecPos 1 gives "0.025", -1 gives "2.5" and -3 gives "250".
		/// </summary>
		private static string AdjustDecimalPosition([In] string Value, short DecPos)
		{
			string Result;
			string DecSeparator;
			DecSeparator = SysUtils.DecimalSeparator;
			Result = LeftTrim(Value);
			if ( DecPos == 0 )
			{
				Result = "0" + DecSeparator + Result;
			}
			else
			{
				if ( DecPos > 0 )
				{
					Result = "0" + DecSeparator + DelphiSystem.StringOfChar('0', DecPos) + Result;
				}
				else
				{
					if ( 0 - DecPos >= (Result != null ? Result.Length : 0) )
					{
						Result = Result + DelphiSystem.StringOfChar('0', (0 - DecPos) - (Result != null ? Result.Length : 0));
					}
					else
					{
						if ( 0 - DecPos < (Result != null ? Result.Length : 0) )
						{
							Result = Copy(Result, 1, 0 - DecPos) + DecSeparator + Copy(Result, (0 - DecPos) + 1, (( Result != null ) ? Result.Length : 0));
						}
					}
				}
			}
			return Result;
		}
		
		/// <summary>
		/// Turns a plain number string into fixed or number layout: for ffNumber a thousand
		/// separator goes in after every group of three integer digits, then the fraction is padded
		/// with zeros to Digits places and RoundAt cuts or rounds it to Digits. Example for
		/// "1234.5", ffNumber and 2 digits: a separator goes after the "1", one fraction digit is
		/// counted, one zero is added and the result is "1,234.50".
		/// </summary>
		private static string BcdFixedOrNumberFormat([In] string Start, TFloatFormat Format, [In] int Precision, [In] int Digits)
		{
			string Result;
			int i;
			int j;
			int Len;
			int P;
			int ReqIntDigits;
			int ReqDecDigits;
			string DecSep;
			string ThSep;
			int ThSepLen;
			int NewLength;
			DecSep = SysUtils.DecimalSeparator;
			ThSep = SysUtils.ThousandSeparator;
			i = 0;
			Result = Start;
			Len = Start != null ? Start.Length : 0;
			j = 1;
			ReqDecDigits = -1;
			// P is the 1-based position of the decimal separator, 0 when there is none.
			P = DelphiSystem.Pos(DecSep, Result);
			// ThSepLen holds the length of the decimal separator and is used as the width of the
			// separator while scanning.
			ThSepLen = DecSep != null ? DecSep.Length : 0;
			// For ffNumber ReqIntDigits starts as the count of characters before the separator, or
			// the whole length when there is none; other formats start at 0 and get no grouping.
			if ( Format == TFloatFormat.ffNumber )
			{
				ReqIntDigits = P;
				if ( ReqIntDigits > 0 )
				{
					ReqIntDigits = ReqIntDigits - 1;
				}
				else
				{
					ReqIntDigits = (Result != null) ? Result.Length : 0;
				}
			}
			else
			{
				ReqIntDigits = 0;
			}
			// A leading '-' is stepped over and not counted as an integer digit.
			if ( Len > 0 && Start[1 - 1] == '-' )
			{
				i = i + 1;
				j = j + 1;
				if ( ReqIntDigits > 0 )
				{
					ReqIntDigits = ReqIntDigits - 1;
				}
			}
			// j walks the characters of Start while i tracks the matching 1-based position in
			// Result, which grows as separators are inserted. Once the separator is passed,
			// ReqDecDigits counts the fraction digits seen.
			while ( j <= Len )
			{
				i = i + 1;
				if ( j >= P && j < (P + ThSepLen) )
				{
					ReqDecDigits = 0;
				}
				else
				{
					if ( ReqDecDigits > -1 )
					{
						ReqDecDigits = ReqDecDigits + 1;
					}
				}
				j = j + 1;
				// ReqIntDigits counts the integer digits still to the right; when it drops to a
				// multiple of three a group boundary follows the current character. For "1234" the
				// first step takes it from 4 to 3, so the separator goes after the "1".
				if ( ReqIntDigits > 3 )
				{
					ReqIntDigits = ReqIntDigits - 1;
					if ( (ReqIntDigits % 3) == 0 )
					{
						Insert(ThSep, ref Result, i + 1);
						i = i + (ThSep != null ? ThSep.Length : 0);
					}
				}
			}
			// With no separator in Start, one is added only when Digits asks for fraction digits.
			if ( ReqDecDigits == -1 )
			{
				if ( Digits > 0 )
				{
					Insert(DecSep, ref Result, i + 1);
				}
				ReqDecDigits = 0;
			}
			if ( ReqDecDigits < Digits )
			{
				Result = Result + DelphiSystem.StringOfChar('0', Digits - ReqDecDigits);
			}
			// When the separator occupies the last scanned positions, the result is cut to the
			// first i - ThSepLen characters, dropping the separator and whatever follows it.
			if ( DelphiSystem.Pos(DecSep, Result) == ((i + 1) - ThSepLen) )
			{
				NewLength = i - ThSepLen;
				if ( Result == null )
				{
					Result = String.Empty;
				}
				if ( NewLength > Result.Length )
				{
					Result = Result.PadRight(NewLength);
				}
				else
				{
					Result = Result.Substring(0, NewLength);
				}
			}
			Result = RoundAt(Result, checked( (short)Digits ));
			return Result;
		}
		
		/// <summary>
		/// Lays the number out as ffNumber and then adds the currency symbol in the layout
		/// SysUtils.CurrencyFormat gives, or NegCurrFormat for a negative value after dropping the
		/// first character of the text, the '-' that ToString put there.
		/// </summary>
		private static string BcdCurrencyFormat([In] TBcd Bcd, [In] string Start, [In] int Precision, [In] int Digits)
		{
			string Result;
			Result = BcdFixedOrNumberFormat(Start, TFloatFormat.ffNumber, Precision, Digits);
			if ( Bcd.IsNegative() )
			{
				Result = SysUtils.AddNegCurrencySymbol(Copy(Result, 2, Result != null ? Result.Length : 0), SysUtils.CurrencyString, SysUtils.NegCurrFormat);
			}
			else
			{
				Result = SysUtils.AddCurrencySymbol(Result, SysUtils.CurrencyString, SysUtils.CurrencyFormat);
			}
			return Result;
		}
		
		/// <summary>
		/// Always throws EBcdDivByZero with the library's division-by-zero text.
		/// </summary>
		private static void BcdDivZeroError()
		{
			throw new EBcdDivByZero(LoadResString(typeof(DelphiSystem), "Borland.Delphi.System:SDivByZero"));
		}
		
		private static void BcdError([In] string AMessage)
		{
			throw new EBcdException(AMessage);
		}
		
		/// <summary>
		/// Always throws EBcdException, with BcdAsString placed into the message's format.
		/// </summary>
		private static void BcdErrorFmt([In] string AMessage, [In] string BcdAsString)
		{
			throw new EBcdException(SysUtils.Format(AMessage, new object[] { BcdAsString }));
		}
		
		/// <summary>
		/// Precision and Digits are not used; the text is ToString's plain form, which the other
		/// layouts build on.
		/// </summary>
		private static string BcdGeneralFormat([In] TBcd Bcd, [In] int Precision, [In] int Digits)
		{
			string Result;
			Result = Bcd.ToString();
			return Result;
		}
		
		/// <summary>
		/// Exponent layout is not produced: BcdError throws SInvalidFormatType before the return is
		/// reached.
		/// </summary>
		private static string BcdScientificFormat([In] TBcd Bcd, [In] int Precision, [In] int Digits)
		{
			string Result = null;
			BcdError(LoadResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SInvalidFormatType"));
			return Result;
		}
		
		/// <summary>
		/// Reports whether S holds nothing but zeros apart from the decimal separator, so "", "0",
		/// "000" and "0.00" all count as zero while a '-' does not. With no separator, DecPos
		/// becomes minus the separator's length so the skipped window lies before position 1 and
		/// never matches.
		/// </summary>
		private static bool BlankArgument([In] string S)
		{
			bool result;
			int i;
			int L;
			int DecPos;
			int DecLength;
			string DecSep;
			result = true;
			L = S != null ? S.Length : 0;
			DecPos = DelphiSystem.Pos(DecSep = SysUtils.DecimalSeparator, S);
			DecLength = DecSep != null ? DecSep.Length : 0;
			if ( DecPos == 0 )
			{
				DecPos = DecPos - DecLength;
			}
			for ( i = 1; i <= L; i++ )
			{
				if ( S[i - 1] != '0' )
				{
					if ( i < DecPos || i >= (DecPos + DecLength) )
					{
						result = false;
						break;
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Reads the stripped format, where only '#', '0' and '.' remain. With a '.', ReqIntDigits
		/// runs from the first '0' to the point, Precision is the length less one, ReqDecDigits is
		/// the position of the last '0' after the point and Digits counts everything after it.
		/// Example "#0.0#": ReqIntDigits 1, Precision 4, ReqDecDigits 1, Digits 2. Without a point,
		/// "##00" gives Precision 4, ReqIntDigits 2 and no fraction digits.
		/// </summary>
		private static void CalcPrecisionAndDigits(
			[In] string HoldFormat, 
			out int Precision, 
			out int Digits, 
			out int ReqIntDigits, 
			out int ReqDecDigits)
		{
			int DecSep;
			DecSep = DelphiSystem.Pos(".", HoldFormat);
			if ( DecSep > 0 )
			{
				ReqIntDigits = DelphiSystem.Pos("0", Copy(HoldFormat, 1, DecSep));
				if ( ReqIntDigits > 0 )
				{
					ReqIntDigits = DecSep - ReqIntDigits;
				}
				Precision = (HoldFormat != null ? HoldFormat.Length : 0) - 1;
				ReqDecDigits = SysUtils.LastDelimiter("0", Copy(HoldFormat, DecSep + 1, Int32.MaxValue));
				Digits = (HoldFormat != null ? HoldFormat.Length : 0) - DecSep;
			}
			else
			{
				Precision = (HoldFormat != null) ? HoldFormat.Length : 0;
				ReqIntDigits = DelphiSystem.Pos("0", HoldFormat);
				if ( ReqIntDigits > 0 )
				{
					ReqIntDigits = (Precision - ReqIntDigits) + 1;
				}
				Digits = 0;
				ReqDecDigits = 0;
			}
		}
		
		/// <summary>
		/// Orders two unsigned digit strings: after leading zeros are removed from S1 only, the
		/// longer string is larger, and equal lengths fall to String.Compare. A length difference
		/// gives exactly 1 or -1; the String.Compare result is passed on as it comes.
		/// </summary>
		private static int CompareDigits(string S1, string S2)
		{
			int result;
			S1 = LeftTrim(S1);
			if ( (S1 != null ? S1.Length : 0) > (S2 != null ? S2.Length : 0) )
			{
				result = 1;
			}
			else
			{
				if ( (S2 != null ? S2.Length : 0) > (S1 != null ? S1.Length : 0) )
				{
					result = -1;
				}
				else
				{
					result = String.Compare(S1, S2, false);
				}
			}
			return result;
		}
		
		/// <summary>
		/// Tells whether A and B together have at most MaxDigits digits, which InternalMultiply
		/// uses to choose the integer product path. The plain length sum is tried first, then the
		/// sum less one separator per string that holds one, then less each string's leading zeros.
		/// Example: "0.0001" and "123456" total 12, 11 without the separator and 10 without A's
		/// leading zero, so against 9 the answer is false. The count is an sbyte under checked
		/// arithmetic, so a total above 127 throws OverflowException.
		/// </summary>
		private static bool CanUseShort(string A, string B, sbyte MaxDigits)
		{
			bool result;
			sbyte Len1;
			sbyte i;
			string DecSep;
			Len1 = checked( (sbyte)((A != null ? A.Length : 0) + (B != null ? B.Length : 0)) );
			result = Len1 <= MaxDigits;
			if ( !result )
			{
				DecSep = SysUtils.DecimalSeparator;
				if ( DelphiSystem.Pos(DecSep, A) > 0 )
				{
					Len1 = checked( (sbyte)(Len1 - unchecked((sbyte)(DecSep != null ? DecSep.Length : 0))) );
				}
				if ( DelphiSystem.Pos(DecSep, B) > 0 )
				{
					Len1 = checked( (sbyte)(Len1 - unchecked((sbyte)(DecSep != null ? DecSep.Length : 0))) );
				}
				result = Len1 <= MaxDigits;
				if ( !result )
				{
					i = 1;
					while ( (Len1 > 0) && (A[i - 1] == '0') && (i <= (A != null ? A.Length : 0)) )
					{
						i = checked( (sbyte)(i + 1) );
						Len1 = checked( (sbyte)(Len1 - 1) );
					}
					i = 1;
					while ( (Len1 > 0) && (B[i - 1] == '0') && (i <= (B != null ? B.Length : 0)) )
					{
						i = checked( (sbyte)(i + 1) );
						Len1 = checked( (sbyte)(Len1 - 1) );
					}
					result = Len1 <= MaxDigits;
				}
			}
			return result;
		}
		
		/// <summary>
		/// Drops leading zero bytes from a wide value so it fits a smaller precision. At or below
		/// MinSize a copy comes back; otherwise each leading zero byte removes two digits while the
		/// precision stays above MinSize, and the remaining bytes move to the front. Example:
		/// precision 40, scale 2, three zero bytes and MinSize 34 end at precision 34, copying (2 +
		/// 34 + 2) / 2 = 19 bytes starting at byte 3.
		/// </summary>
		private static TBcd CompactBcd([In] TBcd ABcd, [In] int MinSize)
		{
			TBcd Result = default(TBcd);
			int i;
			int j;
			int NewLen;
			Result.__Initialize__();
			if ( ABcd.FPrecision <= MinSize )
			{
				Result = ABcd;
				Result.CloneFraction();
			}
			else
			{
				Result.FPrecision = ABcd.FPrecision;
				Result.FSignSpecialPlaces = ABcd.FSignSpecialPlaces;
				ZeroBcd(ref Result, true);
				i = 0;
				while ( (Result.FPrecision > MinSize) && (ABcd.FFraction[i] == 0) )
				{
					Result.FPrecision = checked( (byte)(Result.FPrecision - 2) );
					i = i + 1;
				}
				NewLen = (2 + (Result.FPrecision + Result.Scale())) >> 1;
				// NewLen is capped at the 32-byte size of the destination array.
				if ( NewLen > 32 )
				{
					NewLen = 32;
				}
				for ( j = 0; j <= NewLen - 1; j++ )
				{
					Result.FFraction[j] = ABcd.FFraction[i + j];
				}
			}
			return Result;
		}
		
		/// <summary>
		/// Compares two aligned magnitudes a byte at a time over the bytes both have, min(Digits1,
		/// Digits2) / 2 of them. At the first differing byte the result is the high-digit
		/// difference, or the low-digit difference when the high digits match; callers act on its
		/// sign. Example 0x25 against 0x27: both high digits are 2, and 5 - 7 gives -2. When the
		/// shared bytes agree, a nonzero byte in the longer value's tail returns Digits1 - Digits2,
		/// and otherwise the values are equal.
		/// </summary>
		private static int CompareNormalizedFractions(
			[In] TBcd BcdIn1, 
			[In] TBcd BcdIn2, 
			short Digits1, 
			short Digits2)
		{
			int result;
			short I;
			short L;
			byte N1;
			short MinSig;
			byte D1;
			MinSig = checked( (short)(Math.Min(Digits1, Digits2) / 2) );
			for ( I = 0; I <= MinSig - 1; I++ )
			{
				if ( BcdIn1.FFraction[I] != BcdIn2.FFraction[I] )
				{
					N1 = (byte)(BcdIn1.FFraction[I] >> 4);
					D1 = (byte)(BcdIn2.FFraction[I] >> 4);
					result = N1 - D1;
					if ( result == 0 )
					{
						N1 = (byte)(BcdIn1.FFraction[I] & 15);
						D1 = (byte)(BcdIn2.FFraction[I] & 15);
						result = N1 - D1;
					}
					return result;
				}
			}
			result = Digits1 - Digits2;
			if ( Digits1 > Digits2 )
			{
				L = checked( (short)((Digits1 / 2) - 1) );
				for ( I = MinSig; I <= L; I++ )
				{
					if ( BcdIn1.FFraction[I] != 0 )
					{
						return result;
					}
				}
			}
			else
			{
				L = checked( (short)((Digits2 / 2) - 1) );
				for ( I = MinSig; I <= L; I++ )
				{
					if ( BcdIn2.FFraction[I] != 0 )
					{
						return result;
					}
				}
			}
			result = 0;
			return result;
		}
		
		/// <summary>
		/// Splits literal text out of a format. A quote toggles quoted mode; any character other
		/// than '#', ',', '.' or '0' starts a literal that runs to the next of those characters, or
		/// in quoted mode to the closing quote. Each literal is stored with its 0-based start, then
		/// each stored text is replaced out of HoldFormat. Example: "0 kg" stores " kg" at position
		/// 1 and leaves "0".
		/// </summary>
		private static void ExtractLiterals(TList LiteralList, ref string HoldFormat)
		{
			int i;
			int P;
			int Start;
			char C;
			string LiteralStr;
			bool LiteralCharOverride;
			LiteralCharOverride = false;
			P = 0;
			i = 1;
			LiteralStr = "";
			while ( i <= ((HoldFormat != null) ? HoldFormat.Length : 0) )
			{
				C = HoldFormat[i - 1];
				if ( (C == '"') || (C == '\'') )
				{
					LiteralCharOverride = !LiteralCharOverride;
				}
				else if ( (C != '#') && (C != ',') && (C != '.') && (C != '0') )
				{
					// P is the literal's 0-based start, the position AddLiterals later offsets.
					P = i - 1;
					Start = i;
					while ( true )
					{
						if ( !LiteralCharOverride )
						{
							C = HoldFormat[i - 1];
							if ( (C == '#') || (C == ',') || (C == '.') || (C == '0') )
							{
								break;
							}
						}
						// The scan stops at the next format character, or at the end or a quote,
						// where it leaves quoted mode and steps past that character.
						i = i + 1;
						if ( i < ((HoldFormat != null) ? HoldFormat.Length : 0) )
						{
							C = HoldFormat[i - 1];
							if ( (C != '"') && (C != '\'') )
							{
								continue;
							}
						}
						LiteralCharOverride = false;
						i = i + 1;
						break;
					}
					LiteralStr = Copy(HoldFormat, Start, i - Start);
				}
				if ( !LiteralCharOverride && CompareStrings(LiteralStr, "") != 0 )
				{
					LiteralList.Add(new LiteralItem(LiteralStr, P));
					LiteralStr = "";
				}
				i = i + 1;
			}
			for ( i = 0; i <= LiteralList.Count - 1; i++ )
			{
				HoldFormat = SysUtils.StringReplace(HoldFormat, ((LiteralItem)(LiteralList[i])).Value, "", default(TReplaceFlags));
			}
		}
		
		/// <summary>
		/// Takes the '$' at 1-based CurrencyPos, together with the spaces right before and after
		/// it, out of HoldFormat, moving CurrencyPos back over the leading spaces, and returns that
		/// text with '$' replaced by SysUtils.CurrencyString. Example: "$ 0.00" leaves "0.00" and
		/// returns the currency string followed by one space.
		/// </summary>
		private static string ExtractMoneySymbol(ref int CurrencyPos, ref string HoldFormat)
		{
			string Result;
			int i;
			i = CurrencyPos;
			Result = "$";
			while ( (CurrencyPos > 1) && (HoldFormat[CurrencyPos - 1 - 1] == ' ') )
			{
				CurrencyPos = CurrencyPos - 1;
				Result = " " + Result;
			}
			while ( (i < ((HoldFormat != null) ? HoldFormat.Length : 0)) && (HoldFormat[i + 1 - 1] == ' ') )
			{
				i = i + 1;
				Result = Result + " ";
			}
			HoldFormat = SysUtils.StringReplace(HoldFormat, Result, "", default(TReplaceFlags));
			Result = SysUtils.StringReplace(Result, "$", SysUtils.CurrencyString, default(TReplaceFlags));
			return Result;
		}
		
		/// <summary>
		/// Formats one value with one format section. The money symbol and literals come out first,
		/// a comma switches on thousand grouping and is removed, and CalcPrecisionAndDigits reads
		/// the remaining placeholders. The value's plain text loses its '-', because the chosen
		/// section already decides how a negative value looks, and is then padded, laid out and
		/// given back its symbol and literals. Example: "#,##0.00" with 1234.5 gives HoldFormat
		/// "###0.00", two fraction digits and "1,234.50".
		/// </summary>
		private static string FormatOneBcd([In] string SFormat, TBcd Bcd)
		{
			Bcd.CloneFraction();
			string Result;
			TList LiteralList;
			int CurrencyPos;
			int DecPos;
			int Precision;
			int Digits;
			int ReqIntDigits;
			int ReqDecDigits;
			bool ReformNeeded;
			bool PadNeeded;
			string MoneySymbol = null;
			TFloatFormat Format;
			string HoldFormat;
			LiteralList = new TList();
			try
			{
				HoldFormat = SFormat;
				CurrencyPos = DelphiSystem.Pos("$", SFormat);
				if ( CurrencyPos > 0 )
				{
					MoneySymbol = ExtractMoneySymbol(ref CurrencyPos, ref HoldFormat);
				}
				ExtractLiterals(LiteralList, ref HoldFormat);
				ReformNeeded = DelphiSystem.Pos(",", HoldFormat) > 0;
				if ( ReformNeeded )
				{
					HoldFormat = SysUtils.StringReplace(HoldFormat, ",", "", default(TReplaceFlags));
				}
				CalcPrecisionAndDigits(HoldFormat, out Precision, out Digits, out ReqIntDigits, out ReqDecDigits);
				Result = BcdGeneralFormat(Bcd, Precision, Digits);
				if ( FMTBcdUnit.IsBcdNegative(Bcd) )
				{
					// Removing the '-' shortens the text by one, so CurrencyPos moves back one as
					// well.
					Result = SysUtils.StringReplace(Result, "-", "", default(TReplaceFlags));
					CurrencyPos = CurrencyPos - 1;
				}
				DecPos = DelphiSystem.Pos(SysUtils.DecimalSeparator, Result);
				// With no required integer digit, a lone leading "0" goes: "0.5" becomes ".5" and
				// "0" becomes empty.
				if ( ReqIntDigits == 0 )
				{
					if ( (DecPos > 0) && (CompareStrings(Copy(Result, 1, DecPos - 1), "0") == 0) )
					{
						Delete(ref Result, 1, DecPos - 1);
						DecPos = 1;
					}
					else
					{
						if ( (DecPos == 0) && (CompareStrings(Result, "0") == 0) )
						{
							Result = "";
						}
					}
				}
				// DecPos becomes the count of characters after the separator, for "1234.5" 6 - 5 =
				// 1.
				if ( DecPos > 0 )
				{
					DecPos = (Result != null ? Result.Length : 0) - DecPos;
				}
				// Fewer fraction digits than required raise Digits to ReqDecDigits so zeros are
				// added; otherwise Digits drops to the digits present, so optional '#' places add
				// no zeros. With "0.##" and 1.5, Digits becomes 1.
				if ( DecPos < ReqDecDigits )
				{
					Digits = ReqDecDigits;
				}
				else
				{
					if ( DecPos < Digits )
					{
						Digits = DecPos;
					}
				}
				// DecPos now holds the position of the first '0' placeholder in HoldFormat;
				// leading zeros are added only when that position is below ReqIntDigits.
				DecPos = DelphiSystem.Pos("0", HoldFormat);
				PadNeeded = DecPos > 0 && DecPos < ReqIntDigits;
				// Grouping uses ffNumber, any fraction digits use ffFixed, and otherwise the plain
				// text is kept as it is.
				if ( ReformNeeded )
				{
					Format = TFloatFormat.ffNumber;
				}
				else
				{
					if ( Digits > 0 )
					{
						Format = TFloatFormat.ffFixed;
					}
					else
					{
						Format = TFloatFormat.ffGeneral;
					}
				}
				if ( PadNeeded )
				{
					PadInputString(ref Result, ref Precision, ReqIntDigits);
				}
				if ( Format != TFloatFormat.ffGeneral )
				{
					Result = BcdFixedOrNumberFormat(Result, Format, Precision, Digits);
				}
				if ( CompareStrings(MoneySymbol, "") != 0 )
				{
					AddCurrency(ref Result, CurrencyPos, MoneySymbol);
				}
				// Literals go back last, so their offset counts the digits, separators and
				// currency symbol already in place.
				AddLiterals(LiteralList, ref Result, HoldFormat);
			}
			finally
			{
				// LiteralList is freed even when formatting throws.
				LiteralList.Free();
			}
			return Result;
		}
		
		/// <summary>
		/// Reads digit Digit, counted from 0 at the most significant end: even digits are high
		/// nibbles and odd ones low. Example: digit 3 of bytes 0x01 0x25 is the low nibble of byte
		/// 1, which is 5.
		/// </summary>
		private static byte GetBcdDigit([In] TBcd Bcd, int Digit)
		{
			byte result;
			if ( (Digit % 2) == 0 )
			{
				result = (byte)(Bcd.FFraction[Digit / 2] >> 4);
			}
			else
			{
				result = (byte)(Bcd.FFraction[Digit / 2] & 15);
			}
			return result;
		}
		
		/// <summary>
		/// Takes one digit out of V for position Digit: the table entry for that position is
		/// subtracted while V is at least that entry, and the count is the digit. V keeps the
		/// remainder, so calls must go from the highest position down. Positions outside -10 to 20,
		/// and positions whose entry is 0, give 0 and leave V alone. More than 255 subtractions
		/// overflow the checked byte count and throw.
		/// </summary>
		private static byte GetCurrencyDigit(ref Currency V, int Digit)
		{
			byte result = 0;
			byte Times;
			Currency Value;
			if ( (Digit < -10) || (Digit > 20) )
			{
				return result;
			}
			Value = FMTBcdUnit.DValue[Digit + 10];
			if ( !(Value == (Currency)0) )
			{
				Times = 0;
				while ( V >= Value )
				{
					V = V - Value;
					Times = checked( (byte)(Times + 1) );
				}
				result = Times;
			}
			return result;
		}
		
		/// <summary>
		/// Picks the section numbered (int)Section from a format whose sections are split by ';'
		/// outside quotes. A format without ';' is used whole, with "-" put in front for the
		/// negative section; ExtractLiterals later takes that "-" as a literal at position 0, so it
		/// leads the digits. When the wanted section does not exist, the first section is used.
		/// When a negative section is given, no "-" is added and FormatOneBcd strips the value's
		/// own, so only the section's text marks the sign.
		/// </summary>
		private static string GetFormat([In] string Format, TFormatSection Section)
		{
			string Result;
			int i;
			int C;
			int Start;
			int Order;
			bool WithinQuotes;
			string DefaultFormat = null;
			if ( DelphiSystem.Pos(CharToStr(SectionSeparators.Separator), Format) == 0 )
			{
				Result = Format;
				if ( Section == TFormatSection.sectionNegative )
				{
					Result = "-" + Result;
				}
				return Result;
			}
			Start = 1;
			Order = 0;
			i = Start;
			WithinQuotes = false;
			C = Format != null ? Format.Length : 0;
			while ( i <= C )
			{
				if ( (Format[i - 1] == '"') || (Format[i - 1] == '\'') )
				{
					WithinQuotes = ! WithinQuotes;
				}
				else if ( Format[i - 1] == SectionSeparators.Separator && ! WithinQuotes )
				{
					if ( (int)Section == Order )
					{
						break;
					}
					if ( Order == 0 )
					{
						DefaultFormat = Copy(Format, Start, i - Start);
					}
					Start = i + 1;
					Order = Order + 1;
				}
				i = i + 1;
			}
			if ( Order == (int)Section )
			{
				Result = Copy(Format, Start, i - Start);
			}
			else
			{
				Result = DefaultFormat;
			}
			return Result;
		}
		
		/// <summary>
		/// Chooses which string is multiplied by the digits of the other and removes the decimal
		/// separators. V and M receive the strings, Wid and Len their lengths less the separator,
		/// and DecPos the total count of fraction digits in both, or -255 when neither has a
		/// separator. Example: "12.5" and "0.25" have 1 and 2 fraction digits, so DecPos is 3.
		/// </summary>
		private static void GetValueAndMultiplyOrder(
			string A, 
			string B, 
			ref string V, 
			ref string M, 
			int LA, 
			int LB, 
			ref int Wid, 
			ref int Len, 
			ref int DecPos)
		{
			int PosV;
			int PosM;
			int DecLen;
			string DecSep;
			DecSep = SysUtils.DecimalSeparator;
			DecLen = ( DecSep != null ) ? DecSep.Length : 0;
			DecPos = 0;
			if ( CompareDigits(A, B) > 1 )
			{
				V = A;
				M = B;
				Wid = LA;
				Len = LB;
			}
			else
			{
				M = A;
				V = B;
				Wid = LB;
				Len = LA;
			}
			PosV = DelphiSystem.Pos(DecSep, V);
			PosM = DelphiSystem.Pos(DecSep, M);
			if ( (PosV == 0) && (PosM == 0) )
			{
				DecPos = -255;
				return;
			}
			if ( PosV > 0 )
			{
				V = SysUtils.StringReplace(V, DecSep, "", default(TReplaceFlags));
				DecPos = Wid - PosV;
				Wid = Wid - DecLen;
			}
			if ( PosM > 0 )
			{
				M = SysUtils.StringReplace(M, DecSep, "", default(TReplaceFlags));
				DecPos = DecPos + ((Len - PosM) - DecLen) + 1;
				Len = Len - DecLen;
			}
		}
		
		/// <summary>
		/// Divides two unsigned strings. An all-zero divisor gives "0" when the dividend is empty
		/// or "0" and otherwise throws EBcdDivByZero; divisors "1" and "-1" and a dividend equal to
		/// the divisor are answered directly, and anything else goes to InternalLongDivide.
		/// </summary>
		private static string InternalDivide([In] string A, [In] string B)
		{
			string result = null;
			if ( BlankArgument(B) )
			{
				if ( CompareStrings(A, "") == 0 || CompareStrings(A, "0") == 0 )
				{
					result = "0";
				}
				else
				{
					BcdDivZeroError();
				}
			}
			else
			{
				if ( CompareStrings(B, "1") == 0 )
				{
					result = A;
				}
				else
				{
					if ( CompareStrings(B, "-1") == 0 )
					{
						result = "-" + A;
					}
					else
					{
						if ( String.Compare(A, B, false) == 0 )
						{
							result = "1";
						}
						else
						{
							result = InternalLongDivide(A, B);
						}
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Divides by multiplying A by the reciprocal of B from ValueOverOne, then cuts the
		/// product's fraction to 20 characters more than ReqLen, the larger of the operands'
		/// fraction lengths (a whole length counts when there is no separator). Example: A "1" and
		/// B "3" give a reciprocal of "0." and 64 threes and ReqLen 1, so the product is cut to 23
		/// characters, "0." and 21 threes.
		/// </summary>
		private static string InternalLongDivide(string A, string B)
		{
			string result;
			int LenBFrac;
			int ReqDigits;
			int ReqLen;
			int NewLength;
			bool Negative;
			string OneResult;
			string DecSep;
			DecSep = SysUtils.DecimalSeparator;
			LenBFrac = (( DecSep != null ) ? DecSep.Length : 0) - 1;
			OneResult = "0";
			// The quotient is negative when exactly one operand starts with '-'; the signs are
			// then removed.
			Negative = A[1 - 1] == '-' ? B[1 - 1] != '-' : B[1 - 1] == '-';
			if ( A[1 - 1] == '-' )
			{
				A = Copy(A, 2, (( A != null ) ? A.Length : 0) - 1);
			}
			if ( B[1 - 1] == '-' )
			{
				B = Copy(B, 2, (( B != null ) ? B.Length : 0) - 1);
			}
			// A "0" dividend skips the work and returns "0". Leading zeros are stripped from both
			// operands so ValueOverOne and the length counts start at significant digits.
			if ( CompareStrings(A, "0") != 0 )
			{
				while ( A[1 - 1] == '0' )
				{
					A = Copy(A, 2, (( A != null ) ? A.Length : 0) - 1);
				}
				while ( B[1 - 1] == '0' )
				{
					B = Copy(B, 2, (( B != null ) ? B.Length : 0) - 1);
				}
				OneResult = ValueOverOne(B);
				OneResult = InternalMultiply(A, OneResult);
				ReqLen = ((A != null) ? A.Length : 0) - DelphiSystem.Pos(DecSep, A) - LenBFrac;
				if ( ((B != null) ? B.Length : 0) - DelphiSystem.Pos(DecSep, B) - LenBFrac > ReqLen )
				{
					ReqLen = ((B != null) ? B.Length : 0) - DelphiSystem.Pos(DecSep, B) - LenBFrac;
				}
				ReqDigits = DelphiSystem.Pos(DecSep, OneResult);
				// The cut only shortens: NewLength is below the current length whenever this test
				// passes, so the padding branch is not taken.
				if ( ((( OneResult != null ) ? OneResult.Length : 0) - ReqDigits - LenBFrac) > (ReqLen + 20) )
				{
					NewLength = (ReqDigits + ReqLen) + 20 + LenBFrac;
					if ( OneResult == null )
					{
						OneResult = String.Empty;
					}
					if ( NewLength > OneResult.Length )
					{
						OneResult = OneResult.PadRight(NewLength);
					}
					else
					{
						OneResult = OneResult.Substring(0, NewLength);
					}
				}
				if ( Negative )
				{
					OneResult = "-" + OneResult;
				}
			}
			result = OneResult;
			return result;
		}
		
		/// <summary>
		/// Schoolbook multiplication for long operands. Each digit of M, from the right, multiplies
		/// all of V, as an Int64 product when V is under nine characters and through
		/// StringMultiplyByByte otherwise; each partial product gets one more trailing zero per
		/// place and is summed with AddStrings. The separator is then put back BDecAdj places from
		/// the right. When a separator was involved and the operands together exceed 1024 digits,
		/// the result is emptied.
		/// </summary>
		private static string InternalLongMultiply([In] string A, [In] string B)
		{
			string result;
			long B_Length;
			int BDecAdj = 0;
			int ExpA;
			int ExpB;
			int Wid = 0;
			int Len = 0;
			string DStr;
			string LargeInt;
			string OneStr;
			string M = null;
			string V = null;
			int i;
			string DecSep;
			DecSep = SysUtils.DecimalSeparator;
			GetValueAndMultiplyOrder(A, B, ref V, ref M, A != null ? A.Length : 0, B != null ? B.Length : 0,
			ref Wid, ref Len, ref BDecAdj);
			ExpA = V != null ? V.Length : 0;
			ExpB = M != null ? M.Length : 0;
			DStr = "";
			LargeInt = "";
			for ( i = Len; i >= 1; i -- )
			{
				if ( Wid < 9 )
				{
					B_Length = (long)(uint)checked( (M[i - 1] - '0') * SysUtils.StrToInt64(V) );
					OneStr = Convert.ToString(B_Length) + DStr;
				}
				else
				{
					OneStr = StringMultiplyByByte(V, checked( (byte)(M[i - 1] - '0') )) + DStr;
				}
				LargeInt = AddStrings(OneStr, LargeInt);
				DStr = DStr + "0";
			}
			result = LeftTrim(LargeInt);
			// With BDecAdj 3, "375" becomes "0.375", "12375" becomes "12.375" and "75" becomes
			// ".075".
			if ( BDecAdj != -255 )
			{
				i = (result != null ? result.Length : 0) - BDecAdj;
				if ( i == 0 )
				{
					result = "0" + DecSep + result;
				}
				else
				{
					if ( i > 0 )
					{
						result = Copy(result, 1, i) + DecSep + Copy(result, i + 1, BDecAdj);
					}
					else
					{
						if ( i < 0 )
						{
							result = DecSep + DelphiSystem.StringOfChar('0', 0 - i) + result;
						}
					}
				}
				if ( ExpA + ExpB > 1024 )
				{
					result = "";
				}
			}
			return result;
		}
		
		/// <summary>
		/// An operand that is all zeros gives "0" at once; operands totalling at most nine digits
		/// go to InternalShortMultiply and the rest to InternalLongMultiply.
		/// </summary>
		private static string InternalMultiply([In] string A, [In] string B)
		{
			string result;
			if ( BlankArgument(A) || BlankArgument(B) )
			{
				result = "0";
			}
			else
			{
				if ( CanUseShort(A, B, 9) )
				{
					result = InternalShortMultiply(A, B);
				}
				else
				{
					result = InternalLongMultiply(A, B);
				}
			}
			return result;
		}
		
		/// <summary>
		/// Multiplies by treating both strings as integers once their separators are removed: each
		/// digit of one, times the whole other as an Int64, times a place multiplier of 1, 10, 100
		/// and so on, is summed in checked uint arithmetic, which throws OverflowException past its
		/// range. The separator goes back afterwards. Example: "12.5" by "0.2" gives 125 times 2,
		/// 250, and with two decimal places "2.50".
		/// </summary>
		private static string InternalShortMultiply([In] string A, [In] string B)
		{
			string result;
			int i;
			uint M;
			uint B_Length;
			uint Res;
			int BDecAdj = 0;
			int Wid = 0;
			int Len = 0;
			string DecSep;
			DecSep = SysUtils.DecimalSeparator;
			string M1 = null;
			string V = null;
			// The out slots are passed in swapped order, so M1 receives the string used whole and
			// V the one walked digit by digit.
			GetValueAndMultiplyOrder(A, B, ref M1, ref V, A != null ? A.Length : 0, B != null ? B.Length : 0,
			ref Wid, ref Len, ref BDecAdj);
			M = 1;
			Res = 0;
			for ( i = Len; i >= 1; i -- )
			{
				B_Length = checked( unchecked( (uint)(V[i - 1] - '0') ) * unchecked( (uint)SysUtils.StrToInt64(M1) ) * M );
				Res = checked( Res + B_Length );
				M = checked( M * 10 );
			}
			result = Convert.ToString((long)Res);
			if ( BDecAdj != -255 )
			{
				i = (result != null ? result.Length : 0) - BDecAdj;
				if ( i == 0 )
				{
					result = "0" + DecSep + result;
				}
				else
				{
					if ( i > 0 )
					{
						result = Copy(result, 1, i) + DecSep + Copy(result, i + 1, BDecAdj);
					}
					else
					{
						if ( i < 0 )
						{
							result = DecSep + DelphiSystem.StringOfChar('0', 0 - i) + result;
						}
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Returns true when a character is neither a digit nor '-' and lies outside the span of
		/// the first decimal separator. Spaces, '+', letters and a second separator all make the
		/// string invalid, while any number of '-' characters pass.
		/// </summary>
		private static bool InvalidBcdString(string Value)
		{
			bool result;
			int i;
			int L;
			int DecPos1;
			int DecPos2;
			string DecSep;
			result = false;
			DecSep = SysUtils.DecimalSeparator;
			DecPos1 = DelphiSystem.Pos(DecSep, Value);
			DecPos2 = DecPos1 == 0 ? DecPos1 : DecPos1 + (( DecSep != null ) ? DecSep.Length : 0);
			L = Value != null ? Value.Length : 0;
			for ( i = 1; i <= L; i++ )
			{
				if ( (Value[i - 1] != '-') && (((Value[i - 1] < '0') || (Value[i - 1] >= ':'))) &&
				((i < DecPos1) || (i >= DecPos2)) )
				{
					result = true;
					break;
				}
			}
			return result;
		}
		
		/// <summary>
		/// Tests whether the decimal separator ends at 1-based Index of S. A one-character
		/// separator is compared at Index itself; a longer one is compared over the characters
		/// ending there.
		/// </summary>
		private static bool IsDecimalSeparator([In] string S, [In] string Dot, short Index)
		{
			bool result;
			int DotLength;
			if ( (Dot != null ? Dot.Length : 0) == 1 )
			{
				result = S[Index - 1] == Dot[1 - 1];
			}
			else
			{
				DotLength = (Dot != null ? Dot.Length : 0);
				Index = checked( (short)(Index - unchecked((short)(DotLength - 1))) );
				result = CompareStrings(Copy(S, Index, DotLength), Dot) == 0;
			}
			return result;
		}
		
		/// <summary>
		/// Checks the whole bytes the precision covers, then the high nibble of the next byte when
		/// the precision is odd; the sign is ignored. For precision 3 that is byte 0 and the high
		/// half of byte 1.
		/// </summary>
		private bool IsZero()
		{
			bool result;
			int i;
			result = true;
			for ( i = 0; result && (i < (Precision >> 1)); i = i + 1 )
			{
				if ( FFraction[i] != 0 )
				{
					result = false;
				}
			}
			if ( result && ((Precision & 1) > 0) )
			{
				if ( (FFraction[i] >> 4) > 0 )
				{
					result = false;
				}
			}
			return result;
		}
		
		/// <summary>
		/// Strips leading '0' characters but always keeps the last character: "007" gives "7",
		/// "000" gives "0" and "0.5" gives ".5".
		/// </summary>
		private static string LeftTrim([In] string Value)
		{
			string Result;
			Result = Value;
			while ( ((( Result != null ) ? Result.Length : 0) > 1) && (Result[1 - 1] == '0') )
			{
				Result = Copy(Result, 2, (( Result != null ) ? Result.Length : 0) - 1);
			}
			return Result;
		}
		
		/// <summary>
		/// Shifts digits one nibble right, building each output byte from the previous input byte's
		/// low nibble and the current one's high nibble, so the first digit out is 0. One output
		/// byte is written per two digits of Size, rounded up. Example: digits 1, 2, 3 in bytes
		/// 0x12 0x30 with Size 3 become 0x01 0x23.
		/// </summary>
		private static void MoveNibblesRight(ref TBcd BcdOut, [In] TBcd BcdIn, [In] byte Size)
		{
			int I;
			byte C;
			int J;
			int K;
			byte N;
			J = 0;
			K = 0;
			N = 0;
			for ( I = 0; I < Size; I = I + 2 )
			{
				C = BcdIn.FFraction[J];
				BcdOut.FFraction[K] = (byte)((N & 15)<<4 | (byte)(C >> 4));
				N = C;
				K = K + 1;
				J = J + 1;
			}
		}
		
		/// <summary>
		/// Writes the digits of BcdIn into the precision of BcdOut, Shift digits further right (a
		/// negative Shift moves them left). A place whose digit comes from outside BcdIn's precision
		/// gets 0, and digits moved past either end are dropped.
		/// </summary>
		private static void MoveDigits(ref TBcd BcdOut, [In] TBcd BcdIn, int Shift)
		{
			int I;
			int J;
			byte D;
			for ( I = 0; I < BcdOut.FPrecision; I++ )
			{
				// J is the source digit for place I; a positive Shift reads from earlier digits.
				J = I - Shift;
				D = ( J >= 0 && J < BcdIn.FPrecision ) ? GetBcdDigit(BcdIn, J) : (byte)0;
				if ( (I % 2) == 0 )
				{
					// Even places are high nibbles, so the byte's low nibble is kept for the next
					// place to fill; odd places keep the high nibble.
					BcdOut.FFraction[I / 2] = (byte)((BcdOut.FFraction[I / 2] & 15) | (D << 4));
				}
				else
				{
					BcdOut.FFraction[I / 2] = (byte)((BcdOut.FFraction[I / 2] & 240) | D);
				}
			}
		}
		
		/// <summary>
		/// One byte (two digits) to the right within BcdOut's precision. Example: 12 34 become 00 12.
		/// </summary>
		private static void MoveBytesToRight(ref TBcd BcdOut, [In] TBcd BcdIn)
		{
			MoveDigits(ref BcdOut, BcdIn, 2);
		}
		
		/// <summary>
		/// One nibble to the right within BcdOut's precision. Example: 12 34 become 01 23.
		/// </summary>
		private static void MoveNibblesToRight(ref TBcd BcdOut, [In] TBcd BcdIn)
		{
			MoveDigits(ref BcdOut, BcdIn, 1);
		}
		
		/// <summary>
		/// Moves the digits of BcdIn left until its decimal point lines up with BcdOut's (whose
		/// precision and scale are already set); leading digits that BcdOut's integer part has no
		/// room for drop off. Normalize calls it once per digit of the move with the same BcdIn,
		/// so the whole move is made at once and a repeated call changes nothing.
		/// </summary>
		private static void MoveNibblesToLeft(ref TBcd BcdOut, [In] TBcd BcdIn)
		{
			MoveDigits(ref BcdOut, BcdIn, (BcdOut.FPrecision - BcdOut.Scale()) - (BcdIn.FPrecision - BcdIn.Scale()));
		}
		
		/// <summary>
		/// One step of long division: D is subtracted from V until the remainder drops below it;
		/// the count comes back as a digit string and the remainder, leading zeros trimmed, goes to
		/// R. Example: V "10" and D "3" give "3" with R "1".
		/// </summary>
		private static string NextDigit([In] string V, [In] string D, ref string R)
		{
			string result;
			long Q;
			R = V;
			result = "0";
			while ( CompareDigits(R, D) >= 0 )
			{
				Q = checked( SysUtils.StrToInt64(result) + 1 );
				result = Convert.ToString(Q);
				R = LeftTrim(SubtractStrings(R, D));
			}
			return result;
		}
		
		/// <summary>
		/// Gives both values the same precision and scale so their digit bytes line up for
		/// byte-wise addition and comparison. Each first gets an even precision; if either exceeds
		/// 32 digits, leading zero bytes are compacted away. The scale is the larger scale, and the
		/// precision starts at the larger precision and grows by two until each integer part plus
		/// ExtraDigits fits, stopping once it reaches 64.
		/// </summary>
		private static void NormalizeBcdPair(
			[In] TBcd BcdIn1, 
			[In] TBcd BcdIn2, 
			ref TBcd bcdOut1, 
			ref TBcd bcdOut2, 
			[DefaultParameterValue((ushort)0)] ushort ExtraDigits)
		{
			ushort BcdOutPrecision;
			ushort BcdOutScale;
			TBcd B1;
			TBcd B2;
			B1 = NormalizeBcdArray(BcdIn1);
			B1.CloneFraction();
			B2 = NormalizeBcdArray(BcdIn2);
			B2.CloneFraction();
			if ( B1.FPrecision > 32 || B2.FPrecision > 32 )
			{
				BcdOutPrecision = checked( (ushort)Math.Max(NumberOfDigits(BcdIn1), NumberOfDigits(BcdIn2)) );
				if ( BcdOutPrecision < B1.FPrecision )
				{
					BcdOutPrecision = B1.FPrecision;
				}
				if ( BcdOutPrecision < B2.FPrecision )
				{
					BcdOutPrecision = B2.FPrecision;
				}
				B1 = CompactBcd(B1, BcdOutPrecision);
				B1.CloneFraction();
				B2 = CompactBcd(B2, BcdOutPrecision);
				B2.CloneFraction();
			}
			BcdOutPrecision = Math.Max(B1.FPrecision, B2.FPrecision);
			BcdOutScale = Math.Max(B1.Scale(), B2.Scale());
			// Example: 12.5 (precision 4, scale 1) and 3 (precision 2) with ExtraDigits 1 take
			// scale 1; precision 4 leaves three integer places where four are needed, so it
			// becomes 6, and the values become bytes 0x00 0x01 0x25 and 0x00 0x00 0x30.
			while ( (BcdOutPrecision < 64) && (((BcdOutPrecision - BcdOutScale) < (B1.FPrecision + ExtraDigits) - B1.Scale()) || ((BcdOutPrecision - BcdOutScale) < (B2.FPrecision + ExtraDigits) - B2.Scale())) )
			{
				BcdOutPrecision = checked( (ushort)(BcdOutPrecision + 2) );
			}
			bcdOut1 = B1.Normalize(BcdOutPrecision, BcdOutScale);
			bcdOut1.CloneFraction();
			bcdOut2 = B2.Normalize(BcdOutPrecision, BcdOutScale);
			bcdOut2.CloneFraction();
		}
		
		/// <summary>
		/// Returns the precision less two for each leading zero byte, stopping once the count is 1
		/// or less. Example: precision 6 with bytes 0x00 0x01 0x25 gives 4.
		/// </summary>
		private static int NumberOfDigits([In] TBcd ABcd)
		{
			int result;
			ushort I;
			result = ABcd.FPrecision;
			I = 0;
			while ( (result > 1) && (ABcd.FFraction[I] == 0) )
			{
				result = checked( result - 2 );
				I = checked( (ushort)(I + 1) );
			}
			return result;
		}
		
		/// <summary>
		/// Always throws EBcdOverflowException.
		/// </summary>
		private static void OverflowError([In] string AMessage)
		{
			throw new EBcdOverflowException(AMessage);
		}
		
		/// <summary>
		/// Prefixes zeros until the integer part, the text before the separator or all of it, has
		/// ReqIntDigits characters, and returns false when it already has that many. Example:
		/// "5.25" with 3 becomes "005.25". Precision is left unchanged.
		/// </summary>
		private static bool PadInputString(ref string InputString, ref int Precision, [In] int ReqIntDigits)
		{
			bool result;
			int DecSep;
			int P;
			int LenZero;
			result = true;
			DecSep = DelphiSystem.Pos(SysUtils.DecimalSeparator, InputString);
			if ( DecSep == 0 )
			{
				P = InputString != null ? InputString.Length : 0;
			}
			else
			{
				P = DecSep - 1;
			}
			LenZero = ReqIntDigits - P;
			if ( LenZero > 0 )
			{
				InputString = DelphiSystem.StringOfChar('0', LenZero) + InputString;
			}
			else
			{
				result = false;
			}
			return result;
		}
		
		/// <summary>
		/// Returns the table entry for position Digit times Value, the reverse of GetCurrencyDigit;
		/// positions below -10 give 0.
		/// </summary>
		private static Currency PutCurrencyDigit(byte Value, int Digit)
		{
			Currency result;
			if ( Digit < -10 )
			{
				return (Currency)0;
			}
			result = FMTBcdUnit.DValue[Digit + 10] * (Currency)(int)Value;
			return result;
		}
		
		/// <summary>
		/// Writes both digits as one byte at Digit / 2, so Digit must be even. A Nibble1 of 16 or
		/// more overflows the checked shift and throws; Nibble2 is masked to four bits.
		/// </summary>
		private static void PutTwoBcdDigits(
			[In] byte Nibble1, 
			[In] byte Nibble2, 
			ref TBcd Bcd, 
			int Digit)
		{
			byte B;
			B = checked( (byte)(Nibble1 << 4) );
			B = (byte)(B | (Nibble2 & 15));
			Bcd.FFraction[Digit / 2] = B;
		}
		
		/// <summary>
		/// Flips the sign bit and keeps the scale, clearing bit 64: 0x02 becomes 0x82 and 0x82
		/// becomes 0x02.
		/// </summary>
		private static byte ReverseNegative(byte ASignSpecialPlaces)
		{
			byte result;
			if ( (ASignSpecialPlaces & 128) != 0 )
			{
				result = (byte)(ASignSpecialPlaces & 63);
			}
			else
			{
				result = (byte)((ASignSpecialPlaces & 63) | 128);
			}
			return result;
		}
		
		/// <summary>
		/// Counts Digits down by BcdIn's leading zero digits, two for each zero byte and one more
		/// when the first nonzero byte's high nibble is 0. Example: bytes 0x01 0x25 with Digits 3,
		/// the integer places of 12.5 at precision 4 and scale 1, give 2. Compare passes the
		/// integer places, so it gets the count of significant integer digits; operator+ passes the
		/// whole precision, so it measures where the first nonzero digit sits.
		/// </summary>
		private static ushort SignificantIntDigits([In] TBcd BcdIn, ushort Digits)
		{
			ushort result;
			int I;
			int j;
			byte B;
			result = Digits;
			I = 0;
			while ( result > 0 )
			{
				B = BcdIn.FFraction[I];
				if ( B == 0 )
				{
					for ( j = 0; j < 2; j++ )
					{
						if ( result > 0 )
						{
							result = (ushort)(result - 1);
						}
					}
					if ( result == 0 )
					{
						break;
					}
					I = I + 1;
				}
				else
				{
					if ( (B >> 4) == 0 )
					{
						result = (ushort)(result - 1);
					}
					break;
				}
			}
			return result;
		}
		
		/// <summary>
		/// Multiplies a digit string by one digit from right to left with a carry, writing a final
		/// carry as a new leading digit. Example: "47" by 3 gives 7 × 3 = 21, digit 1 carry 2, then
		/// 4 × 3 + 2 = 14, digit 4 carry 1, so "141". An empty Value gives "".
		/// </summary>
		private static string StringMultiplyByByte([In] string Value, byte B)
		{
			string result;
			short P;
			byte Remain;
			byte BTemp;
			result = "";
			Remain = 0;
			P = checked( (short)(Value != null ? Value.Length : 0) );
			if ( P >= 1 )
			{
				do
				{
					BTemp = checked( (byte)((unchecked((byte)Value[P - 1]) - 48) * B + Remain) );
					Remain = (byte)(BTemp / 10);
					if ( Remain > 0 )
					{
						BTemp = (byte)(BTemp % 10);
					}
					result = CharToStr( (char)(48 + BTemp) ) + result;
					P--;
				}
				while ( P != 0 );
			}
			if ( Remain > 0 )
			{
				result = CharToStr( (char)(48 + Remain) ) + result;
			}
			return result;
		}
		
		/// <summary>
		/// Subtracts M and the borrow R from V. A negative difference wraps in the unchecked byte
		/// to a value from 246 to 255, which is above 9, and adding 10 wraps it back to the right
		/// digit. Example: '3' minus '5' gives -2, which wraps to 254, and 10 + 254 wraps to 8,
		/// with R set to 1.
		/// </summary>
		private static string SubtractChars(char V, char M, ref byte R)
		{
			string result;
			byte i;
			i = unchecked( (byte)((V - '0') - ((M - '0') + R)) );
			if ( i > 9 )
			{
				result = CharToStr( (char)(unchecked( (byte)(10 + i) ) + 48) );
				R = 1;
			}
			else
			{
				result = CharToStr( (char)(i + 48) );
				R = 0;
			}
			return result;
		}
		
		/// <summary>
		/// Subtracts unsigned digit strings, larger minus smaller as CompareDigits orders them. A
		/// "0" operand returns the other value or "0"; otherwise digits are taken right to left
		/// with SubtractChars, and the difference keeps its leading zeros and has no sign. Example:
		/// "103" minus "7" gives 6 borrow 1, then 9 borrow 1, then 0, so "096", which NextDigit
		/// trims with LeftTrim.
		/// </summary>
		private static string SubtractStrings([In] string Value, [In] string Minus)
		{
			string Result;
			int i;
			int LenV;
			int LenM;
			int L;
			string OneResult;
			string V;
			string M;
			string S;
			byte R;
			char CharV;
			char CharM;
			int FromV;
			int FromM;
			if ( CompareDigits(Value, Minus) >= 0 )
			{
				V = Value;
				M = Minus;
				S = "";
			}
			else
			{
				M = Value;
				V = Minus;
				S = "-";
			}
			if ( CompareStrings(V, "") == 0 || CompareStrings(M, "") == 0 )
			{
				if ( CompareStrings(V, "") == 0 )
				{
					S = "-" + M;
				}
				else
				{
					S = V;
				}
			}
			if ( CompareStrings(V, "0") == 0 || CompareStrings(M, "0") == 0 )
			{
				if ( CompareStrings(M, "0") == 0 )
				{
					S = V;
				}
				else
				{
					if ( CompareStrings(V, "0") == 0 )
					{
						S = "0";
					}
					else
					{
						S = M;
					}
				}
			}
			else
			{
				R = 0;
				LenV = V != null ? V.Length : 0;
				LenM = M != null ? M.Length : 0;
				L = Math.Max(LenV, LenM);
				Result = "";
				for ( i = 0; i <= L - 1; i++ )
				{
					FromV = LenV - i;
					FromM = LenM - i;
					if ( i < LenV )
					{
						CharV = V[FromV - 1];
					}
					else
					{
						CharV = '0';
					}
					if ( i < LenM )
					{
						CharM = M[FromM - 1];
					}
					else
					{
						CharM = '0';
					}
					OneResult = SubtractChars(CharV, CharM, ref R);
					Result = OneResult + Result;
				}
				S = Result;
				if ( CompareStrings(S, "") == 0 )
				{
					S = "0";
				}
			}
			return S;
		}
		
		/// <summary>
		/// BcdIn1 must be at least BcdIn2 in magnitude; operator+ swaps the operands and flips the
		/// sign when it is not.
		/// </summary>
		private static void SubtractNormalizedFractions(
			[In] TBcd BcdIn1, 
			[In] TBcd BcdIn2, 
			ref TBcd BcdOut)
		{
			AddSubtractNormalizedFractions(BcdIn1, BcdIn2, ref BcdOut, true);
		}
		
		/// <summary>
		/// Returns 1 / D as a digit string. A D that is 1 followed by zeros gets its exact
		/// reciprocal from AdjustDecimalPosition, so "100" gives "0.01"; any other D goes through
		/// long division with NextDigit, bringing down a zero each step until the remainder is "0"
		/// or 64 plus DecPos digits are produced. DP tracks where the separator goes. Example: "3"
		/// gives "0." followed by 64 threes.
		/// </summary>
		private static string ValueOverOne(string D)
		{
			short DP;
			short DecPos;
			string R;
			string V;
			string DecSep;
			string Temp;
			DecSep = SysUtils.DecimalSeparator;
			DP = checked( (short)DelphiSystem.Pos(DecSep, D) );
			if ( DP > 0 )
			{
				V = "10";
				DP = checked( (short)(DP - 2) );
				// A separator at position 1 means D has no integer part; each leading zero after
				// it is dropped, adding a zero to V and lowering DP.
				if ( DP == -1 )
				{
					D = Copy(D, 2, (( D != null ) ? D.Length : 0) - 1);
					while ( D[1 - 1] == '0' )
					{
						V = V + "0";
						D = Copy(D, 2, (( D != null ) ? D.Length : 0) - 1);
						DP = checked( (short)(DP - 1) );
					}
				}
				else
				{
					D = SysUtils.StringReplace(D, DecSep, "", default(TReplaceFlags));
				}
			}
			else
			{
				DP = checked( (short)((( D != null ) ? D.Length : 0) - 1) );
				V = "1";
			}
			if ( CompareStrings(D, "1") == 0 || CompareStrings(D, "1" + DelphiSystem.StringOfChar('0', (( D != null ) ? D.Length : 0) - 1)) == 0 )
			{
				V = AdjustDecimalPosition(V, checked( (short)(DP - 1) ));
			}
			else
			{
				Temp = "1";
				R = Temp;
				DecPos = checked( (short)((( Temp != null ) ? Temp.Length : 0) - 1) );
				Temp += DelphiSystem.StringOfChar('0', DecPos);
				if ( CompareDigits(Temp, D) < 0 )
				{
					Temp += "0";
				}
				V = "";
				while ( (CompareStrings(R, "0") != 0) && ((( V != null ) ? V.Length : 0) < (64 + DecPos)) )
				{
					V += NextDigit(Temp, D, ref R);
					Temp = R + "0";
				}
				V = AdjustDecimalPosition(V, DP);
			}
			return V;
		}
		
		/// <summary>
		/// Clears all 32 digit bytes; unless FractionOnly is set it also makes the value a positive
		/// zero with precision 10 and scale 2. FFraction must already be allocated.
		/// </summary>
		private static void ZeroBcd(ref TBcd Bcd, [DefaultParameterValue(false)] bool FractionOnly)
		{
			int j;
			if ( !FractionOnly )
			{
				Bcd.FPrecision = 10;
				Bcd.FSignSpecialPlaces = 2;
			}
			j = 0;
			do
			{
				Bcd.FFraction[j] = 0;
				j++;
			}
			while ( j != 32 );
		}
		
		/// <summary>
		/// Parses AValue, re-lays it out with Normalize to APrecision digits and AScale decimals,
		/// and copies the digits into this value's own array so nothing is shared with the
		/// temporaries.
		/// </summary>
		public TBcd(
			[In] string AValue, 
			ushort APrecision, 
			ushort AScale)
		{
			FFraction = new byte[32];
			TBcd LAsBcd;
			TBcd LBcd;
			LAsBcd = Parse(AValue);
			LAsBcd.CloneFraction();
			LBcd = LAsBcd.Normalize(APrecision, AScale);
			LBcd.CloneFraction();
			FPrecision = LBcd.FPrecision;
			FSignSpecialPlaces = LBcd.FSignSpecialPlaces;
			Array.Copy(LBcd.FFraction, FFraction, 32);
		}
		
		/// <summary>
		/// Converts a Currency value into APrecision digits with ADecimals decimals, filling two
		/// digits per step from the most significant end; each GetCurrencyDigit call removes its
		/// digit from Val, so the order matters. With the defaults 32 and 4, the first pair asks
		/// for positions 28 and 27, which are above 20 and give 0, and the last pair asks for -2
		/// and -3. A negative value is converted as its magnitude and gets the sign bit at the end;
		/// zero leaves every digit 0 and the sign clear.
		/// </summary>
		public TBcd(
			[In] Currency AValue, 
			[DefaultParameterValue(32)] int APrecision, 
			[DefaultParameterValue(4)] int ADecimals)
		{
			FFraction = new byte[32];
			FPrecision = checked( (byte)APrecision );
			FSignSpecialPlaces = checked( (byte)ADecimals );
			int j;
			j = 0;
			do
			{
				FFraction[j] = 0;
				j++;
			}
			while ( j != 32 );
			if ( !(AValue == (Currency)0) )
			{
				Currency Val;
				byte I;
				byte D;
				if ( AValue < (Currency)0 )
				{
					Val = -AValue;
				}
				else
				{
					Val = AValue;
				}
				// Precision here is the property, already set from APrecision.
				for ( j = 0; j < Precision; j = checked( j + 2 ) )
				{
					I = GetCurrencyDigit(ref Val, checked( APrecision - ((ADecimals + j)) ));
					D = GetCurrencyDigit(ref Val, checked( APrecision - ((ADecimals + j + 1)) ));
					PutTwoBcdDigits(I, D, ref this, j);
				}
				if ( AValue < (Currency)0 )
				{
					FSignSpecialPlaces = (byte)((FSignSpecialPlaces & 63) | 128);
				}
			}
		}
		
		/// <summary>
		/// Reads the 34-byte layout ToBytes writes: precision, the sign and scale byte, then 32
		/// digit bytes. Fewer than 34 bytes throws EConvertError; bytes past the 34th are ignored.
		/// </summary>
		public static TBcd FromBytes([In] byte[] AValue)
		{
			TBcd Result = default(TBcd);
			Result.__Initialize__();
			if ( ((AValue != null ) ? AValue.Length : 0) < 34 )
			{
				throw new Borland.Delphi.EConvertError(LoadResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SBufferNotBCD"));
			}
			Result.FPrecision = AValue[0];
			Result.FSignSpecialPlaces = AValue[1];
			Array.Copy(AValue, 2, Result.FFraction, 0, 32);
			return Result;
		}
		
		/// <summary>
		/// Writes precision, the sign and scale byte and the 32 digit bytes into a new 34-byte
		/// array.
		/// </summary>
		public static byte[] ToBytes([In] TBcd Value)
		{
			byte[] result;
			int I;
			byte[] Res;
			Res = new byte[34];
			Res[0] = Value.FPrecision;
			Res[1] = Value.FSignSpecialPlaces;
			I = 0;
			do
			{
				Res[I + 2] = Value.FFraction[I];
				I = I + 1;
			}
			while ( I != 32 );
			result = Res;
			return result;
		}
		
		/// <summary>
		/// Converts an object: null gives Empty(), a TBcd is copied, a DateTime becomes its OLE
		/// Automation date number, and anything else is parsed from its VariantHelper conversion,
		/// falling back to a VariantHelper conversion cast to TBcd when parsing throws.
		/// </summary>
		public static TBcd FromObject(object AObject)
		{
			TBcd result;
			if ( AObject == null )
			{
				result = Empty();
				result.CloneFraction();
			}
			else
			{
				if ( AObject is TBcd )
				{
					result = (TBcd)AObject;
					result.CloneFraction();
				}
				else
				{
					if ( AObject is DateTime )
					{
						DateTime LAsDateTime;
						LAsDateTime = (DateTime)AObject;
						result = (TBcd)(LAsDateTime.ToOADate());
						result.CloneFraction();
					}
					else
					{
						try
						{
							result = Parse(VariantHelper.op_Implicit(AObject));
							result.CloneFraction();
						}
						catch (Exception)
						{
							result = (TBcd)VariantHelper.op_Implicit(AObject);
							result.CloneFraction();
						}
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Chooses the negative, zero or positive section of Format; the sign bit is tested first,
		/// so a zero with the sign bit set uses the negative section.
		/// </summary>
		public string Format([In] string Format)
		{
			string result;
			if ( IsNegative() )
			{
				result = FormatOneBcd(GetFormat(Format, TFormatSection.sectionNegative), this);
			}
			else
			{
				if ( IsZero() )
				{
					result = FormatOneBcd(GetFormat(Format, TFormatSection.sectionZero), this);
				}
				else
				{
					result = FormatOneBcd(GetFormat(Format, TFormatSection.sectionPositive), this);
				}
			}
			return result;
		}
		
		/// <summary>
		/// Equality with Empty() goes through Compare, so this tests the value rather than the
		/// fields.
		/// </summary>
		public bool IsEmpty()
		{
			bool result;
			result = this == Empty();
			return result;
		}
		
		/// <summary>
		/// Precision 0, scale 0, positive, with a zeroed digit array; a plain default(TBcd) has no
		/// array at all.
		/// </summary>
		public static TBcd Empty()
		{
			TBcd result = default(TBcd);
			result.__Initialize__();
			return result;
		}
		
		/// <summary>
		/// Only the sign bit is read, so a zero can count as negative.
		/// </summary>
		public bool IsNegative()
		{
			bool result;
			result = (FSignSpecialPlaces & 128) != 0;
			return result;
		}
		
		/// <summary>
		/// Returns a copy re-laid-out to APrecision digits with AScale decimals, keeping the sign.
		/// The same precision and scale give a plain copy. Otherwise the integer place counts are
		/// compared: a smaller new integer part moves the digits left and drops leading ones, a
		/// larger one moves them right, a byte at a time when the difference is even and a nibble
		/// at a time when it is odd. Equal counts copy the 32 bytes as they are. Example: 12.5 at
		/// precision 4, scale 1 to precision 6, scale 1 grows three integer places to five, so one
		/// byte move gives 0x00 0x01 0x25.
		/// </summary>
		public TBcd Normalize(ushort APrecision, ushort AScale)
		{
			TBcd result = default(TBcd);
			int BefScale;
			int AftScale;
			int NewIntDigits;
			int DivBy;
			bool MoveLeft;
			bool Negative;
			TBcd Temp;
			int I;
			result.__Initialize__();
			// Only the scale bits are compared, so a negative value with the same layout also
			// returns a straight copy.
			if ( FPrecision == APrecision && (ushort)(FSignSpecialPlaces & 63) == AScale )
			{
				result = this;
				result.CloneFraction();
				return result;
			}
			result.FPrecision = checked( (byte)APrecision );
			result.FSignSpecialPlaces = checked( (byte)AScale );
			BefScale = Scale();
			AftScale = FPrecision - BefScale;
			NewIntDigits = APrecision - AScale;
			if ( AftScale > NewIntDigits )
			{
				DivBy = AftScale - NewIntDigits;
				MoveLeft = true;
			}
			else
			{
				DivBy = NewIntDigits - AftScale;
				MoveLeft = false;
			}
			Negative = FMTBcdUnit.IsBcdNegative(this);
			if ( DivBy == 0 )
			{
				Array.Copy(FFraction, result.FFraction, 32);
			}
			else
			{
				Temp = this;
				Temp.CloneFraction();
				// The result's digit bytes are cleared up to the new precision before the moves
				// fill them.
				for ( I = 0; I < (APrecision >> 1); I = I + 1 )
				{
					result.FFraction[I] = 0;
				}
				if ( (APrecision & 1) == 1 )
				{
					result.FFraction[APrecision >> 1] = 0;
				}
				I = 0;
				while ( I < DivBy )
				{
					if ( MoveLeft )
					{
						MoveNibblesToLeft(ref result, this);
					}
					else
					{
						// An even gap moves a byte per pass and counts two places; an odd gap
						// moves a nibble per pass, each pass reading the previous result.
						if ( DivBy % 2 == 0 )
						{
							MoveBytesToRight(ref result, Temp);
							Temp = result;
							Temp.CloneFraction();
							I = I + 1;
						}
						else
						{
							MoveNibblesToRight(ref result, Temp);
							Temp = result;
							Temp.CloneFraction();
						}
					}
					I = I + 1;
				}
			}
			// The sign is put back because the result's sign byte was set from AScale alone.
			if ( Negative )
			{
				result.FSignSpecialPlaces = (byte)((result.SignSpecialPlaces & 63) | 128);
			}
			return result;
		}
		
		/// <summary>
		/// Rounds a number string to Position decimals, half up on the first dropped digit, keeping
		/// a leading '-'. A string without a separator, or with no more than Position decimals, is
		/// returned unchanged. Example: "1.2345" at 2 has 4 as the first dropped digit, so it is
		/// cut to "1.23"; "1.25" at 1 drops a 5, which raises the 2 to 3 and gives "1.3".
		/// </summary>
		public static string RoundAt([In] string Value, short Position)
		{
			string Result;
			short DecLen;
			short P1;
			short Sig;
			char C;
			short I1;
			short I2;
			short LowI2;
			bool Carry;
			string DecSep;
			string Minus;
			DecSep = SysUtils.DecimalSeparator;
			DecLen = checked( (short)(( DecSep != null ) ? DecSep.Length : 0) );
			if ( Value[1 - 1] == '-' )
			{
				Result = Copy(Value, 2, Int32.MaxValue);
				Minus = "-";
			}
			else
			{
				Result = Value;
				Minus = "";
			}
			P1 = checked( (short)DelphiSystem.Pos(DecSep, Result) );
			if ( P1 > 0 )
			{
				Sig = checked( (short)((Result != null ? Result.Length : 0) - ((P1 + DecLen) - 1)) );
			}
			else
			{
				Sig = 0;
			}
			if ( (P1 == 0) || (Sig <= Position) )
			{
				Result = Value;
				return Result;
			}
			// A first dropped digit below '5' just cuts the text; at Position 0 the separator goes
			// as well.
			if ( Result[P1 + Position + 1 - 1] < '5' )
			{
				if ( Position == 0 )
				{
					Result = Minus + Copy(Result, DecLen, P1 + Position - 1);
				}
				else
				{
					Result = Minus + Copy(Result, DecLen, P1 + Position);
				}
				return Result;
			}
			Carry = false;
			I1 = 1;
			LowI2 = checked( (short)(P1 + DecLen + Position) );
			// Walks back from the last digit; when a digit is at least '5' or a carry is pending,
			// the character before it goes through ModifyAndCheckDigit, which turns '9' into '0'
			// and keeps the carry.
			for ( I2 = checked( (short)(P1 + Sig) ); I2 >= LowI2; I2-- )
			{
				C = Result[I2 - 1];
				I1 = checked( (short)(I2 - 1) );
				if ( IsDecimalSeparator(Result, DecSep, I1) )
				{
					I1 = checked( (short)(I1 - DecLen) );
					Position = checked( (short)(Position - DecLen) );
				}
				if ( ((byte)C >= '5') || Carry )
				{
					ModifyAndCheckDigit(ref Result, I1, ref Carry);
				}
			}
			// A carry still pending moves on into the integer digits, stepping over the separator;
			// if it runs off the front, a "1" is prefixed.
			while ( Carry )
			{
				if ( I1 >= P1 )
				{
					Position = checked( (short)(Position - 1) );
				}
				I1 = checked( (short)(I1 - 1) );
				if ( I1 == 0 )
				{
					break;
				}
				if ( ! IsDecimalSeparator(Result, DecSep, I1) )
				{
					ModifyAndCheckDigit(ref Result, I1, ref Carry);
				}
			}
			if ( Carry )
			{
				Result = Minus + "1" + Copy(Result, 1, P1 + Position);
			}
			else
			{
				Result = Minus + Copy(Result, 1, P1 + Position);
			}
			return Result;
		}
		
		/// <summary>
		/// Low six bits of the sign byte, 0 to 63.
		/// </summary>
		public ushort Scale()
		{
			ushort result;
			result = (ushort)(FSignSpecialPlaces & 63);
			return result;
		}
		
		/// <summary>
		/// Integer places, leading zeros included; a scale above the precision throws in the
		/// checked conversion.
		/// </summary>
		public ushort SignificantDigits()
		{
			ushort result;
			result = checked( (ushort)(FPrecision - Scale()) );
			return result;
		}
		
		/// <summary>
		/// Divides two number strings, rounding the quotient to ReqPlaces decimals and making it
		/// negative when exactly one operand starts with '-'. Example: "1" and "3" give "0." and 21
		/// threes from InternalDivide, RoundAt cuts that to "0.3333333333", and Parse reads it
		/// back.
		/// </summary>
		public static TBcd StringDivide([In] string Left, [In] string Right)
		{
			TBcd result = default(TBcd);
			int Negatives;
			byte ReqPlaces;
			string LeftMinus;
			string RightMinus;
			result.__Initialize__();
			// Only "0" and "" are caught here; other zero forms such as "0.0" reach
			// InternalDivide, which throws unless the dividend is zero too.
			if ( CompareStrings(Right, "0") == 0 || CompareStrings(Right, "") == 0 )
			{
				BcdDivZeroError();
			}
			Negatives = 0;
			// result has just been initialised with scale 0, so ReqPlaces is always 10.
			ReqPlaces = checked( (byte)((result.FSignSpecialPlaces & 63) + 10) );
			if ( Left[1 - 1] == '-' )
			{
				Negatives = checked( Negatives + 1 );
				LeftMinus = Copy(Left, 2, (( Left != null ) ? Left.Length : 0) - 1);
			}
			else
			{
				LeftMinus = Left;
			}
			if ( Right[1 - 1] == '-' )
			{
				Negatives = checked( Negatives + 1 );
				RightMinus = Copy(Right, 2, (( Right != null ) ? Right.Length : 0) - 1);
			}
			else
			{
				RightMinus = Right;
			}
			result = Parse(RoundAt(InternalDivide(LeftMinus, RightMinus), ReqPlaces));
			result.CloneFraction();
			if ( (Negatives % 2) != 0 )
			{
				result.FSignSpecialPlaces = (byte)((result.FSignSpecialPlaces & 63) | 128);
			}
			return result;
		}
		
		/// <summary>
		/// Multiplies two number strings: the signs are removed, the magnitudes multiplied with
		/// InternalMultiply and parsed, and the sign bit set when exactly one operand was negative.
		/// Example: "-12.5" and "0.2" give "2.50", then -2.50.
		/// </summary>
		public static TBcd StringMultiply([In] string Left, [In] string Right)
		{
			TBcd result;
			int Negatives;
			string LeftMinus;
			string RightMinus;
			Negatives = 0;
			if ( Left[1 - 1] == '-' )
			{
				Negatives = checked( Negatives + 1 );
				LeftMinus = Copy(Left, 2, (( Left != null ) ? Left.Length : 0) - 1);
			}
			else
			{
				LeftMinus = Left;
			}
			if ( Right[1 - 1] == '-' )
			{
				Negatives = checked( Negatives + 1 );
				RightMinus = Copy(Right, 2, (( Right != null ) ? Right.Length : 0) - 1);
			}
			else
			{
				RightMinus = Right;
			}
			result = Parse(InternalMultiply(LeftMinus, RightMinus));
			result.CloneFraction();
			if ( (Negatives % 2) != 0 )
			{
				result.FSignSpecialPlaces = (byte)((result.FSignSpecialPlaces & 63) | 128);
			}
			return result;
		}
		
		/// <summary>
		/// Converts through the text form. With Truncate and a nonzero scale the value is first
		/// normalised to scale 0, which drops the fraction digits, so 12.5 gives 12; otherwise the
		/// text handed to StrToInt64 may contain a separator.
		/// </summary>
		public static long ToInt64([In] TBcd AValue, [DefaultParameterValue(false)] bool Truncate)
		{
			long result;
			TBcd Temp;
			if ( Truncate && AValue.Scale() > 0 )
			{
				Temp = AValue.Normalize(AValue.FPrecision, 0);
				Temp.CloneFraction();
			}
			else
			{
				Temp = AValue;
				Temp.CloneFraction();
			}
			result = SysUtils.StrToInt64(Temp.ToString());
			return result;
		}
		
		/// <summary>
		/// Raw digit byte at Index, 0 to 31, two digits per byte.
		/// </summary>
		[IndexerName("Fraction")]
		public byte this[int Index]
		{
			get
			{
				byte result = FFraction[Index];
				return result;
			}
		}
		
		public byte Precision
		{
			get
			{
				byte result = FPrecision;
				return result;
			}
		}
		
		public byte SignSpecialPlaces
		{
			get
			{
				byte result = FSignSpecialPlaces;
				return result;
			}
			// Writes the raw byte, sign bit and scale together.
			set
			{
				FSignSpecialPlaces = value;
			}
		}
	
		/// <summary>
		/// Passes a null provider; the two-argument form does not use its provider, and the
		/// separator always comes from SysUtils.DecimalSeparator.
		/// </summary>
		public static TBcd Parse(
			[In] string AText)
		{
			TBcd result;
			result = Parse(AText, (IFormatProvider)null);
			result.CloneFraction();
			return result;
		}
		
		/// <summary>
		/// Throws EBcdException with the text placed in the SInvalidBcdValue message when TryParse
		/// rejects it.
		/// </summary>
		public static TBcd Parse(
			[In] string AText, 
			[In] IFormatProvider AProvider)
		{
			TBcd result = default(TBcd);
			result.__Initialize__();
			if ( ! TryParse(AText, ref result) )
			{
				BcdErrorFmt(LoadResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SInvalidBcdValue"), AText);
			}
			return result;
		}
		
		/// <summary>
		/// Fills Bcd from text, returning false only for characters InvalidBcdString rejects. Empty
		/// text, "0" and text made only of zeros and '-' give ZeroBcd's zero with precision 10 and
		/// scale 2. Otherwise the leading run of zeros, '-' and the other listed characters is
		/// skipped, with a '-' in it marking the value negative; trailing listed characters are
		/// trimmed, the separator is removed, an odd digit count gets a leading zero and the digits
		/// are packed two per byte. Example: "12.5" becomes "0125", precision 4 and scale 4 - 3 =
		/// 1; "0.5" becomes "05" with precision 2 and scale 1.
		/// </summary>
		public static bool TryParse(
			[In] string AValue, 
			ref TBcd Bcd)
		{
			bool result;
			ushort I;
			short DecPos;
			ushort Len;
			byte Nibble1;
			byte Nibble2;
			bool Negative;
			string HoldString;
			string DecSep;
			char C;
			DecSep = SysUtils.DecimalSeparator;
			ZeroBcd(ref Bcd, false);
			if ( InvalidBcdString(AValue) )
			{
				result = false;
				return result;
			}
			// "0" and "" return success right after ZeroBcd, so they read as a positive zero with
			// precision 10 and scale 2.
			if ( CompareStrings(AValue, "0") == 0 || CompareStrings(AValue, "") == 0 )
			{
				result = true;
				return result;
			}
			result = true;
			Negative = false;
			// DecPos is the separator's 1-based position, or -1 when there is none; it moves down
			// by one for each leading character skipped.
			DecPos = checked( (short)DelphiSystem.Pos(DecSep, AValue) );
			if ( DecPos == 0 )
			{
				DecPos = -1;
			}
			Len = checked( (ushort)(( AValue != null ) ? AValue.Length : 0) );
			I = 1;
			while ( I <= Len )
			{
				C = AValue[I - 1];
				if ( (C != '\u0006') && (C != '\n') && (C != '\r') && (C != '\u000e') && (C != ' ') &&
				(C != '+') && (C != '-') && (C != '0') )
				{
					break;
				}
				if ( AValue[I - 1] == '-' )
				{
					Negative = true;
				}
				I = checked( (ushort)(I + 1) );
				if ( DecPos > 0 )
				{
					DecPos = checked( (short)(DecPos - 1) );
				}
			}
			Len = checked( (ushort)(Len + 1 - I) );
			HoldString = Copy(AValue, I, Len);
			// Nothing left after the skipped run means the value is zero; it keeps ZeroBcd's
			// layout and the sign is not applied.
			if ( Len == 0 || CompareStrings(AValue, "0") == 0 || CompareStrings(AValue, "") == 0 )
			{
				return result;
			}
			I = Len;
			while ( (HoldString[I - 1] == '\u0006') || (HoldString[I - 1] == '\n') || (HoldString[I - 1] == '\r') ||
			(HoldString[I - 1] == '\u000e') || (HoldString[I - 1] == ' ') )
			{
				I = checked( (ushort)(I - 1) );
			}
			if ( I != Len )
			{
				if ( HoldString == null )
				{
					HoldString = String.Empty;
				}
				if ( I > HoldString.Length )
				{
					HoldString = HoldString.PadRight(I);
				}
				else
				{
					HoldString = HoldString.Substring(0, I);
				}
				Len = I;
			}
			// Over 64 characters, Len is cut to 64 when the separator lies within the first 64
			// positions; otherwise SBcdOverflow is thrown.
			if ( Len > 64 )
			{
				if ( (DecPos >= 0) && (DecPos <= 64) )
				{
					Len = 64;
				}
				else
				{
					BcdError(LoadResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SBcdOverflow"));
				}
			}
			if ( Len > 0 )
			{
				if ( DecPos > 0 )
				{
					HoldString = SysUtils.StringReplace(HoldString, DecSep, "", default(TReplaceFlags));
					Len = checked( (ushort)(Len - 1) );
					DecPos = checked( (short)(DecPos - 1) );
				}
				// An odd digit count gets a leading 0 so the last digit ends a byte, and the
				// separator's position moves one to the right.
				if ( ((( HoldString != null ) ? HoldString.Length : 0) % 2) == 1 )
				{
					HoldString = "0" + HoldString;
					Len = checked( (ushort)(Len + 1) );
					if ( DecPos >= 0 )
					{
						DecPos = checked( (short)(DecPos + 1) );
					}
				}
				I = 1;
				while ( I <= Len )
				{
					Nibble1 = unchecked( (byte)(HoldString[I - 1] - 48) );
					Nibble2 = checked( (byte)(HoldString[I + 1 - 1] - 48) );
					Nibble2 = (byte)(Nibble2 & 15);
					PutTwoBcdDigits(Nibble1, Nibble2, ref Bcd, I - 1);
					I = checked( (ushort)(I + 2) );
				}
				// Precision is the padded digit count and the scale is the count after the
				// separator, Len - DecPos.
				Bcd.FPrecision = checked( (byte)Len );
				if ( DecPos >= 0 )
				{
					Bcd.FSignSpecialPlaces = checked( (byte)(Len - DecPos) );
				}
				else
				{
					Bcd.FSignSpecialPlaces = 0;
				}
			}
			else
			{
				Bcd.FPrecision = 10;
				Bcd.FSignSpecialPlaces = 2;
			}
			if ( Negative )
			{
				Bcd.FSignSpecialPlaces = (byte)((Bcd.FSignSpecialPlaces & 63) | 128);
			}
			return result;
		}
		
		public override string ToString()
		{
			string result;
			// Same as ToString with a null provider.
			result = ToString((IFormatProvider)null);
			return result;
		}
		
		/// <summary>
		/// Starts from the plain text; ffExponent throws, ffCurrency adds grouping and the currency
		/// symbol, ffNumber and ffFixed go through BcdFixedOrNumberFormat, and any other format
		/// returns the plain text.
		/// </summary>
		public string ToString(
			TFloatFormat Format, 
			[In] int APrecision, 
			[In] int ADigits)
		{
			string result;
			result = BcdGeneralFormat(this, APrecision, ADigits);
			switch ( Format )
			{
				case TFloatFormat.ffExponent: result = BcdScientificFormat(this, APrecision, ADigits); break;
				case TFloatFormat.ffCurrency: result = BcdCurrencyFormat(this, result, APrecision, ADigits); break;
				case TFloatFormat.ffNumber:
				case TFloatFormat.ffFixed: result = BcdFixedOrNumberFormat(result, Format, APrecision, ADigits); break;
			}
			return result;
		}
		
		/// <summary>
		/// Orders two values. Different sign bits decide at once, negative first, so a zero with
		/// the sign bit set is below a plain zero. With equal signs the count of significant
		/// integer digits decides, equal counts compare the aligned digits through
		/// CompareSignificantFractions, and for negative values the result is reversed. Example:
		/// 12.5 against 3 has 2 integer digits against 1, so the result is 1.
		/// </summary>
		public static int Compare(
			[In] TBcd Left, 
			[In] TBcd Right)
		{
			int result;
			sbyte LDig;
			sbyte RDig;
			bool Negative;
			TBcd LeftAdj = default(TBcd);
			TBcd RightAdj = default(TBcd);
			LeftAdj.__Initialize__();
			RightAdj.__Initialize__();
			if ( (Left.FSignSpecialPlaces & 128) != (Right.FSignSpecialPlaces & 128) )
			{
				if ( (Left.FSignSpecialPlaces & 128) != 0 )
				{
					result = -1;
				}
				else
				{
					result = 1;
				}
			}
			else
			{
				Negative = (Left.FSignSpecialPlaces & 128) != 0;
				LDig = checked( (sbyte)SignificantIntDigits(Left, checked( (ushort)(Left.FPrecision - (Left.FSignSpecialPlaces & 63)) )) );
				RDig = checked( (sbyte)SignificantIntDigits(Right, checked( (ushort)(Right.FPrecision - (Right.FSignSpecialPlaces & 63)) )) );
				if ( LDig != RDig )
				{
					if ( LDig > RDig )
					{
						result = 1;
					}
					else
					{
						result = -1;
					}
				}
				else
				{
					NormalizeBcdPair(Left, Right, ref LeftAdj, ref RightAdj, 0);
					result = FMTBcdUnit.CompareSignificantFractions(LeftAdj, RightAdj, checked( (ushort)LDig ));
				}
				if ( Negative )
				{
					result = 0 - result;
				}
			}
			return result;
		}
		
		/// <summary>
		/// Uses Compare, not a field-by-field test.
		/// </summary>
		public static bool Equals(
			[In] TBcd Left, 
			[In] TBcd Right)
		{
			bool result;
			result = Left == Right;
			return result;
		}
		
		/// <summary>
		/// Objects that are not a TBcd, null included, are never equal.
		/// </summary>
		public override bool Equals(
			object AValue)
		{
			bool result;
			result = AValue is TBcd && this == (TBcd)AValue;
			return result;
		}
	
		/// <summary>
		/// Adds two values. NormalizeBcdPair aligns them with one spare leading digit for a carry.
		/// Equal signs add the magnitudes and keep the left sign; opposite signs subtract the
		/// smaller magnitude from the larger, found by where the first nonzero digit sits and then
		/// digit by digit, and flip the sign when the right one is larger. Example: 12.5 + 3 aligns
		/// to 0x00 0x01 0x25 and 0x00 0x00 0x30 and sums to 0x00 0x01 0x55, 15.5; for 3 + -12.5,
		/// 12.5 - 3 gives 9.5 and the flip makes it -9.5.
		/// </summary>
		public static TBcd operator+(
			[In] TBcd Left, 
			[In] TBcd Right)
		{
			TBcd result = default(TBcd);
			ushort Prec;
			bool SignLeft;
			bool SignRight;
			ushort MaxScale;
			int SigDigits1;
			int SigDigits2;
			TBcd LeftBcd = default(TBcd);
			TBcd RightBcd = default(TBcd);
			result.__Initialize__();
			LeftBcd.__Initialize__();
			RightBcd.__Initialize__();
			NormalizeBcdPair(Left, Right, ref LeftBcd, ref RightBcd, 1);
			Prec = LeftBcd.FPrecision;
			// MaxScale is the left operand's whole sign byte, so the result starts with the left
			// sign and the shared scale.
			MaxScale = LeftBcd.FSignSpecialPlaces;
			SignLeft = (Left.FSignSpecialPlaces & 128) != 0;
			SignRight = (Right.FSignSpecialPlaces & 128) != 0;
			result.FPrecision = checked( (byte)Prec );
			if ( (SignLeft == SignRight) || ((LeftBcd.FSignSpecialPlaces & 63) >= (RightBcd.FSignSpecialPlaces & 63)) )
			{
				result.FSignSpecialPlaces = checked( (byte)MaxScale );
			}
			else
			{
				result.FSignSpecialPlaces = ReverseNegative(checked( (byte)MaxScale ));
			}
			// Only the digits are cleared; the precision and sign byte just set stay.
			ZeroBcd(ref result, true);
			if ( SignLeft == SignRight )
			{
				AddNormalizedFractions(LeftBcd, RightBcd, ref result);
			}
			else
			{
				SigDigits1 = SignificantIntDigits(LeftBcd, Prec);
				SigDigits2 = SignificantIntDigits(RightBcd, Prec);
				if ( SigDigits1 > SigDigits2 )
				{
					SubtractNormalizedFractions(LeftBcd, RightBcd, ref result);
				}
				else
				{
					if ( SigDigits2 > SigDigits1 )
					{
						SubtractNormalizedFractions(RightBcd, LeftBcd, ref result);
						result.FSignSpecialPlaces = ReverseNegative(result.FSignSpecialPlaces);
					}
					else
					{
						if ( CompareNormalizedFractions(LeftBcd, RightBcd, checked( (short)Prec ), checked( (short)Prec )) >= 0 )
						{
							SubtractNormalizedFractions(LeftBcd, RightBcd, ref result);
						}
						else
						{
							SubtractNormalizedFractions(RightBcd, LeftBcd, ref result);
							result.FSignSpecialPlaces = ReverseNegative(result.FSignSpecialPlaces);
						}
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Subtracts by adding Right with its sign flipped.
		/// </summary>
		public static TBcd operator-(
			[In] TBcd Left, 
			[In] TBcd Right)
		{
			TBcd result;
			TBcd SubBcd;
			SubBcd = Right;
			SubBcd.CloneFraction();
			SubBcd.FSignSpecialPlaces = ReverseNegative(SubBcd.FSignSpecialPlaces);
			result = Left + SubBcd;
			result.CloneFraction();
			return result;
		}
		
		/// <summary>
		/// Multiplies through text: both sides go through ToString and then StringMultiply.
		/// </summary>
		public static TBcd operator*(
			[In] TBcd Left, 
			[In] TBcd Right)
		{
			TBcd result;
			result = StringMultiply(Left.ToString(), Right.ToString());
			result.CloneFraction();
			return result;
		}
		
		/// <summary>
		/// The double is written with FloatToStrF in general format with 15 significant digits
		/// before it is multiplied.
		/// </summary>
		public static TBcd operator*(
			[In] TBcd Left, 
			double Right)
		{
			TBcd result;
			result = StringMultiply(Left.ToString(), SysUtils.FloatToStrF(Right, TFloatFormat.ffGeneral, 15, 0));
			result.CloneFraction();
			return result;
		}
		
		public static TBcd operator*(
			[In] TBcd Left, 
			string Right)
		{
			TBcd result;
			result = StringMultiply(Left.ToString(), Right);
			result.CloneFraction();
			return result;
		}
		
		/// <summary>
		/// Divides through text; StringDivide rounds the quotient to 10 decimal places.
		/// </summary>
		public static TBcd operator/(
			[In] TBcd Left, 
			[In] TBcd Right)
		{
			TBcd result;
			result = StringDivide(Left.ToString(), Right.ToString());
			result.CloneFraction();
			return result;
		}
		
		/// <summary>
		/// The double is written with FloatToStrF in general format with 15 significant digits
		/// before it divides.
		/// </summary>
		public static TBcd operator/(
			[In] TBcd Left, 
			double Right)
		{
			TBcd result;
			result = StringDivide(Left.ToString(), SysUtils.FloatToStrF(Right, TFloatFormat.ffGeneral, 15, 0));
			result.CloneFraction();
			return result;
		}
		
		public static TBcd operator/(
			[In] TBcd Left, 
			string Right)
		{
			TBcd result;
			result = StringDivide(Left.ToString(), Right);
			result.CloneFraction();
			return result;
		}
	    
		[SpecialName]
		public static int op_IntDivide([In] TBcd Left, [In] TBcd Right)
		{
			int result;
			// The quotient is truncated to its integer digits. A value outside the int range
			// throws.
			long T1 = ToInt64(Left / Right, true);
			result = checked( (int)T1 );
			return result;
		}
		
		/// <summary>
		/// Flips the sign bit only; negating zero gives a zero with the sign bit set, which Compare
		/// puts below a plain zero.
		/// </summary>
		public static TBcd operator-(
			[In] TBcd Value)
		{
			TBcd result;
			result = Value;
			result.CloneFraction();
			result.FSignSpecialPlaces = ReverseNegative(result.FSignSpecialPlaces);
			return result;
		}
		
		/// <summary>
		/// Every comparison operator goes through Compare.
		/// </summary>
		public static bool operator==(
			[In] TBcd Left, 
			[In] TBcd Right)
		{
			bool result;
			result = Compare(Left, Right) == 0;
			return result;
		}
		
		public static bool operator!=(
			[In] TBcd Left, 
			[In] TBcd Right)
		{
			bool result;
			result = Compare(Left, Right) != 0;
			return result;
		}
		
		public static bool operator<(
			[In] TBcd Left, 
			[In] TBcd Right)
		{
			bool result;
			result = Compare(Left, Right) < 0;
			return result;
		}
		
		public static bool operator<=(
			[In] TBcd Left, 
			[In] TBcd Right)
		{
			bool result;
			result = Compare(Left, Right) <= 0;
			return result;
		}
		
		public static bool operator>(
			[In] TBcd Left, 
			[In] TBcd Right)
		{
			bool result;
			result = Compare(Left, Right) > 0;
			return result;
		}
		
		public static bool operator>=(
			[In] TBcd Left, 
			[In] TBcd Right)
		{
			bool result;
			result = Compare(Left, Right) >= 0;
			return result;
		}
		
		/// <summary>
		/// Currency values always take 32 digits with 4 decimals.
		/// </summary>
		public static implicit operator TBcd(
			[In] Currency AValue)
		{
			TBcd result;
			result = new TBcd(AValue, 32, 4);
			result.CloneFraction();
			return result;
		}
		
		/// <summary>
		/// The double's ToString text is parsed; text in exponent notation contains a letter, which
		/// InvalidBcdString rejects, so Parse throws.
		/// </summary>
		public static implicit operator TBcd(
			[In] Double AValue)
		{
			TBcd result;
			result = Parse(AValue.ToString());
			result.CloneFraction();
			return result;
		}
		
		/// <summary>
		/// Integer conversions parse the number's text; a negative sign is read by TryParse.
		/// </summary>
		public static implicit operator TBcd(
			[In] int AValue)
		{
			TBcd result;
			result = Parse(AValue.ToString());
			result.CloneFraction();
			return result;
		}
		
		public static implicit operator TBcd(
			[In] long AValue)
		{
			TBcd result;
			result = Parse(AValue.ToString());
			result.CloneFraction();
			return result;
		}
		
		public static implicit operator TBcd(
			[In] ushort AValue)
		{
			TBcd result;
			result = Parse(AValue.ToString());
			result.CloneFraction();
			return result;
		}
		
		public static implicit operator TBcd(
			[In] uint AValue)
		{
			TBcd result;
			result = Parse(AValue.ToString());
			result.CloneFraction();
			return result;
		}
		
		public static implicit operator TBcd(
			[In] ulong AValue)
		{
			TBcd result;
			result = Parse(AValue.ToString());
			result.CloneFraction();
			return result;
		}
		
		/// <summary>
		/// A boxed TBcd is copied; anything else is parsed from its VariantHelper text, and text
		/// TryParse rejects throws InvalidCastException rather than EBcdException.
		/// </summary>
		[SpecialName]
		public static TBcd op_Implicit(
			[In][Variant] object AValue)
		{
			TBcd result = default(TBcd);
			object Temp;
			result.__Initialize__();
			Temp = AValue;
			if ( Temp is TBcd )
			{
				result = (TBcd)Temp;
				result.CloneFraction();
			}
			else if ( !TryParse(VariantHelper.op_Implicit(AValue), ref result) )
			{
				throw new InvalidCastException();
			}
			return result;
		}
		
		/// <summary>
		/// Converts through the text form with StrToFloat.
		/// </summary>
		public static implicit operator double(
			[In] TBcd AValue)
		{
			double result;
			result = SysUtils.StrToFloat(AValue.ToString());
			return result;
		}
		
		public static implicit operator Currency(
			[In] TBcd AValue)
		{
			Currency result;
			byte B;
			int I;
			int J;
			int DP;
			bool Negative;
			result = (Currency)0;
			Negative = (AValue.FSignSpecialPlaces & 128) != 0;
			J = AValue.FSignSpecialPlaces & 63;
			for ( I = 0; I <= AValue.FPrecision - 1; I++ )
			{
				B = GetBcdDigit(AValue, I);
				if ( B != 0 )
				{
					result = result + PutCurrencyDigit(B, checked( AValue.FPrecision - (J + I) ));
				}
			}
			if ( J > 4 )
			{
				// 4 plus the integer places is the index of the fifth fraction digit.
				B = GetBcdDigit(AValue, checked( 4 + (AValue.FPrecision - J) ));
				if ( B >= 5 )
				{
					if ( B > 5 )
					{
						result = result + (Currency)0.0001;
					}
					else
					{
						DP = checked( 5 + (AValue.FPrecision - J) );
						for ( I = DP; I <= AValue.FPrecision - 1; I++ )
						{
							if ( GetBcdDigit(AValue, I) != 0 )
							{
								result = result + (Currency)0.0001;
								break;
							}
						}
					}
				}
			}
			if ( Negative )
			{
				result = -(result);
			}
			return result;
		}
		
		/// <summary>
		/// Arguments that are not a TBcd go through FromObject, so null compares as Empty() and
		/// text is parsed.
		/// </summary>
		public int CompareTo(object Right)
		{
			int result;
			TBcd AsBcd;
			if ( Right is TBcd )
			{
				AsBcd = (TBcd)Right;
				AsBcd.CloneFraction();
			}
			else
			{
				AsBcd = FromObject(Right);
				AsBcd.CloneFraction();
			}
			result = Compare(this, AsBcd);
			return result;
		}
		
		public TypeCode GetTypeCode()
		{
			TypeCode result = TypeCode.Object;
			return result;
		}
		
		/// <summary>
		/// True for any nonzero digit; the sign bit is ignored.
		/// </summary>
		public bool ToBoolean(IFormatProvider AProvider)
		{
			bool result;
			result = ! IsZero();
			return result;
		}
		
		/// <summary>
		/// The narrow integer conversions truncate through ToInt64 and throw OverflowException when
		/// the value does not fit the target.
		/// </summary>
		public byte ToByte(IFormatProvider AProvider)
		{
			byte result;
			long T1 = this.ToInt64(AProvider);
			result = checked( (byte)T1 );
			return result;
		}
		
		/// <summary>
		/// First character of the text, so a negative value gives '-' and 12 gives '1'.
		/// </summary>
		public char ToChar(IFormatProvider AProvider)
		{
			char result;
			result = ToString(AProvider)[1 - 1];
			return result;
		}
		
		/// <summary>
		/// The value is read as an OLE Automation date number.
		/// </summary>
		public DateTime ToDateTime(IFormatProvider AProvider)
		{
			DateTime result;
			result = DateTime.FromOADate((double)this);
			return result;
		}
		
		public decimal ToDecimal(IFormatProvider AProvider)
		{
			decimal result;
			result = decimal.Parse(ToString(AProvider));
			return result;
		}
		
		public double ToDouble(IFormatProvider AProvider)
		{
			double result;
			result = (double)this;
			return result;
		}
		
		public short ToInt16(IFormatProvider AProvider)
		{
			short result;
			long T1 = this.ToInt64(AProvider);
			result = checked( (short)T1 );
			return result;
		}
		
		public int ToInt32(IFormatProvider AProvider)
		{
			int result;
			long T1 = this.ToInt64(AProvider);
			result = checked( (int)T1 );
			return result;
		}
		
		public long ToInt64(IFormatProvider AProvider)
		{
			long result;
			result = ToInt64(this, true);
			return result;
		}
		
		public sbyte ToSByte(IFormatProvider AProvider)
		{
			sbyte result;
			long T1 = this.ToInt64(AProvider);
			result = checked( (sbyte)T1 );
			return result;
		}
		
		/// <summary>
		/// A value beyond float range becomes infinity in the cast, which is reported as
		/// OverflowException.
		/// </summary>
		public float ToSingle(IFormatProvider AProvider)
		{
			float result;
			result = (float)(double)this;
			if ( float.IsNaN(result) || float.IsInfinity(result) )
			{
				throw new OverflowException();
			}
			return result;
		}
		
		/// <summary>
		/// Builds plain text from the digits; the provider is not used. A value equal to Empty()
		/// gives "0", and a precision of 0 or above 64, or a BcdScale above the precision, throws
		/// EBcdOverflowException. Leading zeros before the point are skipped, "0" is written before
		/// a point that would come first, trailing fraction zeros and a bare trailing separator are
		/// trimmed, and '-' is added unless the text is "0". Example: bytes 0x00 0x50 at precision
		/// 4 and scale 2 give "0.50", trimmed to "0.5".
		/// </summary>
		public string ToString(IFormatProvider AProvider)
		{
			string result = null;
			bool Negative;
			short DecPos;
			int i;
			char C;
			string DecSep;
			if ( IsEmpty() )
			{
				result = "0";
			}
			else
			{
				if ( FPrecision == 0 || FPrecision > 64 || (uint)FMTBcdUnit.BcdScale(this) > FPrecision )
				{
					OverflowError(LoadResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SBcdOverflow"));
				}
				else
				{
					DecSep = SysUtils.DecimalSeparator;
					Negative = (FSignSpecialPlaces & 128) != 0;
					// DecPos is the index of the first fraction digit.
					DecPos = (sbyte)(FPrecision - (FSignSpecialPlaces & 63));
					result = "";
					for ( i = 0; i <= FPrecision - 1; i++ )
					{
						if ( i == DecPos )
						{
							if ( (i == 0) || (CompareStrings(result, "") == 0) )
							{
								result = "0" + DecSep;
							}
							else
							{
								result += DecSep;
							}
						}
						C = (char)(GetBcdDigit(this, i) + 48);
						if ( (CompareStrings(result, "") != 0) || (C != '0') || (i >= DecPos) )
						{
							result += CharToStr( C );
						}
					}
					// Trimming only happens when there are fraction places, so the zeros of an
					// integer such as 120 stay.
					if ( DecPos < FPrecision )
					{
						while ( result[(result != null ? result.Length : 0) - 1] == '0' )
						{
							result = Copy(result, 1, (( result != null ) ? result.Length : 0) - 1);
						}
						if ( IsDecimalSeparator(result, DecSep, checked( (short)(( result != null ) ? result.Length : 0) )) )
						{
							result = Copy(result, 1, ((( result != null ) ? result.Length : 0) - ((DecSep != null ) ? DecSep.Length : 0)));
						}
					}
					if ( CompareStrings(result, "") == 0 )
					{
						result = "0";
					}
					else
					{
						if ( Negative && CompareStrings(result, "0") != 0 )
						{
							result = "-" + result;
						}
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Dispatches on the target's TypeCode to the matching To method. Empty gives null, Object
		/// keeps this value when AType accepts a TBcd, and DBNull or any other code throws
		/// InvalidCastException.
		/// </summary>
		public object ToType(Type AType, IFormatProvider AProvider)
		{
			object result = this;
			switch ( Type.GetTypeCode(AType) )
			{
				case TypeCode.Boolean: result = ToBoolean(AProvider); break;
				case TypeCode.Byte: result = ToByte(AProvider); break;
				case TypeCode.Char: result = ToChar(AProvider); break;
				case TypeCode.DateTime: result = ToDateTime(AProvider); break;
				case TypeCode.Decimal: result = ToDecimal(AProvider); break;
				case TypeCode.Double: result = ToDouble(AProvider); break;
				case TypeCode.Empty: result = null; break;
				case TypeCode.Int16: result = ToInt16(AProvider); break;
				case TypeCode.Int32: result = ToInt32(AProvider); break;
				case TypeCode.Int64: result = ToInt64(AProvider); break;
				case TypeCode.SByte: result = ToSByte(AProvider); break;
				case TypeCode.Single: result = ToSingle(AProvider); break;
				case TypeCode.String: result = ToString(AProvider); break;
				case TypeCode.UInt16: result = ToUInt16(AProvider); break;
				case TypeCode.UInt32: result = ToUInt32(AProvider); break;
				case TypeCode.UInt64: result = ToUInt64(AProvider); break;
				case TypeCode.Object:
					if (!AType.IsInstanceOfType(this))
						throw new InvalidCastException();
					break;
				case TypeCode.DBNull:
				default: throw new InvalidCastException();
			}
			return result;
		}
		
		/// <summary>
		/// Goes through ToInt32 and then a checked narrowing.
		/// </summary>
		public ushort ToUInt16(IFormatProvider AProvider)
		{
			ushort result;
			int T1 = ToInt32(AProvider);
			result = checked( (ushort)T1 );
			return result;
		}
		
		public uint ToUInt32(IFormatProvider AProvider)
		{
			uint result;
			long T1 = this.ToInt64(AProvider);
			result = checked( (uint)T1 );
			return result;
		}
		
		/// <summary>
		/// Truncates with Normalize to scale 0 and parses the text with StrToUInt64 instead of
		/// going through ToInt64.
		/// </summary>
		public ulong ToUInt64(IFormatProvider AProvider)
		{
			ulong result;
			TBcd Temp;
			if ( Scale() > 0 )
			{
				Temp = Normalize(FPrecision, 0);
				Temp.CloneFraction();
			}
			else
			{
				Temp = this;
				Temp.CloneFraction();
			}
			result = SysUtils.StrToUInt64(Temp.ToString(AProvider));
			return result;
		}
		
		/// <summary>
		/// Gives the value a fresh zeroed 32-byte array; a default(TBcd) has none, so its digits
		/// cannot be written before this runs.
		/// </summary>
		public void __Initialize__()
		{
			FFraction = new byte[32];
		}
		
		/// <summary>
		/// Replaces the array with a copy so later writes do not reach other values sharing it. A
		/// value with no array throws NullReferenceException here.
		/// </summary>
		public void CloneFraction()
		{
			FFraction = (byte[])FFraction.Clone();
		}
		
		/// <summary>
		/// Raises the digit at 1-based PrevChar: '9' becomes '0' and sets Carry, any other digit
		/// goes up by one and clears it, and a non-digit such as the separator is left alone with
		/// Carry unchanged.
		/// </summary>
		private static void ModifyAndCheckDigit(ref string Result, short PrevChar, ref bool Carry)
		{
			char C;
			C = Result[PrevChar - 1];
			if ( (C < '0') || (C >= ':') )
			{
				return;
			}
			if ( C == '9' )
			{
				SetCharAt(ref Result, PrevChar - 1, '0');
				Carry = true;
			}
			else
			{
				SetCharAt(ref Result, PrevChar - 1, (char)(unchecked( (byte)C ) + 1));
				Carry = false;
			}
		}
		
		/// <summary>
		/// Returns a copy with its own array and an even precision: an odd precision gains a
		/// leading 0 digit and shifts one nibble right, so precision 3 with bytes 0x12 0x30 becomes
		/// precision 4 with 0x01 0x23. Bytes past the precision are cleared so byte-wise comparison
		/// and addition see no stale digits.
		/// </summary>
		private static TBcd NormalizeBcdArray(TBcd ABcd)
		{
			TBcd Result;
			int I;
			// Both copies are cloned so the caller's array is untouched and MoveNibblesRight reads
			// ABcd while writing a separate Result.
			ABcd.CloneFraction();
			Result = ABcd;
			Result.CloneFraction();
			if ( (ABcd.FPrecision & 1) != 0 )
			{
				Result.FFraction[0] = 0;
				Result.FPrecision = checked( (byte)(ABcd.FPrecision + 1) );
				MoveNibblesRight(ref Result, ABcd, ABcd.FPrecision);
			}
			for ( I = Result.FPrecision >> 1; I <= 31; I++ )
			{
				Result.FFraction[I] = 0;
			}
			return Result;
		}
		
		private static string CharToStr(char C)
		{
			return DelphiSystem.CharToStr(C);
		}
		
		private static int CompareStrings(string S1, string S2)
		{
			return DelphiSystem.CompareStrings(S1, S2);
		}
		
		/// <summary>
		/// Call sites pass 1-based positions to Copy, Insert and Delete and a 0-based index to
		/// SetCharAt.
		/// </summary>
		private static string Copy(string S, int Index, int Count)
		{
			return DelphiSystem.Copy(S, Index, Count);
		}
		
		private static void Insert(string Source, ref string S, int Index)
		{
			DelphiSystem.Insert(Source, ref S, Index);
		}
		
		private static void Delete(ref string S, int Index, int Count)
		{
			DelphiSystem.Delete(ref S, Index, Count);
		}
		
		private static void SetCharAt(ref string S, int Index, char C)
		{
			DelphiSystem.SetCharAt(ref S, Index, C);
		}
		
		private static string LoadResString(Type UnitType, string Ident)
		{
			return DelphiSystem.LoadResString(UnitType, Ident);
		}
		
		/// <summary>
		/// A literal that ExtractLiterals takes out of a format: its text and its 0-based position
		/// in the format.
		/// </summary>
		private sealed class LiteralItem
		{
			public string Value;
			public int Position;
			
			public LiteralItem(string AValue, int APosition)
			{
				Value = AValue;
				Position = APosition;
			}
			
			public void Free()
			{
				TObjectHelper.Free(this);
			}
		}
		
		/// <summary>
		/// The character between the positive, negative and zero sections of a format.
		/// </summary>
		private static class SectionSeparators
		{
			public const char Separator = ';';
		}
	}
}
