/*
 * Provides a component base whose changes are batched by a nesting counter. BeginUpdate raises
 * UpdateCount, and EndUpdate lowers it and calls the single OnChange handler only when the count
 * is back at zero. Assign and the stream and file helpers work on top of that counter and VCL
 * component streaming. Most other members pass this instance to TComponentHelper,
 * TPersistentHelper or TObjectHelper. The explicit IComponentDesign and IPersistent members call
 * the virtual protected ones, so a subclass override also applies to calls made through those
 * interfaces. The nested PropertyClass is the metaclass that creates instances.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;

namespace NorteNix.Core.Classes.ComplexClasses {
  [TUnitName("NorteNix.Core.Classes.ComplexClasses.DSProperty")]
  public partial class TDSProperty : Component, Borland.Vcl.IComponentDesign, Borland.Vcl.IPersistent {
    /// <summary>
    /// Container created in InitializeComponent during construction.
    /// </summary>
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Holds at most one handler. Assigning through set_OnChange or the event's add accessor
    /// replaces any earlier handler.
    /// </summary>
    internal TNotifyEvent FOnChange;
    /// <summary>
    /// Nesting depth of open BeginUpdate calls. Change notification is held back while it is above
    /// zero.
    /// </summary>
    protected internal uint UpdateCount;
    /// <summary>
    /// Set by subclass Dispose methods so that their cleanup runs only once.
    /// </summary>
    protected internal bool Disposed_;

    /// <summary>
    /// Builds an instance without an owner by passing null to the owner constructor.
    /// </summary>
    public TDSProperty() : this(null) {
    }

    private void InitializeComponent() {
      this.components = (System.ComponentModel.IContainer) new System.ComponentModel.Container();
    }

    internal void SetOnChange([In] TNotifyEvent Value) {
      this.FOnChange = Value;
    }

    protected internal virtual void SubPrpertyChange([In] object Sender) {
    }

    /// <summary>
    /// Runs inside an update pair, so OnChange fires once at the end, and only if no outer update
    /// was already open.
    /// </summary>
    public virtual void Assign([In] MarshalByRefObject Source) {
      this.BeginUpdate();
      try {
        if (Source is TDSProperty) {
          // Only the change handler is copied. Because it is copied before EndUpdate runs, that
          // EndUpdate already calls the source's handler, with this instance as the sender.
          this.set_OnChange((Source as TDSProperty).get_OnChange());
        }
        else {
          // Sources that are not TDSProperty go to the generic persistent Assign.
          TPersistentHelper.Assign((MarshalByRefObject) this, Source);
        }
      }
      finally {
        this.EndUpdate();
      }
    }

    /// <summary>
    /// TComponentHelper.Create sets up the component with its owner before the container is built
    /// and the update counter is reset.
    /// </summary>
    public TDSProperty(Component AOwner) {
      TComponentHelper.Create((Component) this, AOwner);
      this.InitializeComponent();
      this.UpdateCount = 0;
    }

    /// <summary>
    /// Calls must be paired with EndUpdate. Otherwise the count stays above zero and OnChange never
    /// fires again.
    /// </summary>
    public virtual void BeginUpdate() {
      this.UpdateCount = this.UpdateCount + 1;
    }

    public virtual void EndUpdate() {
      // The count stops at zero. An unmatched EndUpdate does not wrap the unsigned value around.
      if (this.UpdateCount > 0) {
        this.UpdateCount = this.UpdateCount - 1;
      }
      // The count is tested after the decrement. Starting from 2, the first EndUpdate gives 1 and
      // stays silent, and the second gives 0 and calls the handler. An extra EndUpdate at 0 keeps
      // the count at 0 and calls the handler again.
      if (this.FOnChange != null && this.UpdateCount == 0) {
        this.FOnChange((object) this);
      }
    }

    /// <summary>
    /// A null stream is ignored without an error.
    /// </summary>
    public virtual void SaveComponentResToStream(TStream Stream, [DefaultParameterValue(true)] bool FromStart) {
      if (Stream != null) {
        if (FromStart) {
          // When FromStart is true, writing begins at offset 0 and overwrites from the start. When
          // it is false, writing begins at the stream's current position.
          Stream.Position = 0;
        }
        // Writes this component with VCL component streaming. LoadComponentResFromStream reads
        // that format back.
        Stream.WriteComponent((Component) this);
      }
    }

    public virtual void SaveComponentResToFile([In] string FileName) {
      // fmCreate creates the file, or empties it when it already exists. The stream is freed in
      // the finally block even if writing fails.
      TFileStream fileStream = new TFileStream(FileName, Borland.Vcl.Units.Classes.fmCreate);
      try {
        this.SaveComponentResToStream((TStream) fileStream, true);
      }
      finally {
        fileStream.Free();
      }
    }

    /// <summary>
    /// Mirrors SaveComponentResToStream: a null stream is ignored, and FromStart moves reading back
    /// to offset 0.
    /// </summary>
    public virtual void LoadComponentResFromStream(TStream Stream, [DefaultParameterValue(true)] bool FromStart) {
      if (Stream != null) {
        if (FromStart) {
          Stream.Position = 0;
        }
        // Reads the stored properties into this existing instance instead of creating a new one.
        Stream.ReadComponent((Component) this);
      }
    }

    /// <summary>
    /// Opens the file and reads from its start. The stream is freed in the finally block even if
    /// reading fails.
    /// </summary>
    public virtual void LoadComponentResFromFile([In] string FileName) {
      TFileStream fileStream = new TFileStream(FileName, (ushort) 0);
      try {
        this.LoadComponentResFromStream((TStream) fileStream, true);
      }
      finally {
        fileStream.Free();
      }
    }

    /// <summary>
    /// Synchronized locks on this instance, so reads and writes of the handler through these
    /// accessors do not overlap.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TNotifyEvent get_OnChange() {
      TNotifyEvent result = this.FOnChange;
      return result;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnChange([In] TNotifyEvent Value) {
      this.SetOnChange(Value);
    }

    [Browsable(false)]
    public event TNotifyEvent OnChange {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add {
        this.set_OnChange(value);
      }
      remove {
      }
    }

    /// <summary>
    /// The name is kept by the helper that holds component state, not by a field of this class.
    /// </summary>
    [return: TComponentName]
    protected internal string GetName() {
      return TComponentHelper.GetName((Component) this);
    }

    [SpecialName]
    [return: TComponentName]
    public string get_Name() {
      string result = this.GetName();
      return result;
    }

    /// <summary>
    /// Virtual, so a subclass can intercept renames. The set_Name accessor and the IComponentDesign
    /// path both arrive here.
    /// </summary>
    protected internal virtual void SetName([In] [TComponentName] string NewName) {
      TComponentHelper.SetName((Component) this, NewName);
    }

    void Borland.Vcl.IComponentDesign.SetName([In] [TComponentName] string NewName) {
      this.SetName(NewName);
    }

    [SpecialName]
    public void set_Name([In] [TComponentName] string NewName) {
      this.SetName(NewName);
    }

    /// <summary>
    /// Tells the streaming system whether Name is written out, as decided by the component helper.
    /// </summary>
    public bool stored_Name() {
      return TComponentHelper.stored_Name((Component) this);
    }

    [return: Variant]
    protected internal object GetTag() {
      return TComponentHelper.GetTag((Component) this);
    }

    /// <summary>
    /// Tag holds a variant value that is stored through the helper, like Name.
    /// </summary>
    [Variant]
    [Browsable(true)]
    public object Tag {
      [return: Variant]
      get {
        object result = this.GetTag();
        return result;
      }
      [param: Variant]
      set {
        this.SetTag(value);
      }
    }

    protected internal void SetTag([Variant] object Value) {
      TComponentHelper.SetTag((Component) this, Value);
    }

    protected internal void ChangeName([In] [TComponentName] string NewName) {
      TComponentHelper.ChangeName((Component) this, NewName);
    }

    /// <summary>
    /// Streaming hook. Subclasses override it to add custom stored data, and IPersistent calls it
    /// through the explicit member below.
    /// </summary>
    protected internal virtual void DefineProperties(TFiler Filer) {
      TComponentHelper.DefineProperties((Component) this, Filer);
    }

    void Borland.Vcl.IPersistent.DefineProperties(TFiler Filer) {
      this.DefineProperties(Filer);
    }

    protected internal virtual void GetChildren(TGetChildProc Proc, Component Root) {
      TComponentHelper.GetChildren((Component) this, Proc, Root);
    }

    void Borland.Vcl.IComponentDesign.GetChildren(TGetChildProc Proc, Component Root) {
      this.GetChildren(Proc, Root);
    }

    protected internal virtual Component GetChildOwner() {
      return TComponentHelper.GetChildOwner((Component) this);
    }

    Component Borland.Vcl.IComponentDesign.GetChildOwner() {
      return this.GetChildOwner();
    }

    protected internal virtual Component GetChildParent() {
      return TComponentHelper.GetChildParent((Component) this);
    }

    Component Borland.Vcl.IComponentDesign.GetChildParent() {
      return this.GetChildParent();
    }

    protected internal virtual MarshalByRefObject GetOwner() {
      return TComponentHelper.GetOwner((Component) this);
    }

    MarshalByRefObject Borland.Vcl.IPersistent.GetOwner() {
      return this.GetOwner();
    }

    protected internal TComponentSite GetSiteObject() {
      return TComponentHelper.GetSiteObject((Component) this);
    }

    protected internal void HandleDisposed([In] object Sender, [In] EventArgs Args) {
      TComponentHelper.HandleDisposed((Component) this, Sender, Args);
    }

    /// <summary>
    /// Called after the component has been read from a stream. Overrides can finish setting up
    /// state here.
    /// </summary>
    protected internal virtual void Loaded() {
      TComponentHelper.Loaded((Component) this);
    }

    void Borland.Vcl.IComponentDesign.Loaded() {
      this.Loaded();
    }

    protected internal virtual void Notification(Component AComponent, TOperation Operation) {
      TComponentHelper.Notification((Component) this, AComponent, Operation);
    }

    void Borland.Vcl.IComponentDesign.Notification(Component AComponent, TOperation Operation) {
      this.Notification(AComponent, Operation);
    }

    protected internal virtual void PaletteCreated() {
      TComponentHelper.PaletteCreated((Component) this);
    }

    void Borland.Vcl.IComponentDesign.PaletteCreated() {
      this.PaletteCreated();
    }

    /// <summary>
    /// Reading and writing state both go through these virtual hooks, so LoadComponentResFromStream
    /// and SaveComponentResToStream pick up any override.
    /// </summary>
    protected internal virtual void ReadState(TReader Reader) {
      TComponentHelper.ReadState((Component) this, Reader);
    }

    void Borland.Vcl.IComponentDesign.ReadState(TReader Reader) {
      this.ReadState(Reader);
    }

    protected internal void SetAncestor(bool Value) {
      TComponentHelper.SetAncestor((Component) this, Value);
    }

    protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)] bool SetChildren) {
      TComponentHelper.SetDesigning((Component) this, Value, SetChildren);
    }

    protected internal void SetInline(bool Value) {
      TComponentHelper.SetInline((Component) this, Value);
    }

    protected internal void SetDesignInstance(bool Value) {
      TComponentHelper.SetDesignInstance((Component) this, Value);
    }

    protected internal virtual void SetChildOrder(Component Child, int Order) {
      TComponentHelper.SetChildOrder((Component) this, Child, Order);
    }

    void Borland.Vcl.IComponentDesign.SetChildOrder(Component Child, int Order) {
      this.SetChildOrder(Child, Order);
    }

    protected internal virtual void Updating() {
      TComponentHelper.Updating((Component) this);
    }

    void Borland.Vcl.IComponentDesign.Updating() {
      this.Updating();
    }

    protected internal virtual void Updated() {
      TComponentHelper.Updated((Component) this);
    }

    void Borland.Vcl.IComponentDesign.Updated() {
      this.Updated();
    }

    protected internal virtual void ValidateRename(Component AComponent, [In] string CurName, [In] string NewName) {
      TComponentHelper.ValidateRename((Component) this, AComponent, CurName, NewName);
    }

    void Borland.Vcl.IComponentDesign.ValidateRename(Component AComponent, string CurName, string NewName) {
      this.ValidateRename(AComponent, CurName, NewName);
    }

    protected internal virtual void ValidateContainer(Component AComponent) {
      TComponentHelper.ValidateContainer((Component) this, AComponent);
    }

    void Borland.Vcl.IComponentDesign.ValidateContainer(Component AComponent) {
      this.ValidateContainer(AComponent);
    }

    protected internal virtual void ValidateInsert(Component AComponent) {
      TComponentHelper.ValidateInsert((Component) this, AComponent);
    }

    void Borland.Vcl.IComponentDesign.ValidateInsert(Component AComponent) {
      this.ValidateInsert(AComponent);
    }

    protected internal virtual void WriteState(TWriter Writer) {
      TComponentHelper.WriteState((Component) this, Writer);
    }

    void Borland.Vcl.IComponentDesign.WriteState(TWriter Writer) {
      this.WriteState(Writer);
    }

    public void DestroyComponents() {
      TComponentHelper.DestroyComponents((Component) this);
    }

    public void Destroying() {
      TComponentHelper.Destroying((Component) this);
    }

    public virtual bool ExecuteAction(TBasicAction Action) {
      return TComponentHelper.ExecuteAction((Component) this, Action);
    }

    public Component FindComponent([In] string AName) {
      return TComponentHelper.FindComponent((Component) this, AName);
    }

    public void FreeNotification(Component AComponent) {
      TComponentHelper.FreeNotification((Component) this, AComponent);
    }

    public void RemoveFreeNotification(Component AComponent) {
      TComponentHelper.RemoveFreeNotification((Component) this, AComponent);
    }

    public TComponentEnumerator GetEnumerator() {
      return TComponentHelper.GetEnumerator((Component) this);
    }

    public virtual Component GetParentComponent() {
      return TComponentHelper.GetParentComponent((Component) this);
    }

    public virtual string GetNamePath() {
      return TComponentHelper.GetNamePath((Component) this);
    }

    public virtual bool HasParent() {
      return TComponentHelper.HasParent((Component) this);
    }

    public void InsertComponent(Component AComponent) {
      TComponentHelper.InsertComponent((Component) this, AComponent);
    }

    public void RemoveComponent(Component AComponent) {
      TComponentHelper.RemoveComponent((Component) this, AComponent);
    }

    public virtual void SetParentComponent(Component Value) {
      TComponentHelper.SetParentComponent((Component) this, Value);
    }

    public void SetSubComponent(bool IsSubComponent) {
      TComponentHelper.SetSubComponent((Component) this, IsSubComponent);
    }

    public virtual bool UpdateAction(TBasicAction Action) {
      return TComponentHelper.UpdateAction((Component) this, Action);
    }

    public bool IsImplementorOf([In] [IInterface] object I) {
      return TComponentHelper.IsImplementorOf((Component) this, I);
    }

    public bool ReferenceInterface([In]  [IInterface] object I, TOperation Operation) {
      return TComponentHelper.ReferenceInterface((Component) this, I, Operation);
    }

    /// <summary>
    /// Static helpers that act on any component passed in, not on this instance.
    /// </summary>
    public static void ChangeComponentName(Component Instance, [In] string NewName) {
      TComponentHelper.ChangeComponentName(Instance, NewName);
    }

    public static void SetComponentParent(Component Instance, Component Parent) {
      TComponentHelper.SetComponentParent(Instance, Parent);
    }

    protected internal virtual void AssignTo(MarshalByRefObject Dest) {
      TPersistentHelper.AssignTo((MarshalByRefObject) this, Dest);
    }

    void Borland.Vcl.IPersistent.AssignTo(MarshalByRefObject Dest) {
      this.AssignTo(Dest);
    }

    public virtual IDesignerNotify GetRootDesigner() {
      return TPersistentHelper.GetRootDesigner((MarshalByRefObject) this);
    }

    /// <summary>
    /// Frees through TObjectHelper. Callers use this instead of Dispose, which this class does not
    /// declare.
    /// </summary>
    public void Free() {
      TObjectHelper.Free((object) this);
    }

    [return: TAliasType(typeof (ClassMetaType))]
    public ClassMetaType ClassType() {
      return TObjectHelper.ClassType((object) this);
    }

    /// <summary>
    /// Class methods take the metaclass as Self and cast it to ClassMetaType for TObjectHelper, so
    /// they answer for the class rather than for an instance.
    /// </summary>
    [TMethod(4u)]
    public static string ClassName(TDSProperty.PropertyClass Self) {
      return TObjectHelper.ClassName((ClassMetaType) Self);
    }

    [TMethod(4u)]
    public static bool ClassNameIs(TDSProperty.PropertyClass Self, [In] string Name) {
      return TObjectHelper.ClassNameIs((ClassMetaType) Self, Name);
    }

    [TMethod(4u)]
    [return: TAliasType(typeof (ClassMetaType))]
    public static ClassMetaType ClassParent(TDSProperty.PropertyClass Self) {
      return TObjectHelper.ClassParent((ClassMetaType) Self);
    }

    [TMethod(4u)]
    public static Type ClassInfo(TDSProperty.PropertyClass Self) {
      return TObjectHelper.ClassInfo((ClassMetaType) Self);
    }

    [TMethod(4u)]
    public static bool InheritsFrom(TDSProperty.PropertyClass Self, ClassMetaType AClass) {
      return TObjectHelper.InheritsFrom((ClassMetaType) Self, AClass);
    }

    [TMethod(4u)]
    public static MemberInfo MethodAddress(TDSProperty.PropertyClass Self, [In] string AName) {
      return TObjectHelper.MethodAddress((ClassMetaType) Self, AName);
    }

    [TMethod(4u)]
    public static string MethodName(TDSProperty.PropertyClass Self, MemberInfo ACode) {
      return TObjectHelper.MethodName((ClassMetaType) Self, ACode);
    }

    public object FieldAddress([In] string AName) {
      return TObjectHelper.FieldAddress((object) this, AName);
    }

    public void Dispatch(ref object Message) {
      TObjectHelper.Dispatch((object) this, ref Message);
    }

    [ComVisible(false)]
    [CLSCompliant(false)]
    public partial class PropertyClass : ClassMetaType {
      /// <summary>
      /// Shared metaclass instance for TDSProperty, created once by the static constructor.
      /// </summary>
      public static PropertyClass DSPropertyPrototype;
      public PropertyClass() {
        // Records TDSProperty as the type this metaclass stands for. This is what the ClassName
        // and InheritsFrom helpers receive when given this metaclass.
        this.FInstanceTypeHandle = typeof (TDSProperty).TypeHandle;
      }

      static PropertyClass() {
        DSPropertyPrototype = new TDSProperty.PropertyClass();
      }

      /// <summary>
      /// Creates a TDSProperty with the given owner. The parameterless overload below creates one
      /// with a null owner.
      /// </summary>
      public virtual object CreateInstance([In] Component AOwner) {
        object result = new TDSProperty(AOwner);
        return result;
      }

      public virtual object CreateInstance() {
        object result = new TDSProperty();
        return result;
      }

      /// <summary>
      /// Forwards registration with the class and program identifiers to the component helper.
      /// Register chooses between adding and removing.
      /// </summary>
      protected internal virtual void UpdateRegistry(bool Register, [In] string ClassID, [In] string ProgID) {
        TComponentHelper.UpdateRegistry((ClassMetaType) this, Register, ClassID, ProgID);
      }
    }
  }
}
