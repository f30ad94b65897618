// Stand-in for the parts of VCL.NET's DBCtrls and DBGrids units (Borland.Vcl) that src/ names but
// does not hold: the data-aware text controls TDBEdit and TDBMemo (a text box showing the field of
// the current record through a TFieldDataLink, writing what the user types back through it), the
// grid's columns (TColumn, TColumnTitle, TDBGridColumns), its list of selected rows (TBookmarkList),
// its cell editor, and IDataControl. Called members only.
namespace Borland.Vcl
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.ComponentModel;
	using global::System.Drawing;
	using global::System.Windows.Forms;
	using Borland.Delphi;

	public delegate void TDrawDataCellEvent(object Sender, TRect Rect, TField Field, TGridDrawState State);

	/// <summary>A control that shows data through a data link.</summary>
	public interface IDataControl { TDataLink GetDataLink(); }

	/// <summary>
	/// A text box bound to a field (DataSource, DataField): it shows the field's text for the current
	/// record; typing puts the data set into edit mode (refused keys are dropped when it cannot), and
	/// the text goes back into the field when the record is updated (on leaving the box, or on Post).
	/// </summary>
	public class TDBEdit : TEdit, IDataControl
	{
		internal TFieldDataLink FDataLink;
		private bool FLoading;

		public TDBEdit(Component AOwner) : base(AOwner)
		{
			FDataLink = new TFieldDataLink();
			FDataLink.Control = this;
			FDataLink.set_OnDataChange(DataChange);
			FDataLink.set_OnUpdateData(UpdateData);
		}

		protected internal override void HookNative(Control N)
		{
			base.HookNative(N);
			N.TextChanged += (S, E) => { if (!FLoading) FDataLink.Modified(); };
		}

		TDataLink IDataControl.GetDataLink() { return FDataLink; }

		/// <summary>The field's text, or its display text while the box cannot change it.</summary>
		private void DataChange(object Sender)
		{
			FLoading = true;
			try { Text = FDataLink.Field == null ? "" : FDataLink.CanModify ? FDataLink.Field.Text : FDataLink.Field.DisplayText; }
			finally { FLoading = false; }
		}

		private void UpdateData(object Sender) { FDataLink.Field.Text = Text; }

		/// <summary>Escape brings back the field's text; a key that changes the text needs the data set in edit mode.</summary>
		protected internal override void KeyPress(ref char Key)
		{
			base.KeyPress(ref Key);
			if (Key == '\u001B') { FDataLink.Reset(); Key = '\0'; }
			else if ((Key >= ' ' && FDataLink.Field != null && !FDataLink.Field.IsValidChar(Key)) || ((Key >= ' ' || Key == '\b') && !FDataLink.Edit())) Key = '\0';
		}

		protected internal override void KeyDown(ref ushort Key, TShiftState Shift)
		{
			base.KeyDown(ref Key, Shift);
			if (Key == (ushort)Keys.Delete && !FDataLink.Edit()) Key = 0;
		}

		/// <summary>Leaving the box writes its text into the record; when the field refuses it the box keeps the focus.</summary>
		public override void CMExit(ref TWMNoParams Message)
		{
			try { FDataLink.UpdateRecord(); }
			catch { SetFocus(); throw; }
			base.CMExit(ref Message);
		}

		protected internal override void Notification(Component AComponent, TOperation Operation)
		{
			base.Notification(AComponent, Operation);
			if (Operation == TOperation.opRemove && FDataLink != null && AComponent == DataSource) DataSource = null;
		}

		public TDataSource DataSource
		{
			get { return FDataLink.DataSource; }
			set { FDataLink.DataSource = value; if (value != null) value.FreeNotification(this); }
		}

		public string DataField { get { return FDataLink.FieldName; } set { FDataLink.FieldName = value; } }

		public override void Destroy()
		{
			if (!Disposed_)
			{
				FDataLink.Free();
				FDataLink = null;
				base.Destroy();
			}
		}
	}

	/// <summary>A TDBEdit of several lines, for memo fields.</summary>
	public class TDBMemo : TDBEdit
	{
		public TDBMemo(Component AOwner) : base(AOwner) { }
		protected internal override Control CreateNative() { return new TextBox { Multiline = true, WordWrap = true, ScrollBars = ScrollBars.Vertical }; }
	}

	// The lookup controls of the unit: the program's forms have none.
	public class TDBLookupControl : TCustomControl { public TDBLookupControl(Component AOwner) : base(AOwner) { } }
	public class TDBLookupListBox : TDBLookupControl { public TDBLookupListBox(Component AOwner) : base(AOwner) { } }
	public class TPopupDataList : TDBLookupListBox { public TPopupDataList(Component AOwner) : base(AOwner) { } }

	/// <summary>The window TPaintControl draws a control's picture with: "BUTTON" makes a three-state check box.</summary>
	public class THwndWrapper : IDisposable
	{
		private readonly Control FControl;

		public THwndWrapper(string ClassName, bool Ctl3D)
		{
			if (!string.Equals(ClassName, "BUTTON", StringComparison.OrdinalIgnoreCase)) throw new EInvalidOperation("No window class " + ClassName);
			FControl = new CheckBox { ThreeState = true, FlatStyle = Ctl3D ? FlatStyle.Standard : FlatStyle.Flat };
		}

		public IntPtr Handle { get { return FControl.Handle; } }
		public void Dispose() { FControl.Dispose(); }
	}

	// ---- the grid's columns ----

	/// <summary>The title of a column: its caption (the field's label unless set), font, colour and alignment.</summary>
	public class TColumnTitle : MarshalByRefObject
	{
		private readonly TColumn FColumn;
		private string FCaption;
		private TColor FColor;
		private TAlignment FAlignment;
		private readonly TFont FFont = new TFont();
		private bool FRefreshing;

		public TColumnTitle(TColumn Column)
		{
			FColumn = Column;
			FFont.OnChange = S => { if (!FRefreshing) FColumn.SetAssigned(TColumnValues.cvTitleFont); };
		}

		private bool Assigned(TColumnValues V) { return (FColumn.AssignedValues & V) != 0; }

		public string Caption
		{
			get { return Assigned(TColumnValues.cvTitleCaption) ? FCaption : FColumn.Field != null ? FColumn.Field.DisplayLabel : FColumn.FieldName; }
			set { FCaption = value; FColumn.SetAssigned(TColumnValues.cvTitleCaption); }
		}

		/// <summary>The grid's title font until one is given.</summary>
		public TFont Font
		{
			get
			{
				TCustomDBGrid G = FColumn.Grid;
				if (!Assigned(TColumnValues.cvTitleFont) && G != null)
				{
					FRefreshing = true;
					try { FFont.Assign(G.TitleFont); }
					finally { FRefreshing = false; }
				}
				return FFont;
			}
			set { FFont.Assign(value); }
		}

		public TColor Color
		{
			get { return Assigned(TColumnValues.cvTitleColor) || FColumn.Grid == null ? FColor : FColumn.Grid.FixedColor; }
			set { FColor = value; FColumn.SetAssigned(TColumnValues.cvTitleColor); }
		}

		public TAlignment Alignment
		{
			get { return Assigned(TColumnValues.cvTitleAlignment) ? FAlignment : TAlignment.taLeftJustify; }
			set { FAlignment = value; FColumn.SetAssigned(TColumnValues.cvTitleAlignment); }
		}
	}

	/// <summary>
	/// A column of a data grid: the field it shows (by FieldName) and how. What is not set follows
	/// the field and the grid (AssignedValues says what is set). A column the grid makes for a field
	/// by itself is not stored; one of a layout is.
	/// </summary>
	public class TColumn : TCollectionItem
	{
		private string FFieldName = "";
		internal TField FField;
		private TColumnValues FAssigned;
		private int FWidth;
		private TColor FColor;
		private TAlignment FAlignment;
		private bool FReadOnly, FVisible = true, FExpanded = true, FRefreshing;
		private string FImeName;
		private TImeMode FImeMode;
		private readonly TFont FFont = new TFont();
		private readonly TColumnTitle FTitle;
		private TStrings FPickList;

		public class ColumnFactory : TCollectionItem.CollectionItemClass
		{
			public static readonly ColumnFactory Instance = new ColumnFactory();
			public ColumnFactory() { FInstanceTypeHandle = typeof(TColumn).TypeHandle; }
		}

		public TColumn(TCollection Collection) : base(Collection)
		{
			IsStored = true;
			FTitle = new TColumnTitle(this);
			FFont.OnChange = S => { if (!FRefreshing) SetAssigned(TColumnValues.cvFont); };
		}

		internal void SetAssigned(TColumnValues Value) { FAssigned |= Value; Changed(false); }

		public TCustomDBGrid Grid { get { TDBGridColumns C = Collection as TDBGridColumns; return C == null ? null : C.Grid; } }
		public TColumnValues AssignedValues { get { return FAssigned; } }
		/// <summary>Whether the column belongs to the layout (rather than being made by the grid for a field).</summary>
		public bool IsStored { get; set; }

		public string FieldName
		{
			get { return FFieldName; }
			set { FFieldName = value ?? ""; FField = null; Changed(false); }
		}

		/// <summary>The field of FieldName in the grid's data set, found when first asked for.</summary>
		public TField Field
		{
			get
			{
				TCustomDBGrid G = Grid;
				if (FField == null && FFieldName != "" && G != null && G.DataLink.Active) FField = G.DataLink.DataSet.FindField(FFieldName);
				return FField;
			}
			set
			{
				FField = value;
				if (value != null) FFieldName = value.FullName;
				Changed(false);
			}
		}

		public TColumnTitle Title { get { return FTitle; } }
		/// <summary>The column is on screen: the tables here have no nested fields, so no parent column hides it.</summary>
		public bool Showing { get { return FVisible; } }
		public int Depth() { return 0; }
		public TColumn ParentColumn { get { return null; } }
		public bool Expandable { get { return false; } }
		public bool Expanded { get { return FExpanded; } set { FExpanded = value; Changed(false); } }
		public TColumnButtonStyle ButtonStyle { get; set; }
		public TPopupMenu PopupMenu { get; set; }
		public TStrings PickList { get { if (FPickList == null) FPickList = new TStringList(); return FPickList; } set { PickList.Assign(value); } }

		/// <summary>Wide enough for the field's display width in digits, and for the title.</summary>
		public int Width
		{
			get
			{
				if ((FAssigned & TColumnValues.cvWidth) != 0) return FWidth;
				TCustomDBGrid G = Grid;
				if (G == null || Field == null) return G == null ? 64 : G.DefaultColWidth;
				using (Font F = Font.ToFont())
					return Math.Max(TextRenderer.MeasureText(new string('0', Field.DisplayWidth), F).Width, TextRenderer.MeasureText(Title.Caption, F).Width) + 4;
			}
			set { FWidth = value; SetAssigned(TColumnValues.cvWidth); }
		}

		/// <summary>The grid's font until one is given.</summary>
		public TFont Font
		{
			get { RefreshDefaultFont(); return FFont; }
			set { FFont.Assign(value); }
		}

		public void RefreshDefaultFont()
		{
			TCustomDBGrid G = Grid;
			if ((FAssigned & TColumnValues.cvFont) != 0 || G == null) return;
			FRefreshing = true;
			try { FFont.Assign(G.Font); }
			finally { FRefreshing = false; }
		}

		public TColor Color
		{
			get { return (FAssigned & TColumnValues.cvColor) != 0 || Grid == null ? FColor : Grid.Color; }
			set { FColor = value; SetAssigned(TColumnValues.cvColor); }
		}

		public TAlignment Alignment
		{
			get { return (FAssigned & TColumnValues.cvAlignment) != 0 || Field == null ? FAlignment : Field.Alignment; }
			set { FAlignment = value; SetAssigned(TColumnValues.cvAlignment); }
		}

		public bool ReadOnly
		{
			get { return (FAssigned & TColumnValues.cvReadOnly) != 0 ? FReadOnly : Field != null && Field.ReadOnly; }
			set { FReadOnly = value; SetAssigned(TColumnValues.cvReadOnly); }
		}

		public string ImeName
		{
			get { return IsImeNameStored() || Grid == null ? FImeName : Grid.ImeName; }
			set { FImeName = value; SetAssigned(TColumnValues.cvImeName); }
		}

		public TImeMode ImeMode
		{
			get { return IsImeModeStored() || Grid == null ? FImeMode : Grid.ImeMode; }
			set { FImeMode = value; SetAssigned(TColumnValues.cvImeMode); }
		}

		public bool IsImeNameStored() { return (FAssigned & TColumnValues.cvImeName) != 0; }
		public bool IsImeModeStored() { return (FAssigned & TColumnValues.cvImeMode) != 0; }

		/// <summary>Takes the field name and what is set of another column.</summary>
		public override void Assign(MarshalByRefObject Source)
		{
			TColumn C = Source as TColumn;
			if (C == null) { base.Assign(Source); return; }
			FieldName = C.FieldName;
			FVisible = C.FVisible;
			if ((C.FAssigned & TColumnValues.cvWidth) != 0) Width = C.Width;
			if ((C.FAssigned & TColumnValues.cvColor) != 0) Color = C.Color;
			if ((C.FAssigned & TColumnValues.cvAlignment) != 0) Alignment = C.Alignment;
			if ((C.FAssigned & TColumnValues.cvReadOnly) != 0) ReadOnly = C.ReadOnly;
			if ((C.FAssigned & TColumnValues.cvFont) != 0) Font = C.Font;
			if ((C.FAssigned & TColumnValues.cvTitleCaption) != 0) Title.Caption = C.Title.Caption;
		}
	}

	/// <summary>The columns of a data grid; a change lays the grid out again.</summary>
	public class TDBGridColumns : TCollection
	{
		private readonly TCustomDBGrid FGrid;

		public TDBGridColumns(TCustomDBGrid Grid, ClassMetaType ColumnClass) : base(ColumnClass) { FGrid = Grid; }

		public TCustomDBGrid Grid { get { return FGrid; } }
		public new TColumn this[int Index] { get { return (TColumn)get_Items(Index); } }
		public new TColumn Add() { return (TColumn)base.Add(); }

		/// <summary>csCustomized while a column is stored; setting csDefault drops the columns (the grid makes its own), csCustomized keeps them all.</summary>
		public TDBGridColumnsState State
		{
			get
			{
				foreach (TColumn C in this) if (C.IsStored) return TDBGridColumnsState.csCustomized;
				return TDBGridColumnsState.csDefault;
			}
			set
			{
				if (value == State) return;
				BeginUpdate();
				try
				{
					if (value == TDBGridColumnsState.csDefault) Clear();
					else foreach (TColumn C in this) C.IsStored = true;
				}
				finally { EndUpdate(); }
			}
		}

		protected internal override void Update(TCollectionItem Item)
		{
			if (FGrid != null && (TComponentHelper.get_ComponentState(FGrid) & TComponentState.csLoading) == 0) FGrid.LayoutChanged();
		}
	}

	/// <summary>The rows selected in a grid with dgMultiSelect: their bookmarks, in the order of the rows.</summary>
	public class TBookmarkList : MarshalByRefObject
	{
		private readonly TCustomDBGrid FGrid;
		private readonly List<string> FList = new List<string>();

		public TBookmarkList(TCustomDBGrid AGrid) { FGrid = AGrid; }

		private TDataSet DataSet { get { return FGrid.DataLink.DataSet; } }
		public int Count { get { return FList.Count; } }

		public void Clear()
		{
			if (FList.Count == 0) return;
			FList.Clear();
			FGrid.Invalidate();
		}

		public string CurrentRow() { return DataSet.Bookmark; }
		public int Compare(string Item1, string Item2) { return DataSet.CompareBookmarks(Item1, Item2); }

		/// <summary>Whether Item is selected; Index is its place, or the place it would go.</summary>
		public bool Find(string Item, ref int Index)
		{
			for (Index = 0; Index < FList.Count; Index++)
			{
				int C = Compare(FList[Index], Item);
				if (C == 0) return true;
				if (C > 0) return false;
			}
			return false;
		}

		public bool CurrentRowSelected
		{
			get { int I = 0; return FGrid.DataLink.Active && Find(CurrentRow(), ref I); }
			set
			{
				int I = 0;
				if (Find(CurrentRow(), ref I) == value) return;
				if (value) FList.Insert(I, CurrentRow()); else FList.RemoveAt(I);
				FGrid.InvalidateRow(FGrid.Row);
			}
		}

		/// <summary>Deletes the selected rows from the data set.</summary>
		public void Delete()
		{
			foreach (string B in FList.ToArray())
			{
				DataSet.Bookmark = B;
				DataSet.Delete();
			}
			Clear();
		}

		/// <summary>The bookmarks are of the data set that was open: they go when it closes.</summary>
		internal void LinkActive(bool Value) { if (!Value) FList.Clear(); }
	}

	/// <summary>The editor of a data grid's cells.</summary>
	public class GridInplaceEditor : TInplaceEdit
	{
		/// <summary>Whether the editor offers the values of a lookup field's data set.</summary>
		internal bool FUseDataList;
		public GridInplaceEditor(TCustomDBGrid Grid) : base(Grid) { }
	}

	/// <summary>The arrow of an expandable column's title: DFCS_SCROLLLEFT or DFCS_SCROLLRIGHT by [right to left, expanded].</summary>
	internal static class av
	{
		public static readonly int[,] ScrollArrows = { { 3, 2 }, { 2, 3 } };
	}
}
