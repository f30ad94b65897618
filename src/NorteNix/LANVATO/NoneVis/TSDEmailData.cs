/*
 * Holds the recipient name and address, sender name, subject line and a preview flag for an email
 * as browsable properties, each of whose setters passes through an internal Set method into a
 * field. Persistence, assignment and object-identity calls are forwarded to TPersistentHelper or
 * TObjectHelper, passing either this instance or the nested metaclass. The metaclass keeps one
 * shared instance and can build new objects through CreateInstance. Static constructors make the
 * ErrorReportSystem unit class, and, from the metaclass, the outer type, run their class
 * constructors first.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Borland.Delphi;
using Borland.Vcl;

namespace NorteNix.LANVATO.NoneVis
{
    [TUnitName("NorteNix.LANVATO.NoneVis.ErrorReportSystem")]
    public partial class TSDEmailData : System.MarshalByRefObject, IPersistent
    {
        /// <summary>
        /// The constructor does not assign these strings, so they stay null until a setter runs.
        /// </summary>
        internal string FTargetName, FTargetAddr, FSenderName, FMsgSubject;
        internal bool FPreviewMsg;
        /// <summary>
        /// Each setter stores its value as given, with no check, so null, empty or duplicate text
        /// is kept unchanged; the public properties reach these fields only through these methods.
        /// </summary>
        internal void SetMsgSubject([System.Runtime.InteropServices.In] string Value)
        {
            this.FMsgSubject = Value;
        }
        internal void SetPreviewMsg([System.Runtime.InteropServices.In] bool Value)
        {
            this.FPreviewMsg = Value;
        }
        internal void SetSenderName([System.Runtime.InteropServices.In] string Value)
        {
            this.FSenderName = Value;
        }
        internal void SetTargetAddr([System.Runtime.InteropServices.In] string Value)
        {
            this.FTargetAddr = Value;
        }
        internal void SetTargetName([System.Runtime.InteropServices.In] string Value)
        {
            this.FTargetName = Value;
        }
        public TSDEmailData()
        {
            // The helper's Create runs before any field is set, so PreviewMsg is assigned only
            // after base setup.
            TPersistentHelper.Create(this);
            // Assigned through the property, so the value goes through SetPreviewMsg like any
            // later change.
            this.PreviewMsg = false;
        }
        [Browsable(true)]
        public string TargetName
        {
            get
            {
                string Result = this.FTargetName;
                return Result;
            }
            [param: System.Runtime.InteropServices.In]
            set
            {
                this.SetTargetName(value);
            }
        }
        [Browsable(true)]
        public string TargetAddr
        {
            get
            {
                string Result = this.FTargetAddr;
                return Result;
            }
            [param: System.Runtime.InteropServices.In]
            set
            {
                this.SetTargetAddr(value);
            }
        }
        [Browsable(true)]
        public string SenderName
        {
            get
            {
                string Result = this.FSenderName;
                return Result;
            }
            [param: System.Runtime.InteropServices.In]
            set
            {
                this.SetSenderName(value);
            }
        }
        [Browsable(true)]
        public string MsgSubject
        {
            get
            {
                string Result = this.FMsgSubject;
                return Result;
            }
            [param: System.Runtime.InteropServices.In]
            set
            {
                this.SetMsgSubject(value);
            }
        }
        /// <summary>
        /// Unlike the string properties, this one declares a default, and the constructor's false
        /// value agrees with it.
        /// </summary>
        [DefaultValue((short)0)]
        [Browsable(true)]
        public bool PreviewMsg
        {
            get
            {
                bool Result = this.FPreviewMsg;
                return Result;
            }
            [param: System.Runtime.InteropServices.In]
            set
            {
                this.SetPreviewMsg(value);
            }
        }
        /// <summary>
        /// Virtual so a subclass can override it; the explicit IPersistent version below calls this
        /// one, so an override also applies to callers that hold the interface.
        /// </summary>
        protected internal virtual void AssignTo(MarshalByRefObject Dest)
        {
            TPersistentHelper.AssignTo(this, Dest);
        }
        void IPersistent.AssignTo(MarshalByRefObject Dest)
        {
            this.AssignTo(Dest);
        }
        /// <summary>
        /// DefineProperties, GetOwner and their interface forms use the same pattern: a virtual
        /// method that calls the helper, and an explicit interface method that calls the virtual
        /// one.
        /// </summary>
        protected internal virtual void DefineProperties(TFiler Filer)
        {
            TPersistentHelper.DefineProperties(this, Filer);
        }
        void IPersistent.DefineProperties(TFiler Filer)
        {
            this.DefineProperties(Filer);
        }
        protected internal virtual MarshalByRefObject GetOwner()
        {
            return TPersistentHelper.GetOwner(this);
        }
        MarshalByRefObject IPersistent.GetOwner()
        {
            return this.GetOwner();
        }
        /// <summary>
        /// Copies from Source into this object through the helper; this instance is the target.
        /// </summary>
        public virtual void Assign(MarshalByRefObject Source)
        {
            TPersistentHelper.Assign(this, Source);
        }
        public virtual string GetNamePath()
        {
            return TPersistentHelper.GetNamePath(this);
        }
        public virtual IDesignerNotify GetRootDesigner()
        {
            return TPersistentHelper.GetRootDesigner(this);
        }
        /// <summary>
        /// Frees the instance through TObjectHelper rather than leaving it to later collection.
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
        /// <summary>
        /// These static members take the metaclass as Self instead of an instance, so class name
        /// and ancestry queries need no object.
        /// </summary>
        [TMethod(TMethodKind.StaticMethod)]
        public static string ClassName(EmailDataMeta Self)
        {
            return TObjectHelper.ClassName(Self);
        }
        [TMethod(TMethodKind.StaticMethod)]
        public static bool ClassNameIs(EmailDataMeta Self, [System.Runtime.InteropServices.In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        [TMethod(TMethodKind.StaticMethod)]
        [return: TAliasType(typeof(ClassMetaType))]
        public static ClassMetaType ClassParent(EmailDataMeta Self)
        {
            return TObjectHelper.ClassParent(Self);
        }
        [TMethod(TMethodKind.StaticMethod)]
        public static Type ClassInfo(EmailDataMeta Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }
        [TMethod(TMethodKind.StaticMethod)]
        public static bool InheritsFrom(EmailDataMeta Self, ClassMetaType AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        [TMethod(TMethodKind.StaticMethod)]
        public static System.Reflection.MemberInfo MethodAddress(EmailDataMeta Self, [System.Runtime.InteropServices.In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        [TMethod(TMethodKind.StaticMethod)]
        public static string MethodName(EmailDataMeta Self, System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }
        /// <summary>
        /// FieldAddress and Dispatch work on this instance, unlike the static metaclass queries
        /// above.
        /// </summary>
        public object FieldAddress([System.Runtime.InteropServices.In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }
        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }
        static TSDEmailData()
        {
            // RunClassConstructor runs the ErrorReportSystem class constructor at most once, so
            // that unit is initialized before this type is first used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(NorteNix.LANVATO.NoneVis.Units.ErrorReportSystem).TypeHandle);
        }
        [System.CLSCompliant(false), System.Runtime.InteropServices.ComVisible(false)]
        public partial class EmailDataMeta : ClassMetaType
        {
            /// <summary>
            /// Shared by all callers and set once by the static constructor below.
            /// </summary>
            public static EmailDataMeta Instance;
            public EmailDataMeta()
            {
                // Records which type this metaclass stands for, so the helpers can map it back to
                // TSDEmailData.
                this.FInstanceTypeHandle = typeof(TSDEmailData).TypeHandle;
            }
            static EmailDataMeta()
            {
                // Instance is created before the outer type's class constructor runs, so it is
                // already set when that constructor runs.
                Instance = new TSDEmailData.EmailDataMeta();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TSDEmailData).TypeHandle);
            }
            public virtual object CreateInstance()
            {
                // Goes through the public constructor, so each new object starts with PreviewMsg
                // false and null strings.
                object Result = new TSDEmailData();
                return Result;
            }
        }
    }
}
