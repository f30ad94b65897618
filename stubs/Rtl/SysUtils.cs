// Stand-in for the Delphi RTL unit SysUtils (Borland.Vcl.Units.SysUtils): date and time
// (TDateTime as Delphi's day count), formatting with Delphi's format letters, numbers, strings
// and the file and folder functions, over .NET. Called members only.
namespace Borland.Vcl
{
	using global::System;

	public enum TFloatFormat : byte { ffGeneral, ffExponent, ffFixed, ffNumber, ffCurrency }

	[Flags] public enum TReplaceFlags : byte { rfReplaceAll = 1, rfIgnoreCase = 2 }

	public struct TTimeStamp { public int Time; public int Date; }

	public struct TSysLocale { public bool FarEast; public bool MiddleEast; public int PriLangID; }

	public struct TSearchRec
	{
		public int Attr;
		public string Name;
		internal string[] FEntries;
		internal int FIndex;
		internal int FMask;
	}
}

namespace Borland.Vcl.Units
{
	using global::System;
	using global::System.Globalization;
	using global::System.IO;
	using global::System.Text;
	using Borland.Delphi;
	using Borland.Vcl;

	public sealed class SysUtils
	{
		private const double DateDelta = 693594; // days from 1 Jan 0001 to 30 Dec 1899
		private const double MSecsPerDay = 86400000.0;

		public static string DecimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
		public static string ThousandSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator;
		public static string CurrencyString = CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
		public static byte CurrencyFormat = (byte)CultureInfo.CurrentCulture.NumberFormat.CurrencyPositivePattern;
		public static byte NegCurrFormat = (byte)CultureInfo.CurrentCulture.NumberFormat.CurrencyNegativePattern;
		public static byte CurrencyDecimals = (byte)CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalDigits;
		// The formats of the system's locale, as Delphi reads them at start-up.
		public static string ShortDateFormat = FromPattern(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
		public static string LongDateFormat = FromPattern(CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern);
		public static string LongTimeFormat = FromPattern(CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern);

		/// <summary>A .NET date/time pattern in Delphi's letters: months m, minutes n, hours h, fractions z, tt ampm.</summary>
		private static string FromPattern(string Pattern)
		{
			StringBuilder R = new StringBuilder();
			for (int I = 0; I < Pattern.Length; I++)
			{
				char C = Pattern[I];
				switch (C)
				{
					case 'M': R.Append('m'); break;
					case 'm': R.Append('n'); break;
					case 'H': R.Append('h'); break;
					case 'f': case 'F': R.Append('z'); break;
					case 't': R.Append("ampm"); while (I + 1 < Pattern.Length && Pattern[I + 1] == 't') I++; break;
					case '\\': if (I + 1 < Pattern.Length) R.Append('"').Append(Pattern[++I]).Append('"'); break;
					default: R.Append(C); break;
				}
			}
			return R.ToString();
		}
		public static TSysLocale SysLocale = new TSysLocale
		{
			PriLangID = CultureInfo.CurrentCulture.LCID & 0x3FF,
			FarEast = global::System.Array.IndexOf(new[] { "zh", "ja", "ko" }, CultureInfo.CurrentCulture.TwoLetterISOLanguageName) >= 0,
			MiddleEast = CultureInfo.CurrentCulture.TextInfo.IsRightToLeft
		};

		// ---- dates and times ----

		public static TDateTime EncodeTime(ushort Hour, ushort Min, ushort Sec, ushort MSec)
		{
			if (Hour >= 24 || Min >= 60 || Sec >= 60 || MSec >= 1000) throw new EConvertError("Invalid argument to time encode");
			return (Hour * 3600000.0 + Min * 60000.0 + Sec * 1000.0 + MSec) / MSecsPerDay;
		}

		public static TDateTime EncodeDate(ushort Year, ushort Month, ushort Day)
		{
			// An invalid date throws .NET's ArgumentOutOfRangeException from the DateTime
			// constructor, where Delphi raises EConvertError.
			return new DateTime(Year, Month, Day).ToOADate();
		}

		public static void DecodeTime(TDateTime Time, ref ushort Hour, ref ushort Min, ref ushort Sec, ref ushort MSec)
		{
			long MS = (long)global::System.Math.Round(global::System.Math.Abs((double)Time - global::System.Math.Truncate((double)Time)) * MSecsPerDay) % 86400000L;
			Hour = (ushort)(MS / 3600000); MS %= 3600000;
			Min = (ushort)(MS / 60000); MS %= 60000;
			Sec = (ushort)(MS / 1000);
			MSec = (ushort)(MS % 1000);
		}

		public static DateTime ToDateTime(TDateTime D)
		{
			double Days = global::System.Math.Floor((double)D);
			double Frac = global::System.Math.Abs((double)D - global::System.Math.Truncate((double)D));
			return new DateTime(1899, 12, 30).AddDays(global::System.Math.Truncate((double)D)).AddMilliseconds(global::System.Math.Round(Frac * MSecsPerDay));
		}

		public static TDateTime FromDateTime(DateTime D)
		{
			return D.ToOADate();
		}

		public static TDateTime Now() { return FromDateTime(DateTime.Now); }
		public static TDateTime Date() { return global::System.Math.Truncate((double)Now()); }
		public static TDateTime Time() { TDateTime N = Now(); return (double)N - global::System.Math.Truncate((double)N); }

		public static TDateTime SystemTimeToDateTime(_SYSTEMTIME S)
		{
			return (double)EncodeDate(S.wYear, S.wMonth, S.wDay) + (double)EncodeTime(S.wHour, S.wMinute, S.wSecond, S.wMilliseconds);
		}

		public static TTimeStamp DateTimeToTimeStamp(TDateTime D)
		{
			TTimeStamp R;
			long MS = (long)global::System.Math.Round((double)D * MSecsPerDay);
			long Days = (long)global::System.Math.Truncate((double)D);
			R.Date = (int)(Days + DateDelta);
			R.Time = (int)global::System.Math.Abs(MS - Days * 86400000L);
			return R;
		}

		public static TDateTime TimeStampToDateTime(TTimeStamp T)
		{
			double Days = T.Date - DateDelta;
			double Frac = T.Time / MSecsPerDay;
			return Days < 0 ? Days - Frac : Days + Frac;
		}

		public static double TimeStampToMSecs(TTimeStamp T) { return (double)T.Date * MSecsPerDay + T.Time; }

		public static TTimeStamp MSecsToTimeStamp(long MSecs)
		{
			TTimeStamp R;
			R.Date = (int)(MSecs / 86400000L);
			R.Time = (int)(MSecs % 86400000L);
			return R;
		}

		public static string DateTimeToStr(TDateTime D) { return FormatDateTime("c", D); }

		public static void DateTimeToString(ref string Result, string Format, TDateTime DateTime)
		{
			Result = FormatDateTime(Format, DateTime);
		}

		/// <summary>Delphi's date/time format: d dd ddd dddd ddddd dddddd m mm mmm mmmm yy yyyy h hh n nn s ss z zzz t tt c am/pm a/p ampm / : and quoted text; a quote left open is refused.</summary>
		public static string FormatDateTime(string Format, TDateTime DateTime)
		{
			if (string.IsNullOrEmpty(Format)) Format = "c";
			DateTime D = ToDateTime(DateTime);
			StringBuilder R = new StringBuilder();
			AppendFormat(R, Format, D, Format.IndexOf("am/pm", StringComparison.OrdinalIgnoreCase) >= 0 || Format.IndexOf("a/p", StringComparison.OrdinalIgnoreCase) >= 0 || Format.IndexOf("ampm", StringComparison.OrdinalIgnoreCase) >= 0);
			return R.ToString();
		}

		private static int Run(string F, int I, char C)
		{
			int N = 0;
			while (I + N < F.Length && char.ToLowerInvariant(F[I + N]) == C) N++;
			return N;
		}

		private static void AppendFormat(StringBuilder R, string F, DateTime D, bool Use12)
		{
			DateTimeFormatInfo Info = CultureInfo.CurrentCulture.DateTimeFormat;
			bool LastWasHour = false;
			int I = 0;
			while (I < F.Length)
			{
				char C = F[I];
				char L = char.ToLowerInvariant(C);
				if (C == '"' || C == '\'')
				{
					int E = F.IndexOf(C, I + 1);
					if (E < 0) throw new EConvertError("Format '" + F + "' invalid: a quoted text is not closed");
					R.Append(F, I + 1, E - I - 1);
					I = E + 1;
					continue;
				}
				// Delphi prints am/pm and a/p in the letter case written in the format, so AM/PM
				// gives AM. This stub always writes them in lower case.
				if (F.Length - I >= 5 && string.Compare(F, I, "am/pm", 0, 5, true) == 0) { R.Append(D.Hour < 12 ? "am" : "pm"); I += 5; continue; }
				if (F.Length - I >= 4 && string.Compare(F, I, "ampm", 0, 4, true) == 0) { R.Append(D.Hour < 12 ? Info.AMDesignator : Info.PMDesignator); I += 4; continue; }
				if (F.Length - I >= 3 && string.Compare(F, I, "a/p", 0, 3, true) == 0) { R.Append(D.Hour < 12 ? "a" : "p"); I += 3; continue; }
				int N;
				switch (L)
				{
					case 'y':
						N = Run(F, I, 'y');
						R.Append(N <= 2 ? (D.Year % 100).ToString("00") : D.Year.ToString("0000"));
						I += N; LastWasHour = false; continue;
					case 'm':
						N = Run(F, I, 'm');
						if (LastWasHour && N <= 2) R.Append(N == 1 ? D.Minute.ToString() : D.Minute.ToString("00"));
						else if (N == 1) R.Append(D.Month);
						else if (N == 2) R.Append(D.Month.ToString("00"));
						else if (N == 3) R.Append(Info.AbbreviatedMonthNames[D.Month - 1]);
						else R.Append(Info.MonthNames[D.Month - 1]);
						I += N; LastWasHour = false; continue;
					case 'd':
						N = Run(F, I, 'd');
						if (N == 1) R.Append(D.Day);
						else if (N == 2) R.Append(D.Day.ToString("00"));
						else if (N == 3) R.Append(Info.AbbreviatedDayNames[(int)D.DayOfWeek]);
						else if (N == 4) R.Append(Info.DayNames[(int)D.DayOfWeek]);
						else if (N == 5) AppendFormat(R, ShortDateFormat, D, false);
						else AppendFormat(R, LongDateFormat, D, false);
						I += N; LastWasHour = false; continue;
					case 'h':
						N = Run(F, I, 'h');
						int H = Use12 ? (D.Hour % 12 == 0 ? 12 : D.Hour % 12) : D.Hour;
						R.Append(N == 1 ? H.ToString() : H.ToString("00"));
						I += N; LastWasHour = true; continue;
					case 'n':
						N = Run(F, I, 'n');
						R.Append(N == 1 ? D.Minute.ToString() : D.Minute.ToString("00"));
						I += N; LastWasHour = false; continue;
					case 's':
						N = Run(F, I, 's');
						R.Append(N == 1 ? D.Second.ToString() : D.Second.ToString("00"));
						I += N; LastWasHour = false; continue;
					case 'z':
						N = Run(F, I, 'z');
						R.Append(N < 3 ? D.Millisecond.ToString() : D.Millisecond.ToString("000"));
						I += N; continue;
					case 't':
						N = Run(F, I, 't');
						// Delphi's single t uses ShortTimeFormat, while this stub uses the fixed
						// pattern hh:nn.
						AppendFormat(R, N == 1 ? "hh:nn" : LongTimeFormat, D, Use12);
						I += N; continue;
					case 'c':
						AppendFormat(R, ShortDateFormat, D, false);
						if (D.TimeOfDay.Ticks != 0) { R.Append(' '); AppendFormat(R, LongTimeFormat, D, Use12); }
						I++; continue;
					case '/':
						R.Append(Info.DateSeparator); I++; continue;
					case ':':
						R.Append(Info.TimeSeparator); I++; continue;
					default:
						R.Append(C); I++; continue;
				}
			}
		}

		public static void Sleep(int Milliseconds) { global::System.Threading.Thread.Sleep(Milliseconds); }

		// ---- numbers and strings ----

		public static string IntToStr(long Value) { return Value.ToString(CultureInfo.InvariantCulture); }

		public static string IntToHex(long Value, int Digits) { return Value.ToString("X" + Digits); }

		/// <summary>Accepts decimal and Delphi's '$' hexadecimal.</summary>
		public static int StrToInt(string S) { return (int)StrToInt64(S); }

		public static long StrToInt64(string S)
		{
			string T = (S ?? "").Trim();
			try
			{
				if (T.StartsWith("$")) return long.Parse(T.Substring(1), NumberStyles.HexNumber);
				if (T.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) return long.Parse(T.Substring(2), NumberStyles.HexNumber);
				return long.Parse(T, NumberStyles.Integer, CultureInfo.InvariantCulture);
			}
			catch (Exception) { throw new EConvertError("'" + S + "' is not a valid integer value"); }
		}

		public static ulong StrToUInt64(string S)
		{
			ulong R;
			if (!ulong.TryParse((S ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out R)) throw new EConvertError("'" + S + "' is not a valid integer value");
			return R;
		}

		private static NumberFormatInfo Nfi()
		{
			NumberFormatInfo N = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
			N.NumberDecimalSeparator = DecimalSeparator; N.CurrencyDecimalSeparator = DecimalSeparator;
			N.NumberGroupSeparator = ThousandSeparator; N.CurrencyGroupSeparator = ThousandSeparator;
			N.CurrencySymbol = CurrencyString;
			return N;
		}

		public static double StrToFloat(string S)
		{
			double R;
			if (!double.TryParse((S ?? "").Trim(), NumberStyles.Float, Nfi(), out R)) throw new EConvertError("'" + S + "' is not a valid floating point value");
			return R;
		}

		public static bool TryStrToCurr(string S, out Currency Value)
		{
			decimal R;
			bool Ok = decimal.TryParse((S ?? "").Trim(), NumberStyles.Number, Nfi(), out R);
			Value = Ok ? R : 0m;
			return Ok;
		}

		public static string FloatToStrF(double Value, TFloatFormat Format, int Precision, int Digits)
		{
			switch (Format)
			{
				case TFloatFormat.ffExponent: return Value.ToString("E" + global::System.Math.Max(Precision - 1, 0), Nfi());
				// In Delphi, ffFixed, ffNumber and ffCurrency also limit significant digits to
				// Precision and switch to exponent form when the integer part needs more digits.
				// These three branches ignore Precision.
				case TFloatFormat.ffFixed: return Value.ToString("F" + Digits, Nfi());
				case TFloatFormat.ffNumber: return Value.ToString("N" + Digits, Nfi());
				// The C format takes its patterns from the invariant culture cloned in Nfi, not
				// from CurrencyFormat and NegCurrFormat as Delphi does. So the symbol always comes
				// first, and negatives appear in brackets.
				case TFloatFormat.ffCurrency: return Value.ToString("C" + Digits, Nfi());
				default: return Value.ToString("G" + global::System.Math.Min(global::System.Math.Max(Precision, 1), 17), Nfi());
			}
		}

		public static string CurrToStrF(Currency Value, TFloatFormat Format, int Digits)
		{
			return FloatToStrF((double)Value, Format, 19, Digits);
		}

		public static string FormatFloat(string Format, double Value) { return Value.ToString(Format.Replace("\"", "'"), Nfi()); }
		public static string FormatCurr(string Format, Currency Value) { return ((decimal)Value).ToString(Format.Replace("\"", "'"), Nfi()); }

		/// <summary>Delphi's Format: %s %d %x %f %g %n %m %e %u %p with optional index, width and precision.</summary>
		public static string Format(string Fmt, object[] Args)
		{
			StringBuilder R = new StringBuilder();
			int ArgIndex = 0;
			for (int I = 0; I < Fmt.Length; I++)
			{
				if (Fmt[I] != '%') { R.Append(Fmt[I]); continue; }
				int J = I + 1;
				if (J < Fmt.Length && Fmt[J] == '%') { R.Append('%'); I = J; continue; }
				string Spec = "";
				while (J < Fmt.Length && "0123456789:-.*".IndexOf(Fmt[J]) >= 0) Spec += Fmt[J++];
				if (J >= Fmt.Length) break;
				char Kind = char.ToLowerInvariant(Fmt[J]);
				int Colon = Spec.IndexOf(':');
				if (Colon >= 0) { ArgIndex = int.Parse(Spec.Substring(0, Colon)); Spec = Spec.Substring(Colon + 1); }
				bool Left = Spec.StartsWith("-");
				if (Left) Spec = Spec.Substring(1);
				int Dot = Spec.IndexOf('.');
				int Width = 0, Prec = -1;
				if (Dot >= 0) { if (Dot > 0) Width = int.Parse(Spec.Substring(0, Dot)); Prec = int.Parse(Spec.Substring(Dot + 1)); }
				else if (Spec.Length > 0) Width = int.Parse(Spec);
				object A = Args[ArgIndex++];
				string S;
				switch (Kind)
				{
					case 'd': S = Convert.ToInt64(A).ToString(); if (Prec > 0) S = S.PadLeft(Prec, '0'); break;
					case 'u': S = Convert.ToUInt64(A).ToString(); break;
					// For a negative Integer, Delphi prints 8 hex digits. Here the value is
					// widened to Int64 first, so -1 gives sixteen F's.
					case 'x': S = Convert.ToInt64(A).ToString("X" + (Prec > 0 ? Prec : 0)); break;
					case 'f': S = Convert.ToDouble(A).ToString("F" + (Prec >= 0 ? Prec : 2), Nfi()); break;
					case 'n': S = Convert.ToDouble(A).ToString("N" + (Prec >= 0 ? Prec : 2), Nfi()); break;
					// As with ffCurrency, where the symbol goes and how a negative is shown follow
					// the invariant culture's patterns, not CurrencyFormat or NegCurrFormat.
					case 'm': S = Convert.ToDouble(A).ToString("C" + (Prec >= 0 ? Prec : CurrencyDecimals), Nfi()); break;
					case 'e': S = Convert.ToDouble(A).ToString("E" + (Prec >= 0 ? Prec : 15), Nfi()); break;
					case 'g': S = Convert.ToDouble(A).ToString("G" + (Prec > 0 ? Prec : 15), Nfi()); break;
					default: S = Convert.ToString(A); if (Prec >= 0 && S.Length > Prec) S = S.Substring(0, Prec); break;
				}
				R.Append(Left ? S.PadRight(Width) : S.PadLeft(Width));
				I = J;
			}
			return R.ToString();
		}

		public static string AddCurrencySymbol(string Value, string CurrSymbol, byte CurrFormat)
		{
			switch (CurrFormat)
			{
				case 0: return CurrSymbol + Value;
				case 1: return Value + CurrSymbol;
				case 2: return CurrSymbol + " " + Value;
				default: return Value + " " + CurrSymbol;
			}
		}

		public static string AddNegCurrencySymbol(string Value, string CurrSymbol, byte CurrFormat)
		{
			switch (CurrFormat)
			{
				case 0: return "(" + CurrSymbol + Value + ")";
				case 1: return "-" + CurrSymbol + Value;
				case 2: return CurrSymbol + "-" + Value;
				case 3: return CurrSymbol + Value + "-";
				case 4: return "(" + Value + CurrSymbol + ")";
				case 5: return "-" + Value + CurrSymbol;
				case 6: return Value + "-" + CurrSymbol;
				case 7: return Value + CurrSymbol + "-";
				case 8: return "-" + Value + " " + CurrSymbol;
				case 9: return "-" + CurrSymbol + " " + Value;
				case 10: return Value + " " + CurrSymbol + "-";
				case 11: return CurrSymbol + " " + Value + "-";
				case 12: return CurrSymbol + " -" + Value;
				case 13: return Value + "- " + CurrSymbol;
				case 14: return "(" + CurrSymbol + " " + Value + ")";
				default: return "(" + Value + " " + CurrSymbol + ")";
			}
		}

		public static int CompareText(string S1, string S2) { return string.Compare(S1 ?? "", S2 ?? "", StringComparison.OrdinalIgnoreCase); }
		public static string LowerCase(string S) { return (S ?? "").ToLowerInvariant(); }
		/// <summary>
		/// Delphi's Trim removes every character up to and including the space, which covers all
		/// control characters. This one removes only space, tab, CR, LF and NUL.
		/// </summary>
		public static string Trim(string S) { return (S ?? "").Trim(' ', '\t', '\r', '\n', '\0'); }

		public static string StringReplace(string S, string OldPattern, string NewPattern, TReplaceFlags Flags)
		{
			if (string.IsNullOrEmpty(S) || string.IsNullOrEmpty(OldPattern)) return S ?? "";
			StringComparison Cmp = (Flags & TReplaceFlags.rfIgnoreCase) != 0 ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
			StringBuilder R = new StringBuilder();
			int From = 0;
			while (true)
			{
				int At = S.IndexOf(OldPattern, From, Cmp);
				if (At < 0) break;
				R.Append(S, From, At - From).Append(NewPattern);
				From = At + OldPattern.Length;
				if ((Flags & TReplaceFlags.rfReplaceAll) == 0) break;
			}
			return R.Append(S, From, S.Length - From).ToString();
		}

		/// <summary>1-based index of the last character of S that is in Delimiters; 0 if none.</summary>
		public static int LastDelimiter(string Delimiters, string S)
		{
			return S == null ? 0 : S.LastIndexOfAny(Delimiters.ToCharArray()) + 1;
		}

		/// <summary>Reads a string quoted with Quote starting at Pos (1-based), doubled quotes inside; Pos moves past it.</summary>
		public static string DequotedStr(string S, char Quote, ref int Pos)
		{
			StringBuilder R = new StringBuilder();
			int I = Pos - 1;
			if (I >= S.Length || S[I] != Quote) return "";
			I++;
			while (I < S.Length)
			{
				if (S[I] == Quote)
				{
					if (I + 1 < S.Length && S[I + 1] == Quote) { R.Append(Quote); I += 2; continue; }
					I++;
					break;
				}
				R.Append(S[I++]);
			}
			Pos = I + 1;
			return R.ToString();
		}

		public static void FreeAndNil<T>(ref T Obj) where T : class
		{
			T Temp = Obj;
			Obj = null;
			TObjectHelper.Free(Temp);
		}

		// ---- files and folders ----

		/// <summary>The code builds Windows paths with '\'; on this system they are read with the native separator.</summary>
		public static string NativePath(string S)
		{
			return Path.DirectorySeparatorChar == '\\' || S == null ? S : S.Replace('\\', Path.DirectorySeparatorChar);
		}

		private static int LastPathDelim(string S) { return global::System.Math.Max(S.LastIndexOf('\\'), S.LastIndexOf('/')); }

		/// <summary>
		/// Delphi on Windows treats the backslash and the drive colon as delimiters, so C:file
		/// gives C:. This stub treats backslash and slash as delimiters and ignores the colon.
		/// </summary>
		public static string ExtractFilePath(string FileName) { return FileName.Substring(0, LastPathDelim(FileName) + 1); }

		public static string ExtractFileDir(string FileName)
		{
			int I = LastPathDelim(FileName);
			// Delphi keeps the delimiter of a root, so C:\ stays C:\ and \x gives \. This stub
			// cuts it, giving C: and an empty string.
			return I > 0 ? FileName.Substring(0, I) : FileName.Substring(0, global::System.Math.Max(I, 0));
		}

		public static string IncludeTrailingPathDelimiter(string S)
		{
			return S.EndsWith("\\") || S.EndsWith("/") ? S : S + "\\";
		}

		public static string GetCurrentDir() { return Environment.CurrentDirectory; }
		public static bool DirectoryExists(string Dir) { return Directory.Exists(NativePath(Dir)); }
		public static bool FileExists(string FileName) { return File.Exists(NativePath(FileName)); }

		public static bool CreateDir(string Dir)
		{
			// Directory.CreateDirectory also makes any missing parent folders. So this succeeds
			// where Delphi's CreateDir, which makes a single level, returns False.
			try { if (Directory.Exists(NativePath(Dir))) return false; Directory.CreateDirectory(NativePath(Dir)); return true; }
			catch (Exception) { return false; }
		}

		public static bool RemoveDir(string Dir, bool Recursive)
		{
			try { Directory.Delete(NativePath(Dir), Recursive); return true; }
			catch (Exception) { return false; }
		}

		public static bool RenameFile(string OldName, string NewName)
		{
			// File.Move handles files only, so renaming a folder returns False here. Delphi's
			// RenameFile renames folders too.
			try { File.Move(NativePath(OldName), NativePath(NewName)); return true; }
			catch (Exception) { return false; }
		}

		/// <summary>Lists the entries of the pattern's folder that match it and the attribute mask (faDirectory = 16); 0 when one is found.</summary>
		public static int FindFirst(string Path, int Attr, ref TSearchRec F)
		{
			string Native = NativePath(Path);
			string Dir = global::System.IO.Path.GetDirectoryName(Native);
			string Pattern = global::System.IO.Path.GetFileName(Native);
			if (string.IsNullOrEmpty(Dir)) Dir = ".";
			if (Pattern == "*.*") Pattern = "*";
			F.FMask = Attr;
			F.FIndex = -1;
			// Directory.GetFileSystemEntries lists neither . nor .., which Delphi's FindFirst
			// returns in a non-root folder when faDirectory is set. A missing folder gives 18 here
			// rather than Windows' path-not-found code.
			try { F.FEntries = Directory.Exists(Dir) ? Directory.GetFileSystemEntries(Dir, Pattern) : new string[0]; }
			catch (Exception) { F.FEntries = new string[0]; }
			return FindNext(ref F);
		}

		public static int FindNext(ref TSearchRec F)
		{
			while (F.FEntries != null && ++F.FIndex < F.FEntries.Length)
			{
				string E = F.FEntries[F.FIndex];
				bool IsDir = Directory.Exists(E);
				// Hidden and system files are returned whatever the mask. Delphi skips them unless
				// Attr includes faHidden or faSysFile.
				if (IsDir && (F.FMask & 16) == 0) continue;
				F.Name = global::System.IO.Path.GetFileName(E);
				F.Attr = IsDir ? 16 : (int)(File.GetAttributes(E) & (FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.System | FileAttributes.Archive));
				return 0;
			}
			return 18; // ERROR_NO_MORE_FILES
		}

		public static void FindClose(ref TSearchRec F) { F.FEntries = null; }
	}
}
