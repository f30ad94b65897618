// Stand-in for the lists of the Delphi RTL units Classes and Contnrs (Borland.Vcl): TList,
// TObjectList, TStrings and TStringList over .NET lists. Called members only.
namespace Borland.Vcl
{
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;
	using global::System.IO;
	using global::System.Text;
	using Borland.Delphi;
	using Borland.Vcl.Units;

	public class TList : IEnumerable
	{
		internal readonly List<object> FList = new List<object>();
		protected internal bool Disposed_;

		public TList() { }

		public int Count { get { return FList.Count; } }

		public object this[int Index]
		{
			get { return get_Items(Index); }
			set { CheckIndex(Index, FList.Count); FList[Index] = value; }
		}

		/// <summary>Raises EListError for an index outside 0 .. Count - 1.</summary>
		internal static void CheckIndex(int Index, int Count)
		{
			if (Index < 0 || Index >= Count) throw new EListError(SysUtils.Format("List index out of bounds (%d)", new object[] { Index }));
		}

		public object get_Items(int Index) { CheckIndex(Index, FList.Count); return FList[Index]; }
		public int Add(object Item) { FList.Add(Item); return FList.Count - 1; }
		public int IndexOf(object Item) { return FList.IndexOf(Item); }
		public virtual void Delete(int Index) { CheckIndex(Index, FList.Count); FList.RemoveAt(Index); }
		public int Remove(object Item) { int I = IndexOf(Item); if (I >= 0) Delete(I); return I; }
		public virtual void Clear() { FList.Clear(); }

		public void Exchange(int Index1, int Index2)
		{
			CheckIndex(Index1, FList.Count); CheckIndex(Index2, FList.Count);
			object T = FList[Index1]; FList[Index1] = FList[Index2]; FList[Index2] = T;
		}

		public void Move(int CurIndex, int NewIndex)
		{
			if (CurIndex == NewIndex) return;
			CheckIndex(CurIndex, FList.Count); CheckIndex(NewIndex, FList.Count);
			object T = FList[CurIndex];
			FList.RemoveAt(CurIndex);
			FList.Insert(NewIndex, T);
		}

		public IEnumerator GetEnumerator() { return FList.GetEnumerator(); }
		public virtual void Dispose() { if (!Disposed_) { Clear(); Disposed_ = true; } }
	}

	/// <summary>A TList that frees the objects it drops when it owns them.</summary>
	public class TObjectList : TList
	{
		public bool OwnsObjects;
		public TObjectList(bool AOwnsObjects) { OwnsObjects = AOwnsObjects; }

		public override void Delete(int Index)
		{
			object Item = get_Items(Index);
			base.Delete(Index);
			if (OwnsObjects) TObjectHelper.Free(Item);
		}

		public override void Clear()
		{
			while (Count > 0) Delete(Count - 1);
		}
	}

	public class EListError : Exception { public EListError(string Msg) : base(Msg) { } }

	public abstract class TStrings : MarshalByRefObject, IEnumerable
	{
		public abstract int Count { get; }
		public abstract string get_Strings(int Index);
		public abstract void set_Strings(int Index, string S);
		public abstract object get_Objects(int Index);
		public abstract void set_Objects(int Index, object AObject);
		public abstract void Insert(int Index, string S);
		public abstract void Clear();

		public string this[int Index] { get { return get_Strings(Index); } set { set_Strings(Index, value); } }

		public virtual int Add(string S) { int I = Count; Insert(I, S); return I; }
		public int AddObject(string S, object AObject) { int I = Add(S); set_Objects(I, AObject); return I; }
		public void AddStrings(TStrings Strings) { for (int I = 0; I < Strings.Count; I++) AddObject(Strings.get_Strings(I), Strings.get_Objects(I)); }

		public int IndexOfObject(object AObject)
		{
			for (int I = 0; I < Count; I++) if (get_Objects(I) == AObject) return I;
			return -1;
		}

		/// <summary>
		/// Matching here is ordinal and ignores case. Delphi's TStrings compares with the
		/// locale-aware AnsiCompareText instead.
		/// </summary>
		public virtual int IndexOf(string S)
		{
			for (int I = 0; I < Count; I++) if (SysUtils.CompareText(get_Strings(I), S) == 0) return I;
			return -1;
		}

		public virtual void Assign(object Source)
		{
			TStrings S = Source as TStrings;
			if (S == null) throw new EConvertError("Cannot assign a " + (Source == null ? "nil" : Source.GetType().Name) + " to a " + GetType().Name);
			Clear();
			for (int I = 0; I < S.Count; I++) AddObject(S.get_Strings(I), S.get_Objects(I));
		}

		public string Text
		{
			get
			{
				StringBuilder R = new StringBuilder();
				for (int I = 0; I < Count; I++) R.Append(get_Strings(I)).Append(Environment.NewLine);
				return R.ToString();
			}
			set
			{
				Clear();
				if (string.IsNullOrEmpty(value)) return;
				string[] Lines = value.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
				int N = Lines.Length;
				if (Lines[N - 1] == "") N--;
				for (int I = 0; I < N; I++) Add(Lines[I]);
			}
		}

		public void LoadFromFile(string FileName) { Text = File.ReadAllText(SysUtils.NativePath(FileName), Encoding.Default); }
		public void SaveToFile(string FileName) { File.WriteAllBytes(SysUtils.NativePath(FileName), Encoding.Default.GetBytes(Text)); }

		public IEnumerator GetEnumerator() { for (int I = 0; I < Count; I++) yield return get_Strings(I); }
	}

	public class TStringList : TStrings
	{
		private readonly List<KeyValuePair<string, object>> FItems = new List<KeyValuePair<string, object>>();
		private bool FSorted;

		public override int Count { get { return FItems.Count; } }
		public override string get_Strings(int Index) { CheckIndex(Index); return FItems[Index].Key; }
		public override void set_Strings(int Index, string S) { CheckIndex(Index); FItems[Index] = new KeyValuePair<string, object>(S, FItems[Index].Value); }
		public override object get_Objects(int Index) { CheckIndex(Index); return FItems[Index].Value; }
		public override void set_Objects(int Index, object AObject) { CheckIndex(Index); FItems[Index] = new KeyValuePair<string, object>(FItems[Index].Key, AObject); }
		/// <summary>
		/// Delphi's TStringList refuses an index outside 0 .. Count and any insert into a sorted
		/// list; this Insert checks neither.
		/// </summary>
		public override void Insert(int Index, string S) { FItems.Insert(Index, new KeyValuePair<string, object>(S, null)); }
		public override void Clear() { FItems.Clear(); }

		private void CheckIndex(int Index) { TList.CheckIndex(Index, FItems.Count); }

		public override int Add(string S)
		{
			// By default, a sorted Delphi TStringList ignores a string it already holds
			// (Duplicates is dupIgnore). This Add always inserts it, before the first entry that
			// is not less than it.
			if (!FSorted) return base.Add(S);
			int I = 0;
			while (I < FItems.Count && SysUtils.CompareText(FItems[I].Key, S) < 0) I++;
			Insert(I, S);
			return I;
		}

		public bool Sorted
		{
			get { return FSorted; }
			set { if (value && !FSorted) Sort(); FSorted = value; }
		}

		public void Sort()
		{
			List<KeyValuePair<string, object>> L = new List<KeyValuePair<string, object>>(FItems);
			FItems.Clear();
			// A stable sort, case-insensitive as Delphi's AnsiCompareText.
			int N = 0;
			foreach (KeyValuePair<string, object> P in L) { int I = N; while (I > 0 && SysUtils.CompareText(FItems[I - 1].Key, P.Key) > 0) I--; FItems.Insert(I, P); N++; }
		}
	}
}

namespace Borland.Vcl.Units
{
	public sealed class Classes
	{
		/// <summary>The TFileStream mode that creates the file, or empties it when it exists.</summary>
		public const ushort fmCreate = 0xFF00;
		/// <summary>Whether two collections hold as many items of one class with the same plain property values.</summary>
		public static bool CollectionsEqual(Borland.Vcl.TCollection C1, Borland.Vcl.TCollection C2, global::System.ComponentModel.Component Owner1, global::System.ComponentModel.Component Owner2)
		{
			// Delphi writes both collections to streams and compares the results. Here only
			// readable, writable, unindexed primitive, enum and string properties are compared by
			// reflection, and both owner arguments are ignored.
			if (C1 == null || C2 == null) return C1 == C2;
			if (C1.Count != C2.Count) return false;
			for (int I = 0; I < C1.Count; I++)
			{
				object A = C1[I], B = C2[I];
				if (A.GetType() != B.GetType()) return false;
				foreach (global::System.Reflection.PropertyInfo P in A.GetType().GetProperties())
				{
					global::System.Type T = P.PropertyType;
					if (P.CanRead && P.CanWrite && P.GetIndexParameters().Length == 0 && (T.IsPrimitive || T.IsEnum || T == typeof(string)) && !Equals(P.GetValue(A, null), P.GetValue(B, null))) return false;
				}
			}
			return true;
		}
	}
	/// <summary>The unit of TObjectList (Borland.Vcl.Contnrs), named by the program's units.</summary>
	public sealed class Contnrs { }
}
