/*
 * Base class for small persistent property objects that tell an owner when they change. A single
 * OnChange handler slot and the UpdateCount counter work together: BeginUpdate raises the count,
 * EndUpdate lowers it and calls the handler once the count is zero. Changes made between matched
 * calls therefore produce one notification. Assign and AssignTo copy the handler between instances
 * inside such a bracket and pass other kinds of object to TPersistentHelper. The remaining members
 * forward IPersistent and Delphi class-reference queries to TPersistentHelper and TObjectHelper,
 * with MiniPropertyClass as the root metaclass.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;

namespace NorteNix.Core.Classes.BasicClasses
{
    [Borland.Delphi.TUnitName("NorteNix.Core.Classes.BasicClasses.MiniProperty")]
    public abstract partial class TDSMiniProperty : System.MarshalByRefObject, Borland.Vcl.IPersistent
    {
        /// <summary>
        /// A single handler, not a multicast list; each add replaces it.
        /// </summary>
        internal Borland.Vcl.TNotifyEvent FOnChange;
        /// <summary>
        /// Nesting depth of BeginUpdate calls. It is unsigned, and EndUpdate never lowers it below
        /// zero.
        /// </summary>
        protected internal uint UpdateCount;
        /// <summary>
        /// Subclasses such as TDSCustomColour set this in Dispose so that a second Dispose does
        /// nothing.
        /// </summary>
        protected internal bool Disposed_;

        /// <summary>
        /// Subclasses decide what counts as equal; TDSCustomColour compares the ARGB colour.
        /// </summary>
        public abstract bool IsEqual(NorteNix.Core.Classes.BasicClasses.TDSMiniProperty Compare);

        internal void SetOnChange([System.Runtime.InteropServices.InAttribute()]Borland.Vcl.TNotifyEvent Value)
        {
            FOnChange = Value;
        }

        /// <summary>
        /// Pushes this object's handler into a property destination. The destination's own
        /// BeginUpdate/EndUpdate means its new handler runs once if that destination was not
        /// already inside an update.
        /// </summary>
        protected internal virtual void AssignTo(System.MarshalByRefObject Dest)
        {
            if (Dest is NorteNix.Core.Classes.BasicClasses.TDSMiniProperty)
            {
                ((NorteNix.Core.Classes.BasicClasses.TDSMiniProperty)Dest).BeginUpdate();
                ((NorteNix.Core.Classes.BasicClasses.TDSMiniProperty)Dest).set_OnChange(get_OnChange());
                ((NorteNix.Core.Classes.BasicClasses.TDSMiniProperty)Dest).EndUpdate();
            }
            else
            {
                Borland.Vcl.TPersistentHelper.AssignTo(this, Dest);
            }
        }

        void Borland.Vcl.IPersistent.AssignTo(System.MarshalByRefObject Dest) => AssignTo(Dest);

        /// <summary>
        /// Does the reverse of AssignTo: it takes the source's handler. The try/finally keeps the
        /// count balanced if TPersistentHelper.Assign throws, and the final EndUpdate calls the
        /// handler just copied when this was the outermost update.
        /// </summary>
        public virtual void Assign(System.MarshalByRefObject Source)
        {
            BeginUpdate();
            try
            {
                if (Source is NorteNix.Core.Classes.BasicClasses.TDSMiniProperty)
                {
                    set_OnChange(((NorteNix.Core.Classes.BasicClasses.TDSMiniProperty)Source).get_OnChange());
                }
                else
                {
                    Borland.Vcl.TPersistentHelper.Assign(this, Source);
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// UpdateCount starts at zero, so an EndUpdate with no outer BeginUpdate raises OnChange at
        /// once.
        /// </summary>
        public TDSMiniProperty()
        {
            Borland.Vcl.TPersistentHelper.Create(this);
            UpdateCount = 0;
        }

        /// <summary>
        /// Each call needs a matching EndUpdate, or the count never returns to zero and OnChange
        /// stays silent.
        /// </summary>
        public virtual void BeginUpdate()
        {
            UpdateCount = UpdateCount + 1;
        }

        [System.CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public partial class MiniPropertyClass : Borland.Delphi.ClassMetaType
        {
            /// <summary>
            /// Root metaclass. It sets no FClassParent, which ends the chain that subclass
            /// metaclasses build.
            /// </summary>
            public static MiniPropertyClass Prototype;

            public MiniPropertyClass()
            {
                FInstanceTypeHandle = typeof(TDSMiniProperty).TypeHandle;
            }

            static MiniPropertyClass()
            {
                Prototype = new TDSMiniProperty.MiniPropertyClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TDSMiniProperty).TypeHandle);
            }


            /// <summary>
            /// Returns null because the abstract class cannot be built; subclass metaclasses
            /// override this.
            /// </summary>
            public virtual object CreateInstance() => null;
        }

        /// <summary>
        /// The guard keeps the unsigned count from wrapping below zero, so an unmatched EndUpdate
        /// at zero still raises OnChange. Example: Begin, Begin, End, End calls the handler once,
        /// after the second End.
        /// </summary>
        public virtual void EndUpdate()
        {
            if (UpdateCount > 0)
            {
                UpdateCount = UpdateCount - 1;
            }
            if (FOnChange != null && UpdateCount == 0)
            {
                FOnChange(this);
            }
        }

        /// <summary>
        /// Synchronized locks on this instance, so the get, set, add and remove accessors never run
        /// at the same time on one object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public Borland.Vcl.TNotifyEvent get_OnChange()
        {
            var Result = FOnChange;
            return Result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_OnChange([System.Runtime.InteropServices.InAttribute()]Borland.Vcl.TNotifyEvent Value)
        {
            SetOnChange(Value);
        }

        [System.ComponentModel.Browsable(false)]
        public event Borland.Vcl.TNotifyEvent OnChange
        {
            // add replaces any current handler instead of combining with it.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add => set_OnChange(value);
            // remove clears the slot only when given the handler now stored; any other delegate
            // leaves it in place.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                if (get_OnChange() == value)
                {
                    set_OnChange(null);
                }
            }
        }

        protected internal virtual void DefineProperties(Borland.Vcl.TFiler Filer)
        {
            Borland.Vcl.TPersistentHelper.DefineProperties(this, Filer);
        }

        void Borland.Vcl.IPersistent.DefineProperties(Borland.Vcl.TFiler Filer) => DefineProperties(Filer);

        protected internal virtual System.MarshalByRefObject GetOwner()
        {
            var Result = Borland.Vcl.TPersistentHelper.GetOwner(this);
            return Result;
        }

        System.MarshalByRefObject Borland.Vcl.IPersistent.GetOwner()
        {
            var Result = GetOwner();
            return Result;
        }

        public virtual string GetNamePath()
        {
            var Result = Borland.Vcl.TPersistentHelper.GetNamePath(this);
            return Result;
        }

        public virtual Borland.Vcl.IDesignerNotify GetRootDesigner()
        {
            var Result = Borland.Vcl.TPersistentHelper.GetRootDesigner(this);
            return Result;
        }

        public void Free()
        {
            Borland.Delphi.TObjectHelper.Free(this);
        }

        [return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.ClassMetaType))]
        public Borland.Delphi.ClassMetaType ClassType()
        {
            var Result = Borland.Delphi.TObjectHelper.ClassType(this);
            return Result;
        }

        /// <summary>
        /// Delphi class methods are written as static methods that take the metaclass as Self, and
        /// each forwards to TObjectHelper.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(4u)]
        public static string ClassName(NorteNix.Core.Classes.BasicClasses.TDSMiniProperty.MiniPropertyClass Self)
        {
            var Result = Borland.Delphi.TObjectHelper.ClassName(Self);
            return Result;
        }

        [Borland.Delphi.TMethodAttribute(4u)]
        public static bool ClassNameIs(NorteNix.Core.Classes.BasicClasses.TDSMiniProperty.MiniPropertyClass Self, [System.Runtime.InteropServices.InAttribute()] string Name)
        {
            var Result = Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
            return Result;
        }

        [Borland.Delphi.TMethodAttribute(4u)]
        [return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.ClassMetaType))]
        public static Borland.Delphi.ClassMetaType ClassParent(NorteNix.Core.Classes.BasicClasses.TDSMiniProperty.MiniPropertyClass Self)
        {
            var Result = Borland.Delphi.TObjectHelper.ClassParent(Self);
            return Result;
        }

        [Borland.Delphi.TMethodAttribute(4u)]
        public static System.Type ClassInfo(NorteNix.Core.Classes.BasicClasses.TDSMiniProperty.MiniPropertyClass Self)
        {
            var Result = Borland.Delphi.TObjectHelper.ClassInfo(Self);
            return Result;
        }

        [Borland.Delphi.TMethodAttribute(4u)]
        public static bool InheritsFrom(NorteNix.Core.Classes.BasicClasses.TDSMiniProperty.MiniPropertyClass Self, Borland.Delphi.ClassMetaType AClass)
        {
            var Result = Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
            return Result;
        }

        [Borland.Delphi.TMethodAttribute(4u)]
        public static System.Reflection.MemberInfo MethodAddress(NorteNix.Core.Classes.BasicClasses.TDSMiniProperty.MiniPropertyClass Self, [System.Runtime.InteropServices.InAttribute()] string AName)
        {
            var Result = Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
            return Result;
        }

        [Borland.Delphi.TMethodAttribute(4u)]
        public static string MethodName(NorteNix.Core.Classes.BasicClasses.TDSMiniProperty.MiniPropertyClass Self, System.Reflection.MemberInfo ACode)
        {
            var Result = Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
            return Result;
        }

        /// <summary>
        /// Instance-side field lookup and message dispatch likewise forward to TObjectHelper.
        /// </summary>
        public object FieldAddress([System.Runtime.InteropServices.InAttribute()] string AName)
        {
            var Result = Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
            return Result;
        }

        public void Dispatch(ref object Message)
        {
            Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
        }
        /// <summary>
        /// Runs the MiniProperty unit type's class constructor before first use.
        /// </summary>
        static TDSMiniProperty()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Classes.BasicClasses.Units.MiniProperty).TypeHandle);
        }

    }
}
