// Stand-in for the streams and the component streaming of VCL.NET's Classes unit (Borland.Vcl):
// TStream, TMemoryStream, TFileStream, and TFiler/TReader/TWriter over Delphi's form text format
//   object Save: TSpeedButtonEx
//     Caption = 'Save'
//     OnClick = SaveClick
//   end
// TReader makes each component by class name, sets its published properties by reflection,
// assigns the root's field of that name, binds each event to the root's method of that name and
// resolves references to other components once all are made. The form layouts (*.nfm, embedded
// in the exe) are read this way when a form, frame or data module is constructed.
namespace Borland.Vcl
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.ComponentModel;
	using global::System.Globalization;
	using global::System.IO;
	using global::System.Linq;
	using global::System.Reflection;
	using global::System.Text;
	using Borland.Delphi;
	using Borland.Vcl.Units;
	using Math = global::System.Math;

	public abstract class TStream
	{
		protected internal bool Disposed_;
		public abstract int Read(byte[] Buffer, int Offset, int Count);
		public abstract int Write(byte[] Buffer, int Offset, int Count);
		public abstract long Seek(long Offset, SeekOrigin Origin);

		public long Position { get { return Seek(0, SeekOrigin.Current); } set { Seek(value, SeekOrigin.Begin); } }

		public virtual long Size
		{
			get { long P = Position; long S = Seek(0, SeekOrigin.End); Position = P; return S; }
		}

		public void ReadBuffer(byte[] Buffer, int Count)
		{
			if (Count != 0 && Read(Buffer, 0, Count) != Count) throw new EReadError("Stream read error");
		}

		public void WriteBuffer(byte[] Buffer, int Count)
		{
			if (Count != 0 && Write(Buffer, 0, Count) != Count) throw new EWriteError("Stream write error");
		}

		/// <summary>The bytes from the current position to the end.</summary>
		internal byte[] ReadRest()
		{
			MemoryStream M = new MemoryStream();
			byte[] B = new byte[8192];
			int N;
			while ((N = Read(B, 0, B.Length)) > 0) M.Write(B, 0, N);
			return M.ToArray();
		}

		public Component ReadComponent(Component Instance)
		{
			// The reader here takes the layout as text, the form text format, and reads the rest
			// of the stream at once as UTF-8. Delphi's TReader reads the binary format that starts
			// with a filer signature.
			TReader Reader = new TReader(this, 4096);
			try { return Reader.ReadRootComponent(Instance); }
			finally { Reader.Free(); }
		}

		public void WriteComponent(Component Instance)
		{
			// The writer here writes the form text format. Delphi's TWriter writes the binary
			// format, so the bytes differ from what Delphi would stream.
			TWriter Writer = new TWriter(this, 4096);
			try { Writer.WriteRootComponent(Instance); }
			finally { Writer.Free(); }
		}

		/// <summary>A .NET stream (such as a manifest resource) used as a TStream.</summary>
		public static explicit operator TStream(Stream S) { return S == null ? null : new TClrStream(S); }

		/// <summary>The .NET stream under a TStream made from one.</summary>
		public static explicit operator Stream(TStream S) { return S == null ? null : ((TClrStream)S).FStream; }

		public virtual void Dispose() { Disposed_ = true; }
	}

	public class TClrStream : TStream
	{
		internal readonly Stream FStream;
		public TClrStream(Stream S) { FStream = S; }
		public override int Read(byte[] Buffer, int Offset, int Count) { return FStream.Read(Buffer, Offset, Count); }
		public override int Write(byte[] Buffer, int Offset, int Count) { FStream.Write(Buffer, Offset, Count); return Count; }
		public override long Seek(long Offset, SeekOrigin Origin) { return FStream.Seek(Offset, Origin); }
		public override long Size { get { return FStream.Length; } }
		public override void Dispose() { if (!Disposed_) { FStream.Dispose(); base.Dispose(); } }
	}

	public class TMemoryStream : TClrStream
	{
		public TMemoryStream() : base(new MemoryStream()) { }
	}

	/// <summary>Mode 0 reads, 1 writes an existing file, 2 both; $FF00 and above create the file.</summary>
	public class TFileStream : TClrStream
	{
		public TFileStream(string FileName, ushort Mode) : base(Open(FileName, Mode)) { }

		private static Stream Open(string FileName, ushort Mode)
		{
			string Name = SysUtils.NativePath(FileName);
			if ((Mode & 0xFF00) == 0xFF00) return new FileStream(Name, FileMode.Create, FileAccess.ReadWrite);
			// Only the low two bits and the $FF00 create value are used. Share-mode bits such as
			// fmShareExclusive are ignored, unlike Delphi, and reads always open with
			// FileShare.ReadWrite.
			switch (Mode & 3)
			{
				case 1: return new FileStream(Name, FileMode.Open, FileAccess.Write);
				case 2: return new FileStream(Name, FileMode.Open, FileAccess.ReadWrite);
				default: return new FileStream(Name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			}
		}
	}

	public class EReadError : Exception { public EReadError(string Msg) : base(Msg) { } }
	public class EWriteError : Exception { public EWriteError(string Msg) : base(Msg) { } }

	public delegate void TReaderProc(TReader Reader);
	public delegate void TWriterProc(TWriter Writer);

	/// <summary>
	/// This enum lacks several of Delphi's value types (vaInt8, vaInt16, vaLString and others), so
	/// its ordinal values differ from Delphi's TValueType.
	/// </summary>
	public enum TValueType : byte { vaNull, vaList, vaInt32, vaExtended, vaString, vaIdent, vaFalse, vaTrue, vaBinary, vaSet, vaNil, vaCollection }

	public class TFiler
	{
		internal readonly TStream FStream;
		internal readonly Dictionary<string, KeyValuePair<TReaderProc, TWriterProc>> FDefined =
			new Dictionary<string, KeyValuePair<TReaderProc, TWriterProc>>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// BufSize is ignored here; Delphi's filer allocates a buffer of that size.
		/// </summary>
		public TFiler(TStream Stream, int BufSize) { FStream = Stream; }

		/// <summary>The component the one being filed inherits from; this stand-in files no inherited forms.</summary>
		public MarshalByRefObject Ancestor { get { return null; } }

		public void DefineProperty(string Name, TReaderProc ReadData, TWriterProc WriteData, bool HasData)
		{
			FDefined[Name] = new KeyValuePair<TReaderProc, TWriterProc>(ReadData, HasData ? WriteData : null);
		}

		internal void CollectDefined(object Instance)
		{
			FDefined.Clear();
			IPersistent P = Instance as IPersistent;
			if (P != null) P.DefineProperties(this);
		}
	}

	public class TReader : TFiler
	{
		// ---- the parsed text ----
		internal class TValue
		{
			public TValueType Kind;
			public object Data; // long, double, string, List<string> (set), List<TValue> (list), byte[], List<List<TProp>> (collection)
		}

		internal class TProp { public string Name; public TValue Value; }

		internal class TObjectNode
		{
			public string Name, ClassName;
			public readonly List<TProp> Props = new List<TProp>();
			public readonly List<TObjectNode> Children = new List<TObjectNode>();
		}

		private readonly string FText;
		private int FPos;
		private Component FRoot;
		private TValue FDefinedValue;
		private readonly List<KeyValuePair<Component, string>> FLoaded = new List<KeyValuePair<Component, string>>();
		private readonly List<Action> FFixups = new List<Action>();

		/// <summary>Roots read so far, by name: a layout may name a component of another module (ConfigModule.Alarms).</summary>
		private static readonly Dictionary<string, Component> Roots = new Dictionary<string, Component>(StringComparer.OrdinalIgnoreCase);

		public TReader(TStream Stream, int BufSize) : base(Stream, BufSize)
		{
			// The whole remaining stream is decoded up front, so the stream is left at its end
			// after construction. Delphi's reader consumes its stream through a buffer as it goes.
			FText = Encoding.UTF8.GetString(Stream.ReadRest());
		}

		// ---- tokens ----

		private void SkipBlanks()
		{
			while (FPos < FText.Length && char.IsWhiteSpace(FText[FPos])) FPos++;
		}

		private char Peek() { SkipBlanks(); return FPos < FText.Length ? FText[FPos] : '\0'; }

		private string ReadIdent()
		{
			SkipBlanks();
			int Start = FPos;
			while (FPos < FText.Length && (char.IsLetterOrDigit(FText[FPos]) || FText[FPos] == '_' || FText[FPos] == '.')) FPos++;
			if (Start == FPos) throw Error("identifier expected");
			return FText.Substring(Start, FPos - Start);
		}

		private void Expect(char C)
		{
			if (Peek() != C) throw Error("'" + C + "' expected");
			FPos++;
		}

		private EReadError Error(string Msg)
		{
			int Line = FText.Take(Math.Min(FPos, FText.Length)).Count(C => C == '\n') + 1;
			return new EReadError("Layout line " + Line + ": " + Msg);
		}

		/// <summary>A string: quoted parts and #nn characters written next to each other, or joined by '+' (across lines).</summary>
		private string ReadStringValue()
		{
			StringBuilder R = new StringBuilder();
			Peek();
			while (true)
			{
				char C = FPos < FText.Length ? FText[FPos] : '\0';
				if (C == '\'')
				{
					FPos++;
					while (true)
					{
						if (FPos >= FText.Length) throw Error("unterminated string");
						if (FText[FPos] == '\'')
						{
							if (FPos + 1 < FText.Length && FText[FPos + 1] == '\'') { R.Append('\''); FPos += 2; continue; }
							FPos++;
							break;
						}
						R.Append(FText[FPos++]);
					}
				}
				else if (C == '#')
				{
					FPos++;
					int Start = FPos;
					while (FPos < FText.Length && char.IsDigit(FText[FPos])) FPos++;
					R.Append((char)int.Parse(FText.Substring(Start, FPos - Start)));
				}
				else
				{
					// Whitespace ends the string unless a '+' and another part follow.
					int Save = FPos;
					if (Peek() == '+')
					{
						FPos++;
						char N = Peek();
						if (N == '\'' || N == '#') continue;
					}
					FPos = Save;
					break;
				}
			}
			return R.ToString();
		}

		private TValue ParseValue()
		{
			char C = Peek();
			TValue V = new TValue();
			if (C == '\'' || C == '#') { V.Kind = TValueType.vaString; V.Data = ReadStringValue(); }
			else if (C == '[')
			{
				FPos++;
				List<string> Items = new List<string>();
				while (Peek() != ']') { Items.Add(ReadIdent()); if (Peek() == ',') FPos++; }
				FPos++;
				V.Kind = TValueType.vaSet; V.Data = Items;
			}
			else if (C == '(')
			{
				FPos++;
				List<TValue> Items = new List<TValue>();
				while (Peek() != ')') Items.Add(ParseValue());
				FPos++;
				V.Kind = TValueType.vaList; V.Data = Items;
			}
			else if (C == '<')
			{
				FPos++;
				List<List<TProp>> Items = new List<List<TProp>>();
				while (Peek() != '>')
				{
					if (!string.Equals(ReadIdent(), "item", StringComparison.OrdinalIgnoreCase)) throw Error("'item' expected");
					List<TProp> Props = new List<TProp>();
					while (true)
					{
						string Name = ReadIdent();
						if (string.Equals(Name, "end", StringComparison.OrdinalIgnoreCase)) break;
						Expect('=');
						Props.Add(new TProp { Name = Name, Value = ParseValue() });
					}
					Items.Add(Props);
				}
				FPos++;
				V.Kind = TValueType.vaCollection; V.Data = Items;
			}
			else if (C == '{')
			{
				FPos++;
				int End = FText.IndexOf('}', FPos);
				string Hex = new string(FText.Substring(FPos, End - FPos).Where(Uri.IsHexDigit).ToArray());
				FPos = End + 1;
				byte[] B = new byte[Hex.Length / 2];
				for (int I = 0; I < B.Length; I++) B[I] = System.Convert.ToByte(Hex.Substring(I * 2, 2), 16);
				V.Kind = TValueType.vaBinary; V.Data = B;
			}
			else if (C == '-' || C == '+' || char.IsDigit(C) || C == '$')
			{
				int Start = FPos;
				FPos++;
				while (FPos < FText.Length && (char.IsLetterOrDigit(FText[FPos]) || FText[FPos] == '.')) FPos++;
				string S = FText.Substring(Start, FPos - Start);
				if (S.StartsWith("$")) { V.Kind = TValueType.vaInt32; V.Data = System.Convert.ToInt64(S.Substring(1), 16); }
				else if (S.IndexOfAny(new[] { '.', 'e', 'E' }) >= 0) { V.Kind = TValueType.vaExtended; V.Data = double.Parse(S, CultureInfo.InvariantCulture); }
				else { V.Kind = TValueType.vaInt32; V.Data = long.Parse(S, CultureInfo.InvariantCulture); }
			}
			else
			{
				string S = ReadIdent();
				if (string.Equals(S, "True", StringComparison.OrdinalIgnoreCase)) V.Kind = TValueType.vaTrue;
				else if (string.Equals(S, "False", StringComparison.OrdinalIgnoreCase)) V.Kind = TValueType.vaFalse;
				else if (string.Equals(S, "nil", StringComparison.OrdinalIgnoreCase)) V.Kind = TValueType.vaNil;
				else V.Kind = TValueType.vaIdent;
				V.Data = S;
			}
			return V;
		}

		private TObjectNode ParseObject()
		{
			string Kind = ReadIdent();
			if (!new[] { "object", "inherited", "inline" }.Contains(Kind.ToLowerInvariant())) throw Error("'object' expected");
			TObjectNode N = new TObjectNode();
			string First = ReadIdent();
			if (Peek() == ':') { FPos++; N.Name = First; N.ClassName = ReadIdent(); }
			else N.ClassName = First;
			while (true)
			{
				SkipBlanks();
				int Save = FPos;
				string Word = ReadIdent();
				string Lower = Word.ToLowerInvariant();
				if (Lower == "end") break;
				if (Lower == "object" || Lower == "inherited" || Lower == "inline") { FPos = Save; N.Children.Add(ParseObject()); continue; }
				Expect('=');
				N.Props.Add(new TProp { Name = Word, Value = ParseValue() });
			}
			return N;
		}

		// ---- reading components ----

		/// <summary>Reads the component in the text into Root (or a new one when Root is nil), its children owned by it.</summary>
		public Component ReadRootComponent(Component Root)
		{
			TObjectNode N = ParseObject();
			if (Root == null) Root = CreateComponent(N.ClassName, null);
			FRoot = Root;
			if (!string.IsNullOrEmpty(N.Name))
			{
				TComponentHelper.SetName(Root, N.Name);
				lock (Roots) Roots[N.Name] = Root;
			}
			ReadNode(Root, N, null);
			foreach (Action F in FFixups) F();
			foreach (KeyValuePair<Component, string> L in FLoaded)
			{
				IComponentDesign D = L.Key as IComponentDesign;
				if (D != null) D.Loaded(); else TComponentHelper.Loaded(L.Key);
				TComponentHelper.SetState(L.Key, TComponentState.csLoading | TComponentState.csReading, false);
			}
			return Root;
		}

		/// <summary>The root component named Name, once it has been read.</summary>
		internal static Component FindRoot(string Name)
		{
			Component C;
			lock (Roots) return Roots.TryGetValue(Name, out C) ? C : null;
		}

		private void ReadNode(Component Instance, TObjectNode N, Component ParentComponent)
		{
			TComponentHelper.SetState(Instance, TComponentState.csLoading | TComponentState.csReading, true);
			FLoaded.Add(new KeyValuePair<Component, string>(Instance, N.Name));
			if (ParentComponent != null) CallMethod(Instance, "SetParentComponent", ParentComponent);
			CollectDefined(Instance);
			Dictionary<string, KeyValuePair<TReaderProc, TWriterProc>> Defined = new Dictionary<string, KeyValuePair<TReaderProc, TWriterProc>>(FDefined, StringComparer.OrdinalIgnoreCase);
			foreach (TProp P in N.Props)
			{
				KeyValuePair<TReaderProc, TWriterProc> D;
				if (Defined.TryGetValue(P.Name, out D) && D.Key != null) { FDefinedValue = P.Value; D.Key(this); FDefinedValue = null; }
				else SetProperty(Instance, P.Name, P.Value);
			}
			foreach (TObjectNode C in N.Children)
			{
				Component Child = FindOrCreate(C);
				ReadNode(Child, C, Instance);
			}
		}

		private Component FindOrCreate(TObjectNode N)
		{
			Component Child = string.IsNullOrEmpty(N.Name) ? null : TComponentHelper.FindComponent(FRoot, N.Name);
			if (Child == null)
			{
				Child = CreateComponent(N.ClassName, FRoot);
				if (!string.IsNullOrEmpty(N.Name)) TComponentHelper.SetName(Child, N.Name);
			}
			if (!string.IsNullOrEmpty(N.Name))
			{
				FieldInfo F = FRoot.GetType().GetField(N.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase);
				if (F != null && F.FieldType.IsInstanceOfType(Child)) F.SetValue(FRoot, Child);
			}
			return Child;
		}

		private static Dictionary<string, Type> FClassTypes;

		/// <summary>The component class of that name, from this program and the stand-in.</summary>
		internal static Type FindClass(string ClassName)
		{
			// Any non-abstract Component type in this assembly is found by its short name, with no
			// RegisterClass needed, unlike Delphi's FindClass. When two types share a name, the
			// first one met in GetTypes wins.
			lock (typeof(TReader))
			{
				if (FClassTypes == null)
				{
					FClassTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
					foreach (Type T in typeof(TReader).Assembly.GetTypes())
						if (typeof(Component).IsAssignableFrom(T) && !T.IsAbstract && !FClassTypes.ContainsKey(T.Name)) FClassTypes[T.Name] = T;
				}
				Type R;
				if (!FClassTypes.TryGetValue(ClassName, out R)) throw new EClassNotFound("Class " + ClassName + " not found");
				return R;
			}
		}

		private static Component CreateComponent(string ClassName, Component Owner)
		{
			Type T = FindClass(ClassName);
			try { return (Component)Activator.CreateInstance(T, new object[] { Owner }); }
			catch (TargetInvocationException E) { throw E.InnerException; }
		}

		private static void CallMethod(object Instance, string Name, object Arg)
		{
			MethodInfo M = Instance.GetType().GetMethod(Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Component) }, null);
			if (M != null) M.Invoke(Instance, new[] { Arg });
		}

		/// <summary>Reads the properties of Instance that follow in the text: not used by layouts, which come whole.</summary>
		public void ReadProperties(Component Instance) { }

		// ---- what DefineProperties handlers read ----

		public TValueType ReadValue() { return FDefinedValue == null ? TValueType.vaNull : FDefinedValue.Kind; }

		public void ReadCollection(TCollection Collection)
		{
			Collection.BeginUpdate();
			try
			{
				Collection.Clear();
				if (FDefinedValue != null && FDefinedValue.Kind == TValueType.vaCollection)
					ApplyCollection(Collection, (List<List<TProp>>)FDefinedValue.Data);
			}
			finally { Collection.EndUpdate(); }
		}

		private void ApplyCollection(TCollection Collection, List<List<TProp>> Items)
		{
			foreach (List<TProp> Props in Items)
			{
				TCollectionItem Item = Collection.Add();
				foreach (TProp P in Props) SetProperty(Item, P.Name, P.Value);
			}
		}

		// ---- setting properties ----

		private const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase | BindingFlags.FlattenHierarchy;

		private void SetProperty(object Instance, string Path, TValue Value)
		{
			string[] Parts = Path.Split('.');
			object Target = Instance;
			for (int I = 0; I < Parts.Length - 1; I++)
			{
				Target = GetMember(Target, Parts[I]);
				if (Target == null) throw Error("no object for " + Path);
			}
			string Name = Parts[Parts.Length - 1];
			Type T = Target.GetType();
			PropertyInfo P = FindProperty(T, Name);
			if (P != null && !P.CanWrite)
			{
				object Current = P.GetValue(Target, null);
				if (Current is TStrings && Value.Kind == TValueType.vaList) { SetStrings((TStrings)Current, Value); return; }
				if (Current is TCollection && Value.Kind == TValueType.vaCollection)
				{
					((TCollection)Current).Clear();
					ApplyCollection((TCollection)Current, (List<List<TProp>>)Value.Data);
					return;
				}
				throw Error("property " + Path + " is read-only");
			}
			if (Name.Equals("Strings", StringComparison.OrdinalIgnoreCase) && Target is TStrings) { SetStrings((TStrings)Target, Value); return; }
			FieldInfo F = P == null ? T.GetField(Name, Members) : null;
			EventInfo E = P == null && F == null ? T.GetEvent(Name, Members) : null;
			if (P == null && F == null && E == null) throw Error("property " + Path + " does not exist on " + T.Name);
			Type MemberType = P != null ? P.PropertyType : F != null ? F.FieldType : E.EventHandlerType;
			if (Value.Kind == TValueType.vaIdent && !IsScalar(MemberType))
			{
				string Ident = (string)Value.Data;
				Action Assign = () =>
				{
					object V = typeof(Delegate).IsAssignableFrom(MemberType) ? MakeHandler(MemberType, Ident) : FindReference(Ident);
					if (V == null) throw Error("cannot resolve " + Ident + " for " + Path);
					if (P != null) P.SetValue(Target, V, null); else if (F != null) F.SetValue(Target, V); else E.AddEventHandler(Target, (Delegate)V);
				};
				if (typeof(Delegate).IsAssignableFrom(MemberType)) Assign(); else FFixups.Add(Assign);
				return;
			}
			if (Value.Kind == TValueType.vaCollection && P != null && typeof(TCollection).IsAssignableFrom(MemberType))
			{
				TCollection Coll = (TCollection)P.GetValue(Target, null);
				Coll.Clear();
				ApplyCollection(Coll, (List<List<TProp>>)Value.Data);
				return;
			}
			object Converted = Convert(Value, MemberType);
			if (P != null) P.SetValue(Target, Converted, null); else F.SetValue(Target, Converted);
		}

		private static PropertyInfo FindProperty(Type T, string Name)
		{
			for (Type B = T; B != null; B = B.BaseType)
			{
				PropertyInfo P = B.GetProperty(Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase | BindingFlags.DeclaredOnly);
				if (P != null && P.GetIndexParameters().Length == 0) return P;
			}
			return null;
		}

		private static object GetMember(object Target, string Name)
		{
			PropertyInfo P = FindProperty(Target.GetType(), Name);
			if (P != null) return P.GetValue(Target, null);
			FieldInfo F = Target.GetType().GetField(Name, Members);
			return F == null ? null : F.GetValue(Target);
		}

		private static void SetStrings(TStrings S, TValue Value)
		{
			S.Clear();
			foreach (TValue V in (List<TValue>)Value.Data) S.Add(System.Convert.ToString(V.Data, CultureInfo.InvariantCulture));
		}

		private static bool IsScalar(Type T)
		{
			return T.IsPrimitive || T.IsEnum || T == typeof(string) || T == typeof(decimal) || T == typeof(TDateTime) || T == typeof(Currency);
		}

		private Delegate MakeHandler(Type DelegateType, string MethodName)
		{
			MethodInfo Invoke = DelegateType.GetMethod("Invoke");
			Type[] Args = Invoke.GetParameters().Select(A => A.ParameterType).ToArray();
			MethodInfo M = FRoot.GetType().GetMethod(MethodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase, null, Args, null);
			if (M == null) throw Error("method " + MethodName + " not found on " + FRoot.GetType().Name);
			return Delegate.CreateDelegate(DelegateType, FRoot, M);
		}

		/// <summary>A component named in the layout: one of the root's, the root, or Module.Component of another root.</summary>
		private object FindReference(string Ident)
		{
			int Dot = Ident.IndexOf('.');
			if (Dot > 0)
			{
				Component Other = FindRoot(Ident.Substring(0, Dot));
				return Other == null ? null : TComponentHelper.FindComponent(Other, Ident.Substring(Dot + 1));
			}
			if (string.Equals(TComponentHelper.get_Name(FRoot), Ident, StringComparison.OrdinalIgnoreCase)) return FRoot;
			return TComponentHelper.FindComponent(FRoot, Ident) ?? (object)FindRoot(Ident);
		}

		private object Convert(TValue V, Type T)
		{
			if (T == typeof(object)) return V.Data;
			if (T == typeof(bool)) return V.Kind == TValueType.vaTrue;
			if (T == typeof(string)) return System.Convert.ToString(V.Data, CultureInfo.InvariantCulture);
			if (T.IsEnum)
			{
				if (V.Kind == TValueType.vaSet)
				{
					long Bits = 0;
					foreach (string S in (List<string>)V.Data) Bits |= System.Convert.ToInt64(Enum.Parse(T, S, true));
					return Enum.ToObject(T, Bits);
				}
				if (V.Kind == TValueType.vaIdent) return Enum.Parse(T, (string)V.Data, true);
				return Enum.ToObject(T, System.Convert.ToInt64(V.Data));
			}
			if (T == typeof(TDateTime)) return new TDateTime(System.Convert.ToDouble(V.Data, CultureInfo.InvariantCulture));
			if (T == typeof(Currency)) return new Currency(System.Convert.ToDecimal(V.Data, CultureInfo.InvariantCulture));
			if (V.Kind == TValueType.vaIdent) return System.Convert.ChangeType(FindConstant((string)V.Data), T, CultureInfo.InvariantCulture);
			if (V.Kind == TValueType.vaBinary && T == typeof(byte[])) return V.Data;
			return System.Convert.ChangeType(V.Data, T, CultureInfo.InvariantCulture);
		}

		/// <summary>A named constant of the VCL units (clBlack, mrOk, ...).</summary>
		private object FindConstant(string Name)
		{
			foreach (Type T in typeof(TReader).Assembly.GetTypes())
			{
				if (T.Namespace != "Borland.Vcl.Units" && T.Namespace != "Borland.Vcl") continue;
				FieldInfo F = T.GetField(Name, BindingFlags.Public | BindingFlags.Static);
				if (F != null) return F.GetValue(null);
			}
			throw Error("unknown identifier " + Name);
		}
	}

	public class EClassNotFound : Exception { public EClassNotFound(string Msg) : base(Msg) { } }

	/// <summary>Writes a component in the form text format: its published read/write properties that differ from their default.</summary>
	public class TWriter : TFiler
	{
		private readonly StringBuilder FText = new StringBuilder();
		private int FIndent;

		public TWriter(TStream Stream, int BufSize) : base(Stream, BufSize) { }

		public void WriteRootComponent(Component Root)
		{
			Line("object " + TComponentHelper.get_Name(Root) + ": " + Root.GetType().Name);
			FIndent++;
			IComponentDesign D = Root as IComponentDesign;
			// Without IComponentDesign only the root's own properties are written. Delphi's
			// TComponent.WriteState also writes the child components, so no nested object blocks
			// come out here.
			if (D != null) D.WriteState(this); else WriteProperties(Root);
			FIndent--;
			Line("end");
			byte[] B = Encoding.UTF8.GetBytes(FText.ToString());
			FStream.Write(B, 0, B.Length);
		}

		private void Line(string S) { FText.Append(' ', FIndent * 2).Append(S).Append("\r\n"); }

		public void WriteProperties(object Instance)
		{
			CollectDefined(Instance);
			Dictionary<string, KeyValuePair<TReaderProc, TWriterProc>> Defined = new Dictionary<string, KeyValuePair<TReaderProc, TWriterProc>>(FDefined, StringComparer.OrdinalIgnoreCase);
			foreach (PropertyInfo P in Instance.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				// Properties are chosen by BrowsableAttribute and DefaultValueAttribute. Delphi
				// chooses them by published RTTI and stored specifiers. Properties defined through
				// DefineProperties are skipped here and written by their own handlers afterwards.
				if (!P.CanRead || !P.CanWrite || P.GetIndexParameters().Length > 0 || Defined.ContainsKey(P.Name)) continue;
				BrowsableAttribute B = (BrowsableAttribute)Attribute.GetCustomAttribute(P, typeof(BrowsableAttribute));
				if (B == null || !B.Browsable) continue;
				object V = P.GetValue(Instance, null);
				DefaultValueAttribute Def = (DefaultValueAttribute)Attribute.GetCustomAttribute(P, typeof(DefaultValueAttribute));
				if (Def != null && Def.Value != null && V != null && System.Convert.ToString(Def.Value) == System.Convert.ToString(V is bool ? ((bool)V ? -1 : 0) : V)) continue;
				string Text = Format(V);
				if (Text != null) Line(P.Name + " = " + Text);
			}
			foreach (KeyValuePair<string, KeyValuePair<TReaderProc, TWriterProc>> D in Defined)
			{
				if (D.Value.Value == null) continue;
				FPendingName = D.Key;
				D.Value.Value(this);
			}
		}

		private string FPendingName;

		private static string Format(object V)
		{
			if (V == null) return null;
			if (V is bool) return (bool)V ? "True" : "False";
			if (V is string) return "'" + ((string)V).Replace("'", "''") + "'";
			// Component references and other objects give null and are not written, unlike Delphi,
			// which writes references by name. A flags combination that is not a single defined
			// member is written as a number rather than as a [a, b] set.
			if (V is Enum) return Enum.IsDefined(V.GetType(), V) ? V.ToString() : System.Convert.ToInt64(V).ToString();
			if (V is TDateTime) return ((double)(TDateTime)V).ToString("R", CultureInfo.InvariantCulture);
			if (V is double || V is float || V is decimal || V is Currency) return System.Convert.ToDouble(V is Currency ? (decimal)(Currency)V : V).ToString("R", CultureInfo.InvariantCulture);
			if (V.GetType().IsPrimitive) return System.Convert.ToString(V, CultureInfo.InvariantCulture);
			return null;
		}

		public void WriteCollection(TCollection Value)
		{
			if (Value == null) { Line(FPendingName + " = <>"); return; }
			Line(FPendingName + " = <");
			FIndent++;
			foreach (TCollectionItem Item in Value)
			{
				Line("item");
				FIndent++;
				WriteProperties(Item);
				FIndent--;
				Line("end");
			}
			FIndent--;
			Line(">");
		}
	}
}
