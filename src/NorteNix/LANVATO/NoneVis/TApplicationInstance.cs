/*
 * Limits how many copies of a program one user runs at once, and lets a copy that is turned away
 * bring the running copies to the front. The constructor admits one component per application
 * through the unit's ThisOnce field, and Dispose clears that field. RestoreIfRunning takes the
 * lowest free one-byte lock in a per-user lock file in the temp folder. A copy that finds every
 * slot locked touches a companion restore file instead, and each copy holding a slot polls that
 * file's write time on a timer and raises its application when the time changes. GetInstanceCount
 * probes the same locks, RemoveInstance (called from Dispose) releases them, and the remaining
 * members forward component, persistence and object behaviour to the Borland helper classes.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;

namespace NorteNix.LANVATO.NoneVis
{
    [TUnitName("NorteNix.LANVATO.NoneVis.ApplicationInstance")]
    public partial class TApplicationInstance : System.ComponentModel.Component, System.IDisposable, IComponentDesign, IPersistent
    {
        /// <summary>
        /// Bit tested against the component state in Dispose; when it is set, Dispose skips giving
        /// the slot back.
        /// </summary>
        private const int ComponentStateDestroying = 16;

        /// <summary>
        /// Zero and negative values are ignored, so MaxInstances stays at least 1. For example,
        /// setting 0 after 3 leaves 3. The value bounds the slot loops in RestoreIfRunning and
        /// GetInstanceCount, so it should be set before RestoreIfRunning runs.
        /// </summary>
        internal void SetMaxInstances([In]int Value)
        {
            if (Value > 0)
                FMaxInstances = Value;
        }

        public TApplicationInstance(System.ComponentModel.Component AOwner)
        {
            // The check runs before any setup, so a second component fails without touching the
            // first one's registration.
            if (NorteNix.LANVATO.NoneVis.Units.ApplicationInstance.ThisOnce != null)
                throw new Exception("Only one copy of this component can be dropped on a application!");
            TComponentHelper.Create(this, AOwner);
            FRemoveInstance = true;
            FMaxInstances = 1;
            // Registered last, so ThisOnce stays unset if helper creation throws.
            NorteNix.LANVATO.NoneVis.Units.ApplicationInstance.ThisOnce = this;
        }

        new virtual public void Dispose()
        {
            // Disposed_ makes repeated Dispose calls no-ops, so the slot is released and the base
            // disposed only once.
            if (!Disposed_)
            {
                // Cleared first so that a new component can be created even if releasing the slot
                // fails.
                NorteNix.LANVATO.NoneVis.Units.ApplicationInstance.ThisOnce = null;
                // A slot is released only when the destroying bit is clear and FRemoveInstance is
                // true. The constructor sets FRemoveInstance to true and no shown code changes it.
                if (((int)(TComponentHelper.get_ComponentState(this)) & ComponentStateDestroying) == 0
                    && FRemoveInstance)
                    RemoveInstance();
                base.Dispose();
                Disposed_ = true;
            }
        }

        /// <summary>
        /// Reads return the stored limit. Writes go through SetMaxInstances, which rejects values
        /// below 1.
        /// </summary>
        [DefaultValue(1), Browsable(true)]
        public int MaxInstances
        {
            get { return FMaxInstances; }
            [param: In]
            set { SetMaxInstances(value); }
        }

        /// <summary>
        /// Not cached; each read probes the lock file again through GetInstanceCount.
        /// </summary>
        [Browsable(true)]
        public int InstanceCount { get { return GetInstanceCount(); } }

        [return: TComponentName()]
        protected internal string GetName()
        {
            // Naming, tagging, streaming and child handling below are forwarded to
            // TComponentHelper, which keeps the component state for this object.
            return TComponentHelper.GetName(this);
        }

        [return: TComponentName()]
        public string get_Name() { return GetName(); }

        protected internal virtual void SetName([In][TComponentName()]string NewName)
        {
            TComponentHelper.SetName(this, NewName);
        }

        /// <summary>
        /// The explicit interface members call the protected virtual versions, so an override in a
        /// subclass is also what callers reach through the interface.
        /// </summary>
        void IComponentDesign.SetName(string NewName)
        {
            SetName(NewName);
        }

        public void set_Name([In][TComponentName()]string NewName) { SetName(NewName); }

        public bool stored_Name()
        {
            return TComponentHelper.stored_Name(this);
        }

        [return: Variant()]
        protected internal object GetTag()
        {
            return TComponentHelper.GetTag(this);
        }

        [Variant()]
        [Browsable(true)]
        public object Tag
        {
            [return: Variant()]
            get { return GetTag(); }
            [param: Variant()]
            set { SetTag(value); }
        }

        protected internal void SetTag([Variant()]object Value)
        {
            TComponentHelper.SetTag(this, Value);
        }

        protected internal void ChangeName([In][TComponentName()]string NewName)
        {
            TComponentHelper.ChangeName(this, NewName);
        }

        protected internal virtual void DefineProperties(Borland.Vcl.TFiler Filer)
        {
            TComponentHelper.DefineProperties(this, Filer);
        }

        void IPersistent.DefineProperties(Borland.Vcl.TFiler Filer) 
        {
            DefineProperties(Filer);
        }

        protected internal virtual void GetChildren(Borland.Vcl.TGetChildProc Proc, System.ComponentModel.Component Root)
        {
            TComponentHelper.GetChildren(this, Proc, Root);
        }

        void IComponentDesign.GetChildren(Borland.Vcl.TGetChildProc Proc, System.ComponentModel.Component Root)
        {
            GetChildren(Proc, Root);
        }

        protected internal virtual System.ComponentModel.Component GetChildOwner()
        {
            return TComponentHelper.GetChildOwner(this);
        }

        System.ComponentModel.Component IComponentDesign.GetChildOwner()
        {
            return GetChildOwner();
        }

        protected internal virtual System.ComponentModel.Component GetChildParent()
        {
            return TComponentHelper.GetChildParent(this);
        }

        System.ComponentModel.Component IComponentDesign.GetChildParent() 
        {
            return GetChildParent();
        }

        protected internal virtual System.MarshalByRefObject GetOwner()
        {
            return TComponentHelper.GetOwner(this);
        }

        System.MarshalByRefObject IPersistent.GetOwner()
        {
            return GetOwner();
        }

        protected internal Borland.Vcl.TComponentSite GetSiteObject()
        {
            return TComponentHelper.GetSiteObject(this);
        }

        protected internal void HandleDisposed(System.Object Sender, System.EventArgs Args)
        {
            TComponentHelper.HandleDisposed(this, Sender, Args);
        }

        /// <summary>
        /// Lifecycle notifications (Loaded, Notification, PaletteCreated, ReadState, Updating,
        /// Updated) hold no logic of their own here.
        /// </summary>
        protected internal virtual void Loaded()
        {
            TComponentHelper.Loaded(this);
        }

        void IComponentDesign.Loaded()
        {
            Loaded();
        }

        protected internal virtual void Notification(System.ComponentModel.Component AComponent, Borland.Vcl.TOperation Operation)
        {
            TComponentHelper.Notification(this, AComponent, Operation);
        }

        void IComponentDesign.Notification(System.ComponentModel.Component AComponent, Borland.Vcl.TOperation Operation)
        {
            Notification(AComponent, Operation);
        }

        protected internal virtual void PaletteCreated()
        {
            TComponentHelper.PaletteCreated(this);
        }

        void IComponentDesign.PaletteCreated()
        {
            PaletteCreated();
        }

        protected internal virtual void ReadState(Borland.Vcl.TReader Reader)
        {
            TComponentHelper.ReadState(this, Reader);
        }

        void IComponentDesign.ReadState(Borland.Vcl.TReader Reader)
        {
            ReadState(Reader);
        }

        protected internal void SetAncestor(System.Boolean Value)
        {
            TComponentHelper.SetAncestor(this, Value);
        }

        protected internal void SetDesigning(System.Boolean Value, [DefaultParameterValue(true)]System.Boolean SetChildren)
        {
            TComponentHelper.SetDesigning(this, Value, SetChildren);
        }

        protected internal void SetInline(System.Boolean Value)
        {
            TComponentHelper.SetInline(this, Value);
        }

        protected internal void SetDesignInstance(System.Boolean Value)
        {
            TComponentHelper.SetDesignInstance(this, Value);
        }

        protected internal virtual void SetChildOrder(System.ComponentModel.Component Child, System.Int32 Order)
        {
            TComponentHelper.SetChildOrder(this, Child, Order);
        }

        void IComponentDesign.SetChildOrder(System.ComponentModel.Component Child, System.Int32 Order)
        {
            SetChildOrder(Child, Order);
        }

        protected internal virtual void Updating()
        {
            TComponentHelper.Updating(this);
        }

        void IComponentDesign.Updating()
        {
            Updating();
        }

        protected internal virtual void Updated()
        {
            TComponentHelper.Updated(this);
        }

        void IComponentDesign.Updated()
        {
            Updated();
        }

        /// <summary>
        /// The Validate methods let the helper check a rename, container or insert; any rejection
        /// comes from the helper.
        /// </summary>
        protected internal virtual void ValidateRename(System.ComponentModel.Component AComponent, [In]System.String CurName, [In]System.String NewName)
        {
            TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        }

        void IComponentDesign.ValidateRename(System.ComponentModel.Component AComponent, System.String CurName, System.String NewName)
        {
            ValidateRename(AComponent, CurName, NewName);
        }

        protected internal virtual void ValidateContainer(System.ComponentModel.Component AComponent)
        {
            TComponentHelper.ValidateContainer(this, AComponent);
        }

        void IComponentDesign.ValidateContainer(System.ComponentModel.Component AComponent)
        {
            ValidateContainer(AComponent);
        }

        protected internal virtual void ValidateInsert(System.ComponentModel.Component AComponent)
        {
            TComponentHelper.ValidateInsert(this, AComponent);
        }

        void IComponentDesign.ValidateInsert(System.ComponentModel.Component AComponent)
        {
            ValidateInsert(AComponent);
        }

        protected internal virtual void WriteState(Borland.Vcl.TWriter Writer)
        {
            TComponentHelper.WriteState(this, Writer);
        }

        void IComponentDesign.WriteState(Borland.Vcl.TWriter Writer)
        {
            WriteState(Writer);
        }

        /// <summary>
        /// The public component operations from here down pass this instance to TComponentHelper
        /// unchanged.
        /// </summary>
        public void DestroyComponents()
        {
            TComponentHelper.DestroyComponents(this);
        }

        public void Destroying()
        {
            TComponentHelper.Destroying(this);
        }

        public virtual bool ExecuteAction(Borland.Vcl.TBasicAction Action)
        {
            return TComponentHelper.ExecuteAction(this, Action);
        }

        public System.ComponentModel.Component FindComponent([In]string AName)
        {
            return TComponentHelper.FindComponent(this, AName);
        }

        public void FreeNotification(System.ComponentModel.Component AComponent)
        {
            TComponentHelper.FreeNotification(this, AComponent);
        }

        public void RemoveFreeNotification(System.ComponentModel.Component AComponent)
        {
            TComponentHelper.RemoveFreeNotification(this, AComponent);
        }

        public Borland.Vcl.TComponentEnumerator GetEnumerator()
        {
            return TComponentHelper.GetEnumerator(this);
        }

        public virtual System.ComponentModel.Component GetParentComponent()
        {
            return TComponentHelper.GetParentComponent(this);
        }

        public virtual string GetNamePath()
        {
            return TComponentHelper.GetNamePath(this);
        }

        public virtual bool HasParent()
        {
            return TComponentHelper.HasParent(this);
        }

        public void InsertComponent(System.ComponentModel.Component AComponent)
        {
            TComponentHelper.InsertComponent(this, AComponent);
        }

        public void RemoveComponent(System.ComponentModel.Component AComponent)
        {
            TComponentHelper.RemoveComponent(this, AComponent);
        }

        public virtual void SetParentComponent(System.ComponentModel.Component Value)
        {
            TComponentHelper.SetParentComponent(this, Value);
        }

        public void SetSubComponent(bool IsSubComponent)
        {
            TComponentHelper.SetSubComponent(this, IsSubComponent);
        }

        public virtual bool UpdateAction(Borland.Vcl.TBasicAction Action)
        {
            return TComponentHelper.UpdateAction(this, Action);
        }

        public bool IsImplementorOf([In][IInterface]object I)
        {
            return TComponentHelper.IsImplementorOf(this, I);
        }

        public bool ReferenceInterface([In][IInterface]object I, Borland.Vcl.TOperation Operation)
        {
            return TComponentHelper.ReferenceInterface(this, I, Operation);
        }

        /// <summary>
        /// Static helpers act on any component passed in, not on this instance.
        /// </summary>
        public static void ChangeComponentName(System.ComponentModel.Component Instance, [In]string NewName)
        {
            TComponentHelper.ChangeComponentName(Instance, NewName);
        }

        public static void SetComponentParent(System.ComponentModel.Component Instance, System.ComponentModel.Component Parent)
        {
            TComponentHelper.SetComponentParent(Instance, Parent);
        }

        /// <summary>
        /// AssignTo, Assign and GetRootDesigner go to TPersistentHelper instead of
        /// TComponentHelper.
        /// </summary>
        protected internal virtual void AssignTo(System.MarshalByRefObject Dest)
        {
            TPersistentHelper.AssignTo(this, Dest);
        }

        void IPersistent.AssignTo(System.MarshalByRefObject Dest)
        {
            AssignTo(Dest);
        }

        public virtual void Assign(System.MarshalByRefObject Source)
        {
            TPersistentHelper.Assign(this, Source);
        }

        public virtual Borland.Vcl.IDesignerNotify GetRootDesigner()
        {
            return TPersistentHelper.GetRootDesigner(this);
        }

        /// <summary>
        /// The object and class-reference helpers below go to TObjectHelper; the class functions
        /// take a ClassReference in place of a Self object.
        /// </summary>
        public void Free()
        {
            TObjectHelper.Free(this);
        }

        [return: TAliasType(typeof(ClassMetaType))]
        public ClassMetaType ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        [TMethod(TMethodKind.mkClassFunction)]
        public static string ClassName(ClassReference Self)
        {
            return TObjectHelper.ClassName(Self);
        }

        [TMethod(TMethodKind.mkClassFunction)]
        public static bool ClassNameIs(ClassReference Self, [In]string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }

        [TMethod(TMethodKind.mkClassFunction)]
        [return: TAliasType(typeof(ClassMetaType))]
        public static ClassMetaType ClassParent(ClassReference Self)
        {
            return TObjectHelper.ClassParent(Self);
        }

        [TMethod(TMethodKind.mkClassFunction)]
        public static Type ClassInfo(ClassReference Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }

        [TMethod(TMethodKind.mkClassFunction)]
        public static bool InheritsFrom(ClassReference Self, ClassMetaType AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }

        [TMethod(TMethodKind.mkClassFunction)]
        public static System.Reflection.MemberInfo MethodAddress(ClassReference Self, [In]string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }

        [TMethod(TMethodKind.mkClassFunction)]
        public static string MethodName(ClassReference Self, System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }

        public object FieldAddress([In]string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref System.Object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Set by Dispose after the first full run; checked to keep later calls from repeating
        /// release and base disposal.
        /// </summary>
        protected internal bool Disposed_;

        /// <summary>
        /// Number of lock slots, and so of copies, allowed. The constructor starts it at 1.
        /// </summary>
        private int FMaxInstances;

        private bool FRemoveInstance;

        /// <summary>
        /// A running copy holds a lock on its own byte of this per-user file, one byte per allowed
        /// copy. The lock goes with the process however it ends.
        /// </summary>
        private System.IO.FileStream FInstanceFile;

        /// <summary>
        /// Index of the byte this copy has locked. -1 means none, which never matches a loop index
        /// in GetInstanceCount.
        /// </summary>
        private int FInstanceSlot = -1;

        /// <summary>
        /// Created with this component as owner only after a slot is taken, so it is non-null
        /// exactly while FInstanceFile is.
        /// </summary>
        private Borland.Vcl.TTimer FRestoreTimer;

        /// <summary>
        /// Last restore-file write time this copy has acted on; the timer compares against it to
        /// spot a new request.
        /// </summary>
        private System.DateTime FRestoreStamp;

        private static string InstanceFileName(string Extension)
        {
            // Combines the temp folder, the executable's file name without its extension, the user
            // name and the given extension. An executable named Tool.exe run by user u1 gets
            // Tool.u1.lock and Tool.u1.restore, so different programs and users never share slots.
            return System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetFileNameWithoutExtension(Borland.Vcl.Units.Forms.Application.ExeName) + "." + System.Environment.UserName + Extension);
        }

        /// <summary>
        /// Takes a free slot and returns false. When MaxInstances copies already run, it asks them
        /// to come forward, by touching the restore file they watch, and returns true.
        /// </summary>
        public bool RestoreIfRunning()
        {
            // FileShare.ReadWrite lets every copy open the file at the same time; the byte-range
            // locks, not the sharing mode, do the counting. OpenOrCreate makes the first copy
            // create it.
            FInstanceFile = new System.IO.FileStream(InstanceFileName(".lock"), System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite);
            // Slots are tried from 0 upward, so the lowest free one is taken. With MaxInstances 2
            // and slot 0 held elsewhere, this copy gets slot 1.
            for (int Slot = 0; Slot < FMaxInstances; Slot++)
            {
                try
                {
                    // Another process's lock on the byte raises IOException. Locking beyond the
                    // end of the file is allowed, so the file can stay empty.
                    FInstanceFile.Lock(Slot, 1);
                }
                catch (System.IO.IOException)
                {
                    continue;
                }
                FInstanceSlot = Slot;
                // The current restore time is recorded before polling starts, so a touch made
                // before this copy ran does not raise it. A missing file yields a fixed value
                // rather than an exception, and a later write changes it.
                FRestoreStamp = System.IO.File.GetLastWriteTimeUtc(InstanceFileName(".restore"));
                FRestoreTimer = new Borland.Vcl.TTimer(this);
                // The restore file is polled every half second, so a request is seen within about
                // that time.
                FRestoreTimer.Interval = 500;
                FRestoreTimer.OnTimer = new Borland.Vcl.TNotifyEvent(RestoreTimerTimer);
                return false;
            }
            // No slot was free. The handle is closed because it holds no lock and nothing else
            // reads it.
            FInstanceFile.Dispose();
            FInstanceFile = null;
            // Only the file's write time matters to the watchers; the text written just forces an
            // update.
            System.IO.File.WriteAllText(InstanceFileName(".restore"), System.DateTime.Now.ToString());
            return true;
        }

        private void RestoreTimerTimer(object Sender)
        {
            // Any change, earlier or later, counts as a new request. The stamp is updated so one
            // touch raises the application once.
            System.DateTime Stamp = System.IO.File.GetLastWriteTimeUtc(InstanceFileName(".restore"));
            if (Stamp != FRestoreStamp)
            {
                FRestoreStamp = Stamp;
                Borland.Vcl.Units.Forms.Application.BringToFront();
            }
        }

        /// <summary>
        /// Counts the slots held, this copy's included.
        /// </summary>
        public int GetInstanceCount()
        {
            int Count = 0;
            // The same file handle is used for probing: closing another handle to the file would
            // drop this process's lock.
            System.IO.FileStream F = FInstanceFile ?? new System.IO.FileStream(InstanceFileName(".lock"), System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite);
            for (int Slot = 0; Slot < FMaxInstances; Slot++)
            {
                // This copy's own slot is counted without probing, because locking a byte the same
                // handle already holds would also fail and could not be told apart.
                if (Slot == FInstanceSlot)
                {
                    Count++;
                    continue;
                }
                try
                {
                    // A probe that succeeds means the byte is free; it is unlocked at once so the
                    // probe never holds a slot.
                    F.Lock(Slot, 1);
                    F.Unlock(Slot, 1);
                }
                catch (System.IO.IOException)
                {
                    // IOException means some other copy holds this slot. With MaxInstances 3, this
                    // copy on slot 0 and another on slot 2, the count is 2.
                    Count++;
                }
            }
            // Only the temporary handle opened when this copy holds no slot is closed; the
            // slot-holding handle stays open.
            if (F != FInstanceFile)
                F.Dispose();
            return Count;
        }

        /// <summary>
        /// Gives this copy's slot back.
        /// </summary>
        public void RemoveInstance()
        {
            // Doing nothing when no slot is held makes repeated calls, and calls after a failed
            // RestoreIfRunning, harmless.
            if (FInstanceFile != null)
            {
                // The timer is freed first so it cannot poll or raise the application after the
                // slot is gone.
                FRestoreTimer.Free();
                // The byte is unlocked before the handle closes; resetting the fields afterwards
                // lets GetInstanceCount probe every slot again.
                FInstanceFile.Unlock(FInstanceSlot, 1);
                FInstanceFile.Dispose();
                FInstanceFile = null;
                FInstanceSlot = -1;
            }
        }

        [ComVisible(false)]
        [CLSCompliant(false)]
        public class ClassReference : ClassMetaType
        {
            public static ClassReference Instance;
            /// <summary>
            /// Each reference records this component's type handle, which the class-function
            /// helpers receive as Self.
            /// </summary>
            public ClassReference() { FInstanceTypeHandle = typeof(TApplicationInstance).TypeHandle; }
            /// <summary>
            /// The static constructor creates the shared reference Instance. It also forces the
            /// component's static constructor to run, which in turn initializes the unit class.
            /// </summary>
            static ClassReference()
            {
                Instance = new ClassReference();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(TApplicationInstance).TypeHandle);
            }
            /// <summary>
            /// Goes through the public constructor, so the one-component-per-application check also
            /// applies to instances made from the class reference.
            /// </summary>
            public virtual object CreateInstance(System.ComponentModel.Component AOwner)
            {
                return new TApplicationInstance(AOwner);
            }

            /// <summary>
            /// Registry updates are handled entirely by TComponentHelper with this class reference.
            /// </summary>
            protected internal virtual void UpdateRegistry(bool Register, [In]string ClassID, [In]string ProgID)
            {
                TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
            }
        }

        static TApplicationInstance()
        {
            // Force a reference to the unit class to ensure the unit is initialized.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                typeof(NorteNix.LANVATO.NoneVis.Units.ApplicationInstance).TypeHandle);
        }
    }

    /// <summary>
    /// The record of the running copies that the unit points to; nothing here reads its fields.
    /// </summary>
    public struct TInstanceInfo
    {
    }
}
