/*
 * Creates the directories listed in two configurable lists, lists files or folders under a root
 * (optionally recursing), and deletes everything inside a folder, recording each outcome as a text
 * line in an output list. MakeDirTree walks the plain path list and then the richer config items,
 * sends each path through GetFullDir and creates it with MakeDir, which builds missing parents
 * first. GetFileList and GetFolderList share one search pattern: scan the root, then fetch its
 * immediate subfolders and call themselves on each. The rest of the class forwards the VCL
 * component, persistence and object contract to helper classes and supplies a metaclass for
 * creating instances.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using Borland.Delphi ;
using Borland.Vcl ;
using Borland.Vcl.Units ;
using TComponent = System.ComponentModel.Component;

namespace NorteNix.LANVATO.NoneVis
{
    [TUnitName("NorteNix.LANVATO.NoneVis.FolderManager")]
    public partial class TFolderManager : TComponent, IDisposable, IComponentDesign, IPersistent
    {
        /// <summary>
        /// Plain directory paths for MakeDirTree; any path that is not drive-rooted or UNC is
        /// resolved against the current directory.
        /// </summary>
        internal TStringList FDirList;

        /// <summary>
        /// Log of outcome lines appended by MakeDir, MakeDirTree and DeleteDirTree; it keeps
        /// growing across calls until ClearOutList empties it.
        /// </summary>
        internal TStringList FOutPutList;

        /// <summary>
        /// Config items, each giving a Dir, an InWorkDir flag and an attribute word that
        /// MakeDirTree applies after creating the folder.
        /// </summary>
        internal TDirConfigItems FDirListEx;

        /// <summary>
        /// Set once Dispose has run, so a second Dispose does not free the owned lists again.
        /// </summary>
        protected internal bool Disposed_;

        /// <summary>
        /// TStrings.Assign copies the strings into the list this component owns, so the caller
        /// keeps ownership of Value.
        /// </summary>
        internal void SetDirList([In]TStringList Value)
        {
            FDirList.Assign(Value);
        }

        /// <summary>
        /// Stores the reference itself rather than copying, so the collection passed in becomes the
        /// one Dispose later frees.
        /// </summary>
        internal void SetDirListEx([In]TDirConfigItems Value)
        {
            FDirListEx = Value;
        }

        /// <summary>
        /// Ordinal, case-sensitive comparison in which null counts as an empty string; only a
        /// result of zero is tested by the callers.
        /// </summary>
        private static int CompareStr(string S1, string S2)
        {
            return string.CompareOrdinal(S1 ?? "", S2 ?? "");
        }

        /// <summary>
        /// Delphi-style 1-based substring that clamps its range: Copy("C:\x", 2, 2) takes
        /// Substring(1, 2) = ":\", an Index below 1 is treated as 1, and a range past the end or a
        /// null S yields "".
        /// </summary>
        private static string Copy(string S, int Index, int Count)
        {
            int Len = (S ?? "").Length;
            if (Index < 1) Index = 1;
            if (Count > Len - Index + 1) Count = Len - Index + 1;
            if (Count <= 0) return "";
            return S.Substring(Index - 1, Count);
        }

        /// <summary>
        /// Returns the 1-based position of the last occurrence of Dir in Now, or 0 when there is
        /// none or Now is shorter than Dir.
        /// </summary>
        protected internal int GetLastDir(string Dir, string Now)
        {
      int  Result;
      int i;
      Result =0;
      // Starts at the last position where Dir still fits, then scans backwards: for Dir "\" and
      // Now "C:\x\y", i starts at 6 ("y"), and position 5 matches, giving 5.
      i = 1+(Now ?? "").Length-(Dir ?? "").Length;

      if (i>=1)  do {
          if (CompareStr(Copy(Now,i,(Dir ?? "").Length),  Dir)==0)
           {
            Result = i;
            break;
           }
          i --;
        } while ( !(i == 0));
      return Result;
        }

    /// <summary>
    /// Treats a path as absolute when it begins with two backslashes (UNC) or has ":\" at positions
    /// 2-3 (drive letter); anything else is appended to the current directory, so "logs" becomes
    /// "C:\work\logs" when the current directory is "C:\work".
    /// </summary>
    protected internal string GetFullDir(string Dir)
        {
      string Result;
      if ((CompareStr(Copy(Dir,1,2),"\\\\")==0)  || (CompareStr(Copy(Dir,2,2),":\\")==0))
       Result = Dir;
      else Result = SysUtils.GetCurrentDir()+"\\"+Dir;
      return Result;
        }


        public void ClearOutList()
        {
            FOutPutList.Clear();
        }


        /// <summary>
        /// The helper's component setup runs before the owned lists are created; the config
        /// collection is given this component and the item factory so it can build TDirConfigItem
        /// entries.
        /// </summary>
        public TFolderManager(TComponent AOwner)
    {
            TComponentHelper.Create(this, AOwner);
            FDirList = new TStringList();
            FOutPutList = new TStringList();
            FDirListEx = new TDirConfigItems(this, TDirConfigItem.DirConfigItemFactory.Instance);
        }

        /// <summary>
        /// Frees the three owned lists before the base component is disposed, then sets the flag so
        /// a repeat call does nothing.
        /// </summary>
        public virtual void Dispose()
        {
            if (!Disposed_)
            {
                FDirList.Free();
                FOutPutList.Free();
                FDirListEx.Free();
                base.Dispose();
                Disposed_ = true;
            }
        }

        /// <summary>
        /// Adds matching files (not folders) to FileList, either as bare names or full paths, and
        /// when SearchRootDirOnly is false also searches every subfolder depth-first after the
        /// root's own matches.
        /// </summary>
        public void GetFileList(string RootDir, string FileName, bool FileNameOnly, bool SearchRootDirOnly, int Arrib, TStringList FileList)
        {
            TSearchRec f=default(TSearchRec);
            string RootDirIn;
            // The trailing delimiter must be added before the path is joined with FileName; "logs"
            // becomes "logs\" and then, through GetFullDir, a full path such as "C:\work\logs\".
            RootDirIn = SysUtils.IncludeTrailingPathDelimiter(RootDir);
            RootDirIn = GetFullDir(RootDirIn);
            // An empty pattern means every entry.
            if (CompareStr(FileName,"")==0) FileName = "*.*";
            // Directory bit 16 is always added to the mask. Folder entries are excluded from the
            // output by the check below.
            if (SysUtils.FindFirst(RootDirIn+FileName,Arrib | 16,ref f)==0)
                try
                {
                    do {
                         // The "." and ".." entries are skipped so the listing never includes the
                         // folder itself or its parent.
                         if (CompareStr(f.Name,".")!=0 && CompareStr(f.Name,"..")!=0)
                         {
                             if ((f.Attr & 16) == 0)
                             {
                                 if (FileNameOnly)
                                     FileList.Add(f.Name);
                                 else
                                     FileList.Add(RootDirIn + f.Name);
                             }
                         }
                    } while (!(SysUtils.FindNext(ref f)!=0));
                }
                finally
                {
                    // Reached only when FindFirst succeeded, so the search handle is released
                    // whether or not the loop throws.
                    SysUtils.FindClose(ref f);
                }
            // Subfolders are listed under "*.*", so they are reached whether or not their names
            // match FileName.
            if (!SearchRootDirOnly)   // as in none sub dirs
            {
                TStringList SubDirs = new TStringList();
                try
                {
                    // Collects only the root's immediate subfolders as full paths; passing true
                    // for SearchRootDirOnly stops this inner call from recursing, and Arrib is
                    // reused, so the same mask decides which folders are descended into.
                    GetFolderList(RootDirIn, "*.*", false, true, Arrib, SubDirs);
                    // Each subfolder path is already absolute, so GetFullDir leaves it unchanged
                    // in the recursive call.
                    for (int i = 0; i < SubDirs.Count; i++)
                        GetFileList(SubDirs[i], FileName, FileNameOnly, SearchRootDirOnly, Arrib, FileList);
                }
                finally
                {
                    SubDirs.Free();
                }
            }
        }

        /// <summary>
        /// Same walk as GetFileList but keeps only directory entries whose names match FileName, at
        /// the root and, unless SearchRootDirOnly is set, at every depth below it.
        /// </summary>
        public void GetFolderList(string RootDir, string FileName, bool FileNameOnly, bool SearchRootDirOnly, int Arrib, TStringList FileList)
        {
            TSearchRec f=default(TSearchRec);
            string RootDirIn;
            RootDirIn = SysUtils.IncludeTrailingPathDelimiter(RootDir);
            RootDirIn = GetFullDir(RootDirIn);
            if (CompareStr(FileName,"")==0) FileName = "*.*";
            if (SysUtils.FindFirst(RootDirIn+FileName,Arrib | 16,ref f)==0)
                try
                {
                    do {
                         // The directory bit in Attr is what separates folders from files here,
                         // the reverse of the test in GetFileList.
                         if (CompareStr(f.Name,".")!=0 && CompareStr(f.Name,"..")!=0 && (f.Attr & 16)!=0)
                         {
                             if (FileNameOnly)
                                 FileList.Add(f.Name);
                             else
                                 FileList.Add(RootDirIn + f.Name);
                         }
                    } while (!(SysUtils.FindNext(ref f)!=0));
                }
                finally
                {
                    SysUtils.FindClose(ref f);
                }
            // Subfolders are listed under "*.*", so they are reached whether or not their names
            // match FileName.
            if (!SearchRootDirOnly)   // as in none sub dirs
            {
                TStringList SubDirs = new TStringList();
                try
                {
                    // A root-only "*.*" listing so that every child folder is descended, even
                    // those whose names do not match the caller's pattern.
                    GetFolderList(RootDirIn, "*.*", false, true, Arrib, SubDirs);
                    for (int i = 0; i < SubDirs.Count; i++)
                        GetFolderList(SubDirs[i], FileName, FileNameOnly, SearchRootDirOnly, Arrib, FileList);
                }
                finally
                {
                    SubDirs.Free();
                }
            }
        }

        /// <summary>
        /// Creates Dir and any missing ancestors, writing one line per attempt to the output list;
        /// an existing Dir is only logged.
        /// </summary>
        public void MakeDir(string Dir)
        {
            string  NowDir;
            int lastdir;

            if (!SysUtils.DirectoryExists(Dir))
            {
                // The parent is the text before the last backslash: for "C:\a\b" the backslash is
                // at 5 and the parent is Copy(Dir, 1, 4) = "C:\a".
                lastdir = GetLastDir("\\", Dir);
                NowDir = Copy(Dir, 1, lastdir - 1);
                // With no backslash, lastdir is 0, Copy returns "" and no parent is created;
                // otherwise ancestors are built first because CreateDir makes only one level.
                if (NowDir != "" && !SysUtils.DirectoryExists(NowDir)) MakeDir(NowDir);
                // The outcome of CreateDir becomes either a success line or an error line; no
                // exception is raised for a failed create.
                if (SysUtils.CreateDir(Dir))
                    FOutPutList.Add("Directory Created : " + Dir);
                else
                  FOutPutList.Add ("Error Createing Directory : "+Dir);
            }
            else
                FOutPutList.Add ("Directory Exists : "+Dir);

        }

        /// <summary>
        /// Processes DirList first and then DirListEx, in list order; all outcomes go to the output
        /// list.
        /// </summary>
        public void MakeDirTree()
        {
            int i;
            TDirConfigItem DirCfg;
            string  NowDir;
            i=0;
            // Plain entries are always made absolute against the current directory before
            // creation.
            while (i<=FDirList.Count-1)
            {
                NowDir = GetFullDir(FDirList[i]);
                MakeDir(NowDir);
                i++;
            }
            i=0;
            while (i<=FDirListEx.Count-1)
            {
                DirCfg = ((FDirListEx.get_Items(i)) as TDirConfigItem);
                // Only items flagged InWorkDir are resolved against the current directory; other
                // items are passed to MakeDir exactly as stored.
                if (DirCfg.InWorkDir) NowDir = GetFullDir(DirCfg.Dir);
                          else NowDir = DirCfg.Dir;

                MakeDir(NowDir);

                // Attributes are applied only when none of the requested bits is present: with a
                // word of 2|4 and the folder already carrying 2, the AND is nonzero and nothing is
                // set. When GetFileAttributes fails it returns all bits set, so the step is
                // skipped as well.
                if ((Windows.GetFileAttributes(NowDir) & DirCfg.FileAttributes.AttributeWord)==0)   // Attributes are not set yet
                {

                    // SetFileAttributes replaces the whole attribute set with the configured word;
                    // the log line shows the item's stored Dir, not the resolved path.
                    if (Windows.SetFileAttributes(NowDir, DirCfg.FileAttributes.AttributeWord) != LongBool.False)
                        FOutPutList.Add("Setting Attributes : " + DirCfg.Dir);
                    else
                        FOutPutList.Add("Error Setting Attributes : " + DirCfg.Dir);
                }
                i++;
            }
        }


        /// <summary>
        /// Empties RootDir recursively, deleting files and subfolders but leaving RootDir itself in
        /// place; each file deletion is logged, folder removals are not.
        /// </summary>
        public void DeleteDirTree(string RootDir)
        {
            TSearchRec f=default(TSearchRec);
            string RootDirIn;
            RootDirIn = SysUtils.IncludeTrailingPathDelimiter(RootDir);
            RootDirIn = GetFullDir(RootDirIn);
            // The mask is the directory, archive, volume, system, hidden and read-only bits, so
            // hidden and system entries are also returned and removed.
            if (SysUtils.FindFirst(RootDirIn+"*.*",16+32+8+4+2+1,ref f)==0)
                try
                {
                    do {
                         if (CompareStr(f.Name,".")!=0 && CompareStr(f.Name,"..")!=0)
                         {
                             // Resetting to normal attributes (128) first clears read-only, so the
                             // later delete or remove is not blocked by it.
                             Windows.SetFileAttributes(RootDirIn + f.Name, 128u);// 128 Normal
                             if ((f.Attr & 16) != 0)
                             {
                                 // A subfolder is emptied before RemoveDir is called on it, since
                                 // a folder with contents cannot be removed.
                                 DeleteDirTree(RootDirIn + f.Name);
                                 SysUtils.RemoveDir(RootDirIn + f.Name, false);
                             }
                             else
                             {
                                 if (Windows.DeleteFile(RootDirIn + f.Name) != LongBool.False)
                                     FOutPutList.Add("File Deleted : " + RootDirIn + f.Name);
                                 else
                                     FOutPutList.Add("Error Deleting : " + RootDirIn + f.Name);
                             }
                         }
                    } while (!(SysUtils.FindNext(ref f)!=0));
                }
                finally
                {
                    SysUtils.FindClose(ref f);
                }
        }

        /// <summary>
        /// Deletes the contents of the folder named by a DirListEx item; the string overload sends
        /// its Dir through GetFullDir, so a relative Dir is resolved against the current directory
        /// whatever InWorkDir says.
        /// </summary>
        public void DeleteDirTree(int RootDirIndex)
        {
            DeleteDirTree(((FDirListEx.get_Items(RootDirIndex)) as TDirConfigItem).Dir);
        }

        /// <summary>
        /// Setting this property copies the strings into the owned list rather than replacing it.
        /// </summary>
        [Browsable(true)]
        public TStringList DirList
        {
            get
    {
            return FDirList;
            }
            [param:In]set
    {
            SetDirList(value);
            }
        }

        /// <summary>
        /// Setting this property replaces the collection reference, which the component then frees
        /// in Dispose.
        /// </summary>
        [Browsable(true)]
        public TDirConfigItems DirListEx
        {
            get
    {
            return FDirListEx;
            }
            [param:In]set
    {
            SetDirListEx(value);
            }
        }

        /// <summary>
        /// Read-only property; callers read the log lines here and reset them with ClearOutList.
        /// </summary>
        [Browsable(true)]
        public TStringList OutPutList
        {
            get
    {
            return FOutPutList;
            }
        }

        [return:Variant]protected internal object GetTag()
        {
            return TComponentHelper.GetTag(this);
        }

        /// <summary>
        /// Tag and Name are stored by the component helper rather than in fields of this class.
        /// </summary>
        [Variant][Browsable(true)]public object Tag
        {
            [return:Variant]get
    {
            return GetTag();
            }
            [param:Variant]set
    {
            SetTag(value);
            }
        }

        [return:TComponentName]protected internal string GetName()
        {
            return TComponentHelper.GetName(this);
        }

        [return:TComponentName]public string get_Name()
        {
            return GetName();
        }

        protected internal virtual void SetName([In][TComponentName]string NewName)
        {
            TComponentHelper.SetName(this, NewName);
        }

        /// <summary>
        /// The explicit interface members forward to the protected virtual ones, so overrides in
        /// subclasses are also reached through the interfaces.
        /// </summary>
        void IComponentDesign.SetName(string NewName)
        {
            this.SetName(NewName);
        }

        public void set_Name([In][TComponentName]string NewName)
        {
            SetName(NewName);
        }

        public bool stored_Name()
        {
            return TComponentHelper.stored_Name(this);
        }

        protected internal void SetTag([Variant]object Value)
        {
            TComponentHelper.SetTag(this, Value);
        }

        protected internal void ChangeName([In][TComponentName]string NewName)
        {
            TComponentHelper.ChangeName(this, NewName);
        }

        protected internal virtual void DefineProperties(TFiler Filer)
        {
            TComponentHelper.DefineProperties(this, Filer);
        }

        /// <summary>
        /// Streaming of extra properties is left entirely to the component helper.
        /// </summary>
        void IPersistent.DefineProperties(TFiler Filer)
        {
            DefineProperties(Filer);
        }

        protected internal virtual void GetChildren(TGetChildProc Proc, TComponent Root)
        {
            TComponentHelper.GetChildren(this, Proc, Root);
        }

        void IComponentDesign.GetChildren(TGetChildProc Proc, TComponent Root)
        {
            GetChildren(Proc, Root);
        }

        protected internal virtual TComponent GetChildOwner()
        {
            return TComponentHelper.GetChildOwner(this);
        }

        TComponent IComponentDesign.GetChildOwner()
        {
            return GetChildOwner();
        }

        protected internal virtual TComponent GetChildParent()
        {
            return TComponentHelper.GetChildParent(this);
        }

        TComponent IComponentDesign.GetChildParent()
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

        protected internal TComponentSite GetSiteObject()
        {
            return TComponentHelper.GetSiteObject(this);
        }

        protected internal void HandleDisposed(object Sender, System.EventArgs Args)
        {
            TComponentHelper.HandleDisposed(this, Sender, Args);
        }

        protected internal virtual void Loaded()
        {
            TComponentHelper.Loaded(this);
        }

        void IComponentDesign.Loaded()
        {
            this.Loaded();
        }

        protected internal virtual void Notification(TComponent AComponent, TOperation Operation)
        {
            TComponentHelper.Notification(this, AComponent, Operation);
        }

        void IComponentDesign.Notification(TComponent AComponent, TOperation Operation)
        {
            Notification(AComponent, Operation);
        }

        protected internal virtual void PaletteCreated()
        {
            TComponentHelper.PaletteCreated(this);
        }

        void IComponentDesign.PaletteCreated()
        {
            this.PaletteCreated();
        }

        protected internal virtual void ReadState(TReader Reader)
        {
            TComponentHelper.ReadState(this, Reader);
        }

        void IComponentDesign.ReadState(TReader Reader)
        {
            ReadState(Reader);
        }

        protected internal void SetAncestor(bool Value)
        {
            TComponentHelper.SetAncestor(this, Value);
        }

        protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)]bool SetChildren)
        {
            TComponentHelper.SetDesigning(this, Value, SetChildren);
        }

        protected internal void SetInline(bool Value)
        {
            TComponentHelper.SetInline(this, Value);
        }

        protected internal void SetDesignInstance(bool Value)
        {
            TComponentHelper.SetDesignInstance(this, Value);
        }

        protected internal virtual void SetChildOrder(TComponent Child, int Order)
        {
            TComponentHelper.SetChildOrder(this, Child, Order);
        }

        void IComponentDesign.SetChildOrder(TComponent Child, int Order)
        {
            SetChildOrder(Child, Order);
        }

        protected internal virtual void Updating()
        {
            TComponentHelper.Updating(this);
        }

        void IComponentDesign.Updating()
        {
            this.Updating();
        }

        protected internal virtual void Updated()
        {
            TComponentHelper.Updated(this);
        }

        void IComponentDesign.Updated()
        {
            this.Updated();
        }

        protected internal virtual void ValidateRename(TComponent AComponent, [In]string CurName, [In]string NewName)
        {
            TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        }

        void IComponentDesign.ValidateRename(TComponent AComponent, string CurName, string NewName)
        {
            ValidateRename(AComponent, CurName, NewName);
        }

        protected internal virtual void ValidateContainer(TComponent AComponent)
        {
            TComponentHelper.ValidateContainer(this, AComponent);
        }

        void IComponentDesign.ValidateContainer(TComponent AComponent)
        {
            ValidateContainer(AComponent);
        }

        protected internal virtual void ValidateInsert(TComponent AComponent)
        {
            TComponentHelper.ValidateInsert(this, AComponent);
        }

        void IComponentDesign.ValidateInsert(TComponent AComponent)
        {
            ValidateInsert(AComponent);
        }

        protected internal virtual void WriteState(TWriter Writer)
        {
            TComponentHelper.WriteState(this, Writer);
        }

        void IComponentDesign.WriteState(TWriter Writer)
        {
            WriteState(Writer);
        }

        /// <summary>
        /// These public component operations all act on this instance through TComponentHelper and
        /// keep no state of their own.
        /// </summary>
        public void DestroyComponents()
        {
            TComponentHelper.DestroyComponents(this);
        }

        public void Destroying()
        {
            TComponentHelper.Destroying(this);
        }

        public virtual bool ExecuteAction(TBasicAction Action)
        {
            return TComponentHelper.ExecuteAction(this, Action);
        }

        public TComponent FindComponent([In]string AName)
        {
            return TComponentHelper.FindComponent(this, AName);
        }

        public void FreeNotification(TComponent AComponent)
        {
            TComponentHelper.FreeNotification(this, AComponent);
        }

        public void RemoveFreeNotification(TComponent AComponent)
        {
            TComponentHelper.RemoveFreeNotification(this, AComponent);
        }

        public TComponentEnumerator GetEnumerator()
        {
            return TComponentHelper.GetEnumerator(this);
        }

        public virtual TComponent GetParentComponent()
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

        public void InsertComponent(TComponent AComponent)
        {
            TComponentHelper.InsertComponent(this, AComponent);
        }

        public void RemoveComponent(TComponent AComponent)
        {
            TComponentHelper.RemoveComponent(this, AComponent);
        }

        public virtual void SetParentComponent(TComponent Value)
        {
            TComponentHelper.SetParentComponent(this, Value);
        }

        public void SetSubComponent(bool IsSubComponent)
        {
            TComponentHelper.SetSubComponent(this, IsSubComponent);
        }

        public virtual bool UpdateAction(TBasicAction Action)
        {
            return TComponentHelper.UpdateAction(this, Action);
        }

        public bool IsImplementorOf([In][IInterface]object I)
        {
            return TComponentHelper.IsImplementorOf(this, I);
        }

        public bool ReferenceInterface([In][IInterface]object I, TOperation Operation)
        {
            return TComponentHelper.ReferenceInterface(this, I, Operation);
        }

        public static void ChangeComponentName(TComponent Instance, [In]string NewName)
        {
            TComponentHelper.ChangeComponentName(Instance, NewName);
        }

        public static void SetComponentParent(TComponent Instance, TComponent Parent)
        {
            TComponentHelper.SetComponentParent(Instance, Parent);
        }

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

        public virtual IDesignerNotify GetRootDesigner()
        {
            return TPersistentHelper.GetRootDesigner(this);
        }

        /// <summary>
        /// Free goes through the object helper, which handles this instance's release.
        /// </summary>
        public void Free()
        {
            TObjectHelper.Free(this);
        }

      [return:TAliasType(typeof(ClassMetaType))]
      public ClassMetaType ClassType()
      {
         return TObjectHelper.ClassType(this);
      }

      /// <summary>
      /// The class-level methods take the metaclass as Self instead of an instance and pass it to
      /// the object helper.
      /// </summary>
      [TMethod(4)]
      public static string ClassName(FolderManagerClass Self)
      {
         return TObjectHelper.ClassName(Self);
      }

      [TMethod(4)]
      public static bool ClassNameIs(FolderManagerClass Self, [In]string Name)
      {
         return TObjectHelper.ClassNameIs(Self, Name);
      }

      [TMethod(4)]
      [return:TAliasType(typeof(ClassMetaType))]
      public static ClassMetaType ClassParent(FolderManagerClass Self)
      {
         return TObjectHelper.ClassParent(Self);
      }

      [TMethod(4)]
      public static System.Type ClassInfo(FolderManagerClass Self)
      {
         return TObjectHelper.ClassInfo(Self);
      }

      [TMethod(4)]
      public static bool InheritsFrom(FolderManagerClass Self, ClassMetaType AClass)
      {
         return TObjectHelper.InheritsFrom(Self, AClass);
      }

      [TMethod(4)]
      public static MemberInfo MethodAddress(FolderManagerClass Self, [In]string AName)
      {
         return TObjectHelper.MethodAddress(Self, AName);
      }

      [TMethod(4)]
      public static string MethodName(FolderManagerClass Self, MemberInfo ACode)
      {
         return TObjectHelper.MethodName(Self, ACode);
      }

      public object FieldAddress([In]string AName)
      {
         return TObjectHelper.FieldAddress(this, AName);
      }

      public void Dispatch(ref object Message)
      {
         TObjectHelper.Dispatch(this, ref Message);
      }


      [ComVisible(false)][CLSCompliant(false)]public partial class FolderManagerClass: ClassMetaType
      {
         /// <summary>
         /// Single shared metaclass object, created by the static constructor before first use.
         /// </summary>
         public static FolderManagerClass Instance;

         public FolderManagerClass()
         {
            // Ties the metaclass to TFolderManager so helpers working from the metaclass know
            // which type to handle.
            FInstanceTypeHandle = typeof(TFolderManager).TypeHandle;
         }


         static FolderManagerClass()
         {
            Instance = new TFolderManager.FolderManagerClass();
         }

         /// <summary>
         /// Builds a new TFolderManager with the given owner, running the same constructor path as
         /// direct construction.
         /// </summary>
         public virtual object CreateInstance(TComponent AOwner)
         {
            return new TFolderManager(AOwner);
         }

         /// <summary>
         /// Registration is delegated to the component helper with the class and program
         /// identifiers passed unchanged.
         /// </summary>
         protected internal virtual void UpdateRegistry(bool Register, [In]string ClassID, [In]string ProgID)
         {
            TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
         }
      }
    }
}
