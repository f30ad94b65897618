/*
 * Connects data-aware controls to a dataset through two TDataLink subclasses. TFieldDataLink binds
 * one control to one field. Activation, layout and disabled-state events look the field up again
 * by name, and a change of field re-evaluates the editing flag, raises OnDataChange and redraws
 * the control. The control marks its own edits with Modified, and UpdateData then raises
 * OnUpdateData so the control can write its value back. TGridDataLink forwards dataset events to a
 * TCustomDBGrid and keeps a growable map from grid column to field-list index, with -1 for a
 * column whose field is absent.
 */
#region uses
using System;
using Borland.Vcl.Units;
using Borland.Vcl;
using Borland.Delphi;
using Borland.Delphi.Classes;
using Borland.Delphi.Units;
#endregion
namespace Borland.Vcl
{
	[Borland.Delphi.TUnitNameAttribute("Borland.Vcl.DBCtrls")]
	public class TFieldDataLink: TDataLink
	{
		internal TField FField;
		internal String FFieldName;
		/// <summary>
		/// The bound control. When set, the field is looked up through GetFieldProperty with this
		/// control rather than a plain FieldByName. It is redrawn only if it is a TControl and
		/// focused only if it is a TWinControl.
		/// </summary>
		internal System.ComponentModel.Component FControl;
		/// <summary>
		/// FEditing is true only while the dataset edits and the field can be modified. FModified
		/// marks a control-side change not yet written back. It is cleared by every editing-state
		/// change, record change and UpdateData.
		/// </summary>
		internal Boolean FEditing, FModified;
		/// <summary>
		/// Each event holds one handler: adding a handler replaces the previous one, and removing
		/// clears it only if it is the stored handler.
		/// </summary>
		internal TNotifyEvent FOnDataChange, FOnEditingChange, FOnUpdateData, FOnActiveChange;
		
		/// <summary>
		/// The control's alignment follows the bound field's, so the control is drawn again.
		/// </summary>
		internal void UpdateRightToLeft()
		{
			if (FControl is TControl) ((TControl)FControl).Invalidate();
		}
		
		/// <summary>
		/// True only when the link is not read-only, a field is bound and that field reports
		/// CanModify. Having no field counts as not modifiable.
		/// </summary>
		internal Boolean GetCanModify()
		{
			Boolean result;
			if (!(ReadOnly || Field==null || !Field.CanModify))
			{
				result=true;
			} else {
				result=false;
			}
			return result;
		}
		
		/// <summary>
		/// Fires OnEditingChange only on a real transition, and drops any pending modification, so
		/// entering or leaving edit mode never carries an unflushed value across.
		/// </summary>
		internal void SetEditing(Boolean Value)
		{
			if (FEditing!=Value)
			{
				FEditing = Value;
				FModified = false;
				
				if (FOnEditingChange!=null)
				{
					FOnEditingChange(this);
				}
			}
		}
		
		/// <summary>
		/// On a new field, recomputes editing from the new field's CanModify, raises OnDataChange
		/// (a null field in RecordChanged matches any field) and redraws the control.
		/// </summary>
		internal void SetField(TField Value)
		{
			if (!Object.Equals(FField, Value))
			{
				FField = Value;
				EditingChanged();
				RecordChanged(null);
				UpdateRightToLeft();
			}
		}
		
		internal void SetFieldName([System.Runtime.InteropServices.In] String Value)
		{
			// Null and empty names compare equal here, and the comparison is ordinal, so "Name" to
			// "name" counts as a change and triggers a new lookup.
			if (String.CompareOrdinal(FFieldName ?? "", Value ?? "")!=0)
			{
				FFieldName=Value;
				UpdateField();
			}
		}
		
		internal void UpdateField()
		{
			if (Active && String.CompareOrdinal(FFieldName ?? "","")!=0)
			{
				// Clearing FField first makes SetField see a change even when the lookup returns
				// the same field, so the editing and data-change notifications always follow a
				// re-resolve.
				FField = null;
				if (FControl!=null)
				{
					SetField(Borland.Vcl.Units.Db.GetFieldProperty(DataSource.DataSet, FControl, FFieldName));
				} else {
					SetField(DataSource.DataSet.FieldByName(FFieldName));
				}
			} else {
				// An inactive link or an empty field name unbinds the field, which also ends
				// editing and raises OnDataChange.
				SetField(null);
			}
		}
		
		protected internal override void ActiveChanged()
		{
			UpdateField();
			if (FOnActiveChange!=null)
			{
				FOnActiveChange(this);
			}
		}
		
		protected internal override void DataEvent(TDataEvent Event, Object Info)
		{
			base.DataEvent(Event,Info);
			// Info carries a boxed Boolean for this event. True re-resolves the field with
			// notifications. False drops the field reference directly, without raising any event.
			if (Event==TDataEvent.deDisabledStateChange)
			{
				if ((Boolean)Info)
				{
					UpdateField();
				} else {
					FField = null;
				}
			}
		}
		
		protected internal override void EditingChanged()
		{
			int CanEdit;
			// For example, a dataset in edit state with a read-only field gives CanEdit 0, so the
			// control stays out of edit mode.
			if (base.Editing && CanModify)
			{
				CanEdit=1;
			} else
			{
				CanEdit=0;
			}
			SetEditing(CanEdit!=0);
		}
		
		protected internal override void FocusControl([System.Runtime.InteropServices.In] TField Field)
		{
			// Focus moves only for the bound field and only when the control is a focusable
			// TWinControl. Other controls ignore the request.
			if (Field!=null && Field.Equals((System.MarshalByRefObject)FField) && FControl is TWinControl && (((TWinControl)FControl).CanFocus()))
			{
				((TWinControl)FControl).SetFocus();
			}
		}
		
		protected internal override void LayoutChanged()
		{
			UpdateField();
		}
		
		protected internal override void RecordChanged(TField Field)
		{
			// A null field means the whole record changed. The control reloads through
			// OnDataChange, and then the pending modification is dropped because the shown value
			// now comes from the dataset.
			if (Field==null || Field.Equals((System.MarshalByRefObject)FField))
			{
				if (FOnDataChange!=null)
				{
					FOnDataChange(this);
				}
				FModified = false;
			}
		}
		
		protected internal override void UpdateData()
		{
			// Nothing is written unless the control reported a change. The flag is cleared even
			// when no field or handler exists, so a stale edit is not retried.
			if (FModified)
			{
				if (Field!=null && FOnUpdateData!=null)
				{
					FOnUpdateData(this);
				}
				FModified = false;
			}
		}
		
		#region auto generated methods from Delphi constructors - do not modify
		public TFieldDataLink()
		{
			VisualControl = true;
		}
		#endregion auto generated methods from Delphi constructors
		/// <summary>
		/// Asks the dataset to edit only when the field is modifiable. It returns the resulting
		/// editing flag, which is false for a read-only or unbound field.
		/// </summary>
		public Boolean Edit()
		{
			if (CanModify)
			{
				base.Edit();
			}
			Boolean result=FEditing; return result;
		}
		
		public void Modified()
		{
			FModified = true;
		}
		
		public void Reset()
		{
			// Reloads the control from the current record and discards its unflushed change.
			RecordChanged(null);
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public Boolean CanModify
		{
			get
			{
				Boolean result=GetCanModify(); return result;
			}
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public System.ComponentModel.Component Control
		{
			get
			{
				System.ComponentModel.Component result = FControl; return result;
			}
		
			set
			{
				FControl = value;
			}
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public Boolean Editing
		{
			get
			{
				Boolean result = FEditing; return result;
			}
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public TField Field
		{
			get
			{
				TField result = FField; return result;
			}
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public String FieldName
		{
			get
			{
				String result = FFieldName; return result;
			}
		
			[param: System.Runtime.InteropServices.In]
			set
			{
				SetFieldName(value);
			}
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Borland.Vcl.TNotifyEvent get_OnDataChange()
		{
			Borland.Vcl.TNotifyEvent result=FOnDataChange; return result;
		}
		
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnDataChange(Borland.Vcl.TNotifyEvent Value)
		{
			FOnDataChange=Value;
		}
		
		[System.ComponentModel.BrowsableAttribute(false)]
		public event TNotifyEvent OnDataChange 
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnDataChange(value);
			}
			remove
			{
				if (get_OnDataChange() == value) set_OnDataChange(null);
			}
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Borland.Vcl.TNotifyEvent get_OnEditingChange()
		{
			Borland.Vcl.TNotifyEvent result=FOnEditingChange; return result;
		}
		
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnEditingChange(Borland.Vcl.TNotifyEvent Value)
		{
			FOnEditingChange=Value;
		}
		
		[System.ComponentModel.BrowsableAttribute(false)]
		public event TNotifyEvent OnEditingChange 
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnEditingChange(value);
			}
			remove
			{
				if (get_OnEditingChange() == value) set_OnEditingChange(null);
			}
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Borland.Vcl.TNotifyEvent get_OnUpdateData()
		{
			Borland.Vcl.TNotifyEvent result=FOnUpdateData; return result;
		}
		
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnUpdateData(Borland.Vcl.TNotifyEvent Value)
		{
			FOnUpdateData=Value;
		}
		
		[System.ComponentModel.BrowsableAttribute(false)]
		public event TNotifyEvent OnUpdateData 
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnUpdateData(value);
			}
			remove
			{
				if (get_OnUpdateData() == value) set_OnUpdateData(null);
			}
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Borland.Vcl.TNotifyEvent get_OnActiveChange()
		{
			Borland.Vcl.TNotifyEvent result=FOnActiveChange; return result;
		}
		
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnActiveChange(Borland.Vcl.TNotifyEvent Value)
		{
			FOnActiveChange=Value;
		}
		
		[System.ComponentModel.BrowsableAttribute(false)]
		public event TNotifyEvent OnActiveChange 
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_OnActiveChange(value);
			}
			remove
			{
				if (get_OnActiveChange() == value) set_OnActiveChange(null);
			}
		}
		
		static TFieldDataLink()
		{
			// Forces the DBCtrls unit's class constructor to run before this type is used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DBCtrls).TypeHandle);
		}
		[System.Runtime.InteropServices.ComVisibleAttribute(false)]
		[System.CLSCompliant(false)]
		public class FieldDataLinkFactory: TDataLink.DataLinkClassFactory
		{
			/// <summary>
			/// Shared factory instance, created by the static constructor. Its class parent is the
			/// base data-link factory.
			/// </summary>
			public static new FieldDataLinkFactory Instance;
			public FieldDataLinkFactory()
			{
				FInstanceTypeHandle=typeof(Borland.Vcl.TFieldDataLink).TypeHandle;
				this.FClassParent = TDataLink.DataLinkClassFactory.Instance;
			}
			
			static FieldDataLinkFactory()
			{
				Instance = new Borland.Vcl.TFieldDataLink.FieldDataLinkFactory();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.TFieldDataLink).TypeHandle);
			}
			
			#region auto generated methods from Delphi constructors - do not modify
			
			public virtual System.Object CreateInstance()
			{
				System.Object result = new Borland.Vcl.TFieldDataLink();
				return result;
			}
			
			#endregion auto generated methods from Delphi constructors
			
		}
	}
	
	[Borland.Delphi.TUnitNameAttribute("Borland.Vcl.DBGrids")]
	public class TGridDataLink: TDataLink
	{
		internal TCustomDBGrid FGrid;
		/// <summary>
		/// Grid column index to index in DataSet.FieldList, with -1 where the field was not found.
		/// Only the first FFieldCount entries are used; the rest of the array is spare capacity.
		/// </summary>
		internal int[] FFieldMap;
		internal int FFieldCount;
		internal Boolean FSparseMap, FModified, FInUpdateData;
		
		internal Boolean GetDefaultFields()
		{
			Boolean result = true;
			if (DataSet!=null)
			{
				result = DataSet.DefaultFields;
			}
			// With a sparse map, one unmapped column means the grid does not match the dataset's
			// default fields. With no dataset the result starts as true.
			if (result && SparseMap)
			{
				for (int T=0; T<=FFieldCount-1; T++)
				{
					if (FFieldMap[T]<0)
					{
						result=false; break;
					}
				}
			}
			return result;
		}
		
		internal TField GetFields(int I)
		{
			TField result;
			// Out-of-range columns and columns mapped to -1 both yield null, so callers need no
			// bounds check.
			if (0<=I && I<FFieldCount && FFieldMap[I]>=0)
			{
				result=DataSet.FieldList[FFieldMap[I]];
			} else {
				result=null;
			}
			return result;
		}
		
		protected internal override void ActiveChanged()
		{
			// Becoming active on a unidirectional dataset raises a database error before the grid
			// is told, because the grid needs to scroll in both directions.
			if (Active && DataSource!=null && DataSource.DataSet!=null && DataSource.DataSet.IsUniDirectional)
			{
				Borland.Vcl.Units.Db.DatabaseError(Borland.Delphi.Units.System.LoadResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:SDataSetUnidirectional"),null);
			}
			FGrid.LinkActive(Active);
			// Any pending grid edit is dropped when the link activates or deactivates.
			FModified = false;
		}
		
		protected internal void BuildAggMap()
		{
		}
		
		protected internal override void DataSetChanged()
		{
			FGrid.DataChanged();
			FModified = false;
		}
		
		protected internal override void DataSetScrolled(int Distance)
		{
			FGrid.Scroll(Distance);
		}
		
		protected internal override void FocusControl([System.Runtime.InteropServices.In] TField Field)
		{
			if (Field!=null)
			{
				FGrid.SelectedField = Field;
				// The grid may refuse the field, for example when no column shows it. The editor
				// opens only if the selection really moved to the field and the grid took focus.
				if (Object.Equals(FGrid.SelectedField, Field) && FGrid.AcquireFocus())
				{
					FGrid.ShowEditor();
				}
			}
		}
		
		protected internal override void EditingChanged()
		{
			FGrid.EditingChanged();
		}
		
		protected internal virtual Boolean IsAggRow(int Value)
		{
			Boolean result=false; return result;
		}
		
		protected internal override void LayoutChanged()
		{
			// The grid sees FLayoutFromDataset as true during its layout pass. The finally
			// restores the saved value even if LayoutChanged throws.
			Boolean SaveLayout=FGrid.FLayoutFromDataset;
			FGrid.FLayoutFromDataset = true;
			try
			{
				FGrid.LayoutChanged();
			}
			finally
			{
				FGrid.FLayoutFromDataset = SaveLayout;
			}
			base.LayoutChanged();
		}
		
		protected internal override int MoveBy(int Distance)
		{
			int result=base.MoveBy(Distance); return result;
		}
		
		protected internal override void RecordChanged(TField Field)
		{
			// When another data field changes while the grid holds an unsaved edit, the edit is
			// written back first so the refresh that follows does not overwrite it.
			if (FModified && Field!=null && Field.FieldKind==TFieldKind.fkData && !Object.Equals(FGrid.SelectedField, Field))
			{
				FGrid.UpdateData();
			}
			FGrid.RecordChanged(Field);
			FModified = false;
		}
		
		protected internal override void UpdateData()
		{
			// FInUpdateData stays true while the grid writes its edit back. The finally clears it
			// even when the write fails.
			FInUpdateData = true;
			try
			{
				if (FModified)
				{
					FGrid.UpdateData();
				}
				FModified = false;
			}
			finally
			{
				FInUpdateData = false;
			}
		}
		
		protected internal int GetMappedIndex(int ColIndex)
		{
			int result;
			// Returns -1 for any column outside the mapped range, the same value used for a
			// missing field.
			if (0<=ColIndex && ColIndex<FFieldCount)
			{
				result=FFieldMap[ColIndex];
			} else {
				result=-1;
			}
			return result;
		}
		
		#region auto generated methods from Delphi constructors - do not modify
		public TGridDataLink(TCustomDBGrid AGrid)
		{
			this.FGrid = AGrid;
			VisualControl = true;
		}
		#endregion auto generated methods from Delphi constructors
		public override void Dispose()
		{
			if (!Disposed_)
			{
				// The mapping is released before the base link is disposed. Disposed_ makes a
				// second call do nothing.
				ClearMapping();
				base.Dispose();
				Disposed_ = true;
			}
		}
		
		public Boolean AddMapping([System.Runtime.InteropServices.In] String FieldName)
		{
			int Count;
			TField Field;
			Boolean result=true;
			// 268435455 is the column limit. Reaching it raises the grid's "too many columns"
			// error before any change is made.
			if (FFieldCount>=268435455)
			{
				Borland.Vcl.Units.DBGrids.RaiseGridError(Borland.Delphi.Units.System.LoadResString(typeof(Borland.Vcl.Units.DBConsts), "Borland.Vcl.DBConsts:STooManyColumns"));
			}
			// A sparse map uses FindField, so an unknown name becomes a -1 entry instead of a
			// failed lookup.
			if (SparseMap)
			{
				Field = DataSet.FindField(FieldName);
			} else {
				Field = DataSet.FieldByName(FieldName);
			}
			// When the array is full it grows from 0 to 8 and then doubles, for example 8 to 16 to
			// 32, capped at 268435455. The old entries are copied into the new array.
			if (FFieldCount==(FFieldMap!=null?FFieldMap.Length:0))
			{
				Count = (FFieldMap!=null?FFieldMap.Length:0);
				if (Count==0)
				{
					Count=8;
				} else {
					Count=2 * Count;
				}
				if (Count<FFieldCount)
				{
					Count=FFieldCount+1;
				}
				if (Count>268435455)
				{
					Count=268435455;
				}
				int[] Resized = new int[Count<0 ? 0 : Count];
				TGridDataLink TempSelf=this;
				int[] NewArray=Resized;
				
				if (Count>0 && TempSelf.FFieldMap != null)
				{
					int Len = TempSelf.FFieldMap.Length;
					if (Len > Count)
					{
						Len = Count;
					}
					if (Len > 0)
					{
						
						Array.Copy(TempSelf.FFieldMap,NewArray, Len);
					}
				}
				
				TempSelf.FFieldMap = NewArray;
			}
			if (Field!=null)
			{
				// FreeNotification registers the grid so it learns when this field is freed and
				// its index becomes invalid.
				FFieldMap[FFieldCount] = (int)((TStrings)DataSet.FieldList).IndexOfObject(Field);
				Field.FreeNotification(FGrid);
			} else {
				FFieldMap[FFieldCount]=-1;
			}
			FFieldCount = FFieldCount + 1;
			// The result is true on every path that returns.
			return result;
		}
		
		public void ClearMapping()
		{
			FFieldMap = null;
			FFieldCount = 0;
		}
		
		public void Modified()
		{
			FModified = true;
		}
		
		public void Reset()
		{
			// With an unsaved grid edit, reloads the record and drops the edit. Otherwise cancels
			// the dataset's own pending changes.
			if (FModified)
			{
				RecordChanged(null);
			} else {
				DataSet.Cancel();
			}
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public Boolean DefaultFields
		{
			get
			{
				Boolean result=GetDefaultFields(); return result;
			}
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public int FieldCount
		{
			get
			{
				int result = FFieldCount; return result;
			}
		}
		[System.Runtime.CompilerServices.IndexerName("Fields")]
		[System.ComponentModel.BrowsableAttribute(false)]
		public TField this[int I]
		{
			get
			{
				TField result=GetFields(I); return result;
			}
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public Boolean SparseMap
		{
			get
			{
				Boolean result = FSparseMap; return result;
			}
		
			set
			{
				FSparseMap = value;
			}
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public TCustomDBGrid Grid
		{
			get
			{
				TCustomDBGrid result = FGrid; return result;
			}
		}
		
		static TGridDataLink()
		{
			// Forces the DBGrids unit's class constructor to run before this type is used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DBGrids).TypeHandle);
		}
		[System.Runtime.InteropServices.ComVisibleAttribute(false)]
		[System.CLSCompliant(false)]
		public class GridDataLinkFactory: TDataLink.DataLinkClassFactory
		{
			public static new GridDataLinkFactory Instance;
			public GridDataLinkFactory()
			{
				FInstanceTypeHandle=typeof(Borland.Vcl.TGridDataLink).TypeHandle;
				this.FClassParent = TDataLink.DataLinkClassFactory.Instance;
			}
			
			static GridDataLinkFactory()
			{
				Instance = new Borland.Vcl.TGridDataLink.GridDataLinkFactory();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.TGridDataLink).TypeHandle);
			}
			
			#region auto generated methods from Delphi constructors - do not modify
			
			public virtual System.Object CreateInstance(Borland.Vcl.TCustomDBGrid AGrid)
			{
				System.Object result = new Borland.Vcl.TGridDataLink(AGrid);
				return result;
			}
			
			#endregion auto generated methods from Delphi constructors
			
		}
	}
}
