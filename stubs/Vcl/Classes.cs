// Stand-in for the component model of VCL.NET's Classes unit (Borland.Vcl): TComponent is
// System.ComponentModel.Component and TPersistent is System.MarshalByRefObject, so a component's
// name, owner, owned components, state and tag are kept here in a table keyed by the component,
// and TComponentHelper/TPersistentHelper carry TComponent's and TPersistent's methods. Also the
// collections (TCollection, TOwnedCollection, TListControlItems) and the common event types.
namespace Borland.Vcl
{
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;
	using global::System.ComponentModel;
	using global::System.Reflection;
	using global::System.Runtime.CompilerServices;
	using Borland.Delphi;

	[Flags]
	public enum TComponentState : ushort
	{
		csLoading = 1, csReading = 2, csDestroying = 8, csDesigning = 16,
		Destroying = csDestroying, Designing = csDesigning
	}

	/// <summary>Delphi's "in" on the component state set.</summary>
	public static class TComponentStateHelper
	{
		public static bool Contains(this TComponentState Self, TComponentState Value) { return (Self & Value) == Value; }
	}

	public enum TOperation : byte { opInsert, opRemove }

	public enum TAlignment : byte { taLeftJustify, taRightJustify, taCenter }

	public delegate void TNotifyEvent(object Sender);
	public delegate void TGetChildProc(Component Child);

	public interface IPersistent
	{
		void AssignTo(MarshalByRefObject Dest);
		void DefineProperties(TFiler Filer);
		MarshalByRefObject GetOwner();
	}

	public interface IComponentDesign
	{
		void SetName(string NewName);
		void GetChildren(TGetChildProc Proc, Component Root);
		Component GetChildOwner();
		Component GetChildParent();
		void Loaded();
		void Notification(Component AComponent, TOperation Operation);
		void PaletteCreated();
		void ReadState(TReader Reader);
		void SetChildOrder(Component Child, int Order);
		void Updating();
		void Updated();
		void ValidateRename(Component AComponent, string CurName, string NewName);
		void ValidateContainer(Component AComponent);
		void ValidateInsert(Component AComponent);
		void WriteState(TWriter Writer);
	}

	public interface IDesignerNotify { }

	/// <summary>An object that writes itself to a stream (a graphic).</summary>
	public interface IStreamPersist
	{
		void SaveToStream(TStream Stream);
	}

	/// <summary>The site of a component: its name, as System.ComponentModel asks for it.</summary>
	public class TComponentSite : ISite
	{
		private readonly Component FComponent;
		public TComponentSite(Component AComponent) { FComponent = AComponent; }
		public IComponent Component { get { return FComponent; } }
		public IContainer Container { get { return null; } }
		public bool DesignMode { get { return false; } }
		public string Name { get { return TComponentHelper.get_Name(FComponent); } set { TComponentHelper.SetName(FComponent, value); } }
		public object GetService(Type ServiceType) { return null; }
	}

	/// <summary>The enumerator of a component's owned components: the program hands it out from GetEnumerator but never steps through it.</summary>
	public class TComponentEnumerator
	{
	}

	/// <summary>An action a component may execute; the program names it only in signatures.</summary>
	public class TBasicAction : Component
	{
	}

	public class EComponentError : Exception { public EComponentError(string Msg) : base(Msg) { } }

	/// <summary>TPersistent's methods for objects that derive from MarshalByRefObject.</summary>
	public static class TPersistentHelper
	{
		public static void Create(MarshalByRefObject Self) { }

		public static void Assign(MarshalByRefObject Self, MarshalByRefObject Source)
		{
			IPersistent P = Source as IPersistent;
			if (P != null) P.AssignTo(Self);
			else AssignError(Self, Source);
		}

		public static void AssignTo(MarshalByRefObject Self, MarshalByRefObject Dest) { AssignError(Dest, Self); }

		private static void AssignError(object Dest, object Source)
		{
			throw new EConvertError(string.Format("Cannot assign a {0} to a {1}", Source == null ? "nil" : Source.GetType().Name, Dest == null ? "nil" : Dest.GetType().Name));
		}

		public static void DefineProperties(MarshalByRefObject Self, TFiler Filer) { }
		public static MarshalByRefObject GetOwner(MarshalByRefObject Self) { return null; }
		public static string GetNamePath(MarshalByRefObject Self) { return Self.GetType().Name; }
		public static IDesignerNotify GetRootDesigner(MarshalByRefObject Self) { return null; }
	}

	/// <summary>TComponent's methods and fields for System.ComponentModel.Component.</summary>
	public static class TComponentHelper
	{
		private class TComponentData
		{
			public string Name = "";
			public Component Owner;
			public readonly List<Component> Components = new List<Component>();
			public readonly List<Component> FreeNotifies = new List<Component>();
			public TComponentState State;
			public object Tag = 0;
		}

		private static readonly ConditionalWeakTable<Component, TComponentData> Table = new ConditionalWeakTable<Component, TComponentData>();

		private static TComponentData Data(Component Self) { return Table.GetValue(Self, C => new TComponentData()); }

		/// <summary>The constructor's part: the owner takes the component, which then tells everyone when it is disposed.</summary>
		public static void Create(Component Self, Component AOwner)
		{
			Data(Self);
			Self.Disposed += (Sender, Args) => HandleDisposed(Self, Sender, Args);
			if (AOwner != null) InsertComponent(AOwner, Self);
		}

		public static void HandleDisposed(Component Self, object Sender, EventArgs Args)
		{
			Destroying(Self);
			DestroyComponents(Self);
			TComponentData D = Data(Self);
			foreach (Component C in D.FreeNotifies.ToArray()) CallNotification(C, Self, TOperation.opRemove);
			D.FreeNotifies.Clear();
			if (D.Owner != null) RemoveComponent(D.Owner, Self);
		}

		public static TComponentState get_ComponentState(Component Self) { return Data(Self).State; }
		internal static void SetState(Component Self, TComponentState State, bool On)
		{
			TComponentData D = Data(Self);
			D.State = On ? D.State | State : D.State & ~State;
		}

		public static Component get_Owner(Component Self) { return Data(Self).Owner; }
		public static string get_Name(Component Self) { return Self == null ? "" : Data(Self).Name; }
		public static string GetName(Component Self) { return get_Name(Self); }
		public static int get_ComponentCount(Component Self) { return Data(Self).Components.Count; }
		public static Component get_Components(Component Self, int Index) { return Data(Self).Components[Index]; }
		/// <summary>
		/// The enumerator returned here has no members and holds no reference to the component, so
		/// it cannot step through anything, unlike VCL's TComponentEnumerator, which walks the
		/// owned components.
		/// </summary>
		public static TComponentEnumerator GetEnumerator(Component Self) { return new TComponentEnumerator(); }
		public static bool stored_Name(Component Self) { return true; }

		/// <summary>
		/// Only a name already held by another of the owner's components is rejected here; VCL's
		/// SetName also raises EComponentError for a non-empty name that is not a valid identifier.
		/// </summary>
		public static void SetName(Component Self, string NewName)
		{
			TComponentData D = Data(Self);
			if (string.Equals(D.Name, NewName, StringComparison.Ordinal)) return;
			if (D.Owner != null && !string.IsNullOrEmpty(NewName))
			{
				Component Other = FindComponent(D.Owner, NewName);
				if (Other != null && Other != Self) throw new EComponentError("A component named " + NewName + " already exists");
			}
			ChangeName(Self, NewName);
		}

		public static void ChangeName(Component Self, string NewName) { Data(Self).Name = NewName ?? ""; }
		public static void ChangeComponentName(Component Instance, string NewName) { ChangeName(Instance, NewName); }

		public static object GetTag(Component Self) { return Data(Self).Tag; }
		public static void SetTag(Component Self, object Value) { Data(Self).Tag = Value; }

		public static Component FindComponent(Component Self, string AName)
		{
			if (string.IsNullOrEmpty(AName)) return null;
			foreach (Component C in Data(Self).Components)
				if (string.Equals(Data(C).Name, AName, StringComparison.OrdinalIgnoreCase)) return C;
			return null;
		}

		public static void InsertComponent(Component Self, Component AComponent)
		{
			TComponentData C = Data(AComponent);
			if (C.Owner != null) RemoveComponent(C.Owner, AComponent);
			Data(Self).Components.Add(AComponent);
			C.Owner = Self;
			CallNotification(Self, AComponent, TOperation.opInsert);
		}

		public static void RemoveComponent(Component Self, Component AComponent)
		{
			CallNotification(Self, AComponent, TOperation.opRemove);
			Data(Self).Components.Remove(AComponent);
			Data(AComponent).Owner = null;
		}

		public static void DestroyComponents(Component Self)
		{
			TComponentData D = Data(Self);
			while (D.Components.Count > 0)
			{
				Component C = D.Components[D.Components.Count - 1];
				D.Components.RemoveAt(D.Components.Count - 1);
				Data(C).Owner = null;
				TObjectHelper.Free(C);
			}
		}

		public static void Destroying(Component Self) { SetState(Self, TComponentState.csDestroying, true); }

		public static void FreeNotification(Component Self, Component AComponent)
		{
			if (AComponent == null || AComponent == Self) return;
			if (!Data(AComponent).FreeNotifies.Contains(Self)) Data(AComponent).FreeNotifies.Add(Self);
			if (!Data(Self).FreeNotifies.Contains(AComponent)) Data(Self).FreeNotifies.Add(AComponent);
		}

		public static void RemoveFreeNotification(Component Self, Component AComponent)
		{
			if (AComponent == null) return;
			Data(AComponent).FreeNotifies.Remove(Self);
			Data(Self).FreeNotifies.Remove(AComponent);
		}

		/// <summary>Tells the component, through its own Notification where it has one.</summary>
		private static void CallNotification(Component Target, Component AComponent, TOperation Operation)
		{
			IComponentDesign D = Target as IComponentDesign;
			if (D != null) D.Notification(AComponent, Operation);
			else Notification(Target, AComponent, Operation);
		}

		/// <summary>TComponent.Notification: a removed component is dropped from the free-notification list and the owned components are told.</summary>
		public static void Notification(Component Self, Component AComponent, TOperation Operation)
		{
			TComponentData D = Data(Self);
			if (Operation == TOperation.opRemove && AComponent != null) D.FreeNotifies.Remove(AComponent);
			foreach (Component C in D.Components.ToArray()) if (C != AComponent) CallNotification(C, AComponent, Operation);
		}

		public static void Loaded(Component Self) { SetState(Self, TComponentState.csLoading, false); }
		public static void ReadState(Component Self, TReader Reader) { Reader.ReadProperties(Self); }
		public static void WriteState(Component Self, TWriter Writer) { Writer.WriteProperties(Self); }
		public static void DefineProperties(Component Self, TFiler Filer) { }

		/// <summary>
		/// Here every owned component is handed to Proc whatever Root is, whereas VCL's
		/// TComponent.GetChildren has an empty body and only descendants such as forms and data
		/// modules list their children.
		/// </summary>
		public static void GetChildren(Component Self, TGetChildProc Proc, Component Root)
		{
			foreach (Component C in Data(Self).Components.ToArray()) Proc(C);
		}

		public static Component GetChildOwner(Component Self) { return null; }
		public static Component GetChildParent(Component Self) { return Self; }
		public static MarshalByRefObject GetOwner(Component Self) { return Data(Self).Owner; }
		public static Component GetParentComponent(Component Self) { return null; }
		public static bool HasParent(Component Self) { return false; }
		public static void SetParentComponent(Component Self, Component Value) { }
		public static void SetComponentParent(Component Instance, Component Parent) { }

		public static string GetNamePath(Component Self) { return get_Name(Self); }
		public static TComponentSite GetSiteObject(Component Self) { return new TComponentSite(Self); }
		public static void PaletteCreated(Component Self) { }
		public static void SetChildOrder(Component Self, Component Child, int Order) { }
		public static void Updating(Component Self) { }
		public static void Updated(Component Self) { }
		public static void SetAncestor(Component Self, bool Value) { }
		/// <summary>
		/// Empty in this stub, so csDesigning is never set through it; VCL's SetDesigning adds or
		/// removes csDesigning in ComponentState and, when SetChildren is true, does the same for
		/// each owned component.
		/// </summary>
		public static void SetDesigning(Component Self, bool Value, bool SetChildren) { }
		public static void SetInline(Component Self, bool Value) { }
		public static void SetDesignInstance(Component Self, bool Value) { }
		public static void SetSubComponent(Component Self, bool IsSubComponent) { }

		public static void ValidateRename(Component Self, Component AComponent, string CurName, string NewName)
		{
			if (AComponent != null && !string.IsNullOrEmpty(NewName) && !string.Equals(CurName, NewName, StringComparison.OrdinalIgnoreCase))
			{
				Component Other = FindComponent(Self, NewName);
				if (Other != null && Other != AComponent) throw new EComponentError("A component named " + NewName + " already exists");
			}
		}

		public static void ValidateContainer(Component Self, Component AComponent) { }
		public static void ValidateInsert(Component Self, Component AComponent) { }
		/// <summary>
		/// ExecuteAction and UpdateAction always give false here; VCL's versions ask the action
		/// whether it handles this component and, if it does, execute or update it against the
		/// component and return true.
		/// </summary>
		public static bool ExecuteAction(Component Self, TBasicAction Action) { return false; }
		public static bool UpdateAction(Component Self, TBasicAction Action) { return false; }
		public static bool IsImplementorOf(Component Self, object I) { return I == Self; }
		public static bool ReferenceInterface(Component Self, object I, TOperation Operation) { return I is Component; }

		public static void UpdateRegistry(ClassMetaType Self, bool Register, string ClassID, string ProgID) { }
	}

	// ---- collections ----

	public class TCollectionItem : MarshalByRefObject, IPersistent
	{
		protected internal bool Disposed_;
		internal TCollection FCollection;
		private int FID;

		public class CollectionItemClass : ClassMetaType
		{
			public CollectionItemClass() { FInstanceTypeHandle = typeof(TCollectionItem).TypeHandle; }
		}

		public TCollectionItem(TCollection Collection) { SetCollection(Collection); }

		public TCollection Collection { get { return FCollection; } set { SetCollection(value); } }

		protected internal virtual void SetCollection(TCollection Value)
		{
			if (FCollection == Value) return;
			if (FCollection != null) FCollection.RemoveItem(this);
			if (Value != null) Value.InsertItem(this);
		}

		public int ID { get { return FID; } internal set { FID = value; } }
		public int Index { get { return FCollection == null ? -1 : FCollection.FItems.IndexOf(this); } set { if (FCollection != null) FCollection.MoveItem(this, value); } }

		protected internal virtual void Changed(bool AllItems)
		{
			// The update count is not checked here, so Update runs even between BeginUpdate and
			// EndUpdate, whereas VCL's TCollectionItem.Changed calls the collection only when its
			// update count is zero; an Update override must test UpdateCount itself, as the item
			// collection of TComboBoxEx does.
			if (FCollection != null) FCollection.Update(AllItems ? null : this);
		}

		protected internal virtual string GetDisplayName() { return GetType().Name; }

		public virtual void Assign(MarshalByRefObject Source) { TPersistentHelper.Assign(this, Source); }
		protected internal virtual void AssignTo(MarshalByRefObject Dest) { TPersistentHelper.AssignTo(this, Dest); }
		void IPersistent.AssignTo(MarshalByRefObject Dest) { AssignTo(Dest); }
		protected internal virtual void DefineProperties(TFiler Filer) { }
		void IPersistent.DefineProperties(TFiler Filer) { DefineProperties(Filer); }
		protected internal virtual MarshalByRefObject GetOwner() { return FCollection; }
		MarshalByRefObject IPersistent.GetOwner() { return GetOwner(); }

		public virtual void Dispose() { Destroy(); }
		public virtual void Destroy()
		{
			if (!Disposed_)
			{
				SetCollection(null);
				Disposed_ = true;
			}
		}
	}

	public class TCollection : MarshalByRefObject, IPersistent, IEnumerable
	{
		protected internal bool Disposed_;
		internal readonly List<TCollectionItem> FItems = new List<TCollectionItem>();
		private readonly ClassMetaType FItemClass;
		private int FNextID;
		private int FUpdateCount;

		public TCollection(ClassMetaType ItemClass) { FItemClass = ItemClass; }

		public int Count { get { return FItems.Count; } }
		public TCollectionItem get_Items(int Index) { return FItems[Index]; }
		public TCollectionItem this[int Index] { get { return FItems[Index]; } }
		protected internal void SetItem(int Index, TCollectionItem Value) { FItems[Index].Assign(Value); }

		/// <summary>The columns a designer shows for the items: a plain collection has none.</summary>
		protected internal virtual int GetAttrCount() { return 0; }
		protected internal virtual string GetAttr(int Index) { return ""; }
		protected internal virtual string GetItemAttr(int Index, int ItemIndex) { return ""; }

		public TCollectionItem Add()
		{
			TCollectionItem Item = (TCollectionItem)Activator.CreateInstance(FItemClass.InstanceType, new object[] { this });
			if (Item.FCollection != this) Item.Collection = this;
			Added(Item);
			return Item;
		}

		protected internal virtual void Added(TCollectionItem Item) { }

		internal void InsertItem(TCollectionItem Item)
		{
			FItems.Add(Item);
			Item.FCollection = this;
			Item.ID = FNextID++;
			Notify(Item, TCollectionNotification.cnAdded);
			Changed();
		}

		internal void RemoveItem(TCollectionItem Item)
		{
			Notify(Item, TCollectionNotification.cnExtracting);
			FItems.Remove(Item);
			Item.FCollection = null;
			Changed();
		}

		internal void MoveItem(TCollectionItem Item, int NewIndex)
		{
			FItems.Remove(Item);
			// An index outside the list is clamped to its ends here, where VCL's
			// TCollectionItem.SetIndex moves the item with TList.Move, which raises EListError for
			// it; the item is removed first, so the upper bound is the count without it, and
			// Changed runs even when the index stays the same.
			FItems.Insert(Math.Max(0, Math.Min(NewIndex, FItems.Count)), Item);
			Changed();
		}

		protected internal virtual void Notify(TCollectionItem Item, TCollectionNotification Action) { }

		public virtual void Clear()
		{
			BeginUpdate();
			try { while (FItems.Count > 0) TObjectHelper.Free(FItems[FItems.Count - 1]); }
			finally { EndUpdate(); }
		}

		public virtual void BeginUpdate() { FUpdateCount++; }
		public virtual void EndUpdate() { FUpdateCount--; Changed(); }
		protected internal int UpdateCount { get { return FUpdateCount; } }

		protected internal void Changed() { if (FUpdateCount == 0) Update(null); }
		protected internal virtual void Update(TCollectionItem Item) { }

		public virtual void Assign(MarshalByRefObject Source)
		{
			TCollection S = Source as TCollection;
			if (S == null) { TPersistentHelper.Assign(this, Source); return; }
			BeginUpdate();
			try
			{
				Clear();
				foreach (TCollectionItem I in S.FItems) Add().Assign(I);
			}
			finally { EndUpdate(); }
		}

		protected internal virtual void AssignTo(MarshalByRefObject Dest) { TPersistentHelper.AssignTo(this, Dest); }
		void IPersistent.AssignTo(MarshalByRefObject Dest) { AssignTo(Dest); }
		protected internal virtual void DefineProperties(TFiler Filer) { }
		void IPersistent.DefineProperties(TFiler Filer) { DefineProperties(Filer); }
		protected internal virtual MarshalByRefObject GetOwner() { return null; }
		MarshalByRefObject IPersistent.GetOwner() { return GetOwner(); }

		public IEnumerator GetEnumerator() { return FItems.GetEnumerator(); }
		public virtual void Dispose() { Destroy(); }
		public virtual void Destroy()
		{
			if (!Disposed_)
			{
				FUpdateCount = 1;
				Clear();
				Disposed_ = true;
			}
		}
	}

	public enum TCollectionNotification : byte { cnAdded, cnExtracting }

	/// <summary>A collection that knows its owner, as a published property of a component.</summary>
	public class TOwnedCollection : TCollection
	{
		private readonly MarshalByRefObject FOwner;

		public class OwnedCollectionBase : ClassMetaType
		{
			public static readonly OwnedCollectionBase Instance = new OwnedCollectionBase();
			public OwnedCollectionBase() { FInstanceTypeHandle = typeof(TOwnedCollection).TypeHandle; }
		}

		public TOwnedCollection(MarshalByRefObject AOwner, TCollectionItem.CollectionItemClass ItemClass) : base(ItemClass) { FOwner = AOwner; }

		protected internal override MarshalByRefObject GetOwner() { return FOwner; }
	}

	/// <summary>An item with a caption and a data object, as list controls (TComboBoxEx) hold them.</summary>
	public class TListControlItem : TCollectionItem
	{
		private string FCaption = "";

		public class ListControlItemClass : TCollectionItem.CollectionItemClass
		{
			public ListControlItemClass() { FInstanceTypeHandle = typeof(TListControlItem).TypeHandle; }
		}

		public TListControlItem(TCollection Collection) : base(Collection) { }

		public string Caption { get { return FCaption; } set { FCaption = value ?? ""; Changed(false); } }
		public object Data;
		public int ImageIndex = -1;

		public override void Assign(MarshalByRefObject Source)
		{
			TListControlItem S = Source as TListControlItem;
			if (S == null) { base.Assign(Source); return; }
			Caption = S.Caption; Data = S.Data; ImageIndex = S.ImageIndex;
		}
	}

	public class TListControlItems : TOwnedCollection
	{
		public class ListControlItemsClass : OwnedCollectionBase
		{
			public new static readonly ListControlItemsClass Instance = new ListControlItemsClass();
			public static ClassMetaType Prototype;
			public ListControlItemsClass() { FInstanceTypeHandle = typeof(TListControlItems).TypeHandle; }
			public virtual object CreateInstance(MarshalByRefObject AOwner, TCollectionItem.CollectionItemClass ItemClass) { return new TListControlItems(AOwner, ItemClass); }
		}

		public TListControlItems(MarshalByRefObject AOwner, TCollectionItem.CollectionItemClass ItemClass) : base(AOwner, ItemClass) { }

		public new TListControlItem Add() { return (TListControlItem)base.Add(); }
		public new TListControlItem get_Items(int Index) { return (TListControlItem)base.get_Items(Index); }

		/// <summary>Orders the items by caption, case-insensitively; each keeps its data.</summary>
		public void Sort()
		{
			List<TCollectionItem> Sorted = new List<TCollectionItem>(FItems);
			Sorted.Sort((A, B) => string.Compare(((TListControlItem)A).Caption, ((TListControlItem)B).Caption, StringComparison.OrdinalIgnoreCase));
			FItems.Clear();
			FItems.AddRange(Sorted);
			Changed();
		}
	}
}

namespace Borland.Vcl.Units
{
	/// <summary>The unit of TListControlItems (Borland.Vcl.ListActns), named by the program's units.</summary>
	public sealed class ListActns { }
}
