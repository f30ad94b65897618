/*
 * Holds a set of file or folder attribute flags and keeps AttributeWord, a packed bit word, in
 * step with them. Each flag property writes its field through a setter that calls BuildAttrib,
 * which rebuilds the whole word from all six flags rather than changing one bit. As a result, the
 * word is current after any property write. Persistence, naming and Delphi class queries pass to
 * TPersistentHelper and TObjectHelper, and FileAttributesClass is the metaclass. TDirConfigItems
 * is a list-control item collection with its own metaclass; everything else about it comes from
 * TListControlItems.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace NorteNix.LANVATO.NoneVis
{
    [Borland.Delphi.TUnitName("NorteNix.LANVATO.NoneVis.FolderManager")]
    public partial class TFileAttributes : System.MarshalByRefObject, System.IDisposable, Borland.Vcl.IPersistent
    {
        /// <summary>
        /// Backing fields for the six flags. Writing them directly skips BuildAttrib and leaves
        /// AttributeWord behind, which is why the constructor goes through the properties.
        /// </summary>
        internal bool FArchive;

        internal bool FHidden;

        internal bool FIndexed;

        internal bool FReadOnlyFolder;

        internal bool FSystem;

        internal bool FTemporary;

        /// <summary>
        /// Only recorded by Dispose; the class holds nothing else to release.
        /// </summary>
        protected internal bool Disposed_;

        /// <summary>
        /// The Windows file attribute bits of the flags, as BuildAttrib sums them.
        /// </summary>
        public uint AttributeWord;

        /// <summary>
        /// Starts from zero and adds a distinct power of two for each flag that applies, so the sum
        /// equals a bitwise OR and no two flags can carry into each other. A value written straight
        /// into AttributeWord is replaced on the next flag change.
        /// </summary>
        internal void BuildAttrib()
        {
            AttributeWord = 0;
            if (Archive)
            {
                AttributeWord += 32;
            }

            if (Hidden)
            {
                AttributeWord += 2;
            }

            // Inverted: this bit is added when Indexed is false, so a default object has it set.
            // With Archive true and everything else false, the word is 32 + 8192 = 8224; turning
            // Indexed on lowers it to 32.
            if (Indexed == false)
            {
                AttributeWord += 8192;
            }

            if (ReadOnlyFolder)
            {
                AttributeWord += 1;
            }

            // System here is the bool property, not the namespace. The member hides the namespace
            // inside this class, which is why namespace references here are written with global::.
            if (System)
            {
                AttributeWord += 4;
            }

            if (Temporary)
            {
                AttributeWord += 256;
            }
        }

        /// <summary>
        /// Every setter follows the same two steps in this order, because BuildAttrib reads the
        /// properties, which return the fields just written.
        /// </summary>
        internal void SetArchive([global::System.Runtime.InteropServices.InAttribute()] bool Value)
        {
            FArchive = Value;
            BuildAttrib();
        }

        internal void SetHidden([global::System.Runtime.InteropServices.InAttribute()] bool Value)
        {
            FHidden = Value;
            BuildAttrib();
        }

        internal void SetIndexed([global::System.Runtime.InteropServices.InAttribute()] bool Value)
        {
            FIndexed = Value;
            BuildAttrib();
        }

        /// <summary>
        /// This setter stores the flag and then calls BuildAttrib.
        /// </summary>
        internal void SetReadOnlyFolder([global::System.Runtime.InteropServices.InAttribute()] bool Value)
        {
            FReadOnlyFolder = Value;
            BuildAttrib();
        }

        internal void SetSystem([global::System.Runtime.InteropServices.InAttribute()] bool Value)
        {
            FSystem = Value;
            BuildAttrib();
        }

        internal void SetTemporary([global::System.Runtime.InteropServices.InAttribute()] bool Value)
        {
            FTemporary = Value;
            BuildAttrib();
        }

        /// <summary>
        /// The property setters run in order, and each one rebuilds the word.
        /// The last rebuild comes from Temporary, so AttributeWord reflects every default once
        /// construction ends.
        /// </summary>
        public TFileAttributes()
        {
            // TPersistentHelper.Create runs before any property setter touches the object.
            Borland.Vcl.TPersistentHelper.Create(this);
            Archive = true;
            Hidden = false;
            Indexed = false;
            ReadOnlyFolder = false;
            // Assigns the property named System, not the namespace.
            System = false;
            Temporary = false;
        }

        /// <summary>
        /// Only sets the flag; repeated calls change nothing more.
        /// </summary>
        public virtual void Dispose()
        {
            if (Disposed_ == false)
            {
                Disposed_ = true;
            }
        }

        /// <summary>
        /// The designer default here differs from the other five flags, in line with the
        /// constructor setting Archive to true.
        /// </summary>
        [global::System.ComponentModel.DefaultValue((short)(-1))]
        [global::System.ComponentModel.Browsable(true)]
        public bool Archive
        {
            get
            {
                var Result = FArchive;
                return Result;
            }

            [param: global::System.Runtime.InteropServices.InAttribute()]
            set
            {
                SetArchive(value);
            }
        }

        [global::System.ComponentModel.Browsable(true)]
        [global::System.ComponentModel.DefaultValue((short)0)]
        public bool Hidden
        {
            get
            {
                var Result = FHidden;
                return Result;
            }

            [param: global::System.Runtime.InteropServices.InAttribute()]
            set
            {
                SetHidden(value);
            }
        }


        /// <summary>
        /// Stored as given, but BuildAttrib adds its bit when this is false.
        /// </summary>
        [global::System.ComponentModel.Browsable(true)]
        [global::System.ComponentModel.DefaultValue((short)0)]
        public bool Indexed
        {
            get
            {
                var Result = FIndexed;
                return Result;
            }

            [param: global::System.Runtime.InteropServices.InAttribute()]
            set
            {
                SetIndexed(value);
            }
        }

        [global::System.ComponentModel.DefaultValue((short)0)]
        [global::System.ComponentModel.Browsable(true)]
        public bool ReadOnlyFolder
        {
            get
            {
                var Result = FReadOnlyFolder;
                return Result;
            }

            [param: global::System.Runtime.InteropServices.InAttribute()]
            set
            {
                SetReadOnlyFolder(value);
            }
        }

        [global::System.ComponentModel.DefaultValue((short)0)]
        [global::System.ComponentModel.Browsable(true)]
        public bool System
        {
            get
            {
                var Result = FSystem;
                return Result;
            }

            [param: global::System.Runtime.InteropServices.InAttribute()]
            set
            {
                SetSystem(value);
            }
        }

        [global::System.ComponentModel.Browsable(true)]
        [global::System.ComponentModel.DefaultValue((short)0)]
        public bool Temporary
        {
            get
            {
                var Result = FTemporary;
                return Result;
            }

            [param: global::System.Runtime.InteropServices.InAttribute()]
            set
            {
                SetTemporary(value);
            }
        }

        [global::System.CLSCompliant(false)]
        [global::System.Runtime.InteropServices.ComVisible(false)]
        public partial class FileAttributesClass : Borland.Delphi.ClassMetaType
        {
            /// <summary>
            /// Singleton metaclass made in the static constructor; it sets no FClassParent.
            /// </summary>
            public static FileAttributesClass Prototype;

            public FileAttributesClass()
            {
                FInstanceTypeHandle = typeof(TFileAttributes).TypeHandle;
            }

            static FileAttributesClass()
            {
                Prototype = new TFileAttributes.FileAttributesClass();
                global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TFileAttributes).TypeHandle);
            }


            /// <summary>
            /// Builds an instance with the constructor defaults, so AttributeWord starts at 8224.
            /// </summary>
            public virtual object CreateInstance() => new TFileAttributes();
        }

        /// <summary>
        /// Hands assignment to TPersistentHelper; the class adds no copying of its own in either
        /// direction.
        /// </summary>
        protected internal virtual void AssignTo(global::System.MarshalByRefObject Dest)
        {
            Borland.Vcl.TPersistentHelper.AssignTo(this, Dest);
        }

        void Borland.Vcl.IPersistent.AssignTo(global::System.MarshalByRefObject Dest) => AssignTo(Dest);

        protected internal virtual void DefineProperties(Borland.Vcl.TFiler Filer)
        {
            Borland.Vcl.TPersistentHelper.DefineProperties(this, Filer);
        }

        void Borland.Vcl.IPersistent.DefineProperties(Borland.Vcl.TFiler Filer) => DefineProperties(Filer);

        protected internal virtual global::System.MarshalByRefObject GetOwner()
        {
            var Result = Borland.Vcl.TPersistentHelper.GetOwner(this);
            return Result;
        }

        global::System.MarshalByRefObject Borland.Vcl.IPersistent.GetOwner()
        {
            var Result = GetOwner();
            return Result;
        }

        /// <summary>
        /// Defers wholly to TPersistentHelper.Assign; this method itself touches neither the flags
        /// nor AttributeWord.
        /// </summary>
        public virtual void Assign(global::System.MarshalByRefObject Source)
        {
            Borland.Vcl.TPersistentHelper.Assign(this, Source);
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
        /// Class-level queries take the metaclass as Self and forward to TObjectHelper.
        /// </summary>
        [Borland.Delphi.TMethodAttribute(4u)]
        public static string ClassName(NorteNix.LANVATO.NoneVis.TFileAttributes.FileAttributesClass Self)
        {
            var Result = Borland.Delphi.TObjectHelper.ClassName(Self);
            return Result;
        }

        [Borland.Delphi.TMethodAttribute(4u)]
        public static bool ClassNameIs(NorteNix.LANVATO.NoneVis.TFileAttributes.FileAttributesClass Self, [global::System.Runtime.InteropServices.InAttribute()] string Name)
        {
            var Result = Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
            return Result;
        }

        [Borland.Delphi.TMethodAttribute(4u)]
        [return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.ClassMetaType))]
        public static Borland.Delphi.ClassMetaType ClassParent(NorteNix.LANVATO.NoneVis.TFileAttributes.FileAttributesClass Self)
        {
            var Result = Borland.Delphi.TObjectHelper.ClassParent(Self);
            return Result;
        }

        [Borland.Delphi.TMethodAttribute(4u)]
        public static global::System.Type ClassInfo(NorteNix.LANVATO.NoneVis.TFileAttributes.FileAttributesClass Self)
        {
            var Result = Borland.Delphi.TObjectHelper.ClassInfo(Self);
            return Result;
        }

        [Borland.Delphi.TMethodAttribute(4u)]
        public static bool InheritsFrom(NorteNix.LANVATO.NoneVis.TFileAttributes.FileAttributesClass Self, Borland.Delphi.ClassMetaType AClass)
        {
            var Result = Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
            return Result;
        }

        [Borland.Delphi.TMethodAttribute(4u)]
        public static global::System.Reflection.MemberInfo MethodAddress(NorteNix.LANVATO.NoneVis.TFileAttributes.FileAttributesClass Self, [global::System.Runtime.InteropServices.InAttribute()] string AName)
        {
            var Result = Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
            return Result;
        }

        [Borland.Delphi.TMethodAttribute(4u)]
        public static string MethodName(NorteNix.LANVATO.NoneVis.TFileAttributes.FileAttributesClass Self, global::System.Reflection.MemberInfo ACode)
        {
            var Result = Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
            return Result;
        }

        public object FieldAddress([global::System.Runtime.InteropServices.InAttribute()] string AName)
        {
            var Result = Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
            return Result;
        }

        public void Dispatch(ref object Message)
        {
            Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Runs the FolderManager unit type's class constructor before first use; TDirConfigItems
        /// does the same.
        /// </summary>
        static TFileAttributes()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(NorteNix.LANVATO.NoneVis.Units.FolderManager).TypeHandle);
        }
    }


    [Borland.Delphi.TUnitName("NorteNix.LANVATO.NoneVis.FolderManager")]
    public partial class TDirConfigItems : Borland.Vcl.TListControlItems
    {
        /// <summary>
        /// Passes the owner and the item class unchanged to TListControlItems.
        /// </summary>
        public TDirConfigItems(System.MarshalByRefObject AOwner, [Borland.Delphi.TAliasType(typeof(Borland.Vcl.TCollectionItem.CollectionItemClass))]Borland.Vcl.TCollectionItem.CollectionItemClass ItemClass) : base(AOwner, ItemClass)
        {
        }

        [System.CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public partial class DirConfigItemsClass : Borland.Vcl.TListControlItems.ListControlItemsClass
        {
            public DirConfigItemsClass()
            {
                FInstanceTypeHandle = typeof(TDirConfigItems).TypeHandle;
                // The parent link points at ListControlItemsClass.Instance, so class-parent
                // queries climb to the base collection's metaclass.
                FClassParent = Borland.Vcl.TListControlItems.ListControlItemsClass.Instance;
            }

            static DirConfigItemsClass()
            {
                Prototype = new TDirConfigItems.DirConfigItemsClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TDirConfigItems).TypeHandle);
            }


            /// <summary>
            /// Overrides the base factory, so a collection built through this metaclass is a
            /// TDirConfigItems with the given owner and item class.
            /// </summary>
            public override object CreateInstance(System.MarshalByRefObject AOwner, [Borland.Delphi.TAliasType(typeof(Borland.Vcl.TCollectionItem.CollectionItemClass))]Borland.Vcl.TCollectionItem.CollectionItemClass ItemClass) => new TDirConfigItems(AOwner, ItemClass);
        }
        static TDirConfigItems()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(NorteNix.LANVATO.NoneVis.Units.FolderManager).TypeHandle);
        }

    }
}
