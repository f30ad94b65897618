using static Borland.Delphi.Units.System;
namespace Borland.Vcl
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    using Borland.Delphi;
    using Borland.Delphi.Exceptions;
    using Borland.Delphi.Units;

    using DBConsts =  Borland.Vcl.Units.DBConsts;
    using SysUtils =  Borland.Vcl.Units.SysUtils;
    using Utils =  Borland.Vcl.Units.Utils;
    using Variants =  Borland.Vcl.Units.Variants;
    using Db =  Borland.Vcl.Units.Db;

    /// <summary>
    /// TIndexDefs provides access to a list of TIndexDef objects.
    /// </summary>

    [TUnitName("Borland.Vcl.Db")]
    public class TIndexDefs : Borland.Vcl.TDefCollection
    {

        /// <summary>
        /// Returns the IndexDef at the specified position in the collection.
        /// </summary>

        internal TIndexDef GetIndexDef(int Index)
        {
            // Returns null, rather than failing, when the item at Index is not a TIndexDef.
            return base[Index] as TIndexDef;
        }

        /// <summary>
        /// Sets the IndexDef item at the specified position in the collection.
        /// </summary>

        internal void SetIndexDef(int Index, TIndexDef Value)
        {
            base[Index] = Value;
        }

        /// <summary>
        /// Create creates a new instance of TIndexDefs.
        /// </summary>

        public TIndexDefs(TDataSet ADataSet) : 
                base(ADataSet, ADataSet, TIndexDef.IndexDefFactory.Instance)
        {
            // Keeps the owning dataset so that Find, Add and Update can pass it to database errors
            // and reread definitions from it.
            FDataSet = ADataSet;
        }

        /// <summary>
        /// AddIndexDef adds a new TIndexDef object to the collection.
        /// </summary>

        public TIndexDef AddIndexDef()
        {
            return Add() as TIndexDef;
        }

        /// <summary>
        /// Find searches the Items array for the TIndexDef item whose Name property is equal to Name.
        /// </summary>

        public TIndexDef Find(string Name)
        {
            // A missing name raises a database error naming the index; the null return is reached
            // only if DatabaseErrorFmt returns.
            var Result = base.Find(Name) as TIndexDef;
            if( Result == null )
            {
                var Self = this; Borland.Vcl.Units.Db.DatabaseErrorFmt(ResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SIndexNotFound"), new object[]{Name}, Self . DataSet);
            }
            return Result;
        }


        /// <summary>
        /// Update reads the current list of indexes from the database server, replacing the current contents with the read values.
        /// </summary>

        public void Update()
        {
            if( DataSet != null )
            {
                // Update replaces the whole list with what the dataset reports, so TIndexDef
                // references held from before may no longer belong to the collection.
                UpdateDefs(DataSet.UpdateIndexDefs);
            }
        }

        /// <summary>
        /// FindIndexForFields searches for an index that included the fields specified by the Fields parameter.
        /// </summary>

        public Borland.Vcl.TIndexDef FindIndexForFields(string Fields)
        {
            // Case-sensitive search; an index that exists only as case-insensitive is not found,
            // and a database error is raised.
            var Result = GetIndexForFields(Fields, false);
            if( Result == null )
            {
                var Self = this; Borland.Vcl.Units.Db.DatabaseErrorFmt(ResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SNoIndexForFields"), new object[]{Fields}, Self . DataSet);
            }
            return Result;
        }

        /// <summary>
        /// GetIndexForFields searches for an index on exactly the fields specified, then for one whose leading fields are the fields specified.
        /// </summary>

        public Borland.Vcl.TIndexDef GetIndexForFields(string Fields, bool CaseInsensitive)
        {
            // The definitions are refreshed before every search, so each call can reach the
            // dataset.
            Update();
            // A null Fields counts as length zero, so in the prefix pass it matches the first
            // eligible index whose field list is empty or starts with ';'.
            int L = (Fields != null ? Fields.Length : 0);
            // Pass 0 looks for an exact field-list match across all indexes, and pass 1 for a
            // leading-field match, so an exact match always wins over a prefix match that comes
            // earlier.
            for( int Pass = 0; Pass < 2; Pass ++ )
            {
                bool Exact = (Pass == 0);
                for( int I = 0; I <= Count - 1; I ++ )
                {
                    var Def = this[I];
                    // Descending and expression indexes are never returned, because their field
                    // lists do not give a plain ascending order on those fields.
                    if( (Def.Options & (TIndexOptions.ixDescending | TIndexOptions.ixExpression)) != 0 )
                    {
                        continue;
                    }
                    // When a case-insensitive index is wanted, a case-sensitive one does not
                    // qualify; otherwise both kinds qualify.
                    if( CaseInsensitive && (Def.Options & TIndexOptions.ixCaseInsensitive) == 0 )
                    {
                        continue;
                    }
                    if( Exact )
                    {
                        if( SysUtils.CompareText(Fields, Def.Fields) == 0 )
                        {
                            return Def;
                        }
                    }
                    else
                    {
                        var DefFields = Def.Fields ?? "";
                        // Head is clipped to the definition's length so Substring cannot overrun
                        // when Fields is longer than Def.Fields.
                        var Head = DefFields.Substring(0, (L < DefFields.Length ? L : DefFields.Length));
                        // The character after the prefix must end the list or be ';', so for
                        // Fields "Name" the list "Name;Id" matches but "NameX;Id" does not.
                        // DefFields[L] is read only when DefFields is at least L long, because a
                        // shorter Head could not compare equal.
                        if( (SysUtils.CompareText(Fields, Head) == 0) && ((DefFields.Length == L) || (DefFields[L] == ';')) )
                        {
                            return Def;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Add adds the definition of a new index to the current list of indexes.
        /// </summary>

        public void Add(string Name, string Fields, Borland.Vcl.TIndexOptions Options)
        {
            TIndexDef Def;
            // Names must be unique; a duplicate raises before anything is added, so the collection
            // is left unchanged.
            if( IndexOf(Name) >= 0 )
            {
                Borland.Vcl.Units.Db.DatabaseErrorFmt(ResString(typeof(DBConsts), "Borland.Vcl.DBConsts:SDuplicateIndexName"), new object[]{Name}, DataSet);
            }
            // The new item is appended first and its name, fields and options are set afterwards.
            Def = AddIndexDef();
            Def.Name = Name;
            Def.Fields = Fields;
            Def.Options = Options;
        }

        /// <summary>
        /// Items is an array of IndexDef objects that are part of the iDefCollection.
        /// </summary>

        [IndexerName("Items")]
        [Browsable(false)]
        public Borland.Vcl.TIndexDef this[int Index]
        {
            get
            {
                return GetIndexDef(Index);
            }

            set
            {
                SetIndexDef(Index, value);
            }
        }
        static TIndexDefs()
        {
            // Forces the Db unit's static setup to run before this class is used.
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
        }

        [ComVisible(false)]
        [CLSCompliant(false)]
        public class IndexDefsFactory
        : TDefCollection.DefCollectionFactory
        {

            internal static new IndexDefsFactory Instance;

            public IndexDefsFactory()
            {
                // Each factory records the type it builds and its parent factory, which links the
                // factory classes into a chain.
                FInstanceTypeHandle = typeof(TIndexDefs).TypeHandle;
                FClassParent = TDefCollection.DefCollectionFactory.Instance;
            }
            static IndexDefsFactory()
            {
                // The shared Instance is created once, when the factory type is first initialized.
                Instance = new IndexDefsFactory();
                RuntimeHelpers.RunClassConstructor(typeof(TIndexDefs).TypeHandle);
            }

            // constructors

            public virtual object Create(TDataSet ADataSet)
            {
                object result = default!;
                result = new TIndexDefs(ADataSet);
                ;
                return result;
            }

        }
    }
}
