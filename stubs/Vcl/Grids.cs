// Stand-in for VCL.NET's Grids unit (Borland.Vcl.Grids) over Windows Forms: TCustomGrid paints
// itself (a TCustomControl): fixed rows and columns first, then the rows from TopRow and the columns
// from LeftCol, each cell through DrawCell, with grid lines after each cell. It keeps the current
// cell (Col, Row), sizes columns and moves them by dragging in the fixed rows, and shows a
// TInplaceEdit (a TextBox) over the current cell to edit it. Called members only.
namespace Borland.Vcl
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.ComponentModel;
	using global::System.Windows.Forms;
	using Borland.Delphi;

	[Flags] public enum TGridDrawState : byte { gdSelected = 1, gdFocused = 2, gdFixed = 4 }
	[Flags] public enum TGridOptions : ushort { goFixedVertLine = 1, goFixedHorzLine = 2, goVertLine = 4, goHorzLine = 8, goColSizing = 128, goColMoving = 512, goEditing = 1024, goTabs = 2048, goRowSelect = 4096, goAlwaysShowEditor = 8192 }
	public enum TGridState : byte { gsNormal, gsRowSizing, gsColSizing, gsColMoving }
	[Flags] public enum TGridScrollDirection : byte { sdLeft = 1, sdRight = 2, sdUp = 4, sdDown = 8 }
	public enum TEditStyle : byte { esSimple, esEllipsis, esPickList }
	public struct TGridCoord { public int X; public int Y; }
	/// <summary>Of one direction: the width of the lines, and where the fixed cells end.</summary>
	public struct TGridAxisDrawInfo { public int EffectiveLineWidth; public int FixedBoundary; }
	public struct TGridDrawInfo { public TGridAxisDrawInfo Horz; public TGridAxisDrawInfo Vert; }
	public delegate void TMovedEvent(object Sender, int FromIndex, int ToIndex);
	public class EInvalidGridOperation : Exception { public EInvalidGridOperation(string Msg) : base(Msg) { } }

	public class TCustomGrid : TCustomControl
	{
		/// <summary>The grid's window: it takes Tab while goTabs is set.</summary>
		private class TNativeGrid : TNativeControl
		{
			public TNativeGrid(TControl AOwner) : base(AOwner) { }
			protected override bool IsInputKey(Keys keyData)
			{
				return ((keyData & Keys.KeyCode) == Keys.Tab && (((TCustomGrid)FOwner).FOptions & TGridOptions.goTabs) != 0) || base.IsInputKey(keyData);
			}
			protected override CreateParams CreateParams
			{
				get
				{
					CreateParams P = base.CreateParams;
					if (FOwner != null && ((TCustomGrid)FOwner).BorderStyle == TBorderStyle.bsSingle) P.ExStyle |= 0x200; // WS_EX_CLIENTEDGE
					return P;
				}
			}
		}

		private int FColCount = 5, FRowCount = 5, FFixedCols = 1, FFixedRows = 1, FCol = 1, FRow = 1, FLeftCol = 1, FTopRow = 1;
		private int FDefaultColWidth = 64, FDefaultRowHeight = 24, FGridLineWidth = 1;
		private readonly List<int> FColWidths = new List<int>(), FRowHeights = new List<int>();
		private readonly List<bool> FTabStops = new List<bool>();
		private TGridOptions FOptions = TGridOptions.goFixedVertLine | TGridOptions.goFixedHorzLine | TGridOptions.goVertLine | TGridOptions.goHorzLine;
		private TInplaceEdit FInplaceEdit;
		private bool FEditorMode;
		/// <summary>What the mouse is doing: sizing or moving a column.</summary>
		protected internal TGridState FGridState;
		private int FSizingIndex, FSizingOfs, FMoveIndex, FMovePos;

		public TCustomGrid(Component AOwner) : base(AOwner)
		{
			BorderStyle = TBorderStyle.bsSingle;
			FixedColor = TColor.clBtnFace;
			Color = TColor.clWindow;
			Resize(FColWidths, FColCount, FDefaultColWidth);
			Resize(FRowHeights, FRowCount, FDefaultRowHeight);
			while (FTabStops.Count < FColCount) FTabStops.Add(true);
		}

		protected internal override Control CreateNative() { return new TNativeGrid(this); }

		private static void Resize(List<int> L, int Count, int Default)
		{
			if (L.Count > Count) L.RemoveRange(Count, L.Count - Count);
			while (L.Count < Count) L.Add(Default);
		}

		private static int Clamp(int Value, int Min, int Max) { return Math.Max(Min, Math.Min(Value, Max)); }

		// ---- size and shape ----

		public TBorderStyle BorderStyle { get; set; }
		public TColor FixedColor { get; set; }

		public TGridOptions Options
		{
			get { return FOptions; }
			set { if (FOptions != value) { FOptions = value; if ((value & TGridOptions.goEditing) == 0) HideEditor(); Invalidate(); } }
		}

		public int ColCount
		{
			get { return FColCount; }
			set
			{
				FColCount = Math.Max(0, value);
				Resize(FColWidths, FColCount, FDefaultColWidth);
				while (FTabStops.Count < FColCount) FTabStops.Add(true);
				FFixedCols = Math.Min(FFixedCols, FColCount);
				FCol = Clamp(FCol, FFixedCols, FColCount - 1);
				FLeftCol = Clamp(FLeftCol, FFixedCols, FColCount - 1);
				Invalidate();
			}
		}

		public int RowCount
		{
			get { return FRowCount; }
			set
			{
				FRowCount = Math.Max(0, value);
				Resize(FRowHeights, FRowCount, FDefaultRowHeight);
				FFixedRows = Math.Min(FFixedRows, FRowCount);
				FRow = Clamp(FRow, FFixedRows, FRowCount - 1);
				FTopRow = Clamp(FTopRow, FFixedRows, FRowCount - 1);
				Invalidate();
			}
		}

		public int FixedCols
		{
			get { return FFixedCols; }
			set { FFixedCols = Clamp(value, 0, FColCount); FCol = Clamp(FCol, FFixedCols, FColCount - 1); FLeftCol = Clamp(FLeftCol, FFixedCols, FColCount - 1); Invalidate(); }
		}

		public int FixedRows
		{
			get { return FFixedRows; }
			set { FFixedRows = Clamp(value, 0, FRowCount); FRow = Clamp(FRow, FFixedRows, FRowCount - 1); FTopRow = Clamp(FTopRow, FFixedRows, FRowCount - 1); Invalidate(); }
		}

		/// <summary>Setting the default width or height gives it to every column or row.</summary>
		public int DefaultColWidth
		{
			get { return FDefaultColWidth; }
			set { FDefaultColWidth = value; for (int I = 0; I < FColWidths.Count; I++) FColWidths[I] = value; Invalidate(); }
		}

		public int DefaultRowHeight
		{
			get { return FDefaultRowHeight; }
			set { FDefaultRowHeight = value; for (int I = 0; I < FRowHeights.Count; I++) FRowHeights[I] = value; Invalidate(); }
		}

		/// <summary>A column of negative width is hidden.</summary>
		public int get_ColWidths(int Index) { return FColWidths[Index]; }
		public void set_ColWidths(int Index, int Value) { FColWidths[Index] = Value; Invalidate(); }
		public void set_RowHeights(int Index, int Value) { FRowHeights[Index] = Value; Invalidate(); }
		/// <summary>Whether Tab stops at the column.</summary>
		public bool get_TabStops(int Index) { return FTabStops[Index]; }
		public void set_TabStops(int Index, bool Value) { FTabStops[Index] = Value; }

		public int GridLineWidth { get { return FGridLineWidth; } set { FGridLineWidth = value; Invalidate(); } }

		private int VertLineWidth { get { return (FOptions & (TGridOptions.goVertLine | TGridOptions.goFixedVertLine)) != 0 ? FGridLineWidth : 0; } }
		private int HorzLineWidth { get { return (FOptions & (TGridOptions.goHorzLine | TGridOptions.goFixedHorzLine)) != 0 ? FGridLineWidth : 0; } }

		// ---- where the cells are ----

		/// <summary>The columns on screen: the fixed ones, then from LeftCol on; each with its left edge and width.</summary>
		private List<KeyValuePair<int, TRect>> VisibleCols()
		{
			List<KeyValuePair<int, TRect>> L = new List<KeyValuePair<int, TRect>>();
			int X = 0, W = ClientWidth;
			for (int C = 0; C < FColCount && X < W; C++)
			{
				if ((C >= FFixedCols && C < FLeftCol) || FColWidths[C] < 0) continue;
				L.Add(new KeyValuePair<int, TRect>(C, new TRect(X, 0, X + FColWidths[C], 0)));
				X += FColWidths[C] + VertLineWidth;
			}
			return L;
		}

		/// <summary>The rows on screen: the fixed ones, then from TopRow on; each with its top edge and height.</summary>
		private List<KeyValuePair<int, TRect>> VisibleRows()
		{
			List<KeyValuePair<int, TRect>> L = new List<KeyValuePair<int, TRect>>();
			int Y = 0, H = ClientHeight;
			for (int R = 0; R < FRowCount && Y < H; R = R + 1 == FFixedRows ? Math.Max(FTopRow, R + 1) : R + 1)
			{
				if (R >= FFixedRows && R < FTopRow) { R = FTopRow - 1; continue; }
				L.Add(new KeyValuePair<int, TRect>(R, new TRect(0, Y, 0, Y + FRowHeights[R])));
				Y += FRowHeights[R] + HorzLineWidth;
			}
			return L;
		}

		/// <summary>The rectangle of a cell on screen; empty when the cell is not on screen.</summary>
		public TRect CellRect(int ACol, int ARow) { return BoxRect(ACol, ARow, ACol, ARow); }

		/// <summary>The rectangle the cells on screen from ALeft, ATop to ARight, ABottom cover; empty when none is on screen.</summary>
		public TRect BoxRect(int ALeft, int ATop, int ARight, int ABottom)
		{
			TRect R = new TRect();
			bool Any = false;
			List<KeyValuePair<int, TRect>> Rows = VisibleRows();
			foreach (KeyValuePair<int, TRect> C in VisibleCols())
			{
				if (C.Key < ALeft || C.Key > ARight) continue;
				foreach (KeyValuePair<int, TRect> W in Rows)
				{
					if (W.Key < ATop || W.Key > ABottom) continue;
					if (!Any) { R = new TRect(C.Value.Left, W.Value.Top, C.Value.Right, W.Value.Bottom); Any = true; }
					R = new TRect(Math.Min(R.Left, C.Value.Left), Math.Min(R.Top, W.Value.Top), Math.Max(R.Right, C.Value.Right), Math.Max(R.Bottom, W.Value.Bottom));
				}
			}
			return R;
		}

		/// <summary>The cell under X, Y (with the line after it); -1 for a coordinate past the cells.</summary>
		public TGridCoord MouseCoord(int X, int Y)
		{
			TGridCoord G = new TGridCoord { X = -1, Y = -1 };
			foreach (KeyValuePair<int, TRect> C in VisibleCols()) if (X >= C.Value.Left && X < C.Value.Right + VertLineWidth) G.X = C.Key;
			foreach (KeyValuePair<int, TRect> R in VisibleRows()) if (Y >= R.Value.Top && Y < R.Value.Bottom + HorzLineWidth) G.Y = R.Key;
			return G;
		}

		public void CalcFixedInfo(ref TGridDrawInfo DrawInfo)
		{
			DrawInfo.Horz.EffectiveLineWidth = VertLineWidth;
			DrawInfo.Vert.EffectiveLineWidth = HorzLineWidth;
			DrawInfo.Horz.FixedBoundary = DrawInfo.Vert.FixedBoundary = 0;
			for (int C = 0; C < FFixedCols; C++) if (FColWidths[C] >= 0) DrawInfo.Horz.FixedBoundary += FColWidths[C] + VertLineWidth;
			for (int R = 0; R < FFixedRows; R++) DrawInfo.Vert.FixedBoundary += FRowHeights[R] + HorzLineWidth;
		}

		/// <summary>The rows after the fixed ones that fit wholly in the window from TopRow on.</summary>
		public int VisibleRowCount
		{
			get
			{
				TGridDrawInfo Info = new TGridDrawInfo();
				CalcFixedInfo(ref Info);
				int H = ClientHeight - Info.Vert.FixedBoundary, N = 0;
				for (int R = FTopRow; R < FRowCount && (H -= FRowHeights[R] + HorzLineWidth) >= 0; R++) N++;
				return N;
			}
		}

		public int LeftCol
		{
			get { return FLeftCol; }
			set { value = Clamp(value, FFixedCols, FColCount - 1); if (value != FLeftCol) { FLeftCol = value; TopLeftChanged(); } }
		}

		public int TopRow
		{
			get { return FTopRow; }
			set { value = Clamp(value, FFixedRows, FRowCount - 1); if (value != FTopRow) { FTopRow = value; TopLeftChanged(); } }
		}

		/// <summary>The first visible row or column changed: the grid and its editor are drawn again.</summary>
		protected internal virtual void TopLeftChanged()
		{
			InvalidateEditor();
			Invalidate();
		}

		// ---- the current cell ----

		public int Col { get { return FCol; } set { MoveColRow(value, FRow, true, true); } }
		public int Row { get { return FRow; } set { MoveColRow(FCol, value, true, true); } }

		/// <summary>Makes ACol, ARow the current cell (kept out of the fixed cells); with Show, scrolls it into view.</summary>
		protected internal void MoveColRow(int ACol, int ARow, bool MoveAnchor, bool Show)
		{
			ACol = Clamp(ACol, FFixedCols, FColCount - 1);
			ARow = Clamp(ARow, FFixedRows, FRowCount - 1);
			if (ACol == FCol && ARow == FRow) return;
			FCol = ACol;
			FRow = ARow;
			if (Show)
			{
				if (FRow < FTopRow) TopRow = FRow;
				while (FRow >= FTopRow + Math.Max(1, VisibleRowCount) && FTopRow < FRow) TopRow = FTopRow + 1;
				if (FCol < FLeftCol) LeftCol = FCol;
				while (FLeftCol < FCol && CellRect(FCol, FRow).Right > ClientWidth) LeftCol = FLeftCol + 1;
			}
			InvalidateEditor();
			Invalidate();
		}

		/// <summary>Scrolls by one column or row in Direction, as the mouse does when it selects past the edge.</summary>
		protected internal virtual void TimedScroll(TGridScrollDirection Direction)
		{
			if ((Direction & TGridScrollDirection.sdLeft) != 0) LeftCol = FLeftCol - 1;
			if ((Direction & TGridScrollDirection.sdRight) != 0) LeftCol = FLeftCol + 1;
			if ((Direction & TGridScrollDirection.sdUp) != 0) TopRow = FTopRow - 1;
			if ((Direction & TGridScrollDirection.sdDown) != 0) TopRow = FTopRow + 1;
		}

		public void InvalidateCell(int ACol, int ARow) { InvalidateRect(CellRect(ACol, ARow)); }
		public void InvalidateCol(int ACol) { InvalidateRect(BoxRect(ACol, 0, ACol, FRowCount - 1)); }
		public void InvalidateRow(int ARow) { InvalidateRect(BoxRect(0, ARow, FColCount - 1, ARow)); }

		private void InvalidateRect(TRect R)
		{
			if (HandleAllocated()) NativeControl.Invalidate(global::System.Drawing.Rectangle.FromLTRB(R.Left, R.Top, R.Right + VertLineWidth, R.Bottom + HorzLineWidth));
		}

		// ---- painting ----

		/// <summary>Draws one cell; the grid has set the canvas's brush (fixed or normal colour) and font.</summary>
		protected internal virtual void DrawCell(int ACol, int ARow, TRect ARect, TGridDrawState AState) { }

		protected internal override void Paint()
		{
			Canvas.Brush.Color = Color;
			Canvas.FillRect(new TRect(0, 0, ClientWidth, ClientHeight));
			List<KeyValuePair<int, TRect>> Cols = VisibleCols();
			foreach (KeyValuePair<int, TRect> R in VisibleRows())
				foreach (KeyValuePair<int, TRect> C in Cols)
				{
					TRect Cell = new TRect(C.Value.Left, R.Value.Top, C.Value.Right, R.Value.Bottom);
					bool Fixed = C.Key < FFixedCols || R.Key < FFixedRows;
					TGridDrawState State = Fixed ? TGridDrawState.gdFixed : 0;
					if (!Fixed && R.Key == FRow && (C.Key == FCol || (FOptions & TGridOptions.goRowSelect) != 0)) State |= TGridDrawState.gdSelected;
					if (!Fixed && R.Key == FRow && C.Key == FCol && Focused()) State |= TGridDrawState.gdFocused;
					Canvas.Font = Font;
					Canvas.Brush.Color = Fixed ? FixedColor : Color;
					DrawCell(C.Key, R.Key, Cell, State);
					// The lines after the cell: dark in the fixed part, light in the rest.
					TGridOptions V = Fixed ? TGridOptions.goFixedVertLine : TGridOptions.goVertLine, H = Fixed ? TGridOptions.goFixedHorzLine : TGridOptions.goHorzLine;
					Canvas.Brush.Color = Fixed ? TColor.clBlack : TColor.clSilver;
					if ((FOptions & V) != 0) Canvas.FillRect(new TRect(Cell.Right, Cell.Top, Cell.Right + VertLineWidth, Cell.Bottom + HorzLineWidth));
					if ((FOptions & H) != 0) Canvas.FillRect(new TRect(Cell.Left, Cell.Bottom, Cell.Right + VertLineWidth, Cell.Bottom + HorzLineWidth));
				}
		}

		// ---- the mouse: choosing a cell, sizing and moving columns ----

		protected internal virtual void CalcSizingState(int X, int Y, ref TGridState State, ref int Index, ref int SizingPos, ref int SizingOfs, ref TGridDrawInfo FixedInfo)
		{
			State = TGridState.gsNormal;
			if ((FOptions & TGridOptions.goColSizing) == 0 || Y >= FixedInfo.Vert.FixedBoundary) return;
			foreach (KeyValuePair<int, TRect> C in VisibleCols())
				if (C.Key >= FFixedCols && Math.Abs(X - C.Value.Right) <= 2)
				{
					State = TGridState.gsColSizing;
					Index = C.Key;
					SizingPos = C.Value.Right;
					SizingOfs = C.Value.Right - X;
				}
		}

		/// <summary>Whether X, Y is on a line the mouse can size a column by.</summary>
		public bool Sizing(int X, int Y)
		{
			TGridDrawInfo Info = new TGridDrawInfo();
			CalcFixedInfo(ref Info);
			TGridState State = TGridState.gsNormal;
			int Index = 0, Pos = 0, Ofs = 0;
			CalcSizingState(X, Y, ref State, ref Index, ref Pos, ref Ofs, ref Info);
			return State != TGridState.gsNormal;
		}

		protected internal virtual bool BeginColumnDrag(ref int Origin, ref int Destination, TPoint MousePt) { return true; }
		protected internal virtual bool CheckColumnDrag(ref int Origin, ref int Destination, TPoint MousePt) { return true; }
		protected internal virtual bool EndColumnDrag(ref int Origin, ref int Destination, TPoint MousePt) { return true; }
		/// <summary>Column FromIndex has been moved to ToIndex.</summary>
		protected internal virtual void ColumnMoved(int FromIndex, int ToIndex) { }

		protected internal override void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y)
		{
			TGridDrawInfo Info = new TGridDrawInfo();
			CalcFixedInfo(ref Info);
			int Pos = 0;
			TGridCoord Cell = MouseCoord(X, Y);
			if (Button == TMouseButton.mbLeft)
			{
				CalcSizingState(X, Y, ref FGridState, ref FSizingIndex, ref Pos, ref FSizingOfs, ref Info);
				if (FGridState == TGridState.gsNormal && (FOptions & TGridOptions.goColMoving) != 0 && Cell.Y >= 0 && Cell.Y < FFixedRows && Cell.X >= FFixedCols)
				{
					FMoveIndex = FMovePos = Cell.X;
					if (BeginColumnDrag(ref FMoveIndex, ref FMovePos, new TPoint(X, Y))) FGridState = TGridState.gsColMoving;
				}
				else if (FGridState == TGridState.gsNormal && Cell.X >= FFixedCols && Cell.Y >= FFixedRows) MoveColRow(Cell.X, Cell.Y, true, true);
				MouseCapture = FGridState != TGridState.gsNormal;
			}
			base.MouseDown(Button, Shift, X, Y);
		}

		protected internal override void MouseMove(TShiftState Shift, int X, int Y)
		{
			if (FGridState == TGridState.gsColSizing)
				set_ColWidths(FSizingIndex, Math.Max(1, X + FSizingOfs - CellRect(FSizingIndex, 0).Left));
			else if (FGridState == TGridState.gsColMoving)
			{
				TGridCoord Cell = MouseCoord(X, Y);
				int Origin = FMoveIndex, Destination = Cell.X;
				if (Cell.X >= FFixedCols && CheckColumnDrag(ref Origin, ref Destination, new TPoint(X, Y))) { FMoveIndex = Origin; FMovePos = Destination; }
			}
			else NativeControl.Cursor = Sizing(X, Y) ? Cursors.VSplit : Cursors.Default;
			base.MouseMove(Shift, X, Y);
		}

		protected internal override void MouseUp(TMouseButton Button, TShiftState Shift, int X, int Y)
		{
			if (FGridState == TGridState.gsColMoving && EndColumnDrag(ref FMoveIndex, ref FMovePos, new TPoint(X, Y)) && FMoveIndex != FMovePos)
			{
				int Width = FColWidths[FMoveIndex];
				FColWidths.RemoveAt(FMoveIndex);
				FColWidths.Insert(FMovePos, Width);
				ColumnMoved(FMoveIndex, FMovePos);
				Invalidate();
			}
			FGridState = TGridState.gsNormal;
			MouseCapture = false;
			base.MouseUp(Button, Shift, X, Y);
		}

		// ---- editing ----

		public TInplaceEdit InplaceEditor { get { return FInplaceEdit; } }

		public bool EditorMode
		{
			get { return FEditorMode; }
			set { if (value) ShowEditor(); else HideEditor(); }
		}

		protected internal virtual TInplaceEdit CreateEditor() { return new TInplaceEdit(this); }

		/// <summary>The editor shows when the grid edits (goEditing without goRowSelect), over a cell that is not fixed.</summary>
		protected internal virtual bool CanEditShow()
		{
			return (FOptions & (TGridOptions.goEditing | TGridOptions.goRowSelect)) == TGridOptions.goEditing && (FEditorMode || (FOptions & TGridOptions.goAlwaysShowEditor) != 0)
				&& FCol >= FFixedCols && FCol < FColCount && FRow >= FFixedRows && FRow < FRowCount && HandleAllocated();
		}

		protected internal virtual bool CanEditAcceptKey(char Key) { return true; }
		protected internal virtual bool CanEditModify() { return (FOptions & TGridOptions.goEditing) != 0; }
		/// <summary>The most characters the editor takes; 0 for no limit.</summary>
		protected internal virtual int GetEditLimit() { return 0; }
		protected internal virtual string GetEditMask(int ACol, int ARow) { return ""; }
		protected internal virtual TEditStyle GetEditStyle(int ACol, int ARow) { return TEditStyle.esSimple; }
		protected internal virtual string GetEditText(int ACol, int ARow) { return ""; }
		/// <summary>The editor's text changed to Value.</summary>
		protected internal virtual void SetEditText(int ACol, int ARow, string Value) { }

		protected internal void ShowEditor()
		{
			FEditorMode = true;
			UpdateEdit(true);
		}

		protected internal void HideEditor()
		{
			FEditorMode = false;
			if (FInplaceEdit == null || !FInplaceEdit.Visible()) return;
			bool HadFocus = FInplaceEdit.Focused();
			((TControl)FInplaceEdit).Visible = false;
			if (HadFocus && CanFocus()) SetFocus();
		}

		/// <summary>The editor takes the current cell's place and text again.</summary>
		protected internal void InvalidateEditor()
		{
			if (FInplaceEdit != null && FInplaceEdit.Visible()) UpdateEdit(false);
		}

		/// <summary>Puts the editor over the current cell with the cell's text, or hides it where it cannot show.</summary>
		private void UpdateEdit(bool Focus)
		{
			if (!CanEditShow()) { if (FInplaceEdit != null) ((TControl)FInplaceEdit).Visible = false; return; }
			if (FInplaceEdit == null) { FInplaceEdit = CreateEditor(); FInplaceEdit.Parent = this; }
			TRect R = CellRect(FCol, FRow);
			FInplaceEdit.SetBounds(R.Left, R.Top, R.Right - R.Left, R.Bottom - R.Top);
			FInplaceEdit.Load(GetEditText(FCol, FRow), GetEditLimit());
			((TControl)FInplaceEdit).Visible = true;
			if (Focus && Focused()) FInplaceEdit.SetFocus();
		}

		/// <summary>Enter shows or hides the editor; a character typed while the grid edits opens the editor with it.</summary>
		protected internal override void KeyPress(ref char Key)
		{
			base.KeyPress(ref Key);
			if (Key == '\r')
			{
				if (FEditorMode && (FOptions & TGridOptions.goAlwaysShowEditor) == 0) HideEditor(); else ShowEditor();
				Key = '\0';
			}
			else if (Key >= ' ' && (FOptions & TGridOptions.goEditing) != 0)
			{
				ShowEditor();
				if (FInplaceEdit != null && FInplaceEdit.Visible()) { FInplaceEdit.TypeKey(Key); Key = '\0'; }
			}
		}

		/// <summary>The current cell is drawn as focused or not.</summary>
		public override void WMSetFocus(ref TWMSetFocus Message) { base.WMSetFocus(ref Message); InvalidateRow(FRow); }
		public override void WMKillFocus(ref TWMKillFocus Message) { base.WMKillFocus(ref Message); InvalidateRow(FRow); }

		/// <summary>Tells a form designer of a change; there is none at run time.</summary>
		protected internal void UpdateDesigner() { }
	}

	/// <summary>The editor a grid shows over its current cell: a text box that writes through the grid's SetEditText.</summary>
	public class TInplaceEdit : TWinControl
	{
		private readonly TCustomGrid FGrid;

		public TInplaceEdit(Component AOwner) : base(AOwner) { FGrid = (TCustomGrid)AOwner; base.Visible = false; }

		protected internal override Control CreateNative()
		{
			TextBox T = new TextBox { BorderStyle = global::System.Windows.Forms.BorderStyle.None, AutoSize = false };
			T.TextChanged += (S, E) => FGrid.SetEditText(FGrid.Col, FGrid.Row, T.Text);
			T.PreviewKeyDown += (S, E) => { if (E.KeyCode == Keys.Tab && (FGrid.Options & TGridOptions.goTabs) != 0) E.IsInputKey = true; };
			return T;
		}

		public new bool Visible() { return base.Visible; }

		internal void Load(string Text, int MaxLength)
		{
			TextBox T = (TextBox)NativeControl;
			T.MaxLength = MaxLength > 0 ? MaxLength : 32767;
			if (T.Text != Text) T.Text = Text;
			T.SelectAll();
		}

		/// <summary>A character typed into the grid: it replaces the selection when the grid accepts it.</summary>
		internal void TypeKey(char Key)
		{
			if (FGrid.CanEditAcceptKey(Key) && FGrid.CanEditModify()) ((TextBox)NativeControl).SelectedText = Key.ToString();
		}

		/// <summary>Takes away the selection, leaving the caret at the end.</summary>
		public void Deselect()
		{
			TextBox T = (TextBox)NativeControl;
			T.Select(T.Text.Length, 0);
		}

		/// <summary>Characters go in only when the grid accepts them and lets the cell change.</summary>
		protected internal override void KeyPress(ref char Key)
		{
			base.KeyPress(ref Key);
			if (Key == '\r') { FGrid.KeyPress(ref Key); Key = '\0'; }
			else if (Key == '\u001B') Key = '\0';
			else if ((Key >= ' ' && !FGrid.CanEditAcceptKey(Key)) || ((Key >= ' ' || Key == '\b') && !FGrid.CanEditModify())) Key = '\0';
		}

		/// <summary>Keys that move between cells and rows go to the grid.</summary>
		protected internal override void KeyDown(ref ushort Key, TShiftState Shift)
		{
			base.KeyDown(ref Key, Shift);
			Keys K = (Keys)Key;
			if (K == Keys.Up || K == Keys.Down || K == Keys.PageUp || K == Keys.PageDown || K == Keys.Escape || (K == Keys.Tab && (FGrid.Options & TGridOptions.goTabs) != 0)) { FGrid.KeyDown(ref Key, Shift); Key = 0; }
		}
	}
}

namespace Borland.Vcl.Units
{
	/// <summary>The unit of the grids, named by the program's units.</summary>
	public sealed class Grids { }
}
