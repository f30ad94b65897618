/*
 * Implements a data-aware grid on top of TCustomGrid. Raw grid columns and rows are mapped onto a
 * collection of TColumn objects and onto the records buffered by a TGridDataLink, with an optional
 * indicator column and some title rows in front. Layout requests go through BeginLayout/EndLayout,
 * or through a posted deferred-layout message, and end in InternalLayout, which rebuilds the field
 * map, columns, counts and row heights. Keyboard, mouse, wheel and scroll-bar input become
 * data-link moves or column moves, after which UpdateRowCount, UpdateActive and Scroll bring the
 * grid's current row back in line with the active record. Edits pass through FEditText:
 * GetEditText and SetEditText fill it, and UpdateData writes it to the selected field.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;

namespace Borland.Vcl
{
	[TUnitName("Borland.Vcl.DBGrids")]
	public partial class TCustomDBGrid : TCustomGrid
	{
		/// <summary>
		/// Flag bits tested against the integer value of ComponentState; the loading, destroying
		/// and designing states change how layout, drawing and input behave in this class.
		/// </summary>
		private const int ComponentStateLoading = 1;
		
		private const int ComponentStateDestroying = 8;
		
		private const int ComponentStateDesigning = 16;
		
		static TCustomDBGrid()
		{
			// Runs the static setup of the DBGrids unit before this type is used, since the
			// constructor and Destroy call into that unit.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor( typeof( Borland.Vcl.Units.DBGrids ).TypeHandle );
		}
		
		/// <summary>
		/// Frees the owned columns, visible-column list, data link, indicator images, title font
		/// and bookmark list, leaving each field null, then destroys the base grid and gives back
		/// the shared bitmap. Disposed_ makes a second call do nothing.
		/// </summary>
		public override void Destroy()
		{
			if ( !Disposed_ )
			{
				// FreeAndNil takes its object by reference, so each field is copied to a local,
				// freed, and the nulled local is written back.
				object tcmp = FColumns;
				Borland.Vcl.Units.SysUtils.FreeAndNil( ref tcmp );
				FColumns = tcmp as TDBGridColumns;
				object tcmp1 = FVisibleColumns;
				Borland.Vcl.Units.SysUtils.FreeAndNil( ref tcmp1 );
				FVisibleColumns = tcmp1 as TList;
				object tcmp2 = FDataLink;
				Borland.Vcl.Units.SysUtils.FreeAndNil( ref tcmp2 );
				FDataLink = tcmp2 as TGridDataLink;
				object tcmp3 = FIndicators;
				Borland.Vcl.Units.SysUtils.FreeAndNil( ref tcmp3 );
				FIndicators = tcmp3 as TImageList;
				object tcmp4 = FTitleFont;
				Borland.Vcl.Units.SysUtils.FreeAndNil( ref tcmp4 );
				FTitleFont = tcmp4 as TFont;
				object tcmp5 = FBookmarks;
				Borland.Vcl.Units.SysUtils.FreeAndNil( ref tcmp5 );
				FBookmarks = tcmp5 as TBookmarkList;
				base.Destroy( );
				// Pairs with the UsesBitmap call in the constructor.
				Borland.Vcl.Units.DBGrids.ReleaseBitmap( );
				base.Disposed_ = true;
			}
		}
		
		/// <summary>
		/// Images drawn in the indicator column; DrawCell picks index 0 to 4 from the dataset state
		/// and the multi-selection.
		/// </summary>
		internal TImageList FIndicators;
		
		/// <summary>
		/// Font for the title rows, kept apart from Font; its OnChange is TitleFontChanged.
		/// </summary>
		internal TFont FTitleFont;
		
		/// <summary>
		/// Grid-level read-only switch checked by CanEditModify, the delete and insert paths of
		/// KeyDown and the append in MoveToNextRecord.
		/// </summary>
		internal bool FReadOnly;
		
		/// <summary>
		/// IME name and mode captured in CreateWnd; SetIme restores them before applying a column's
		/// own IME settings.
		/// </summary>
		internal string FOriginalImeName;
		
		internal TImeMode FOriginalImeMode;
		
		internal bool FUserChange;
		
		/// <summary>
		/// Set by KeyDown on code 27 only when SysLocale.PriLangID is 18, and cleared by every
		/// KeyPress; under that language RecordChanged refreshes the editor only while it is set.
		/// </summary>
		internal bool FIsESCKey;
		
		internal bool FLayoutFromDataset;
		
		/// <summary>
		/// Current grid options, written only through SetOptions, which also derives the base
		/// grid's TGridOptions.
		/// </summary>
		internal TDBGridOptions FOptions;
		
		/// <summary>
		/// Number of fixed title rows: 0 without dgTitles, otherwise 1, or in object view one more
		/// than the deepest showing column. Buffered record r sits at grid row r + FTitleOffset.
		/// </summary>
		internal System.Byte FTitleOffset;
		
		/// <summary>
		/// 1 when dgIndicator is set, else 0; a raw grid column is the data column plus this
		/// offset.
		/// </summary>
		internal System.Byte FIndicatorOffset;
		
		/// <summary>
		/// Nesting count of BeginUpdate/EndUpdate. While nonzero, layouts are refused, WMSize skips
		/// row counting, Scroll skips the immediate repaint, and HighlightCell and the focus
		/// rectangle behave differently.
		/// </summary>
		internal System.Byte FUpdateLock;
		
		/// <summary>
		/// Nesting count of BeginLayout; InternalLayout runs only when the outermost EndLayout ends
		/// the lock.
		/// </summary>
		internal System.Byte FLayoutLock;
		
		internal bool FInColExit;
		
		internal bool FDefaultDrawing;
		
		/// <summary>
		/// True while CMParentFontChanged copies Font into TitleFont, so TitleFontChanged leaves
		/// ParentFont alone.
		/// </summary>
		internal bool FSelfChangingTitleFont;
		
		/// <summary>
		/// True while a Shift-extended selection is in progress; FSelectionAnchor holds the
		/// bookmark where it began.
		/// </summary>
		internal bool FSelecting;
		
		/// <summary>
		/// Grid row holding the indicator of the active record, recorded by DrawCell and used to
		/// repaint that row in EditingChanged and Scroll.
		/// </summary>
		internal int FSelRow;
		
		internal TNotifyEvent FOnColEnter;
		
		internal TNotifyEvent FOnColExit;
		
		internal TDrawColumnCellEvent FOnDrawColumnCell;
		
		/// <summary>
		/// Text of the inplace editor. GetEditText and SetEditText set it, and UpdateData writes it
		/// to the field when it differs from the field's Text.
		/// </summary>
		internal string FEditText;
		
		/// <summary>
		/// Showing columns in collection order, rebuilt by InternalLayout.
		/// </summary>
		internal TList FVisibleColumns;
		
		/// <summary>
		/// Bookmarks of the multi-selected records; cleared when the data source changes or
		/// dgMultiSelect is turned off.
		/// </summary>
		internal TBookmarkList FBookmarks;
		
		internal string FSelectionAnchor;
		
		internal TNotifyEvent FOnEditButtonClick;
		
		internal TMovedEvent FOnColumnMoved;
		
		internal TDBGridClickEvent FOnCellClick;
		
		internal TDBGridClickEvent FOnTitleClick;
		
		/// <summary>
		/// Column whose title was grabbed in an object-view column drag. BeginColumnDrag sets it,
		/// CheckColumnDrag reads it and EndColumnDrag clears it.
		/// </summary>
		internal TColumn FDragCol;
		
		protected internal bool FUpdateFields;
		
		/// <summary>
		/// When true, mouse clicks and scroll-bar use first try to focus the grid; see
		/// AcquireFocus.
		/// </summary>
		protected internal bool FAcquireFocus;
		
		/// <summary>
		/// Column collection. In csDefault state it is rebuilt from the dataset fields on each
		/// layout; in csCustomized state it is kept and its fields are looked up again by name.
		/// </summary>
		internal TDBGridColumns FColumns;
		
		/// <summary>
		/// Link to the data source; its ActiveRecord indexes the buffered records shown in the data
		/// rows.
		/// </summary>
		internal TGridDataLink FDataLink;
		
		internal TDrawDataCellEvent FOnDrawDataCell;
		
		/// <summary>
		/// A new grid shows titles, the indicator and lines, sizes columns, tabs between them and
		/// edits. The indicator images are the 12-pixel squares of the DBGridIndicators resource, in
		/// the order DrawCell numbers them; white is transparent in them.
		/// </summary>
		public TCustomDBGrid( Component AOwner ) : base( AOwner )
		{
			FTitleFont = new TFont( );
			// Any later change to the title font runs TitleFontChanged, which may clear ParentFont
			// and lays the titles out again.
			FTitleFont.OnChange = TitleFontChanged;
			// Columns and data link come from virtual factory methods, so a descendant can supply
			// its own types.
			FColumns = CreateColumns( );
			FVisibleColumns = new TList( );
			FDataLink = CreateDataLink( );
			FBookmarks = new TBookmarkList( this );
			FIndicators = new TImageList( this );
			// SetColumnAttributes makes the indicator column 4 pixels wider than these images, 16
			// pixels in all.
			FIndicators.Width = 12;
			FIndicators.Height = 12;
			TBitmap Bmp = new TBitmap( );
			try
			{
				Bmp.LoadFromStream( ( TStream ) typeof( TCustomDBGrid ).Assembly.GetManifestResourceStream( "DBGridIndicators.bmp" ) );
				FIndicators.AddMasked( Bmp, TColor.clWhite );
			}
			finally
			{
				// The bitmap is only the source for AddMasked and is freed whether or not loading
				// succeeded.
				Bmp.Free( );
			}
			// Takes a reference on the shared bitmap that Destroy gives back with ReleaseBitmap.
			Borland.Vcl.Units.DBGrids.UsesBitmap( );
			FDefaultDrawing = true;
			FAcquireFocus = true;
			// Assigning the property runs SetOptions, which also sets the base grid options and
			// requests a layout, because every listed flag differs from the empty FOptions.
			Options = TDBGridOptions.dgEditing | TDBGridOptions.dgTitles | TDBGridOptions.dgIndicator | TDBGridOptions.dgColumnResize | TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines | TDBGridOptions.dgTabs | TDBGridOptions.dgConfirmDelete | TDBGridOptions.dgCancelOnExit;
		}
		
		/// <summary>
		/// Makes RawCol the current column. With a Direction, columns that are not showing are passed
		/// over that way. The edit of the column left is written into its field first.
		/// </summary>
		internal void MoveCol( int RawCol, int Direction )
		{
			// A target past either end is clamped to the last column or to the first data column.
			if ( RawCol >= base.ColCount ) RawCol = base.ColCount - 1;
			if ( RawCol < FIndicatorOffset ) RawCol = FIndicatorOffset;
			while ( ( Direction != 0 ) && ( RawCol >= FIndicatorOffset ) && ( RawCol < base.ColCount ) && !Columns[ RawToDataColumn( RawCol ) ].Showing ) RawCol += Direction;
			// The loop above steps by Direction past columns that are not showing; with Direction
			// 0 it does not run. Example: ColCount 5, indicator offset 1, RawCol 2 hidden and
			// Direction 1 give 3. Stepping out of range, or landing on the current column, changes
			// nothing.
			if ( ( RawCol < FIndicatorOffset ) || ( RawCol >= base.ColCount ) || ( RawCol == Col ) ) return;
			// The pending edit is written to the old column's field before leaving, and the exit
			// and enter events bracket the move.
			FDataLink.UpdateData( );
			ColExit( );
			base.MoveColRow( RawCol, Row, true, true );
			ColEnter( );
		}
		
		/// <summary>
		/// Returns the field mapped at FieldIndex in the data link; get_Fields exposes it.
		/// </summary>
		internal TField GetFields( int FieldIndex )
		{
			TField res = FDataLink[ FieldIndex ];
			return res;
		}
		
		/// <summary>
		/// Each raw column takes the width of its column, or is hidden and skipped by Tab when the
		/// column is not showing; the indicator column is as wide as its images.
		/// </summary>
		internal void SetColumnAttributes()
		{
			for ( int idx = 0; idx < FColumns.Count; idx++ )
			{
				// A width of -1 hides the raw column. Hidden columns are also not tab stops, so
				// TabToNextColumn passes over them.
				base.set_ColWidths( DataToRawColumn( idx ), FColumns[idx].Showing ? FColumns[idx].Width : -1 );
				base.set_TabStops( DataToRawColumn( idx ), FColumns[idx].Showing );
			}
			if ( (Options & TDBGridOptions.dgIndicator) != 0 )
			{
				// Indicator width is the image width plus 4: 16 pixels for the 12-pixel images.
				base.set_ColWidths( 0, FIndicators.Width + 4 );
			}
		}
		
		/// <summary>
		/// Every key is taken here; a descendant may refuse some.
		/// </summary>
		protected internal virtual bool CanGridAcceptKey( System.UInt16 Key, TShiftState Shift )
		{
			return true;
		}
		
		/// <summary>
		/// Metaclass for the grid: Create builds an instance of the type held in InstanceType with
		/// the given owner. ShowPopupEditor uses it to make a grid of the same class.
		/// </summary>
		[System.Runtime.InteropServices.ComVisibleAttribute(false)]
		public class CustomDBGridFactory : ClassMetaType
		{
			public CustomDBGridFactory( )
			{
				FInstanceTypeHandle = typeof( TCustomDBGrid ).TypeHandle;
			}
			
			public virtual object Create( Component AOwner )
			{
				return Activator.CreateInstance( InstanceType, AOwner );
			}
		}
		
		/// <summary>
		/// Tries to focus the grid when FAcquireFocus is set, the grid can take focus and it is not
		/// at design time. The result is false only when that attempt left neither the grid nor its
		/// inplace editor focused; MouseDown and WMVScroll then ignore the input.
		/// </summary>
		internal bool AcquireFocus()
		{
			bool res = true;
			if ( (FAcquireFocus && this.CanFocus( )) && ((( int ) TComponentHelper.get_ComponentState( this ) & ComponentStateDesigning) == 0) )
			{
				this.SetFocus( );
				if ( (this.Focused( )) || ((!(base.InplaceEditor == null)) && (((TWinControl)base.InplaceEditor).Focused( ))) )
				{
					res = true;
				}
				else
				{
					res = false;				
				}
			}
			
			return res;
		}
		
		/// <summary>
		/// Brings row count, scroll bar, current row and editor in line with the data, then
		/// repaints. Without a window handle there is nothing to paint and the call does nothing.
		/// </summary>
		internal void DataChanged()
		{
			if ( base.HandleAllocated( ) )
			{
				UpdateRowCount( );
				UpdateScrollBar( );
				UpdateActive( );
				base.InvalidateEditor( );
				// A null rectangle validates the whole client area, dropping regions already
				// queued for painting, before Invalidate marks all of it again.
				Borland.Vcl.Units.Windows.ValidateRect( base.Handle, System.IntPtr.Zero );
				this.Invalidate( );
			}
		}
		
		/// <summary>
		/// Repaints only the indicator cell of the active row, whose image depends on the dataset's
		/// edit or insert state.
		/// </summary>
		internal void EditingChanged()
		{
			if ( (Options & TDBGridOptions.dgIndicator) != 0 )
			{
				base.InvalidateCell( 0, FSelRow );
			}
		}
		
		internal TDataSource GetDataSource()
		{
			TDataSource res = FDataLink.DataSource;
			return res;
		}
		
		internal int GetFieldCount()
		{
			int res = FDataLink.FieldCount;
			return res;
		}
		
		/// <summary>
		/// Field of the current column, or null when SelectedIndex is -1, which happens when the
		/// current raw column is the indicator.
		/// </summary>
		internal TField GetSelectedField()
		{
			TField res;
			int index = SelectedIndex;
			if ( index != - 1 )
			{
				res = Columns[index].Field;			
			}
			else
			{
				res = null;			
			}
			
			return res;
		}
		
		/// <summary>
		/// Data index of the current raw column; -1 on the indicator column.
		/// </summary>
		internal int GetSelectedIndex()
		{
			int res = RawToDataColumn( Col );
			return res;
		}
		
		/// <summary>
		/// Rebuilds the whole layout: field map, columns, visible list, column and row counts,
		/// title depth, row heights and column widths. Skipped while loading or destroying;
		/// EndLayout calls it when the outermost layout lock ends.
		/// </summary>
		internal void InternalLayout()
		{
			if ( (( int ) TComponentHelper.get_ComponentState( this ) & (ComponentStateLoading | ComponentStateDestroying)) == 0 )
			{
				if ( base.HandleAllocated( ) )
				{
					// A layout is happening now, so any deferred-layout message 1124 already
					// queued is removed.
					Borland.Vcl.Units.DBGrids.KillMessage( base.Handle, 1124 );
				}
				
				// Unstored columns are discarded first; PrepareColumnLayout then makes default
				// columns again from the new field map.
				RemoveUnstoredColumns( this );
				FIndicatorOffset = 0;
				if ( (Options & TDBGridOptions.dgIndicator) != 0 )
				{
					FIndicatorOffset = ( System.Byte ) ((( int ) FIndicatorOffset + 1));				
				}
				
				// The map is rebuilt from scratch; with the link inactive it stays empty, so
				// default columns come out empty too.
				FDataLink.ClearMapping( );
				if ( FDataLink.Active )
				{
					DefineFieldMap( );				
				}
				
				if ( ( FDataLink.DataSet == null ) || (!FDataLink.DataSet.ObjectView) )
				{
					base.DoubleBuffered = false;				
				}
				else
				{
					base.DoubleBuffered = true;				
				}
				
				PrepareColumnLayout( this );
				// Refilled after PrepareColumnLayout so it lists the columns just made or rebound.
				FVisibleColumns.Clear( );
				int jdx2 = 0;
				int jcnt2 = FColumns.Count - 1;
				if ( jcnt2 >= jdx2 )
				{
					do 
					{
						if ( FColumns[jdx2].Showing )
						{
							FVisibleColumns.Add( ( object ) FColumns[jdx2] );
						}
					} while (jdx2++ < jcnt2);
				}
				
				// One raw column per column plus the indicator, which becomes the fixed column.
				// Example: 4 columns with dgIndicator give ColCount 5 and FixedCols 1.
				base.ColCount = FColumns.Count + ( int ) FIndicatorOffset;
				base.FixedCols = ( int ) FIndicatorOffset;
				FTitleOffset = 0;
				if ( (Options & TDBGridOptions.dgTitles) != 0 )
				{
					FTitleOffset = 1;
					// In object view nested titles need one row per nesting level, so a showing
					// column of depth 2 raises FTitleOffset to 3.
					if ( (FDataLink != null) && ((FDataLink.DataSet != null) && (FDataLink.DataSet.ObjectView)) )
					{
						int jdx3 = 0;
						int jcnt3 = FColumns.Count - 1;
						if ( jcnt3 >= jdx3 )
						{
							do 
							{
								if ( FColumns[jdx3].Showing )
								{
									int Depth = FColumns[jdx3].Depth( );
									if ( Depth >= ( int ) FTitleOffset )
									{
										FTitleOffset = ( System.Byte ) ((( int ) Depth + 1));									
									}
									
								}
							} while (jdx3++ < jcnt3);
						}
						
					}
					
				}
				
				// The row count and CalcTitleRowHeights both depend on FTitleOffset, so they run
				// after it is final.
				UpdateRowCount( );
				CalcTitleRowHeights( this );
				SetColumnAttributes( );
				UpdateActive( );
				this.Invalidate( );
			}
		}
		
		/// <summary>
		/// Hit-tests the expand/collapse button of a title cell. The title rectangle from
		/// CalcTitleRect is cut to its trailing strip, as wide as system metric 21: on the right in
		/// left-to-right layout, on the left in right-to-left. True only when MasterCol, the column
		/// owning that title row, is expandable and the point lies in the strip.
		/// </summary>
		internal bool PtInExpandButton( int X, int Y, ref TColumn MasterCol )
		{
			MasterCol = null;
			bool res = false;
			TGridCoord Cell = base.MouseCoord( X, Y );
			if ( ((( int ) Cell.Y < ( int ) FTitleOffset) && (FDataLink.Active)) && ((( int ) Cell.X >= ( int ) FIndicatorOffset) && (RawToDataColumn( (int) Cell.X ) < Columns.Count)) )
			{
				TRect Bounds = CalcTitleRect( Columns[ RawToDataColumn( (int) Cell.X ) ], ( int ) Cell.Y, ref MasterCol );
				if ( !((( TControl ) this).UseRightToLeftAlignment( )) )
				{
					Bounds.Left = Bounds.Right - Borland.Vcl.Units.Windows.GetSystemMetrics( 21 );				
				}
				else
				{
					Bounds.Right = Bounds.Left + Borland.Vcl.Units.Windows.GetSystemMetrics( 21 );				
				}
				
				if ( (MasterCol.Expandable) && (Borland.Vcl.Units.Types.PtInRect( Bounds, Borland.Vcl.Units.Types.Point( X, Y ) )) )
				{
					res = true;				
				}
				else
				{
					res = false;				
				}
				
			}
			
			return res;
		}
		
		/// <summary>
		/// Reader for the Columns property declared in DefineProperties: clears the columns,
		/// consumes the value tag written before the collection, then loads the items.
		/// </summary>
		internal void ReadColumns( TReader Reader )
		{
			Columns.Clear( );
			Reader.ReadValue( );
			Reader.ReadCollection( ( TCollection ) Columns );
		}
		
		/// <summary>
		/// Reacts to a change in the current record. A null Field means the whole record changed
		/// and the grid is repainted; otherwise only raw columns bound to that field are repainted.
		/// If the selected field is the changed one and its text no longer matches FEditText, the
		/// editor is refreshed and its selection dropped; under PriLangID 18 this happens only
		/// while FIsESCKey is set.
		/// </summary>
		internal void RecordChanged( TField Field )
		{
			if ( base.HandleAllocated( ) )
			{
				if ( Field == null )
				{
					this.Invalidate( );				
				}
				else
				{
					int idx = 0;
					int cnt = Columns.Count - 1;
					if ( cnt >= idx )
					{
						do 
						{
							if ( Object.Equals( Columns[idx].Field, ( object ) Field ) )
							{
								InvalidateCol( DataToRawColumn( idx ) );							
							}
							
						} while (idx++ < cnt);
					}
					
				}
				
				TField SelField = SelectedField;
				if ( (Field == null) || (Object.Equals( SelField, ( object ) Field )) )
				{
					if ( (SelField != null) && (!String.Equals(SelField.Text, FEditText)) )
					{
						if ( (Borland.Vcl.Units.SysUtils.SysLocale.PriLangID != 18) || (FIsESCKey) )
						{
							base.InvalidateEditor( );
							if ( base.InplaceEditor != null )
							{
								base.InplaceEditor.Deselect( );
							}
							
						}
						
					}
					
				}
				
			}
			
		}
		
		/// <summary>
		/// Acts only on Far East locales with at least one column. Starts from the IME settings
		/// captured in CreateWnd, overrides each with the current column's value when that column
		/// stores one, and copies the result to the inplace editor.
		/// </summary>
		internal void SetIme()
		{
			if ( (Borland.Vcl.Units.SysUtils.SysLocale.FarEast) && (Columns.Count != 0) )
			{
				ImeName = FOriginalImeName;
				ImeMode = FOriginalImeMode;
				TColumn Column = Columns[ SelectedIndex ];
				if ( Column.IsImeNameStored( ) )
				{
					ImeName = Column.ImeName;				
				}
				
				if ( Column.IsImeModeStored( ) )
				{
					ImeMode = Column.ImeMode;				
				}
				
				if ( base.InplaceEditor != null )
				{
					( base.InplaceEditor as GridInplaceEditor ).ImeName = ImeName;
					( base.InplaceEditor as GridInplaceEditor ).ImeMode = ImeMode;
				}
				
			}
			
		}
		
		/// <summary>
		/// Copies the items of Value into the existing collection; the collection object itself
		/// stays the same.
		/// </summary>
		internal void SetColumns( TDBGridColumns Value )
		{
			Columns.Assign( Value );
		}
		
		/// <summary>
		/// Does nothing when Value is already the source. A unidirectional dataset raises a
		/// database error before anything changes. Bookmarks are cleared because they refer to
		/// records of the old dataset, and FreeNotification makes Notification clear DataSource if
		/// the new source is freed.
		/// </summary>
		internal void SetDataSource( TDataSource Value )
		{
			if ( !Object.Equals( Value, ( object ) FDataLink.DataSource ) )
			{
				if ( (Value != null) && ((Value.DataSet != null) && (Value.DataSet.IsUniDirectional)) )
				{
					Borland.Vcl.Units.Db.DatabaseError( Borland.Delphi.Units.System.LoadResString( typeof( Borland.Vcl.Units.DBConsts ), "Borland.Vcl.DBConsts:SDataSetUnidirectional" ), null );				
				}
				
				FBookmarks.Clear( );
				FDataLink.DataSource = Value;
				{
					if ( Value != null )
					{
						Value.FreeNotification( this );
					}
				}
			}
			
		}
		
		/// <summary>
		/// Translates the grid options into base TGridOptions: column lines to vertical lines, row
		/// lines to horizontal ones, resize to sizing and moving. dgRowSelect strips dgEditing and
		/// dgAlwaysShowEditor from Value before they are mapped. Example: dgRowSelect|dgEditing
		/// yields goRowSelect only, and FOptions ends up without dgEditing.
		/// </summary>
		internal void SetOptions( TDBGridOptions Value )
		{
			if ( FOptions != Value )
			{
				TGridOptions Opts = 0;
				if ( (Value & TDBGridOptions.dgColLines) != 0 )
				{
					Opts |= TGridOptions.goFixedVertLine | TGridOptions.goVertLine;				
				}
				
				if ( (Value & TDBGridOptions.dgRowLines) != 0 )
				{
					Opts |= TGridOptions.goFixedHorzLine | TGridOptions.goHorzLine;				
				}
				
				if ( (Value & TDBGridOptions.dgColumnResize) != 0 )
				{
					Opts |= TGridOptions.goColSizing | TGridOptions.goColMoving;				
				}
				
				if ( (Value & TDBGridOptions.dgTabs) != 0 )
				{
					Opts |= TGridOptions.goTabs;				
				}
				
				if ( (Value & TDBGridOptions.dgRowSelect) != 0 )
				{
					Opts |= TGridOptions.goRowSelect;
					Value = Value & ~TDBGridOptions.dgAlwaysShowEditor;
					Value = Value & ~TDBGridOptions.dgEditing;				
				}
				
				if ( (Value & TDBGridOptions.dgEditing) != 0 )
				{
					Opts |= TGridOptions.goEditing;				
				}
				
				if ( (Value & TDBGridOptions.dgAlwaysShowEditor) != 0 )
				{
					Opts |= TGridOptions.goAlwaysShowEditor;				
				}
				
				base.Options = Opts;
				// True only when dgMultiSelect was on in FOptions and is off in Value.
				if ( ( ( FOptions & ~Value ) & TDBGridOptions.dgMultiSelect ) != 0 )
				{
					FBookmarks.Clear( );				
				}
				
				// Changes is the symmetric difference of old and new options. Example: old
				// dgTitles|dgIndicator and new dgTitles give Changes dgIndicator, which is in the
				// listed set, so a layout follows; a change to dgTabs alone needs none.
				TDBGridOptions Changes = ( FOptions | Value ) & ~( FOptions & Value );
				FOptions = Value;
				if ( (Changes & (TDBGridOptions.dgEditing | TDBGridOptions.dgAlwaysShowEditor | TDBGridOptions.dgTitles | TDBGridOptions.dgIndicator | TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines | TDBGridOptions.dgRowSelect | TDBGridOptions.dgAlwaysShowSelection)) != 0 )
				{
					LayoutChanged( );				
				}
				
			}
			
		}
		
		/// <summary>
		/// Null is ignored. MoveCol runs for every column bound to Value, so when several columns
		/// share the field the last one becomes current.
		/// </summary>
		internal void SetSelectedField( TField Value )
		{
			if ( Value != null )
			{
				{
					int idx = 0;
					int cnt = Columns.Count - 1;
					if ( cnt >= idx )
					{
						do 
						{
							if ( Object.Equals( Columns[idx].Field, ( object ) Value ) )
							{
								MoveCol( DataToRawColumn( idx ), 0 );							
							}
							
						} while (idx++ < cnt);
					}
					
				}
			}
			
		}
		
		/// <summary>
		/// Data index Value is turned into a raw column, and MoveCol clamps it into range.
		/// </summary>
		internal void SetSelectedIndex( int Value )
		{
			MoveCol( DataToRawColumn( Value ), 0 );
		}
		
		/// <summary>
		/// Copies Value's settings into the owned font rather than keeping Value; the titles are
		/// laid out again only when they are shown.
		/// </summary>
		internal void SetTitleFont( TFont Value )
		{
			FTitleFont.Assign( Value );
			if ( (Options & TDBGridOptions.dgTitles) != 0 )
			{
				LayoutChanged( );			
			}
			
		}
		
		/// <summary>
		/// A title font change made outside CMParentFontChanged and outside loading stops the grid
		/// following its parent font. Title rows are laid out again because their heights depend on
		/// this font.
		/// </summary>
		internal void TitleFontChanged( object Sender )
		{
			if ( ((!FSelfChangingTitleFont) && ((( int ) TComponentHelper.get_ComponentState( this ) & ComponentStateLoading) == 0)) )
			{
				base.ParentFont = false;			
			}
			
			if ( (Options & TDBGridOptions.dgTitles) != 0 )
			{
				LayoutChanged( );			
			}
			
		}
		
		/// <summary>
		/// Writes the editor text held in FEditText into the selected field, skipping the
		/// assignment when the text already matches.
		/// </summary>
		internal void UpdateData()
		{
			TField Field = SelectedField;
			if ( (Field != null) && (!String.Equals(Field.Text, FEditText)) )
			{
				Field.Text = FEditText;			
			}
			
		}
		
		/// <summary>
		/// Moves the grid's current row to the link's active record. Example: ActiveRecord 4 with
		/// one title row puts the grid on row 5. The editor is hidden first unless
		/// dgAlwaysShowEditor keeps it, and is refreshed after the move or when the field text
		/// differs from FEditText.
		/// </summary>
		internal void UpdateActive()
		{
			if ( (FDataLink.Active) && ((base.HandleAllocated()) && ((( int ) TComponentHelper.get_ComponentState( this ) & ComponentStateLoading) == 0)) )
			{
				TField Field;
				int RecordNum = FDataLink.ActiveRecord + ( int ) FTitleOffset;
				if ( Row != RecordNum )
				{
					if ( (Options & TDBGridOptions.dgAlwaysShowEditor) == 0 )
					{
						base.HideEditor( );					
					}
					
					base.MoveColRow( Col, RecordNum, false, false );
					base.InvalidateEditor( );				
				}
				
				Field = SelectedField;
				if ( (Field != null) && (!String.Equals(Field.Text, FEditText)) )
				{
					base.InvalidateEditor( );				
				}
				
			}
			
		}
		
		/// <summary>
		/// On Far East locales, applies SetIme's result to the window through the Controls unit;
		/// ColEnter calls it after each column change.
		/// </summary>
		internal void UpdateIme()
		{
			if ( Borland.Vcl.Units.SysUtils.SysLocale.FarEast )
			{
				SetIme( );
				Borland.Vcl.Units.Controls.SetImeName( ImeName );
				Borland.Vcl.Units.Controls.SetImeMode( base.Handle, ImeMode );
			}
			
		}
		
		/// <summary>
		/// Sizes the grid to one row per buffered record below the title rows. With no active link,
		/// no records or no window handle it shows one empty data row. Example: one title row and
		/// RecordCount 20 give RowCount 21 and FixedRows 1.
		/// </summary>
		internal void UpdateRowCount()
		{
			TGridDataLink DataLink;
			int OldRowCount = base.RowCount;
			// Raising the row count above the title rows first keeps FixedRows below RowCount when
			// FixedRows is set.
			if ( base.RowCount <= ( int ) FTitleOffset )
			{
				base.RowCount = ( int ) FTitleOffset + 1;			
			}
			
			base.FixedRows = ( int ) FTitleOffset;
			DataLink = FDataLink;
			if ( ((!DataLink.Active) || (DataLink.RecordCount == 0)) || (!base.HandleAllocated( )) )
			{
				base.RowCount = 1 + ( int ) FTitleOffset;			
			}
			else
			{
				// A large temporary row count lets VisibleRowCount report how many rows fit in the
				// client area rather than how many exist. The link then buffers that many records,
				// and RowCount shrinks to what was fetched.
				base.RowCount = 1000;
				FDataLink.BufferCount = base.VisibleRowCount;
				base.RowCount = DataLink.RecordCount + ( int ) FTitleOffset;
				if ( (Options & TDBGridOptions.dgRowSelect) != 0 )
				{
					// In row-select mode the view goes back to the first data row.
					base.TopRow = ( int ) base.FixedRows;				
				}
				
				UpdateActive( );			
			}
			
			if ( OldRowCount != base.RowCount )
			{
				this.Invalidate( );			
			}
			
		}
		
		/// <summary>
		/// Writer paired with ReadColumns: customized columns are written; default ones are written
		/// as an empty collection because layout makes them again from the fields.
		/// </summary>
		internal void WriteColumns( TWriter Writer )
		{
			if ( Columns.State == TDBGridColumnsState.csCustomized )
			{
				Writer.WriteCollection( ( TCollection ) Columns );			
			}
			else
			{
				Writer.WriteCollection( ( TCollection ) null );			
			}
			
		}
		
		/// <summary>
		/// Handler for message 45116: after the base update, passes the new BiDiMode to the parent
		/// of each owned grid, such as the floating hosts of grids made by ShowPopupEditor.
		/// </summary>
		[Borland.Delphi.MessageMethod((int)45116)]
		virtual public void CMBiDiModeChanged( ref TMessage Message )
		{
			base.CMBiDiModeChanged( ref Message );
			int jdx = 0;
			int jcnt = TComponentHelper.get_ComponentCount( ( Component ) this ) - 1;
			if ( jcnt >= jdx )
			{
				do 
				{
					if ( TComponentHelper.get_Components( ( Component ) this, jdx ) is TCustomDBGrid )
					{
						TCustomDBGrid DBGrid = ( TCustomDBGrid ) TComponentHelper.get_Components( ( Component ) this, jdx );
						if ( DBGrid.Parent != null )
						{
							DBGrid.Parent.BiDiMode = BiDiMode;
						}
						
					}
					
				} while (jdx++ < jcnt);
			}
			
		}
		
		/// <summary>
		/// Handler for focus leaving the grid. With dgCancelOnExit, an inserted record that neither
		/// the dataset nor the link marked modified is cancelled; otherwise the pending edit is
		/// written. If that throws, focus goes back to the grid and the exception propagates, so
		/// the base exit handling does not run.
		/// </summary>
		[Borland.Delphi.MessageMethod((int)45083)]
		virtual public void CMExit( ref TWMNoParams Message )
		{
			try
			{
				if ( FDataLink.Active )
				{
					TDataSet DataSet = FDataLink.DataSet;
					if ( ((Options & TDBGridOptions.dgCancelOnExit) != 0) && ((DataSet.State == TDataSetState.dsInsert) && ((!DataSet.Modified) && (!FDataLink.FModified))) )
					{
						DataSet.Cancel( );					
					}
					else
					{
						FDataLink.UpdateData( );					
					}
					
				}
				
			}
			catch
			{
				this.SetFocus( );
				throw;
			}
			
			base.CMExit( ref Message );
		}
		
		/// <summary>
		/// Refreshes each column's default font inside one layout lock, so the grid is laid out
		/// once at EndLayout rather than once per column.
		/// </summary>
		[Borland.Delphi.MessageMethod((int)45070)]
		virtual public void CMFontChanged( ref TMessage Message )
		{
			base.CMFontChanged( ref Message );
			BeginLayout( );
			try
			{
				int jdx = 0;
				int jcnt = Columns.Count - 1;
				if ( jcnt >= jdx )
				{
					do 
					{
						Columns[jdx].RefreshDefaultFont( );
					} while (jdx++ < jcnt);
				}
				
			}
			finally
			{
				EndLayout( );
			
			}
			
		}
		
		/// <summary>
		/// While the grid follows its parent font, the title font becomes a copy of Font.
		/// FSelfChangingTitleFont stops TitleFontChanged from turning ParentFont off again.
		/// </summary>
		[Borland.Delphi.MessageMethod((int)45320)]
		virtual public void CMParentFontChanged( ref TCMParentFontChanged Message )
		{
			base.CMParentFontChanged( ref Message );
			if ( base.ParentFont )
			{
				FSelfChangingTitleFont = true;
				try
				{
					TitleFont = Font;				
				}
				finally
				{
					FSelfChangingTitleFont = false;
				
				}
				
				LayoutChanged( );			
			}
			
		}
		
		/// <summary>
		/// Handler for the message 1124 that DeferLayout posts. It runs the layout when both locks
		/// are free, and otherwise defers it again.
		/// </summary>
		[Borland.Delphi.MessageMethod((int)1124)]
		virtual public void CMDeferLayout( ref object Message )
		{
			if ( AcquireLayoutLock( ) )
			{
				EndLayout( );			
			}
			else
			{
				DeferLayout( );			
			}
			
		}
		
		/// <summary>
		/// At design time with no data link, or with default columns on default fields or an
		/// inactive link, sets the cursor loaded from system id 32512 and skips the base handler.
		/// </summary>
		[Borland.Delphi.MessageMethod((int)32)]
		virtual public void WMSetCursor( ref TWMSetCursor Msg )
		{
			if ( (( int ) TComponentHelper.get_ComponentState( this ) & ComponentStateDesigning) != 0 )
			{
				if (
				       ( FDataLink == null )
				       || ( ( Columns.State == TDBGridColumnsState.csDefault ) 
				       && (FDataLink.DefaultFields 
				       || ! FDataLink.Active
				       ) ) )
				{
					Borland.Vcl.Units.Windows.SetCursor( Borland.Vcl.Units.Windows.LoadCursor( System.IntPtr.Zero, 32512 ) );
					return;
				}
			}
			
			base.WMSetCursor( ref Msg );
		}
		
		/// <summary>
		/// After a resize the visible row count, and so the buffer size, is recomputed unless an
		/// update is in progress; the title strip is repainted across the new width.
		/// </summary>
		[Borland.Delphi.MessageMethod((int)5)]
		virtual public void WMSize( ref TWMSize Message )
		{
			base.WMSize( ref Message );
			if ( UpdateLock == 0 )
			{
				UpdateRowCount( );			
			}
			
			InvalidateTitles( );
		}
		
		/// <summary>
		/// Turns vertical scroll-bar actions into data-link moves rather than grid-row scrolling.
		/// Codes 0 and 1 move one record past the top or bottom of the buffer, 2 and 3 move a page,
		/// and 6 and 7 go to the first and last record. Nothing happens unless AcquireFocus
		/// succeeds and the link is active.
		/// </summary>
		[Borland.Delphi.MessageMethod((int)277)]
		virtual public void WMVScroll( ref TWMScroll Message )
		{
			tagSCROLLINFO ScrollInfo = new tagSCROLLINFO( );
			if ( (AcquireFocus( )) && (FDataLink.Active) )
			{
				TDataSet DataSet = FDataLink.DataSet;
				switch ( Message.ScrollCode )
				{
					case 0: 
						FDataLink.MoveBy( -FDataLink.ActiveRecord - 1 );
						break;
					
					case 1: 
						FDataLink.MoveBy( FDataLink.RecordCount - FDataLink.ActiveRecord );
						break;
					
					case 2: 
						FDataLink.MoveBy( -base.VisibleRowCount );
						break;
					
					case 3: 
						FDataLink.MoveBy( base.VisibleRowCount );
						break;
					
					case 4: 
						// Code 4 carries the thumb position. For sequenced datasets it is a record
						// number, matching UpdateScrollBar's range that starts at 1: positions at
						// or below 1 go first, those at or past RecordCount go last, and others
						// set RecNo.
						if ( DataSet.IsSequenced( ) )
						{
							ScrollInfo.cbSize = ( uint ) System.Runtime.InteropServices.Marshal.SizeOf( ScrollInfo.GetType( ) );
							ScrollInfo.fMask = 4 | 1 | 2 | 16;
							Borland.Vcl.Units.Windows.GetScrollInfo( base.Handle, 1, ref ScrollInfo );
							if ( ScrollInfo.nTrackPos <= 1 )
							{
								DataSet.First( );							
							}
							else if ( ScrollInfo.nTrackPos >= DataSet.RecordCount )
							{
								DataSet.Last( );							
							}
							else
							{
								DataSet.RecNo = ScrollInfo.nTrackPos;							
							}
							
						}
						else
						{
							// For unsequenced datasets UpdateScrollBar uses a 0 to 4 range, so the
							// thumb position picks first, page back, page forward or last; 2 stays
							// put.
							switch ( ( int ) Message.Pos )
							{
								case 0: 
									DataSet.First( );
									break;
								
								case 1: 
									FDataLink.MoveBy( -base.VisibleRowCount );
									break;
								
								case 3: 
									FDataLink.MoveBy( base.VisibleRowCount );
									break;
								
								case 4: 
									DataSet.Last( );
									break;
								
								default: 
									break;
								
							}
							
						}
						
						break;
					
					case 7: 
						DataSet.Last( );
						break;
					
					case 6: 
						DataSet.First( );
						break;
					
					default: 
						break;
					
				}
				
			}
			
		}
		
		/// <summary>
		/// Starting IME composition opens the editor so the composed text goes into the cell.
		/// </summary>
		[Borland.Delphi.MessageMethod((int)269)]
		virtual public void WMIMEStartComp( ref TMessage Message )
		{
			base.WMIMEStartComp( ref Message );
			ShowEditor( );
		}
		
		/// <summary>
		/// IME settings are applied when focus comes from anywhere except the grid's own inplace
		/// editor.
		/// </summary>
		[Borland.Delphi.MessageMethod((int)7)]
		virtual public void WMSetFocus( ref TWMSetFocus Message )
		{
			if ( (base.InplaceEditor == null) || (!(( IntPtr ) Message.FocusedWnd == ( ( TWinControl ) base.InplaceEditor ).Handle)) )
			{
				SetIme( );			
			}
			
			base.WMSetFocus( ref Message );
		}
		
		/// <summary>
		/// On Far East locales, leaving the grid resets the IME to the screen default and, unless
		/// focus goes to the inplace editor, restores the default keyboard layout.
		/// </summary>
		[Borland.Delphi.MessageMethod((int)8)]
		virtual public void WMKillFocus( ref TWMKillFocus Message )
		{
			if ( !Borland.Vcl.Units.SysUtils.SysLocale.FarEast )
			{
				base.WMKillFocus( ref Message );			
			}
			else
			{
				ImeName = Borland.Vcl.Units.Forms.Screen.DefaultIme;
				ImeMode = TImeMode.imDontCare;
				base.WMKillFocus( ref Message );
				if ( (base.InplaceEditor == null) || (!(( IntPtr ) Message.OriginalMessage.WParam == ( ( TWinControl ) base.InplaceEditor ).Handle)) )
				{
					Borland.Vcl.Units.Windows.ActivateKeyboardLayout( Borland.Vcl.Units.Forms.Screen.DefaultKbLayout, 1 );
				}
				
			}
			
		}

		[System.ComponentModel.Browsable(false)]
		public bool EditorMode
		{
			get
			{
				bool res = base.EditorMode;
				return res;
			}
			set
			{
				base.EditorMode = value;
			}
			
		}
		
		/// <summary>
		/// Raw grid column to column index, by subtracting the indicator offset. Example: with the
		/// indicator, raw 3 is column 2 and raw 0 is -1.
		/// </summary>
		protected internal int RawToDataColumn( int ACol )
		{
			int res = ACol - ( int ) FIndicatorOffset;
			return res;
		}
		
		/// <summary>
		/// Inverse of RawToDataColumn: column 2 is raw 3 with the indicator.
		/// </summary>
		protected internal int DataToRawColumn( int ACol )
		{
			int res = ACol + ( int ) FIndicatorOffset;
			return res;
		}
		
		protected internal int Col
		{
			get
			{
				int res = base.Col;
				return res;
			}
			set
			{
				base.Col = value;
			}
			
		}
		
		/// <summary>
		/// Takes a layout lock only when no update or layout lock is held; on success the caller
		/// must end it with EndLayout or CancelLayout. LayoutChanged and CMDeferLayout use a false
		/// result to avoid laying out in the middle of other work.
		/// </summary>
		protected internal bool AcquireLayoutLock()
		{
			bool res;
			if ( (FUpdateLock != 0) || (FLayoutLock != 0) )
			{
				res = false;			
			}
			else
			{
				res = true;			
			}
			
			if ( res )
			{
				BeginLayout( );			
			}
			
			return res;
		}
		
		/// <summary>
		/// Every layout lock also takes an update lock. The first one suspends updates of the
		/// column collection until the outermost EndLayout or CancelLayout.
		/// </summary>
		protected internal void BeginLayout()
		{
			BeginUpdate( );
			if ( FLayoutLock == 0 )
			{
				Columns.BeginUpdate( );			
			}
			
			FLayoutLock = System.Convert.ToByte( FLayoutLock + 1 );
		}
		
		/// <summary>
		/// Counts nesting in a byte; Convert.ToByte throws if the count would go past 255.
		/// </summary>
		protected internal void BeginUpdate()
		{
			FUpdateLock = System.Convert.ToByte( FUpdateLock + 1 );
		}
		
		/// <summary>
		/// In object view, a point in a title row above a column's own depth lies in a parent title
		/// spanning several columns, so sizing is refused there and the state reset to gsNormal.
		/// Example: a column of depth 1 cannot be sized from title row 0.
		/// </summary>
		protected internal override void CalcSizingState( int X, int Y, ref TGridState State, ref int Index, ref int SizingPos, ref int SizingOfs, ref TGridDrawInfo FixedInfo )
		{
			base.CalcSizingState( X, Y, ref State, ref Index, ref SizingPos, ref SizingOfs, ref FixedInfo );
			if ( (State == TGridState.gsColSizing) && ((FDataLink != null) && ((FDataLink.DataSet != null) && (FDataLink.DataSet.ObjectView))) )
			{
				TGridCoord Cell = base.MouseCoord( X, Y );
				Cell.X = RawToDataColumn( (int) Cell.X );
				if ( ((( int ) Cell.X >= 0) && (( int ) Cell.X < Columns.Count)) && (Columns[ ( int ) Cell.X ].Depth( ) > ( int ) Cell.Y) )
				{
					State = TGridState.gsNormal;				
				}
				
			}
			
		}
		
		/// <summary>
		/// Ends a layout lock like EndLayout but without InternalLayout; DeferLayout uses it to
		/// release the lock while the real layout waits for message 1124.
		/// </summary>
		protected internal void CancelLayout()
		{
			if ( FLayoutLock > 0 )
			{
				if ( FLayoutLock == 1 )
				{
					Columns.EndUpdate( );				
				}
				
				FLayoutLock = ( System.Byte ) (((int)FLayoutLock - 1));
				EndUpdate( );
			}
			
		}
		
		/// <summary>
		/// A character is accepted only with an active link and a current column whose field exists
		/// and accepts the character by IsValidChar.
		/// </summary>
		protected internal override bool CanEditAcceptKey( char Key )
		{
			TColumn Column = Columns[ SelectedIndex ];
			bool res;
			if ( (!FDataLink.Active) || ((Column.Field == null) || (!Column.Field.IsValidChar( Key ))) )
			{
				res = false;			
			}
			else
			{
				res = true;			
			}
			
			return res;
		}
		
		/// <summary>
		/// Allowed only when grid, link and column are writable and the field can be modified.
		/// Byte, blob-range and object field types are editable as text only when the field has an
		/// OnSetText handler. The dataset is then put in edit state, and if that succeeds the link
		/// is marked modified and true is returned.
		/// </summary>
		protected internal override bool CanEditModify()
		{
			bool res = false;
			if ( (!ReadOnly) && ((FDataLink.Active) && (!FDataLink.ReadOnly)) )
			{
				TColumn Column = Columns[ SelectedIndex ];
				if ( (!Column.ReadOnly) && ((Column.Field != null) && (Column.Field.CanModify)) )
				{
					TFieldType DataType = Column.Field.DataType;
					// The ranges rely on TFieldType order: ftBytes to ftVarBytes, ftBlob to
					// ftCursor, ftADT to ftDataSet.
					if ( ((DataType >= TFieldType.ftBytes) && (DataType <= TFieldType.ftVarBytes))
					     || ((DataType >= TFieldType.ftBlob) && (DataType <= TFieldType.ftCursor))
					     || ((DataType >= TFieldType.ftADT) && (DataType <= TFieldType.ftDataSet)) )
					{
						if ( Column.Field.get_OnSetText( ) == null )
						{
							return res;
						}
						
					}
					
					FDataLink.Edit( );
					res = FDataLink.Editing;
					if ( res )
					{
						FDataLink.Modified( );					
					}
					
				}
				
			}
			
			return res;
		}
		
		/// <summary>
		/// The editor also stays hidden while a layout lock is held.
		/// </summary>
		protected internal override bool CanEditShow()
		{
			bool res;
			if ( (LayoutLock != 0) || (!base.CanEditShow( )) )
			{
				res = false;			
			}
			else
			{
				res = true;			
			}
			
			return res;
		}
		
		/// <summary>
		/// Raises OnCellClick; MouseUp calls it for a left click in the data area.
		/// </summary>
		protected internal virtual void CellClick( TColumn Column )
		{
			if ( FOnCellClick != null )
			{
				FOnCellClick( Column );
			}
			
		}
		
		/// <summary>
		/// The base grid reports raw indexes after a drag; they are mapped to column indexes and
		/// the column is moved in the collection before OnColumnMoved is raised with the column
		/// indexes.
		/// </summary>
		protected internal override void ColumnMoved( int FromIndex, int ToIndex )
		{
			FromIndex = RawToDataColumn( FromIndex );
			ToIndex = RawToDataColumn( ToIndex );
			Columns[FromIndex].Index = ToIndex;
			if ( FOnColumnMoved != null )
			{
				FOnColumnMoved( ( object ) this, FromIndex, ToIndex );
			}
			
		}
		
		/// <summary>
		/// Rectangle of the title on row ARow above Col; in object view it may span the child
		/// columns of a parent. MasterCol is the ancestor of Col shown on that row, and when there
		/// is none an empty rectangle comes back. The rectangle starts at the master's cell, or at
		/// LeftCol when the master is scrolled off, and grows across the following columns that
		/// share the master on that row.
		/// </summary>
		protected internal TRect CalcTitleRect( TColumn Col, int ARow, ref TColumn MasterCol )
		{
			MasterCol = ColumnAtDepth( Col, ARow );
			int iter;
			bool direction;
			TRect Bounds = new TRect();
			TGridDrawInfo Drawinfo = new TGridDrawInfo( );
			if ( MasterCol != null )
			{
				int Start = DataToRawColumn( MasterCol.Index );
				// When the master's first column is visible, the start cell is on the master's
				// depth row; otherwise the start is clipped to LeftCol and the row is the smaller
				// of ARow and Col's depth.
				if ( Start >= base.LeftCol )
				{
					iter = MasterCol.Depth( );				
				}
				else
				{
					Start = base.LeftCol;
					if ( Col.Depth( ) > ARow )
					{
						iter = ARow;					
					}
					else
					{
						iter = Col.Depth( );					
					}
					
				}
				Bounds = base.CellRect( Start, iter );
				// direction is true only for right-to-left alignment on a left-to-right canvas;
				// the span then grows by moving Left, otherwise by extending Right.
				if ( !((( TControl ) this).UseRightToLeftAlignment( )) || (base.Canvas.CanvasOrientation != TCanvasOrientation.coLeftToRight) )
				{
					direction = false;				
				}
				else
				{
					direction = true;				
				}
				
				int jkl1 = Col.Index;
				int jkl2 = Columns.Count - 1;
				if ( jkl2 >= jkl1 )
				{
					do 
						{
							// Stops at the first column whose title on this row belongs to another
							// master, or at a cell off screen: right edge 0 in one direction, left
							// edge past ClientWidth in the other.
							Start = jkl1;
							{
								if ( !Object.Equals( ColumnAtDepth( Columns[Start], ARow ), ( object ) MasterCol ) )
								{
									break;								
								}
								
								if ( !direction )
								{
									iter = ( base.CellRect( DataToRawColumn( Start ), ARow ) ) . Right;
									if ( iter == 0 )
									{
										break;									
									}
									
									Bounds.Right = System.Math.Max( Bounds.Right, iter );								
								}
								else
								{
									iter = ( base.CellRect( DataToRawColumn( Start ), ARow ) ) . Left;
									if ( iter >= base.ClientWidth )
									{
										break;									
									}
									
									Bounds.Left = iter;								
								}
								
							}
							
						}
						while (jkl1++ < jkl2);
				}
				iter = Col.Depth( );
				// A column whose depth is at or above ARow and above the last title row stretches
				// down to the bottom of the fixed rows, so its title fills the rows beneath it.
				// Example: FixedRows 3 and a column of depth 0 drawn from row 0.
				if ( ( iter <= ARow ) && ( iter < ( int ) base.FixedRows - 1 ) )
				{
					base.CalcFixedInfo( ref Drawinfo );
					Bounds.Bottom = ( int ) Drawinfo.Vert.FixedBoundary - ( int ) Drawinfo.Vert.EffectiveLineWidth;				
				}
				
			}
			return Bounds;
		}
		
		/// <summary>
		/// Walks from Col up ParentColumn until the depth is at most ADepth. Example: a column of
		/// depth 2 asked for depth 0 returns its top-level ancestor; the result is null only when
		/// the chain runs out.
		/// </summary>
		protected internal TColumn ColumnAtDepth( TColumn Col, int ADepth )
		{
			TColumn Column = Col;
			while ( ( Column != null ) && ( Column.Depth( ) > ADepth ) )
			{
				Column = Column.ParentColumn;			
			}
			
			return Column;
		}
		
		/// <summary>
		/// Runs after MoveCol changes the column: applies the new column's IME settings, then
		/// raises OnColEnter.
		/// </summary>
		protected internal virtual void ColEnter()
		{
			UpdateIme( );
			if ( FOnColEnter != null )
			{
				FOnColEnter( ( object ) this );
			}
			
		}
		
		protected internal virtual void ColExit()
		{
			if ( FOnColExit != null )
			{
				FOnColExit( ( object ) this );
			}
			
		}
		
		/// <summary>
		/// Factory for the column collection, called by the constructor; a descendant may return
		/// another collection type.
		/// </summary>
		protected internal virtual TDBGridColumns CreateColumns()
		{
			TDBGridColumns res = new TDBGridColumns( this, TColumn.ColumnFactory.Instance );
			return res;
		}
		
		/// <summary>
		/// Editor for in-cell editing; GetEditStyle and SetIme set its data-list flag and IME
		/// properties.
		/// </summary>
		protected internal override TInplaceEdit CreateEditor()
		{
			TInplaceEdit res = new GridInplaceEditor( this );
			return res;
		}
		
		protected internal virtual TGridDataLink CreateDataLink()
		{
			TGridDataLink res = new TGridDataLink( this );
			return res;
		}
		
		/// <summary>
		/// Builds the window under an update lock; with the handle in place it then sizes the rows,
		/// selects the current row and sets the scroll bar. The IME settings present now become the
		/// originals that SetIme restores.
		/// </summary>
		[System.Security.Permissions.UIPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Window=System.Security.Permissions.UIPermissionWindow.AllWindows)]
		protected internal override void CreateWnd()
		{
			BeginUpdate( );
			try
			{
				base.CreateWnd( );			
			}
			finally
			{
				EndUpdate( );
			
			}
			
			UpdateRowCount( );
			UpdateActive( );
			UpdateScrollBar( );
			FOriginalImeName = ImeName;
			FOriginalImeMode = ImeMode;
		}
		
		/// <summary>
		/// Postpones a layout: posts message 1124 to the grid unless one is already queued, then
		/// releases the current layout lock without laying out. CMDeferLayout finishes the work;
		/// without a handle nothing is posted.
		/// </summary>
		protected internal void DeferLayout()
		{
			tagMSG msg;
			if ( (base.HandleAllocated( )) && (Borland.Vcl.Units.Windows.PeekMessage( out msg, base.Handle, 1124, 1124, 0 ) == ( Borland.Delphi.LongBool ) 0) )
			{
				Borland.Vcl.Units.Windows.PostMessage( base.Handle, 1124, System.IntPtr.Zero, System.IntPtr.Zero );			
			}
			
			CancelLayout( );
		}
		
		/// <summary>
		/// Builds the data link's field map. Customized columns map their FieldName in column order
		/// on a sparse map; otherwise the visible fields of the dataset's FieldList are mapped by
		/// FullName and hidden ones are left out.
		/// </summary>
		protected internal virtual void DefineFieldMap()
		{
			if ( FColumns.State == TDBGridColumnsState.csCustomized )
			{
				DataLink.SparseMap = true;
				int jdx = 0;
				int jcnt = FColumns.Count - 1;
				if ( jcnt >= jdx )
				{
					do 
					{
						FDataLink.AddMapping( FColumns[jdx].FieldName );
					} while (jdx++ < jcnt);
				}
				
			}
			else
			{
				FDataLink.SparseMap = false;
				TDataSet DataSet = DataLink.DataSet;
				int jdx = 0;
				int jcnt = DataSet.FieldList.Count - 1;
				if ( jcnt >= jdx )
				{
					do 
					{
						TField Field;
						Field = DataSet.FieldList[jdx];
						if ( Field.Visible )
						{
							DataLink.AddMapping( Field.FullName );						
						}
						
					} while (jdx++ < jcnt);
				}
				
			}
			
		}
		
		/// <summary>
		/// Declares the Columns property for streaming. It is stored when customized with no
		/// ancestor, when its state differs from the ancestor's, or when both are customized and
		/// the collections differ.
		/// </summary>
		protected internal override void DefineProperties( TFiler Filer )
		{
			TDBGridColumnsState AState = Columns.State;
			bool b;
			if ( Filer.Ancestor == null )
			{
				b = (AState == TDBGridColumnsState.csCustomized);
			} 
			else if ( AState != ((Filer.Ancestor as TCustomDBGrid).Columns.State) )
			{
				b = true;
			}
			else 
			{
				b = ( AState == TDBGridColumnsState.csCustomized 
				    && ! ( 
				            Borland.Vcl.Units.Classes.CollectionsEqual( 
				               ( TCollection ) Columns, 
				               ( TCollection ) ( Filer.Ancestor as TCustomDBGrid ).Columns 
				               , this 
				               , Filer.Ancestor as TCustomDBGrid 
				               )
				            )
				    );
			}
			Filer.DefineProperty( "Columns", new TReaderProc( this.ReadColumns ), new TWriterProc( this.WriteColumns ), b );
		}
		
		/// <summary>
		/// Paints one cell; during loading it only fills the background. Raw coordinates become
		/// data coordinates, where a negative ACol is the indicator and a negative ARow a title
		/// row. Example: with the indicator and one title row, raw (0,3) becomes (-1,2), the
		/// indicator of buffered record 2.
		/// </summary>
		protected internal override void DrawCell( int ACol, int ARow, TRect ARect, TGridDrawState AState )
		{
			FrameRectInfo Frame = default( FrameRectInfo );
			Frame.ARect = ARect;
			if ( (( int ) TComponentHelper.get_ComponentState( this ) & ComponentStateLoading) != 0 )
			{
				base.Canvas.Brush.Color = Color;
				base.Canvas.FillRect( Frame.ARect );
				return;
			}
			
			ARow = ARow - ( int ) FTitleOffset;
			ACol = ACol - ( int ) FIndicatorOffset;
			// Fixed cells with both kinds of lines are shrunk by a pixel for the raised edge drawn
			// at the end, and their text is then inset by 1 instead of 2.
			if ( ( ( AState & TGridDrawState.gdFixed ) != 0 ) && ( ( Options & ( TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines ) ) == ( TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines ) ) )
			{
				Borland.Vcl.Units.Windows.InflateRect( ref Frame.ARect, -1, -1 );
				Frame.FrameOffs = 1;
			}
			else
			{
				Frame.FrameOffs = 2;
			}
			
			if ( ( ( AState & TGridDrawState.gdFixed ) != 0 ) && ( ACol < 0 ) )
			{
				base.Canvas.Brush.Color = FixedColor;
				base.Canvas.FillRect( Frame.ARect );
				if ( ( DataLink != null ) && ( DataLink.Active ) )
				{
					bool MultiSelected = false;
					// The active record is switched to the painted row so IsRecordBookmarked tests
					// that row's bookmark, then put back in finally.
					if ( ARow >= 0 )
					{
						int OldActive = FDataLink.ActiveRecord;
						try
						{
							FDataLink.ActiveRecord = ARow;
							MultiSelected = IsRecordBookmarked( this );
						}
						finally
						{
							FDataLink.ActiveRecord = OldActive;
						}
						
					}
					
					if ( ( ARow == FDataLink.ActiveRecord ) | MultiSelected )
					{
						// Image index: 0 for the plain active row, 1 while editing, 2 while
						// inserting; in browse state 3 for a selected row that is not active and 4
						// for the active row when it is selected.
						int Indicator = 0;
						if ( FDataLink.DataSet != null )
						{
							switch ( FDataLink.DataSet.State )
							{
								case TDataSetState.dsEdit:
									Indicator = 1;
									break;
								
								case TDataSetState.dsInsert:
									Indicator = 2;
									break;
								
								case TDataSetState.dsBrowse:
									if ( MultiSelected )
									{
										if ( ARow != FDataLink.ActiveRecord )
										{
											Indicator = 3;
										}
										else
										{
											Indicator = 4;
										}
										
									}
									
									break;
								
								default:
									break;
							}
							
						}
						
						FIndicators.BkColor = FixedColor;
						// The image is right-aligned with FrameOffs padding, one pixel further
						// right on a right-to-left canvas, and centered vertically. Example: right
						// edge 16 and offset 2 give x 2; top 0 and bottom 18 give y 3.
						int iter = Frame.ARect.Right - FIndicators.Width - Frame.FrameOffs;
						if ( base.Canvas.CanvasOrientation == TCanvasOrientation.coRightToLeft )
						{
							iter = iter + 1;
						}
						
						( ( TCustomImageList ) FIndicators ).Draw( base.Canvas, iter, ( Frame.ARect.Top + Frame.ARect.Bottom - FIndicators.Height ) >> 1, Indicator, true );
						if ( ARow == FDataLink.ActiveRecord )
						{
							// Records the grid row of the indicator for EditingChanged and Scroll.
							FSelRow = ARow + ( int ) FTitleOffset;
						}
						
					}
					
				}
				
			}
			else
			{
				TCanvas DrawCanvas = base.Canvas;
				TColumn DrawColumn = Columns[ ACol ];
				if ( !DrawColumn.Showing )
				{
					return;				
				}
				
				if ( ( AState & TGridDrawState.gdFixed ) == 0 )
				{
					// Data cells take the column's font and color; titles take theirs in
					// DrawTitleCell.
					DrawCanvas.Font = DrawColumn.Font;
					DrawCanvas.Brush.Color = DrawColumn.Color;
				}
				
				if ( ARow < 0 )
				{
					// The title row is passed back in grid rows, which CalcTitleRect works in.
					DrawTitleCell( ref Frame, this, ACol, ARow + ( int ) FTitleOffset, DrawColumn, ref AState );
				}
				else if ( ( FDataLink == null ) || ( ! ( FDataLink.Active ) ) )
				{
					DrawCanvas.FillRect( Frame.ARect );
				}
				else
				{
					string Value = "";
					int SaveIndex = FDataLink.ActiveRecord;
					try
					{
						// The active record is switched to the painted row so the field and the
						// drawing events see that row's values; it is restored even if drawing
						// throws.
						FDataLink.ActiveRecord = ARow;
						if ( DrawColumn.Field != null )
						{
							Value = DrawColumn.Field.DisplayText;
						}
						
						// Highlighted cells take fixed system colors; a disabled grid overrides
						// only the font color.
						bool Highlight = HighlightCell( ACol, ARow, Value, AState );
						if ( Highlight )
						{
							DrawCanvas.Brush.Color = unchecked((TColor)(-16777203));
							DrawCanvas.Font.Color = unchecked((TColor)(-16777202));
						}
						
						if ( ! base.Enabled )
						{
							DrawCanvas.Font.Color = unchecked((TColor)(-16777199));						
						}
						
						if ( FDefaultDrawing )
						{
							Borland.Vcl.Units.DBGrids.WriteText( base.Canvas, Frame.ARect, 2, 2, Value, DrawColumn.Alignment, UseRightToLeftAlignmentForField( DrawColumn.Field, DrawColumn.Alignment ) );						
						}
						
						// OnDrawDataCell is raised only for default columns; OnDrawColumnCell for
						// every data cell.
						if ( Columns.State == TDBGridColumnsState.csDefault )
						{
							DrawDataCell( Frame.ARect, DrawColumn.Field, AState );						
						}
						
						DrawColumnCell( Frame.ARect, ACol, DrawColumn, AState );					
					}
					finally
					{
						FDataLink.ActiveRecord = SaveIndex;
					}
					
					// The focus rectangle goes on the selected cell only when selection shows
					// (focus or dgAlwaysShowSelection), not at design time, not in row-select
					// mode, not during an update, and when the grid is the active control of its
					// form.
					if ( FDefaultDrawing && ( ( AState & TGridDrawState.gdSelected ) != 0 ) )
					{
						if ( ( ( Options & TDBGridOptions.dgAlwaysShowSelection ) != 0 ) || this.Focused( ) )
						{
							if ( ( ( ( int ) TComponentHelper.get_ComponentState( this ) & ComponentStateDesigning ) == 0 )
							     && ( ( Options & TDBGridOptions.dgRowSelect ) == 0 )
							     && ( UpdateLock == 0 )
							     && Object.Equals( Borland.Vcl.Units.Forms.ValidParentForm( ( TControl ) this, true ).ActiveControl, ( object ) this ) )
							{
								Borland.Vcl.Units.Windows.DrawFocusRect( DrawCanvas.Handle, ref Frame.ARect );
							}
							
						}
						
					}
					
				}
				
			}
			
			// Undoes the one-pixel inset from the start and draws the raised edge of the fixed
			// cell.
			if ( ( ( AState & TGridDrawState.gdFixed ) != 0 ) && ( ( Options & ( TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines ) ) == ( TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines ) ) )
			{
				Borland.Vcl.Units.Windows.InflateRect( ref Frame.ARect, 1, 1 );
				Borland.Vcl.Units.Windows.DrawEdge( base.Canvas.Handle, ref Frame.ARect, 4, 12 );
				Borland.Vcl.Units.Windows.DrawEdge( base.Canvas.Handle, ref Frame.ARect, 4, 3 );
			}
			
		}
		
		protected internal virtual void DrawDataCell( [System.Runtime.InteropServices.In]TRect Rect, TField Field, TGridDrawState State )
		{
			if ( FOnDrawDataCell != null )
			{
				FOnDrawDataCell( this, Rect, Field, State );
			}
			
		}
		
		protected internal virtual void DrawColumnCell( [System.Runtime.InteropServices.In]TRect Rect, int DataCol, TColumn Column, TGridDrawState State )
		{
			if ( FOnDrawColumnCell != null )
			{
				FOnDrawColumnCell( this, Rect, DataCol, Column, State );			
			}
			
		}
		
		/// <summary>
		/// Raises OnEditButtonClick; without a handler it opens the popup editor of the current
		/// column, where MinValue coordinates place it at the current cell.
		/// </summary>
		protected internal virtual void EditButtonClick()
		{
			if ( FOnEditButtonClick != null )
			{
				FOnEditButtonClick( ( object ) this );			
			}
			else
			{
				ShowPopupEditor( Columns[ SelectedIndex ], System.Int32.MinValue, System.Int32.MinValue );			
			}
			
		}
		
		/// <summary>
		/// Ends a layout lock. Only the outermost one runs InternalLayout and resumes column
		/// updates; the nested finally blocks unwind the column collection and both counters even
		/// when the layout throws.
		/// </summary>
		protected internal void EndLayout()
		{
			if ( FLayoutLock > 0 )
			{
				try
				{
					try
					{
						if ( FLayoutLock == 1 )
						{
							InternalLayout( );
						}
						
					}
					finally
					{
						if ( FLayoutLock == 1 )
						{
							FColumns.EndUpdate( );					
						}
						
					}
					
				}
				finally
				{
					FLayoutLock = ( System.Byte ) (((int)FLayoutLock - 1));
					EndUpdate( );
				}
				
			}
			
		}
		
		/// <summary>
		/// Decrements, but never below zero.
		/// </summary>
		protected internal void EndUpdate()
		{
			if ( FUpdateLock > 0 )
			{
				FUpdateLock = ( System.Byte ) (((int)FUpdateLock - 1));			
			}
			
		}
		
		/// <summary>
		/// Field of column DataCol, or null when the index is out of range or the link is inactive.
		/// </summary>
		protected internal TField GetColField( int DataCol )
		{
			TField res = null;
			if ( ((DataCol >= 0) && (FDataLink.Active)) && (DataCol < Columns.Count) )
			{
				res = Columns[DataCol].Field;
			}
			
			return res;
		}
		
		/// <summary>
		/// Edit length limit: the field Size for string and wide-string fields, 0 for other fields
		/// or when no field is selected.
		/// </summary>
		protected internal override int GetEditLimit()
		{
			int res = 0;
			if ( SelectedField != null )
			{
				TFieldType DataType = SelectedField.DataType;
				if ( ( DataType == TFieldType.ftString ) || ( DataType == TFieldType.ftWideString ) )
				{
					res = SelectedField.Size;				
				}
				
			}
			
			return res;
		}
		
		/// <summary>
		/// Edit mask of the field behind raw column ACol; empty when the link is inactive or the
		/// column unbound.
		/// </summary>
		protected internal override string GetEditMask( int ACol, int ARow )
		{
			string res = "";
			if ( FDataLink.Active )
			{
				TColumn Column;
				Column = Columns[ RawToDataColumn( ACol ) ];
				if ( Column.Field != null )
				{
					res = Column.Field.EditMask;				
				}
				
			}
			
			return res;
		}
		
		/// <summary>
		/// Chooses the editor style. An explicit ellipsis wins, and cbsAuto looks at the field: a
		/// lookup field gets a list filled from its lookup data when its key field can be modified
		/// and neither column, field nor link is read-only; a non-empty column PickList gives a
		/// plain pick list; reference and dataset fields get an ellipsis. FUseDataList is reset
		/// first so only the lookup case sets it.
		/// </summary>
		protected internal override TEditStyle GetEditStyle( int ACol, int ARow )
		{
			( base.InplaceEditor as GridInplaceEditor ).FUseDataList = false;
			TColumn Column = Columns[ SelectedIndex ];
			TEditStyle Result = TEditStyle.esSimple;
			TColumnButtonStyle ButtonStyle = Column.ButtonStyle;
			if ( ButtonStyle != TColumnButtonStyle.cbsAuto )
			{
				if ( ButtonStyle == TColumnButtonStyle.cbsEllipsis )
				{
					Result = TEditStyle.esEllipsis;			
				}
				
			}
			else if ( Column.Field != null )
			{
				TField Field = Column.Field;
				if ( Field.FieldKind == TFieldKind.fkLookup )
				{
					TField LookupField = Field.DataSet.FieldByName( Field.KeyFields );
					if ( ( LookupField != null ) && LookupField.CanModify )
					{
						if ( ( ( Column.AssignedValues & TColumnValues.cvReadOnly ) == 0 ) || ( ! Column.ReadOnly ) )
						{
							if ( ! Field.ReadOnly && (DataLink.Active) && ( ! DataLink.ReadOnly ) )
							{
								Result = TEditStyle.esPickList;
								( base.InplaceEditor as GridInplaceEditor ).FUseDataList = true;
							}
							
						}
						
					}
					
				}
				else if ( Column.PickList != null && ( Column.PickList.Count > 0 ) && ( ! Column.ReadOnly ) )
				{
					Result = TEditStyle.esPickList;
				}
				else
				{
					TFieldType DataType = Field.DataType;
					if ( ( DataType == TFieldType.ftReference ) || ( DataType == TFieldType.ftDataSet ) )
					{
						Result = TEditStyle.esEllipsis;						
					}
					
				}
				
			}
			
			return Result;
		}
		
		/// <summary>
		/// Text shown when the editor opens; saved in FEditText so UpdateData, UpdateActive and
		/// RecordChanged can tell whether it was changed.
		/// </summary>
		protected internal override string GetEditText( int ACol, int ARow )
		{
			string res = "";
			if ( FDataLink.Active )
			{
				TColumn Column;
				Column = Columns[ RawToDataColumn( ACol ) ];
				if ( Column.Field != null )
				{
					res = Column.Field.Text;				
				}
				
			}
			
			FEditText = res;
			return res;
		}
		
		protected internal string GetFieldValue( int ACol )
		{
			string res = "";
			TField Field = GetColField( ACol );
			if ( Field != null )
			{
				res = Field.DisplayText;			
			}
			
			return res;
		}
		
		/// <summary>
		/// A multi-selected record is highlighted in every cell. Otherwise only a selected cell is,
		/// when the grid is focused or dgAlwaysShowSelection is set, and not during an update
		/// unless in row-select mode. DrawCell calls it with the active record on the painted row,
		/// so the dataset's Bookmark is that row's.
		/// </summary>
		protected internal virtual bool HighlightCell( int DataCol, int DataRow, [System.Runtime.InteropServices.In]string Value, TGridDrawState AState )
		{
			bool res = false;
			int Index = 0;
			if ( ( ( Options & TDBGridOptions.dgMultiSelect ) != 0 ) && ( DataLink.Active ) )
			{
				res = FBookmarks.Find( DataLink.DataSource.DataSet.Bookmark, ref Index );
			}
			
			if ( ! ( res ) )
			{
				if ( ( ( AState & TGridDrawState.gdSelected ) == 0 ) || ( ( ( Options & TDBGridOptions.dgAlwaysShowSelection ) == 0 ) && !this.Focused() ) || ( ( UpdateLock != 0 ) && ( ( Options & TDBGridOptions.dgRowSelect ) == 0 ) ) )
				{
					res = false;				
				}
				else
				{
					res = true;				
				}
				
			}
			
			return res;
		}
		
		/// <summary>
		/// The OnKeyDown handler runs first and may change Key. Nothing more happens without an
		/// active link or when CanGridAcceptKey refuses the key.
		/// </summary>
		protected internal override void KeyDown( ref System.UInt16 Key, TShiftState Shift )
		{
			ShiftStateHolder KeyState = default( ShiftStateHolder );
			KeyState.Shift = Shift;
			TKeyEvent DoOnKeyDown;
			DoOnKeyDown = base.OnKeyDown;
			if ( DoOnKeyDown != null )
			{
				DoOnKeyDown( ( object ) this, ref Key, KeyState.Shift );			
			}
			
			if ( ( ! FDataLink.Active ) || ( ! CanGridAcceptKey( Key, KeyState.Shift ) ) )
			{
				return;			
			}
			
			// Under right-to-left alignment codes 37 and 39 trade places, so the column moves
			// below follow the visual side.
			if ( ( ( TControl ) this ).UseRightToLeftAlignment( ) )
			{
				if ( Key == 37 )
				{
					Key = 39;
				}
				else if ( Key == 39 )
				{
					Key = 37;				
				}
				
			}
			
			TDataSet DataSet = FDataLink.DataSet;
			// With Ctrl: 33 and 38 go to the first buffered record, 34 and 40 to the last one, 37
			// and 39 to the first and last showing columns, 36 and 35 to the first and last
			// record, and 46 deletes after ConfirmDelete, the bookmarked rows when there are any,
			// else the current record.
			if ( ( KeyState.Shift & TShiftState.ssCtrl ) != 0 )
			{
				if ( ( ( Key >= 33 ) && ( Key <= 36 ) ) || ( Key == 38 ) || ( Key == 40 ) )
				{
					ClearSelectedRows( this );				
				}
				
				switch ( Key )
				{
					case 33:
					case 38:
						FDataLink.MoveBy( -FDataLink.ActiveRecord );
						break;
					
					case 34:
					case 40:
						FDataLink.MoveBy( FDataLink.BufferCount - FDataLink.ActiveRecord - 1 );
						break;
					
					case 37:
						MoveCol( FIndicatorOffset, 1 );
						break;
					
					case 39:
						MoveCol( base.ColCount - 1, -1 );
						break;
					
					case 36:
						DataSet.First( );
						break;
					
					case 35:
						DataSet.Last( );
						break;
					
					case 46:
						if ( ( !ReadOnly ) && ( !DataSet.IsEmpty( ) ) && DataSet.CanModify && ConfirmDelete( this ) )
						{
							if ( FBookmarks.Count > 0 )
							{
								FBookmarks.Delete( );						
							}
							else
							{
								DataSet.Delete( );						
							}
							
						}
						
						break;
				}
				
			}
			else
			{
				// Without Ctrl: 38 and 40 move a record, extending the selection with Shift; 37
				// and 39 move a column, or a record in row-select mode; 36 and 35 go to the first
				// or last column, or to the first or last record when there is a single data
				// column or row select is on; 34 and 33 move a page.
				switch ( Key )
				{
					case 38:
						MoveToPreviousRecord( ref KeyState, this, true );
						break;
					
					case 40:
						MoveToNextRecord( ref KeyState, this, true );
						break;
					
					case 37:
						if ( ( Options & TDBGridOptions.dgRowSelect ) != 0 )
						{
							MoveToPreviousRecord( ref KeyState, this, false );				
						}
						else
						{
							MoveCol( Col - 1, -1 );				
						}
						
						break;
					
					case 39:
						if ( ( Options & TDBGridOptions.dgRowSelect ) != 0 )
						{
							MoveToNextRecord( ref KeyState, this, false );				
						}
						else
						{
							MoveCol( Col + 1, 1 );				
						}
						
						break;
					
					case 36:
						if ( ( base.ColCount == FIndicatorOffset + 1 ) || ( ( Options & TDBGridOptions.dgRowSelect ) != 0 ) )
						{
							ClearSelectedRows( this );
							DataSet.First( );				
						}
						else
						{
							MoveCol( FIndicatorOffset, 1 );				
						}
						
						break;
					
					case 35:
						if ( ( base.ColCount == FIndicatorOffset + 1 ) || ( ( Options & TDBGridOptions.dgRowSelect ) != 0 ) ) 
						{
							ClearSelectedRows( this );
							DataSet.Last( );				
						}
						else
						{
							MoveCol( base.ColCount - 1, -1 );				
						}
						
						break;
					
					case 34:
						ClearSelectedRows( this );
						FDataLink.MoveBy( base.VisibleRowCount );
						break;
					
					case 33:
						ClearSelectedRows( this );
						FDataLink.MoveBy( -base.VisibleRowCount );
						break;
					
					// 45 inserts a record when the dataset and grid are writable and dgEditing is
					// set, clearing the selection first.
					case 45:
						if ( DataSet.CanModify && ( !ReadOnly ) && ( ( Options & TDBGridOptions.dgEditing ) != 0 ) )
						{
							ClearSelectedRows( this );
							DataSet.Insert( );				
						}
						
						break;
					
					// 9 without Alt tabs to the next tab-stop column, or back with Shift.
					case 9:
						if ( ( KeyState.Shift & TShiftState.ssAlt ) == 0 )
						{
							TabToNextColumn( ref KeyState, this, ( KeyState.Shift & TShiftState.ssShift ) == 0 );				
						}
						
						break;
					
					// 27 resets the link, clears the selection and hides the editor unless it is
					// always shown; FIsESCKey is set only under PriLangID 18.
					case 27:
						if ( Borland.Vcl.Units.SysUtils.SysLocale.PriLangID == 18 )
						{
							FIsESCKey = true;				
						}
						
						FDataLink.Reset( );
						ClearSelectedRows( this );
						if ( ( Options & TDBGridOptions.dgAlwaysShowEditor ) == 0 )
						{
							base.HideEditor( );				
						}
						
						break;
					
					// 113 opens the editor.
					case 113:
						EditorMode = true;
						break;
				}
				
			}
			
		}
		
		/// <summary>
		/// Each key clears FIsESCKey. A carriage return writes the edit to the field before base
		/// processing, unless the editor is always shown.
		/// </summary>
		protected internal override void KeyPress( ref char Key )
		{
			FIsESCKey = false;
			if ( ( ( Options & TDBGridOptions.dgAlwaysShowEditor ) == 0 ) && ( Key == '\r' ) )
			{
				FDataLink.UpdateData( );				
			}
			
			base.KeyPress( ref Key );
		}
		
		protected internal void InvalidateCol( int ACol )
		{
			base.InvalidateCol( ACol );
		}
		
		protected internal void InvalidateRow( int ARow )
		{
			base.InvalidateRow( ARow );
		}
		
		/// <summary>
		/// Invalidates, without erasing, the strip from the top of the control down to the bottom
		/// of the fixed rows when titles are shown.
		/// </summary>
		protected internal void InvalidateTitles()
		{
			TGridDrawInfo DrawInfo = default( TGridDrawInfo );
			if ( base.HandleAllocated( ) && ( ( Options & TDBGridOptions.dgTitles ) != 0 ) )
			{
				TRect TitleRect;
				base.CalcFixedInfo( ref DrawInfo );
				TitleRect = Borland.Vcl.Units.Types.Rect( 0, 0, ( int ) base.Width, ( int ) DrawInfo.Vert.FixedBoundary );
				Borland.Vcl.Units.Windows.InvalidateRect( base.Handle, ref TitleRect, ( Borland.Delphi.LongBool ) 0 );
			}
			
		}
		
		/// <summary>
		/// Lays out at once when no lock is held. Under a layout lock the outermost EndLayout lays
		/// out anyway; under an update lock alone the request is dropped.
		/// </summary>
		protected internal virtual void LayoutChanged()
		{
			if ( AcquireLayoutLock( ) )
			{
				EndLayout( );			
			}
			
		}
		
		/// <summary>
		/// Called when the link opens or closes; closing hides the editor. The bookmark list and
		/// layout follow the new state. Then, even if the layout throws, owned docking grids are
		/// freed, the scroll bar is updated and, on opening with dgAlwaysShowEditor, the editor is
		/// shown.
		/// </summary>
		protected internal virtual void LinkActive( bool Value )
		{
			if ( ! Value )
			{
				base.HideEditor( );			
			}
			
			FBookmarks.LinkActive( Value );
			try
			{
				LayoutChanged( );			
			}
			finally
			{
				// Counts down so that freeing a component does not shift the ones still to visit.
				int jdx = TComponentHelper.get_ComponentCount( ( Component ) this ) - 1;
				if ( jdx >= 0 )
				{
					do 
					{
						Component Component = TComponentHelper.get_Components( ( Component ) this, jdx );
						if ( ( Component is TCustomDBGrid ) && ( ( ( TCustomDBGrid ) Component ).DragKind == TDragKind.dkDock ) )
						{
							TObjectHelper.Free( ( object ) Component );
						}
						
					} while (jdx-- > 0);
				}
				
				UpdateScrollBar( );
				if ( Value && ( Options & TDBGridOptions.dgAlwaysShowEditor ) != 0 )
				{
					ShowEditor( );
				}
				
			}
			
		}
		
		/// <summary>
		/// After streaming, the base column count takes the number of loaded columns, then the
		/// layout runs now that loading has ended.
		/// </summary>
		protected internal override void Loaded()
		{
			base.Loaded( );
			if ( FColumns.Count > 0 )
			{
				base.ColCount = FColumns.Count;			
			}
			
			LayoutChanged( );
		}
		
		/// <summary>
		/// Ignored when AcquireFocus fails. Double clicks go to DblClick; sizing areas and points
		/// outside any cell go to the base grid after the edit is written; a docking grid starts a
		/// drag from its corner cell; expand buttons toggle their column; title clicks go to the
		/// base grid when resizing is allowed or at design time.
		/// </summary>
		protected internal override void MouseDown( TMouseButton Button, TShiftState Shift, int X, int Y )
		{
			TColumn MasterCol = null;
			if ( AcquireFocus( ) )
			{
				if ( ( ( Shift & TShiftState.ssDouble ) != 0 ) && ( Button == TMouseButton.mbLeft ) )
				{
					this.DblClick( );				
				}
				else if ( base.Sizing( X, Y ) )
				{
					FDataLink.UpdateData( );
					base.MouseDown( Button, Shift, X, Y );				
				}
				else
				{
					TGridCoord Cell = base.MouseCoord( X, Y );
					if ( ( int ) Cell.X < 0 && ( int ) Cell.Y < 0 )
					{
						if ( ( FDataLink != null ) && ( FDataLink.Editing ) )
						{
							UpdateData( );							
						}
						
						base.MouseDown( Button, Shift, X, Y );					
					}
					else if ( ( base.DragKind == TDragKind.dkDock ) && ( int ) Cell.X < ( int ) FIndicatorOffset && ( int ) Cell.Y < ( int ) FTitleOffset && ( ( ( int ) TComponentHelper.get_ComponentState( this ) & ComponentStateDesigning ) == 0 ) )
					{
						base.BeginDrag( false, -1 );					
					}
					else if ( PtInExpandButton( X, Y, ref MasterCol ) )
					{
						MasterCol.Expanded = ! MasterCol.Expanded;
						Borland.Vcl.Units.Windows.ReleaseCapture( );
						base.UpdateDesigner( );					
					}
					else
					{
						if ( ( ( ( int ) TComponentHelper.get_ComponentState( this ) & ComponentStateDesigning ) != 0 ) || ( ( Options & TDBGridOptions.dgColumnResize ) != 0 ) )
						{
							if ( ( int ) Cell.Y < ( int ) FTitleOffset )
							{
								FDataLink.UpdateData( );
								base.MouseDown( Button, Shift, X, Y );
								return;							  
							}
							
						}
						
						// A data click runs under an update lock: it writes the edit, hides the
						// editor, moves the link by the row difference and then moves the column.
						// Example: a click on grid row 6 while on row 4 moves two records forward.
						if ( FDataLink.Active )
						{
							int CCol;
							int CRow;
							BeginUpdate( );
							try
							{
								FDataLink.UpdateData( );
								base.HideEditor( );
								CCol = Col;
								CRow = Row;
								if ( ( int ) Cell.Y >= ( int ) FTitleOffset && ( ( int ) Cell.Y - Row != 0 ) )
								{
									FDataLink.MoveBy( ( int ) Cell.Y - Row );								  
								}
								
								if ( ( int ) Cell.X >= ( int ) FIndicatorOffset )
								{
									MoveCol( ( int ) Cell.X, 0 );								
								}
								
								// With dgMultiSelect a left click selects only the clicked record,
								// or with Ctrl toggles it; FSelecting is reset so a later Shift
								// range starts a new anchor.
								if ( ( Button == TMouseButton.mbLeft ) && ( ( Options & TDBGridOptions.dgMultiSelect ) != 0 ) && ( FDataLink.Active ) )
								{
									TBookmarkList bookmarks = FBookmarks;
									FSelecting = false;
									if ( ( Shift & TShiftState.ssCtrl ) != 0 )
									{
										bookmarks.CurrentRowSelected = ! bookmarks.CurrentRowSelected;
									}
									else
									{
										bookmarks.Clear( );
										bookmarks.CurrentRowSelected = true;
									}
									
								}
								
								// A left click on the cell that was already current, or any left
								// click with dgAlwaysShowEditor, opens the editor.
								if ( ( Button == TMouseButton.mbLeft ) && ( ( ( ( int ) Cell.X == CCol ) && ( ( int ) Cell.Y == CRow ) ) || ( ( Options & TDBGridOptions.dgAlwaysShowEditor ) != 0 ) ) )
								{
									ShowEditor( );
								}
								else
								{
									base.InvalidateEditor( );								
								}
								
							}
							finally
							{
								EndUpdate( );
							
							}
							
						}
						
					}
					
				}
				
			}
			
		}
		
		/// <summary>
		/// The grid state is read before base handling. Releases that end row or column sizing, and
		/// clicks inside the visible editor, are not clicks. A left click on a title raises
		/// TitleClick for its column; elsewhere in the data area CellClick for the current column.
		/// </summary>
		protected internal override void MouseUp( TMouseButton Button, TShiftState Shift, int X, int Y )
		{
			TGridState AState;
			AState = FGridState;
			base.MouseUp( Button, Shift, X, Y );
			if ( ( AState == TGridState.gsRowSizing ) || ( AState == TGridState.gsColSizing ) || ( ( base.InplaceEditor != null ) && ( base.InplaceEditor.Visible( ) && Borland.Vcl.Units.Types.PtInRect( ( ( TControl ) base.InplaceEditor ).BoundsRect, Borland.Vcl.Units.Types.Point( X, Y ) ) ) ) )
			{
				return;			
			}
			
			TGridCoord TempCoord = base.MouseCoord( X, Y );
			if ( ( Button == TMouseButton.mbLeft ) && ( int ) TempCoord.X >= ( int ) FIndicatorOffset && ( int ) TempCoord.Y >= 0 )
			{
				if ( ( int ) TempCoord.Y < ( int ) FTitleOffset )
				{
					TitleClick( Columns[ RawToDataColumn( ( int ) TempCoord.X ) ] );				
				}
				else
				{
					CellClick( Columns[ SelectedIndex ] );				
				}
				
			}
			
		}
		
		/// <summary>
		/// The OnMouseWheelDown handler may handle the wheel; otherwise an active link moves one
		/// record forward and the wheel counts as handled.
		/// </summary>
		protected internal override bool DoMouseWheelDown( TShiftState Shift, TPoint MousePos )
		{
			bool Handled = false;
			if ( base.OnMouseWheelDown != null )
			{
				
				base.OnMouseWheelDown( ( object ) this, Shift, MousePos, ref Handled );			
			}
			
			
			if ( ( !Handled ) && ( FDataLink.Active ) )
			{
				FDataLink.MoveBy( 1 );
				Handled = true;			
			}
			
			return Handled;
		}
		
		/// <summary>
		/// Same as DoMouseWheelDown, one record back.
		/// </summary>
		protected internal override bool DoMouseWheelUp( TShiftState Shift, TPoint MousePos )
		{
			bool Handled = false;
			if ( base.OnMouseWheelUp != null )
			{
				
				base.OnMouseWheelUp( ( object ) this, Shift, MousePos, ref Handled );
			}
			
			
			if ( ( !Handled ) && ( FDataLink.Active ) )
			{
				FDataLink.MoveBy( -1 );
				Handled = true;			
			}
			
			return Handled;
		}
		
		/// <summary>
		/// Clears references to removed components: column popup menus, the data source, and fields
		/// bound to columns.
		/// </summary>
		protected internal override void Notification( Component AComponent, TOperation Operation )
		{
			base.Notification( AComponent, Operation );
			if ( Operation == TOperation.opRemove )
			{
				if ( AComponent is TPopupMenu )
				{
					int jdx = 0;
					int jcnt = Columns.Count - 1;
					if ( jcnt >= jdx )
					{
						do 
						{
							if ( Object.Equals( Columns[jdx].PopupMenu, ( object ) AComponent ) )
							{
								Columns[jdx].PopupMenu = null;							
							}
							
						} while (jdx++ < jcnt);
					}
					
				}
				else if ( (FDataLink != null) )
				{
					if ( (Object.Equals( AComponent, ( object ) DataSource )) )
					{
						DataSource = null;					
					}
					else if ( (AComponent is TField) )
					{
						// Fields are unbound under a layout lock. The lock ends with a layout only
						// when a field was unbound, the dataset is not being destroyed and its
						// controls are enabled; otherwise DeferLayout postpones it.
						TColumn Column;
						bool EraseStack = false;
						BeginLayout( );
						try
						{
							int jdx = 0;
							int jcnt = Columns.Count - 1;
							if ( jcnt >= jdx )
							{
								do 
								{
									Column = Columns[jdx];
									if ( Object.Equals( Column.Field, ( object ) AComponent ) )
									{
										Column.Field = null;
										EraseStack = true;								
									}
									
								} while (jdx++ < jcnt);
							}
							
						}
						finally
						{
							if ( EraseStack
							     && ( FDataLink.DataSet != null )
							     && ( ( ( int ) TComponentHelper.get_ComponentState( FDataLink.DataSet ) & ComponentStateDestroying ) == 0 )
							     && ( ! FDataLink.DataSet.ControlsDisabled( ) ) )
							{
								EndLayout( );
							}
							else
							{
								DeferLayout( );
							}
							
						}
						
					}
					
				}
				
			}
			
		}
		
		/// <summary>
		/// Called after the link scrolls by Distance records. Grows the row count if the active
		/// record lies past the rows, syncs the scroll bar and current row, repaints the old and
		/// new current rows, and moves the pixels of the data rows rather than repainting them.
		/// </summary>
		protected internal virtual void Scroll( int Distance )
		{
			int DeltaY;
			if ( base.HandleAllocated( ) )
			{
				TRect SelRect = base.BoxRect( 0, Row, base.ColCount - 1, Row );
				if ( FDataLink.ActiveRecord >= ( base.RowCount - ( int ) FTitleOffset ) )
				{
					UpdateRowCount( );				
				}
				
				UpdateScrollBar( );
				UpdateActive( );
				TRect NewSelRect = base.BoxRect( 0, Row, base.ColCount - 1, Row );
				Borland.Vcl.Units.Windows.ValidateRect( base.Handle, ref SelRect );
				Borland.Vcl.Units.Windows.InvalidateRect( base.Handle, ref SelRect, ( Borland.Delphi.LongBool ) 0 );
				Borland.Vcl.Units.Windows.InvalidateRect( base.Handle, ref NewSelRect, ( Borland.Delphi.LongBool ) 0 );
				if ( Distance != 0 )
				{
					base.HideEditor( );
					try
					{
						// A move of more than a page leaves nothing to reuse, so the whole grid is
						// repainted; the finally still reshows an always-shown editor.
						if ( System.Math.Abs( Distance ) > base.VisibleRowCount )
						{
							this.Invalidate( );
							return;						
						}
						
						// Example: row height 18 with row lines of width 1 gives 19 pixels per
						// row, so Distance 2 scrolls the data area up 38 pixels.
						DeltaY = base.DefaultRowHeight;
						if ( (Options & TDBGridOptions.dgRowLines) != 0 )
						{
							DeltaY = System.Convert.ToInt32( DeltaY + base.GridLineWidth );						
						}
						
						if ( (Options & TDBGridOptions.dgIndicator) != 0 )
						{
							SelRect = base.BoxRect( 0, FSelRow, base.ColCount - 1, FSelRow );
							Borland.Vcl.Units.Windows.InvalidateRect( base.Handle, ref SelRect, ( Borland.Delphi.LongBool ) 0 );						
						}
						
						// The box runs from the first data row to row 1000 so it covers every data
						// row on screen while the title rows stay put.
						NewSelRect = base.BoxRect( 0, ( int ) FTitleOffset, base.ColCount - 1, 1000 );
						Borland.Vcl.Units.Windows.ScrollWindowEx( base.Handle, 0, -DeltaY * Distance, ref NewSelRect, ref NewSelRect, System.IntPtr.Zero, System.IntPtr.Zero, 2 );
						if ( (Options & TDBGridOptions.dgIndicator) != 0 )
						{
							NewSelRect = base.BoxRect( 0, Row, base.ColCount - 1, Row );
							Borland.Vcl.Units.Windows.InvalidateRect( base.Handle, ref NewSelRect, ( Borland.Delphi.LongBool ) 0 );						
						}
						
					}
					finally
					{
						if ( (Options & TDBGridOptions.dgAlwaysShowEditor) != 0 )
						{
							ShowEditor( );						
						}
						
					}
					
				}
				
				// Paints at once unless an update is in progress.
				if ( UpdateLock == 0 )
				{
					this.Update( );
				}
				
			}
			
		}
		
		/// <summary>
		/// Only keeps the text; UpdateData writes it to the field.
		/// </summary>
		protected internal override void SetEditText( int ACol, int ARow, [System.Runtime.InteropServices.In]string Value )
		{
			FEditText = Value;
		}
		
		protected internal void ShowEditor()
		{
			base.ShowEditor( );
		}
		
		/// <summary>
		/// Columns are stored only when customized; default ones come from the fields.
		/// </summary>
		protected internal bool StoreColumns()
		{
			bool res = ( Columns.State == TDBGridColumnsState.csCustomized );
			return res;
		}
		
		/// <summary>
		/// Auto-scrolling past the top or bottom moves the link one record beyond the buffer
		/// instead of scrolling grid rows; any remaining horizontal direction goes to the base
		/// grid.
		/// </summary>
		protected internal override void TimedScroll( TGridScrollDirection Direction )
		{
			if ( FDataLink.Active )
			{
				TGridDataLink DataLink;
				DataLink = FDataLink;
				if ( ( Direction & TGridScrollDirection.sdUp ) != 0 )
				{
					FDataLink.MoveBy( -DataLink.ActiveRecord - 1 );
					Direction = Direction & ~TGridScrollDirection.sdUp;				
				}
				
				if ( ( Direction & TGridScrollDirection.sdDown ) != 0 )
				{
					FDataLink.MoveBy( DataLink.RecordCount - DataLink.ActiveRecord );
					Direction = Direction & ~TGridScrollDirection.sdDown;				
				}
				
				if ( Direction != 0 )
				{
					base.TimedScroll( Direction );				
				}
				
			}
			
		}
		
		protected internal virtual void TitleClick( TColumn Column )
		{
			if ( FOnTitleClick != null )
			{
				FOnTitleClick( Column );			
			}
			
		}
		
		/// <summary>
		/// Titles are repainted before the base reacts, since their spans depend on LeftCol.
		/// </summary>
		protected internal override void TopLeftChanged()
		{
			InvalidateTitles( );
			base.TopLeftChanged( );
		}
		
		/// <summary>
		/// Sets the vertical scroll bar from the dataset rather than from grid rows. Sequenced
		/// datasets get a range of record numbers: RecordCount 100 with 10 visible rows gives min
		/// 1, page 10, max 109 and position RecNo. Others get a bar on 0 to 4: 0 at BOF, 4 at EOF,
		/// 2 between. SetScrollInfo runs only when something changed.
		/// </summary>
		protected internal virtual void UpdateScrollBar()
		{
			if ( ( FDataLink.Active ) && ( base.HandleAllocated( ) ) )
			{
				TDataSet DataSet;
				DataSet = FDataLink.DataSet;
				tagSCROLLINFO OldScrollInfo = new tagSCROLLINFO( );
				OldScrollInfo.cbSize = ( uint ) System.Runtime.InteropServices.Marshal.SizeOf( OldScrollInfo.GetType( ) );
				OldScrollInfo.fMask = 4 | 1 | 2 | 16;
				Borland.Vcl.Units.Windows.GetScrollInfo( base.Handle, 1, ref OldScrollInfo );
				tagSCROLLINFO NewScrollInfo = OldScrollInfo;
				if ( DataSet.IsSequenced( ) )
				{
					NewScrollInfo.nMin = 1;
					NewScrollInfo.nPage = ( uint ) base.VisibleRowCount;
					NewScrollInfo.nMax = DataSet.RecordCount + ( int ) NewScrollInfo.nPage - 1;
					switch ( DataSet.State )
					{
						case TDataSetState.dsInactive: 
						case TDataSetState.dsBrowse: 
						case TDataSetState.dsEdit: 
							// RecNo is read only in these states; in others the old position
							// stays.
							NewScrollInfo.nPos = DataSet.RecNo;
							break;
						
						default: 
							break;
						
					}
					
				}
				else
				{
					NewScrollInfo.nMin = 0;
					NewScrollInfo.nPage = 0;
					NewScrollInfo.nMax = 4;
					if ( FDataLink.BOF )
					{
						NewScrollInfo.nPos = 0;
					}
					else if ( FDataLink.Eof )
					{
						NewScrollInfo.nPos = 4;
					}
					else
					{
						NewScrollInfo.nPos = 2;
					}
					
				}
				
				if ( ( NewScrollInfo.nMin != OldScrollInfo.nMin ) || ( NewScrollInfo.nMax != OldScrollInfo.nMax ) || ( NewScrollInfo.nPage != OldScrollInfo.nPage ) || ( NewScrollInfo.nPos != OldScrollInfo.nPos ) )
				{
					Borland.Vcl.Units.Windows.SetScrollInfo( base.Handle, 1, ref NewScrollInfo, unchecked((Borland.Delphi.LongBool)(-1)) );
				}
				
			}
			
		}
		
		/// <summary>
		/// Right-to-left text alignment for a field: only in a right-to-left control and when
		/// OkToChangeFieldAlignment allows it.
		/// </summary>
		protected internal bool UseRightToLeftAlignmentForField( [System.Runtime.InteropServices.In]TField AField, TAlignment Alignment )
		{
			bool res = false;
			if ( base.IsRightToLeft( ) )
			{
				res = Borland.Vcl.Units.DBCtrls.OkToChangeFieldAlignment( AField, Alignment );			
			}
			
			return res;
		}
		
		/// <summary>
		/// In object view, a drag grabbed on a title row starts from the ancestor column shown on
		/// that row, so a parent title moves as one unit from its first column.
		/// </summary>
		protected internal override bool BeginColumnDrag( ref int Origin, ref int Destination, [System.Runtime.InteropServices.In]TPoint MousePt )
		{
			bool res = base.BeginColumnDrag( ref Origin, ref Destination, MousePt );
			if ( ( res ) && ( FDataLink.DataSet != null ) && ( FDataLink.DataSet.ObjectView ) )
			{
				int MouseLine = base.MouseCoord( MousePt.X, MousePt.Y ).Y;
				FDragCol = ColumnAtDepth( Columns[ RawToDataColumn( Origin ) ], MouseLine );
				if ( FDragCol != null )
				{
					int NewColumn = DataToRawColumn( FDragCol.Index );
					if ( Origin != NewColumn )
					{
						Origin = NewColumn;					
					}
					
					Destination = Origin;				
				}
				
			}
			
			return res;
		}
		
		/// <summary>
		/// In object view, keeps the drop target among FDragCol's siblings at the same depth. A
		/// target under another parent becomes the column after the drag column's parent when going
		/// left, or the nearest sibling before it when going right. Going right it is then pushed
		/// to the last column sharing that sibling's title, so the whole group is passed.
		/// </summary>
		protected internal override bool CheckColumnDrag( ref int Origin, ref int Destination, [System.Runtime.InteropServices.In]TPoint MousePt )
		{
			TColumn Column;
			int Column2;
			bool res = base.CheckColumnDrag( ref Origin, ref Destination, MousePt );
			if ( ( res ) && ( FDataLink.DataSet != null ) && ( FDataLink.DataSet.ObjectView ) )
			{
				int MouseLine = FDragCol.Depth( );
				if ( Destination != Origin )
				{
					Column = ColumnAtDepth( Columns[ RawToDataColumn( Destination ) ], MouseLine );
					if ( !Object.Equals( Column.ParentColumn, ( object ) FDragCol.ParentColumn ) )
					{
						if ( Destination < Origin )
						{
							Column = Columns[ FDragCol.ParentColumn.Index + 1 ];						
						}
						else
						{
							Column2 = Column.Index;
							while ( !Object.Equals( Column.ParentColumn, ( object ) FDragCol.ParentColumn ) )
							{
								Column2--;
								Column = Columns[ Column2 ];							
							}
							
						}
						
					}
					
					if (  Column.Index > FDragCol.Index )
					{
						Column2 = Column.Index + 1;
						for (;  ( ( Column2 < Columns.Count ) && ( Object.Equals( ColumnAtDepth( Columns[ Column2 ], MouseLine ), ( object ) Column ) ) ); Column2++)
						{						
						}
						
						Column = Columns[ Column2 - 1 ];					
					}
					
					Destination = DataToRawColumn( Column.Index );				
				}
				
			}
			
			return res;
		}
		
		/// <summary>
		/// Clears FDragCol once the drag ends, whatever the result.
		/// </summary>
		protected internal override bool EndColumnDrag( ref int Origin, ref int Destination, [System.Runtime.InteropServices.In]TPoint MousePt )
		{
			bool res = base.EndColumnDrag( ref Origin, ref Destination, MousePt );
			FDragCol = null;
			return res;
		}

		protected internal TColor Color
		{
			get
			{
				TColor res = base.Color;
				return res;
			}
			set
			{
				base.Color = value;
			}
			
		}
		
		protected internal bool stored_Color()
		{
			bool res = base.stored_Color( );
			return res;
		}
		
		[System.Runtime.CompilerServices.IndexerName("ColWidths")] protected internal int this[ int Index ]
		{
			get
			{
				int res = base.get_ColWidths( Index );
				return res;
			}
			set
			{
				base.set_ColWidths( Index, value );
			}
			
		}
		
		/// <summary>
		/// Setting copies the items into the existing collection through SetColumns.
		/// </summary>
		protected internal TDBGridColumns Columns
		{
			get
			{
				TDBGridColumns res = FColumns;
				return res;
			}
			set
			{
				SetColumns( value );
			}
			
		}
		
		protected internal int DefaultColWidth
		{
			get
			{
				int res = base.DefaultColWidth;
				return res;
			}
			set
			{
				base.DefaultColWidth = value;
			}
			
		}
		
		/// <summary>
		/// When false, DrawCell leaves the cell text and the focus rectangle to the drawing events.
		/// </summary>
		protected internal bool DefaultDrawing
		{
			get
			{
				bool res = FDefaultDrawing;
				return res;
			}
			set
			{
				FDefaultDrawing = value;
			}
			
		}
		
		protected internal TGridDataLink DataLink
		{
			get
			{
				TGridDataLink res = FDataLink;
				return res;
			}
			
		}
		
		protected internal TColor FixedColor
		{
			get
			{
				TColor res = base.FixedColor;
				return res;
			}
			set
			{
				base.FixedColor = value;
			}
			
		}
		
		protected internal TFont Font
		{
			get
			{
				TFont res = base.Font;
				return res;
			}
			set
			{
				base.Font = value;
			}
			
		}
		
		protected internal bool stored_Font()
		{
			bool res = base.stored_Font( );
			return res;
		}
		
		protected internal TImeMode ImeMode
		{
			get
			{
				TImeMode res = base.ImeMode;
				return res;
			}
			set
			{
				base.ImeMode = value;
			}
			
		}
		
		[TImeName]
		protected internal string ImeName
		{
			[return: TImeName]
			get
			{
				string res = base.ImeName;
				return res;
			}
			[param: TImeName]
			set
			{
				base.ImeName = value;
			}
			
		}
		
		protected internal System.Byte IndicatorOffset
		{
			get
			{
				System.Byte res = FIndicatorOffset;
				return res;
			}
			
		}
		
		protected internal System.Byte LayoutLock
		{
			get
			{
				System.Byte res = FLayoutLock;
				return res;
			}
			
		}
		
		/// <summary>
		/// True when FieldIndex has a mapping in the data link's field map.
		/// </summary>
		public bool ValidFieldIndex( int FieldIndex )
		{
			bool res = DataLink.GetMappedIndex( FieldIndex ) >= 0;
			return res;
		}
		
		public override void DefaultHandler( ref object Msg )
		{
			base.DefaultHandler( ref Msg );
			TMessage Message = Borland.Vcl.Units.Messages.UnwrapMessage( Msg );
			// WM_RBUTTONUP: show the popup menu of the column under the mouse
			if ( Message.Msg == 517 )
			{
				TWMMouse MouseMessage = new TWMMouse( Message );
				TGridCoord Cell = base.MouseCoord( ( int ) MouseMessage.XPos, ( int ) MouseMessage.YPos );
				// Clicks on the indicator column or outside the cells keep the default handling.
				if ( ( Cell.X < FIndicatorOffset ) || ( Cell.Y < 0 ) )
				{
					return;
				}
				
				TPopupMenu ColumnMenu = Columns[ RawToDataColumn( Cell.X ) ].PopupMenu;
				if ( ( ColumnMenu != null ) && ColumnMenu.AutoPopup )
				{
					// The menu's PopupComponent is the grid, and it appears at the click's screen
					// position; Result 1 marks the message handled.
					base.SendCancelMode( ( TControl ) null );
					ColumnMenu.PopupComponent = this;
					TSmallPoint MousePos = MouseMessage.Pos;
					TPoint ScreenPos = base.ClientToScreen( Borland.Vcl.Units.Types.Point( MousePos.X, MousePos.Y ) );
					ColumnMenu.Popup( ScreenPos.X, ScreenPos.Y );
					MouseMessage.Result = ( IntPtr ) 1;
				}
				
			}
			
		}
		
		/// <summary>
		/// Standard actions go to the data link; the result is false with no link or when the link
		/// does not handle the action.
		/// </summary>
		public override bool ExecuteAction( TBasicAction Action )
		{
			bool res;
			if ( ( DataLink == null ) || ( !DataLink.ExecuteAction( Action ) ) )
			{
				res = false;
			}
			else
			{
				res = true;
			}
			
			return res;
		}
		
		/// <summary>
		/// Same as ExecuteAction, for updating an action's state.
		/// </summary>
		public override bool UpdateAction( TBasicAction Action )
		{
			bool res;
			if ( ( DataLink == null ) || ( !DataLink.UpdateAction( Action ) ) )
			{
				res = false;
			}
			else
			{
				res = true;
			}
			
			return res;
		}
		
		/// <summary>
		/// Shows the nested dataset of a dataset field in a separate floating grid; other fields do
		/// nothing. An owned grid already bound to that nested dataset that can take focus is shown
		/// and focused instead of making a new one.
		/// </summary>
		public virtual void ShowPopupEditor( TColumn Column, int X = System.Int32.MinValue, int Y = System.Int32.MinValue )
		{
			if ( ( Column.Field == null ) || !( Column.Field is TDataSetField ) )
			{
				return;
			}
			
			int jdx = 0;
			int jcnt = TComponentHelper.get_ComponentCount( ( Component ) this ) - 1;
			if ( jcnt >= jdx )
			{
				do 
				{
					if ( TComponentHelper.get_Components( ( Component ) this, jdx ) is TCustomDBGrid )
					{
						TCustomDBGrid OwnedGrid = TComponentHelper.get_Components( ( Component ) this, jdx ) as TCustomDBGrid;
						if ( ( OwnedGrid.DataSource != null ) && Object.Equals( OwnedGrid.DataSource.DataSet, ( object ) ( ( TDataSetField ) Column.Field ).NestedDataSet ) && OwnedGrid.CanFocus( ) )
						{
							( ( TControl ) OwnedGrid.Parent ).Show( );
							OwnedGrid.SetFocus( );
							return;
						}
						
					}
					
				} while (jdx++ < jcnt);
			}
			
			// The new grid is of the same class and owned by this one, so LinkActive and
			// CMBiDiModeChanged reach it later; it is freed if setup throws.
			TCustomDBGrid PopupGrid = ( ( object ) base.ClassType( ) as CustomDBGridFactory ).Create( ( Component ) this ) as TCustomDBGrid;
			try
			{
				TDataSource PopupSource = new TDataSource( PopupGrid );
				PopupSource.DataSet = ( ( TDataSetField ) Column.Field ).NestedDataSet;
				PopupSource.DataSet.CheckBrowseMode( );
				PopupGrid.DataSource = PopupSource;
				PopupGrid.Columns.State = Columns.State;
				PopupGrid.Columns[0].Expanded = true;
				PopupGrid.Visible = false;
				PopupGrid.FloatingDockSiteClass = ( TWinControl.WinControlClass ) TCustomDockForm.CustomDockFormClass.Instance;
				TPoint CellCorner = base.ClientToScreen( base.CellRect( Col, Row ).BottomRight );
				TRect FloatRect = new TRect( );
				// MinValue coordinates mean none were given; the float rectangle then starts at
				// the bottom-right corner of the current cell and takes this grid's size.
				if ( X > System.Int32.MinValue )
				{
					FloatRect.Left = X;
				}
				else
				{
					FloatRect.Left = CellCorner.X;
				}
				
				if ( Y > System.Int32.MinValue )
				{
					FloatRect.Top = Y;
				}
				else
				{
					FloatRect.Top = CellCorner.Y;
				}
				
				FloatRect.Right = FloatRect.Left + base.Width;
				FloatRect.Bottom = FloatRect.Top + base.Height;
				PopupGrid.ManualFloat( FloatRect );
				( ( TControl ) PopupGrid.Parent ).BiDiMode = base.BiDiMode;
				// The host is sized to the grid's content width when that is under half the
				// screen, otherwise to a quarter of the screen width; its height is a quarter of
				// the screen.
				int GridWidth = PopupGrid.CellRect( PopupGrid.ColCount - 1, 0 ).Right;
				if ( ( GridWidth > 0 ) && ( GridWidth < Borland.Vcl.Units.Forms.Screen.Width / 2 ) )
				{
					( ( TControl ) PopupGrid.Parent ).ClientWidth = GridWidth;
				}
				else
				{
					( ( TControl ) PopupGrid.Parent ).Width = Borland.Vcl.Units.Forms.Screen.Width / 4;
				}
				
				( ( TControl ) PopupGrid.Parent ).Height = Borland.Vcl.Units.Forms.Screen.Height / 4;
				PopupGrid.Align = TAlign.alClient;
				PopupGrid.DragKind = TDragKind.dkDock;
				PopupGrid.Color = Color;
				PopupGrid.Ctl3D = base.Ctl3D;
				PopupGrid.Cursor = base.Cursor;
				PopupGrid.Enabled = base.Enabled;
				PopupGrid.FixedColor = FixedColor;
				PopupGrid.Font = Font;
				PopupGrid.HelpContext = base.HelpContext;
				PopupGrid.ImeMode = ImeMode;
				PopupGrid.ImeName = ImeName;
				PopupGrid.Options = Options;
				TControl MenuOwner = this;
				// The popup menu comes from the nearest control up the parent chain that has one.
				while ( ( MenuOwner != null ) && ( ( ( IControl ) MenuOwner ).GetPopupMenu( ) == null ) )
				{
					MenuOwner = MenuOwner.Parent;
				}
				
				if ( MenuOwner != null )
				{
					PopupGrid.PopupMenu = ( ( IControl ) MenuOwner ).GetPopupMenu( );
				}
				
				PopupGrid.TitleFont = TitleFont;
				PopupGrid.Visible = true;
				( ( TControl ) PopupGrid.Parent ).Show( );
			}
			catch
			{
				PopupGrid.Free( );
				throw;
			}
			
		}

		protected internal TDBGridOptions Options
		{
			get
			{
				TDBGridOptions res = FOptions;
				return res;
			}
			set
			{
				SetOptions( value );
			}
			
		}
		
		/// <summary>
		/// Draws a field's display text with its alignment, inset 2 pixels; a null field draws an
		/// empty string with alignment 0. Drawing-event handlers can call it for the default look.
		/// </summary>
		public void DefaultDrawDataCell( [System.Runtime.InteropServices.In]TRect Rect, TField Field, TGridDrawState State )
		{
			TAlignment Alignment = ( TAlignment ) 0;
			string Value = "";
			if ( Field != null )
			{
				Alignment = Field.Alignment;
				Value = Field.DisplayText;
			}
			
			Borland.Vcl.Units.DBGrids.WriteText( base.Canvas, Rect, 2, 2, Value, Alignment, UseRightToLeftAlignmentForField( Field, Alignment ) );
		}
		
		/// <summary>
		/// Draws a column's field text with the column's alignment, as DrawCell does when
		/// DefaultDrawing is on.
		/// </summary>
		public void DefaultDrawColumnCell([System.Runtime.InteropServices.In]TRect Rect, int DataCol, TColumn Column, TGridDrawState State)
		{
			string Value = "";
			if ( Column.Field != null )
			{
				Value = Column.Field.DisplayText;			
			}
			
			Borland.Vcl.Units.DBGrids.WriteText( base.Canvas, Rect, 2, 2, Value, Column.Alignment, UseRightToLeftAlignmentForField( Column.Field, Column.Alignment ) );
		}
		
		protected internal bool ParentColor
		{
			get
			{
				bool res = base.ParentColor;
				return res;
			}
			set
			{
				base.ParentColor = value;
			}
			
		}
		
		protected internal TPopupMenu PopupMenu
		{
			get
			{
				TPopupMenu res = base.PopupMenu;
				return res;
			}
			set
			{
				base.PopupMenu = value;
			}
			
		}
		
		protected internal bool ReadOnly
		{
			get
			{
				bool res = FReadOnly;
				return res;
			}
			set
			{
				FReadOnly = value;
			}
			
		}
		
		protected internal int Row
		{
			get
			{
				int res = base.Row;
				return res;
			}
			set
			{
				base.Row = value;
			}
			
		}
		
		protected internal TBookmarkList SelectedRows
		{
			get
			{
				TBookmarkList res = FBookmarks;
				return res;
			}
			
		}
		
		[System.ComponentModel.Browsable(false)]
		public int FieldCount
		{
			get
			{
				int res = GetFieldCount( );
				return res;
			}
			
		}
		
		[System.Runtime.CompilerServices.SpecialName]
		public TField get_Fields( int FieldIndex )
		{
			TField res = GetFields( FieldIndex );
			return res;
		}
		
		[System.ComponentModel.Browsable(false)]
		public TField SelectedField
		{
			get
			{
				TField res = GetSelectedField( );
				return res;
			}
			set
			{
				SetSelectedField( value );
			}
			
		}
		
		[System.ComponentModel.Browsable(false)]
		public int SelectedIndex
		{
			get
			{
				int res = GetSelectedIndex( );
				return res;
			}
			set
			{
				SetSelectedIndex( value );
			}
			
		}
		
		[System.ComponentModel.Browsable(false)]
		public TDataSource DataSource
		{
			get
			{
				TDataSource res = GetDataSource( );
				return res;
			}
			set
			{
				SetDataSource( value );
			}
			
		}
		
		protected internal TFont TitleFont
		{
			get
			{
				TFont res = FTitleFont;
				return res;
			}
			set
			{
				SetTitleFont( value );
			}
			
		}
		
		protected internal System.Byte UpdateLock
		{
			get
			{
				System.Byte res = FUpdateLock;
				return res;
			}
			
		}
		
		/// <summary>
		/// Accessors of the single-handler event fields, synchronized on the instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnColEnter()
		{
			TNotifyEvent res = FOnColEnter;
			return res;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnColEnter( TNotifyEvent Value )
		{
			FOnColEnter = Value;
		}
		
		/// <summary>
		/// Each of these events holds one handler: adding replaces it and removing clears it,
		/// whatever delegate is passed.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		protected internal event TNotifyEvent OnColEnter
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add
			{
				set_OnColEnter( value );
			}
			[MethodImpl(MethodImplOptions.Synchronized)] remove
			{
				set_OnColEnter( null );
			}
			
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnColExit()
		{
			TNotifyEvent res = FOnColExit;
			return res;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnColExit( TNotifyEvent Value )
		{
			FOnColExit = Value;
		}
		
		[System.ComponentModel.Browsable(false)]
		protected internal event TNotifyEvent OnColExit
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add
			{
				set_OnColExit( value );
			}
			[MethodImpl(MethodImplOptions.Synchronized)] remove
			{
				set_OnColExit( null );
			}
			
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TDrawDataCellEvent get_OnDrawDataCell()
		{
			TDrawDataCellEvent res = FOnDrawDataCell;
			return res;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnDrawDataCell( TDrawDataCellEvent Value )
		{
			FOnDrawDataCell = Value;
		}
		
		[System.ComponentModel.Browsable(false)]
		protected internal event TDrawDataCellEvent OnDrawDataCell
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add
			{
				set_OnDrawDataCell( value );
			}
			[MethodImpl(MethodImplOptions.Synchronized)] remove
			{
				set_OnDrawDataCell( null );
			}
			
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TDrawColumnCellEvent get_OnDrawColumnCell()
		{
			TDrawColumnCellEvent res = FOnDrawColumnCell;
			return res;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnDrawColumnCell( TDrawColumnCellEvent Value )
		{
			FOnDrawColumnCell = Value;
		}
		
		[System.ComponentModel.Browsable(false)]
		protected internal event TDrawColumnCellEvent OnDrawColumnCell
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add
			{
				set_OnDrawColumnCell( value );
			}
			[MethodImpl(MethodImplOptions.Synchronized)] remove
			{
				set_OnDrawColumnCell( null );
			}
			
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TNotifyEvent get_OnEditButtonClick()
		{
			TNotifyEvent res = FOnEditButtonClick;
			return res;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnEditButtonClick( TNotifyEvent Value )
		{
			FOnEditButtonClick = Value;
		}
		
		[System.ComponentModel.Browsable(false)]
		protected internal event TNotifyEvent OnEditButtonClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add
			{
				set_OnEditButtonClick( value );
			}
			[MethodImpl(MethodImplOptions.Synchronized)] remove
			{
				set_OnEditButtonClick( null );
			}
			
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TMovedEvent get_OnColumnMoved()
		{
			TMovedEvent res = FOnColumnMoved;
			return res;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnColumnMoved( TMovedEvent Value )
		{
			FOnColumnMoved = Value;
		}
		
		[System.ComponentModel.Browsable(false)]
		protected internal event TMovedEvent OnColumnMoved
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add
			{
				set_OnColumnMoved( value );
			}
			[MethodImpl(MethodImplOptions.Synchronized)] remove
			{
				set_OnColumnMoved( null );
			}
			
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TDBGridClickEvent get_OnCellClick()
		{
			TDBGridClickEvent res = FOnCellClick;
			return res;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnCellClick( TDBGridClickEvent Value )
		{
			FOnCellClick = Value;
		}
		
		[System.ComponentModel.Browsable(false)]
		protected internal event TDBGridClickEvent OnCellClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add
			{
				set_OnCellClick( value );
			}
			[MethodImpl(MethodImplOptions.Synchronized)] remove
			{
				set_OnCellClick( null );
			}
			
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TDBGridClickEvent get_OnTitleClick()
		{
			TDBGridClickEvent res = FOnTitleClick;
			return res;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnTitleClick( TDBGridClickEvent Value )
		{
			FOnTitleClick = Value;
		}
		
		[System.ComponentModel.Browsable(false)]
		protected internal event TDBGridClickEvent OnTitleClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add
			{
				set_OnTitleClick( value );
			}
			[MethodImpl(MethodImplOptions.Synchronized)] remove
			{
				set_OnTitleClick( null );
			}
			
		}
		
		/// <summary>
		/// True when multi-selection is on, the link is active and the dataset's current bookmark
		/// is in the list; DrawCell sets the active record first, so this tests the painted row.
		/// </summary>
		private static bool IsRecordBookmarked([System.Runtime.InteropServices.In]TCustomDBGrid Self)
		{
			bool res;
			int Index = 0;
			if ( ( ( Self.Options & TDBGridOptions.dgMultiSelect ) == 0 ) || ( !Self.DataLink.Active ) || ( !Self.FBookmarks.Find( Self.DataLink.DataSource.DataSet.Bookmark, ref Index ) ) )
			{
				res = false;			
			}
			else
			{
				res = true;			
			}
			
			return res;
		}
		
		/// <summary>
		/// Draws one title cell over the whole span CalcTitleRect gives for the master column on
		/// this row, using the master's title font and color, its expand button when expandable and
		/// wide enough, and its caption. gdFixed is cleared so DrawCell does not draw the fixed
		/// edge again.
		/// </summary>
		private static void DrawTitleCell( [System.Runtime.InteropServices.In]ref FrameRectInfo Frame, [System.Runtime.InteropServices.In]TCustomDBGrid Self, int ACol, int ARow, TColumn Column, ref TGridDrawState AState )
		{
			int hh;
			TColumnTitle DrawTitle;
			bool Act;
			TColumn MasterCol = null;
			TRect Bounds = Self.CalcTitleRect( Column, ARow, ref MasterCol );
			if ( MasterCol == null )
			{
				Self.Canvas.FillRect( Frame.ARect );
				return;			
			}
			
			Self.Canvas.Font = MasterCol.Title.Font;
			Self.Canvas.Brush.Color = MasterCol.Title.Color;
			if ( ( Self.Options & ( TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines ) ) == ( TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines ) )
			{
				Borland.Vcl.Units.Windows.InflateRect( ref Bounds, -1, -1 );
			}
			
			TRect Rt = Bounds;
			// Room for the button is taken from the trailing side only when the title is wider
			// than system metric 21.
			hh = Borland.Vcl.Units.Windows.GetSystemMetrics( 21 );
			if ( ( Rt.Right - Rt.Left > hh ) && ( MasterCol.Expandable ) )
			{
				Rt.Right = Rt.Right - hh;
				TRect RB = Bounds;
				RB.Left = Rt.Right;
				// The device context is saved so the clip set for the button is undone in finally;
				// hh is reused to hold the saved state.
				hh = Borland.Vcl.Units.Windows.SaveDC( Self.Canvas.Handle );
			
				try
				{
					Self.Canvas.FillRect( RB );
					Borland.Vcl.Units.Windows.InflateRect( ref RB, -1, -1 );
					Borland.Vcl.Units.Windows.IntersectClipRect( Self.Canvas.Handle, RB.Left, RB.Top, RB.Right, RB.Bottom );
					Borland.Vcl.Units.Windows.InflateRect( ref RB, 1, 1 );
					Act = Self.Canvas.CanvasOrientation == TCanvasOrientation.coRightToLeft;
					if ( Act )
					{
						RB.Right = RB.Right + (Borland.Vcl.Units.Windows.GetSystemMetrics(21) + 4);
					}
					
					// The arrow comes from av.ScrollArrows, indexed by orientation and by whether
					// the column is expanded, combined with flag 16384.
					Borland.Vcl.Units.Windows.DrawFrameControl( Self.Canvas.Handle, ref RB, 3, ( uint ) ( av.ScrollArrows[ Act ? 1 : 0, MasterCol.Expanded ? 1 : 0 ] | 16384 ) );
				}
				finally
				{
					Borland.Vcl.Units.Windows.RestoreDC( Self.Canvas.Handle, hh );
				
				}
				
			}
			
			DrawTitle = MasterCol.Title;
			Borland.Vcl.Units.DBGrids.WriteText( Self.Canvas, Rt, Frame.FrameOffs, Frame.FrameOffs, DrawTitle.Caption, DrawTitle.Alignment, Self.IsRightToLeft( ) );
			if ( ( Self.Options & ( TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines ) ) == ( TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines ) )
			{
				Borland.Vcl.Units.Windows.InflateRect( ref Bounds, 1, 1 );
				Borland.Vcl.Units.Windows.DrawEdge( Self.Canvas.Handle, ref Bounds, 4, 12 );
				Borland.Vcl.Units.Windows.DrawEdge( Self.Canvas.Handle, ref Bounds, 4, 3 );
			}
			
			AState = AState & ~TGridDrawState.gdFixed;
		}
		
		/// <summary>
		/// Empties the multi-selection and ends any Shift range; without dgMultiSelect it does
		/// nothing.
		/// </summary>
		private static void ClearSelectedRows([System.Runtime.InteropServices.In]TCustomDBGrid Self)
		{
			if ( ( Self.Options & TDBGridOptions.dgMultiSelect ) != 0 )
			{
				Self.FBookmarks.Clear( );
				Self.FSelecting = false;
			}
			
		}
		
		/// <summary>
		/// Moves the link by Direction (1 or -1) under an update lock and maintains the
		/// multi-selection. Without Select or Shift the selection is cleared. A first Shift move
		/// anchors a range at the current row. After that, moving back toward the anchor deselects
		/// the row being left, and otherwise the row reached is selected. Example: anchor 5,
		/// current 3, moving down deselects 3.
		/// </summary>
		private static void MoveSelectionBy([System.Runtime.InteropServices.In]ref ShiftStateHolder KeyState,[System.Runtime.InteropServices.In]TCustomDBGrid Self,bool Select,int Direction)
		{
			bool SelectCurrent = false;
			Self.BeginUpdate( );
			try
			{
				if ( ( ( Self.Options & TDBGridOptions.dgMultiSelect ) != 0 ) && ( Self.FDataLink.Active ) )
				{
					if ( ( Select ) && ( ( KeyState.Shift & TShiftState.ssShift ) != 0 ) )
					{
						if ( !Self.FSelecting )
						{
							Self.FSelectionAnchor = Self.FBookmarks.CurrentRow( );
							Self.FBookmarks.CurrentRowSelected = true;
							Self.FSelecting = true;
							SelectCurrent = true;						
						}
						else
						{
							TBookmarkList Bookmarks = Self.FBookmarks;
							SelectCurrent = (Bookmarks.Compare( Bookmarks.CurrentRow( ), Self.FSelectionAnchor ) != -Direction);
							if ( !SelectCurrent )
							{
								Bookmarks.CurrentRowSelected = false;							
							}
							
						}
						
					}
					else
					{
						ClearSelectedRows( Self );
					}
					
				}
				
				Self.FDataLink.MoveBy( Direction );
				if ( SelectCurrent )
				{
					Self.FBookmarks.CurrentRowSelected = true;				
				}
				
			}
			finally
			{
				Self.EndUpdate( );
			
			}
			
		}
		
		/// <summary>
		/// An untouched inserted record is cancelled instead of moving, unless it is at EOF, where
		/// nothing happens. Otherwise the link moves one record forward. Ending at EOF on a
		/// writable dataset with dgEditing and a writable grid appends a new record.
		/// </summary>
		private static void MoveToNextRecord([System.Runtime.InteropServices.In]ref ShiftStateHolder KeyState,[System.Runtime.InteropServices.In]TCustomDBGrid Self,bool Select)
		{
			TDataSet ADataSet = Self.FDataLink.DataSet;
			if ( ( ADataSet.State == TDataSetState.dsInsert ) && ( !ADataSet.Modified ) && ( !Self.FDataLink.FModified ) )
			{
				if ( Self.FDataLink.Eof )
				{
					return;					
				}
				
				ADataSet.Cancel( );
			}
			else
			{
				MoveSelectionBy( ref KeyState, Self, Select, 1 );			
			}
			
			if ( ( Self.FDataLink.Eof ) && ( ADataSet.CanModify ) && ( !Self.ReadOnly ) && ( ( Self.Options & TDBGridOptions.dgEditing ) != 0 ) )
			{
				ADataSet.Append( );
			}
			
		}
		
		/// <summary>
		/// An untouched inserted record at EOF is cancelled, which takes the place of the step
		/// back; otherwise the link moves one record back.
		/// </summary>
		private static void MoveToPreviousRecord([System.Runtime.InteropServices.In]ref ShiftStateHolder KeyState,[System.Runtime.InteropServices.In]TCustomDBGrid Self,bool Select)
		{
			TDataSet ADataSet = Self.FDataLink.DataSet;
			if ( ( ADataSet.State == TDataSetState.dsInsert ) && ( ( !ADataSet.Modified ) && ( ( Self.FDataLink.Eof ) && ( !Self.FDataLink.FModified ) ) ) )
			{
				ADataSet.Cancel( );
			}
			else
			{
				MoveSelectionBy( ref KeyState, Self, Select, -1 );			
			}
			
		}
		
		/// <summary>
		/// Steps one column at a time in GoForward's direction until a tab stop is found, wrapping
		/// to the next or previous record at either end; coming back to OldCol stops without
		/// moving. Runs under an update lock.
		/// </summary>
		private static void TabToNextColumn([System.Runtime.InteropServices.In]ref ShiftStateHolder KeyState,[System.Runtime.InteropServices.In]TCustomDBGrid Self,bool GoForward)
		{
			int OldCol = Self.Col;
			int Value = OldCol;
			Self.BeginUpdate( );
			try
			{
				while ( true )
				{
					if ( GoForward )
					{
						Value = Value + 1;					
					}
					else
					{
						Value = Value - 1;					
					}
					
					if ( Value >= Self.ColCount )
					{
						MoveToNextRecord( ref KeyState, Self, false );
						Value = Self.FIndicatorOffset;					
					}
					else if ( Value < Self.FIndicatorOffset )
					{
						MoveToPreviousRecord( ref KeyState, Self, false );
						Value = Self.ColCount - Self.FIndicatorOffset;					
					}
					
					if ( Value == OldCol )
					{
					    return;
					}
					
					if ( Self.get_TabStops( Value ) )
					{
						Self.MoveCol( Value, 0 );
						return;						
					}
					
				}
				
			}
			
			finally
			{
				Self.EndUpdate( );
			
			}
			
		}
		
		/// <summary>
		/// Chooses the single or multiple record question by bookmark count. Without
		/// dgConfirmDelete the deletion goes ahead; with it, a MessageDlg result of 2 stops it.
		/// </summary>
		private static bool ConfirmDelete([System.Runtime.InteropServices.In]TCustomDBGrid Self)
		{
			bool res;
			string S;
			if ( Self.FBookmarks.Count > 1 )
			{
				S = Borland.Delphi.Units.System.LoadResString( typeof( Borland.Vcl.Units.DBConsts ), "Borland.Vcl.DBConsts:SDeleteMultipleRecordsQuestion" );			
			}
			else
			{
				S = Borland.Delphi.Units.System.LoadResString( typeof( Borland.Vcl.Units.DBConsts ), "Borland.Vcl.DBConsts:SDeleteRecordQuestion" );			
			}
			
			if ( ( ( Self.Options & TDBGridOptions.dgConfirmDelete ) != 0 ) && ( Borland.Vcl.Units.Dialogs.MessageDlg( S, TMsgDlgType.mtConfirmation, TMsgDlgButtons.mbOK | TMsgDlgButtons.mbCancel, 0 ) == 2 ) )
			{
				res = false;			
			}
			else
			{
				res = true;			
			}
			
			return res;
		}
		
		/// <summary>
		/// Frees unstored columns only when an unstored column comes before a stored one; the
		/// freeing loop runs backward so the indexes still to visit stay valid. When every unstored
		/// column comes after the stored ones, they are kept.
		/// </summary>
		private static void RemoveUnstoredColumns([System.Runtime.InteropServices.In]TCustomDBGrid Self)
		{
			bool FoundUnstored = false;
			int jkl1 = 0;
			int jkl2 = Self.FColumns.Count - 1;
			if ( jkl2 >= jkl1 )
			{
				do 
					{
						if ( !Self.FColumns[jkl1].IsStored )
						{
							FoundUnstored = true;								
						}
						else if ( FoundUnstored )
						{
							int i = Self.FColumns.Count - 1;
							if ( i >= 0 )
							{
								do 
									{
										TColumn Col = Self.FColumns[i];
										if ( !Col.IsStored )
										{
											Col.Free( );												
										}
										
									}
									while (i-- > 0);
							}
							
							return;							  
						}
						
					}
					while (jkl1++ < jkl2);
			}
			
		}
		
		/// <summary>
		/// Default columns are made again, one for each field of the map, and are not stored;
		/// customized columns look their field up again by name.
		/// </summary>
		private static void PrepareColumnLayout([System.Runtime.InteropServices.In]TCustomDBGrid Self)
		{
			if ( Self.FColumns.State == TDBGridColumnsState.csDefault )
			{
				Self.FColumns.Clear( );
				for ( int i = 0; i < Self.FDataLink.FieldCount; i++ )
				{
					TColumn Column = Self.FColumns.Add( );
					Column.IsStored = false;
					Column.Field = Self.FDataLink[i];
				}
			}
			else
			{
				for ( int i = 0; i < Self.FColumns.Count; i++ )
				{
					Self.FColumns[i].FField = null;
				}
			}
		}
		/// <summary>
		/// Sets DefaultRowHeight from Font and each title row's height from the tallest title font
		/// at that depth. Without a window it borrows the screen DC for measuring and gives it back
		/// in finally.
		/// </summary>
		private static void CalcTitleRowHeights([System.Runtime.InteropServices.In]TCustomDBGrid Self)
		{
			int ButtonHeight;
			int Dy;
			int Depth;
			int TitleHeight;
			IntPtr DC;
			bool DeviceContextCreated;
			DeviceContextCreated = ( !Self.HandleAllocated( ) );
			if ( DeviceContextCreated )
			{
				Self.Canvas.Handle = Borland.Vcl.Units.Windows.GetDC( System.IntPtr.Zero );			
			}
			
			int[] Paras = null;
			try
			{
				Self.Canvas.Font = Self.Font;
				// Example: text height 13 gives 16, and with dgRowLines a grid line of width 1
				// makes it 17.
				Dy = Self.Canvas.TextHeight( "Wg" ) + 3;
				if ( (Self.Options & TDBGridOptions.dgRowLines) != 0 )
				{
					Dy = System.Convert.ToInt32( Dy + Self.GridLineWidth );				
				}
				
				Self.DefaultRowHeight = Dy;
				ButtonHeight = Borland.Vcl.Units.Windows.GetSystemMetrics( 3 );
				if ( (Self.Options & TDBGridOptions.dgTitles) != 0 )
				{
					// One slot per title row plus one; only the first FTitleOffset slots become
					// row heights.
					Paras = new int[ ( int ) Self.FTitleOffset + 1 ];
					
				    int jkl5 = 0;
					int jkl6 = Self.FColumns.Count - 1;
					if ( jkl6 >= jkl5 )
					{
						do 
							{
								Self.Canvas.Font = Self.FColumns[jkl5].Title.Font;
								Depth = Self.FColumns[jkl5].Depth( );
								if ( Depth <= Paras.Length - 1 )
								{
									TitleHeight = Self.Canvas.TextHeight( "Wg" ) + 4;
									// An expandable column's title row is at least as tall as
									// system metric 3.
									if ( (Self.FColumns[jkl5].Expandable) && (ButtonHeight > TitleHeight) )
									{
										TitleHeight = ButtonHeight;									
									}
									
									Paras[ Depth ] = System.Math.Max( TitleHeight, Paras[ Depth ] );
								}
								
							}
							while (jkl5++ < jkl6);
					}
					
					// When no column set row 0, as with no columns at all, it takes the height of
					// the title font.
					if ( Paras[0] == 0 )
					{
						Self.Canvas.Font = Self.FTitleFont;
						Paras[0] = Self.Canvas.TextHeight( "Wg" ) + 4;
					}
					
					int jkl7 = 0;
					int jkl8 = Paras.Length - 1 - 1;
					if ( jkl8 >= jkl7 )
					{
						do 
							{
								Self.set_RowHeights( jkl7, Paras[ jkl7 ] );
							}
							while (jkl7++ < jkl8);
					}
					
				}
				
			}
			finally
			{
				if ( DeviceContextCreated )
				{
					DC = Self.Canvas.Handle;
					Self.Canvas.Handle = System.IntPtr.Zero;
					Borland.Vcl.Units.Windows.ReleaseDC( System.IntPtr.Zero, DC );
				}
				
			}
			
		}
	}
}
