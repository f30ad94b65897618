/*
 * A data-aware radio group that ties its selected button to the text of one dataset field through
 * a field data link. Data flows in when the link calls DataChange, which pushes the field text
 * into Value; SetValue then selects the first button whose value matches and raises OnChange. Data
 * flows out when a user click makes Click derive Value from the selected button and mark the link
 * modified, after which the link calls UpdateData to write Value back. A button's value is its
 * entry in Values when that entry is nonempty, otherwise its caption in Items. FInSetValue makes
 * Click ignore clicks that arrive while SetValue is changing ItemIndex.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using Borland.Delphi;
using Borland.Vcl;

namespace Borland.Vcl
{
	[TUnitName("Borland.Vcl.DBCtrls")]
	public partial class TDBRadioGroup : TCustomRadioGroup, IDataControl
	{
		/// <summary>
		/// Link to the dataset field. The constructor wires its data-change and update-data
		/// callbacks to DataChange and UpdateData, and Destroy frees it.
		/// </summary>
		internal TFieldDataLink FDataLink;
		
		/// <summary>
		/// Current value. SetValue compares it ordinally, with null treated as empty, so null and
		/// "" count as the same value.
		/// </summary>
		internal string FValue;
		
		/// <summary>
		/// Optional per-button values, matched to Items by index. A missing or empty entry falls
		/// back to the button caption.
		/// </summary>
		internal TStrings FValues;
		
		/// <summary>
		/// True only inside SetValue's try block, so Click skips its work while the selection is
		/// being moved in code.
		/// </summary>
		internal bool FInSetValue;
		
		/// <summary>
		/// Single handler raised by Change. The OnChange accessors store at most one handler at a
		/// time.
		/// </summary>
		internal TNotifyEvent FOnChange;
		
		static TDBRadioGroup()
		{
			// Runs the DBCtrls unit class constructor before this type is first used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DBCtrls).TypeHandle);
		}
		
		/// <summary>
		/// With no field bound, Value becomes "", which selects no button unless some button's
		/// value is itself empty.
		/// </summary>
		internal void DataChange(Object Sender)
		{
			if (FDataLink.Field != null)
			{
				Value = FDataLink.Field.Text;
			}
			else
			{
				Value = "";
			}
		}
		
		/// <summary>
		/// Writes Value as the field text when the link asks. If no field is bound, nothing is
		/// written.
		/// </summary>
		internal void UpdateData(Object Sender)
		{
			if (FDataLink.Field != null)
			{
				FDataLink.Field.Text = Value;
			}
		}
		
		internal System.String GetDataField()
		{
			System.String Result = FDataLink.FieldName;
			return Result;
		}
		
		internal TDataSource GetDataSource()
		{
			TDataSource Result = FDataLink.DataSource;
			return Result;
		}
		
		internal TField GetField()
		{
			TField Result = FDataLink.Field;
			return Result;
		}
		
		internal System.Boolean GetReadOnly()
		{
			System.Boolean Result = FDataLink.ReadOnly;
			return Result;
		}
		
		/// <summary>
		/// Values takes precedence only when its entry is nonempty. For example, with Items
		/// {"Yes","No"} and Values {"Y"}, index 0 gives "Y", index 1 is past Values and gives "No",
		/// and index 2 is past both lists and gives "".
		/// </summary>
		internal System.String GetButtonValue(System.Int32 Index)
		{
			System.String Result = default(System.String);
			if ((Index < FValues.Count) && (System.StringComparer.Ordinal.Compare(FValues[Index] ?? "", "") != 0))
			{
				Result = FValues[Index];
			}
			else if (Index < Items.Count)
			{
				Result = Items[Index];
			}
			else
			{
				Result = "";
			}
			return Result;
		}
		
		internal void SetDataField([In] System.String Value)
		{
			FDataLink.FieldName = Value;
		}
		
		/// <summary>
		/// FreeNotification asks the data source to notify this control when it is destroyed, so
		/// Notification can clear DataSource.
		/// </summary>
		internal void SetDataSource(TDataSource Value)
		{
			FDataLink.DataSource = Value;
			if (Value != null)
				Value.FreeNotification(this);
		}
		
		internal void SetReadOnly(System.Boolean Value)
		{
			FDataLink.ReadOnly = Value;
		}
		
		/// <summary>
		/// Returns at once when the value is unchanged. Otherwise it selects the first matching
		/// button, or selects none (-1), stores the value, and only then raises Change.
		/// </summary>
		internal void SetValue([In] System.String Value)
		{
			if (System.StringComparer.Ordinal.Compare(FValue ?? "", Value ?? "") != 0)
			{
				FInSetValue = true;
				try
				{
					// Restore records whether the currently selected button has focus, so that
					// focus can follow the selection to the new button.
					System.Boolean Restore = ((ItemIndex > -1) && (get_Buttons(ItemIndex) as TRadioButton).Focused());
					Int32 I = default(Int32);
					Int32 Index = -1;
					// Only indexes below Items.Count are searched, so entries in Values beyond the
					// number of items never match.
					for (I = 0; I <= Items.Count - 1; I++)
					{
						if (System.StringComparer.Ordinal.Compare(Value ?? "", GetButtonValue(I) ?? "") == 0)
						{
							Index = I;
							break;
						}
					}
					// For example, with Values {"Y","N"}, "N" gives Index 1, while "X" gives -1
					// and clears the selection.
					ItemIndex = Index;
					if (Restore && (ItemIndex != -1))
						(get_Buttons(ItemIndex) as TRadioButton).SetFocus();
				}
				finally
				{
					FInSetValue = false;
				}
				// The value is stored even when no button matched, so Value can hold text that no
				// button represents.
				FValue = Value;
				Change();
			}
		}
		
		internal void SetItems(TStrings Value)
		{
			// Copies the list contents rather than keeping the passed reference, then rereads the
			// field text through DataChange.
			Items.Assign(Value);
			DataChange(this);
		}
		
		internal void SetValues(TStrings Value)
		{
			// Same copy-then-reread pattern as SetItems, applied to the per-button values list.
			FValues.Assign(Value);
			DataChange(this);
		}
		
		/// <summary>
		/// On exit, pending edits are posted through UpdateRecord. If that throws, focus goes back
		/// to the selected button (or the first one when none is selected) and the exception is
		/// rethrown, which skips the inherited exit handling.
		/// </summary>
		[MessageMethod(45083)]
		public virtual void CMExit(ref TWMNoParams Message)
		{
			try
			{
				DataLink.UpdateRecord();
			}
			catch
			{
				if (ItemIndex >= 0)
					(get_Controls(ItemIndex) as TRadioButton).SetFocus();
				else
					(get_Controls(0) as TRadioButton).SetFocus();
				throw;
			}
			base.CMExit(ref Message);
		}
		
		/// <summary>
		/// Hides the inherited GetDataLink and returns this control's field link. The explicit
		/// IDataControl implementation below routes to it.
		/// </summary>
		protected internal new TDataLink GetDataLink()
		{
			TDataLink Result = FDataLink;
			return Result;
		}
		
		TDataLink IDataControl.GetDataLink()
		{
			return GetDataLink();
		}
		
		/// <summary>
		/// Called from SetValue after FValue has been updated, so handlers read the new Value.
		/// </summary>
		protected internal virtual void Change()
		{
			if (FOnChange != null)
				FOnChange(this);
		}
		
		/// <summary>
		/// Does nothing while SetValue is running. Otherwise it runs the inherited click, copies
		/// the selected button's value into Value, and marks the link modified if it is editing, so
		/// the value is later written by UpdateData.
		/// </summary>
		protected internal override void Click()
		{
			if (!FInSetValue)
			{
				base.Click();
				if (ItemIndex >= 0)
				{
					Value = GetButtonValue(ItemIndex);
				}
				if (FDataLink.Editing)
					FDataLink.Modified();
			}
		}
		
		/// <summary>
		/// Runs after the inherited key handling. Backspace and space put the link into edit mode,
		/// and Escape resets it.
		/// </summary>
		protected internal override void KeyPress(ref System.Char Key)
		{
			base.KeyPress(ref Key);
			switch (Key)
			{
				case '\b' :
				case ' ' :
					FDataLink.Edit();
					break;
				case '\u001B' :
					FDataLink.Reset();
					break;
			}
		}
		
		/// <summary>
		/// Returns whatever the link's Edit returns, so modification is allowed only when the link
		/// can enter edit mode.
		/// </summary>
		protected internal override bool CanModify()
		{
			System.Boolean Result = FDataLink.Edit();
			return Result;
		}
		
		protected internal override void Notification(System.ComponentModel.Component AComponent, TOperation Operation)
		{
			base.Notification(AComponent, Operation);
			// FDataLink is tested because Destroy sets it to null before calling the inherited
			// destructor.
			if ((Operation == TOperation.opRemove) && (FDataLink != null) && Object.Equals(AComponent, DataSource))
				DataSource = null;
		}
		
		protected internal TFieldDataLink DataLink
		{
			get
			{
				TFieldDataLink Result = FDataLink;
				return Result;
			}
		}
		
		/// <summary>
		/// FValues starts empty, so until Values is assigned, every button's value is its caption.
		/// </summary>
		public TDBRadioGroup(System.ComponentModel.Component AOwner) : base(AOwner)
		{
			FDataLink = new TFieldDataLink();
			FDataLink.Control = this;
			FDataLink.set_OnDataChange(new TNotifyEvent(DataChange));
			FDataLink.set_OnUpdateData(new TNotifyEvent(UpdateData));
			FValues = new TStringList();
		}
		
		/// <summary>
		/// Disposed_ makes repeated calls do nothing. The link and values list are freed and their
		/// fields set to null before the inherited destruction runs.
		/// </summary>
		public override void Destroy()
		{
			if (!Disposed_)
			{
				System.Object DataLinkObject = FDataLink;
				Borland.Vcl.Units.SysUtils.FreeAndNil(ref DataLinkObject);
				FDataLink = DataLinkObject as TFieldDataLink;
				System.Object ValuesObject = FValues;
				Borland.Vcl.Units.SysUtils.FreeAndNil(ref ValuesObject);
				FValues = ValuesObject as TStrings;
				base.Destroy();
				Disposed_ = true;
			}
		}
		
		public override bool ExecuteAction(TBasicAction Action)
		{
			Boolean Result = false;
			// Reports true when either the inherited handling or the data link handles the action.
			// A null link counts as not handled.
			if (!base.ExecuteAction(Action) && ((DataLink == null) || !DataLink.ExecuteAction(Action)))
			{
				Result = false;
			}
			else
			{
				Result = true;
			}
			return Result;
		}
		
		public override bool UpdateAction(TBasicAction Action)
		{
			Boolean Result = false;
			// Same rule as ExecuteAction, applied to updating an action's state.
			if (!base.UpdateAction(Action) && ((DataLink == null) || !DataLink.UpdateAction(Action)))
			{
				Result = false;
			}
			else
			{
				Result = true;
			}
			return Result;
		}
		
		public override bool UseRightToLeftAlignment()
		{
			System.Boolean Result = base.UseRightToLeftAlignment();
			return Result;
		}
		
		[Browsable(false)]
		public TField Field
		{
			// Read-only view of the bound field. It is null when the link has no field.
			get
			{
				TField Result = GetField();
				return Result;
			}
		}
		
		[Browsable(false)]
		public new System.Int32 ItemIndex
		{
			get
			{
				System.Int32 Result = base.ItemIndex;
				return Result;
			}
			set
			{
				base.ItemIndex = value;
			}
		}
		
		/// <summary>
		/// Assigning Value only moves the selection and raises OnChange. The field itself is
		/// written later, through UpdateData.
		/// </summary>
		[Browsable(false)]
		public System.String Value
		{
			get
			{
				System.String Result = FValue;
				return Result;
			}
			[param: In]
			set
			{
				SetValue(value);
			}
		}
		
		/// <summary>
		/// This property and the ones that follow, down to TabStop, forward to the inherited
		/// member, apart from DataField, DataSource, Items, ReadOnly and Values. Each stored_
		/// method returns the inherited method's result.
		/// </summary>
		[Browsable(true), DefaultValue((short)0)]
		new public TAlign Align
		{
			get
			{
				TAlign Result = base.Align;
				return Result;
			}
			set
			{
				base.Align = value;
			}
		}
		
		public new TAnchors Anchors
		{
			get
			{
				TAnchors Result = base.Anchors;
				return Result;
			}
			set
			{
				base.Anchors = value;
			}
		}
		
		public new System.Boolean stored_Anchors()
		{
			System.Boolean Result = base.stored_Anchors();
			return Result;
		}
		
		public new TBiDiMode BiDiMode
		{
			get
			{
				TBiDiMode Result = base.BiDiMode;
				return Result;
			}
			set
			{
				base.BiDiMode = value;
			}
		}
		
		public new System.Boolean stored_BiDiMode()
		{
			System.Boolean Result = base.stored_BiDiMode();
			return Result;
		}
		
		public new System.String Caption
		{
			[return: TCaption]
			get
			{
				System.String Result = base.Caption;
				return Result;
			}
			[param: In][param: TCaption]
			set
			{
				base.Caption = value;
			}
		}
		
		public new System.Boolean stored_Caption()
		{
			System.Boolean Result = base.stored_Caption();
			return Result;
		}
		
		public new TColor Color
		{
			get
			{
				TColor Result = base.Color;
				return Result;
			}
			set
			{
				base.Color = value;
			}
		}
		
		public new System.Boolean stored_Color()
		{
			System.Boolean Result = base.stored_Color();
			return Result;
		}
		
		[Browsable(true), DefaultValue(1)]
		new public System.Int32 Columns
		{
			get
			{
				System.Int32 Result = base.Columns;
				return Result;
			}
			set
			{
				base.Columns = value;
			}
		}
		
		[Browsable(true)]
		new public TSizeConstraints Constraints
		{
			get
			{
				TSizeConstraints Result = base.Constraints;
				return Result;
			}
			[param: In]
			set
			{
				base.Constraints = value;
			}
		}
		
		public new System.Boolean Ctl3D
		{
			get
			{
				System.Boolean Result = base.Ctl3D;
				return Result;
			}
			set
			{
				base.Ctl3D = value;
			}
		}
		
		public new System.Boolean stored_Ctl3D()
		{
			System.Boolean Result = base.stored_Ctl3D();
			return Result;
		}
		
		[Browsable(true)]
		public System.String DataField
		{
			get
			{
				System.String Result = GetDataField();
				return Result;
			}
			[param: In]
			set
			{
				SetDataField(value);
			}
		}
		
		[Browsable(true)]
		public TDataSource DataSource
		{
			get
			{
				TDataSource Result = GetDataSource();
				return Result;
			}
			set
			{
				SetDataSource(value);
			}
		}
		
		[Browsable(true), DefaultValue((short)(-12))]
		public new TCursor DragCursor
		{
			get
			{
				TCursor Result = base.DragCursor;
				return Result;
			}
			set
			{
				base.DragCursor = value;
			}
		}
		
		[Browsable(true), DefaultValue((short)0)]
		public new TDragKind DragKind
		{
			get
			{
				TDragKind Result = base.DragKind;
				return Result;
			}
			set
			{
				base.DragKind = value;
			}
		}
		
		[Browsable(true), DefaultValue((short)0)]
		public new TDragMode DragMode
		{
			get
			{
				TDragMode Result = base.DragMode;
				return Result;
			}
			set
			{
				base.DragMode = value;
			}
		}
		
		public new System.Boolean Enabled
		{
			get
			{
				System.Boolean Result = base.Enabled;
				return Result;
			}
			set
			{
				base.Enabled = value;
			}
		}
		
		public new System.Boolean stored_Enabled()
		{
			System.Boolean Result = base.stored_Enabled();
			return Result;
		}
		
		public new TFont Font
		{
			get
			{
				TFont Result = base.Font;
				return Result;
			}
			set
			{
				base.Font = value;
			}
		}
		
		public new System.Boolean stored_Font()
		{
			System.Boolean Result = base.stored_Font();
			return Result;
		}
		
		/// <summary>
		/// Assigning Items copies the strings through SetItems and rereads the field text.
		/// </summary>
		[Browsable(true)]
		new public TStrings Items
		{
			get
			{
				TStrings Result = base.Items;
				return Result;
			}
			set
			{
				SetItems(value);
			}
		}
		
		[Browsable(true)]
		public new System.Boolean ParentBackground
		{
			get
			{
				System.Boolean Result = base.ParentBackground;
				return Result;
			}
			set
			{
				base.ParentBackground = value;
			}
		}
		
		[Browsable(true), DefaultValue((short)(-1))]
		public new System.Boolean ParentBiDiMode
		{
			get
			{
				System.Boolean Result = base.ParentBiDiMode;
				return Result;
			}
			set
			{
				base.ParentBiDiMode = value;
			}
		}
		
		[Browsable(true), DefaultValue((short)(-1))]
		public new System.Boolean ParentColor
		{
			get
			{
				System.Boolean Result = base.ParentColor;
				return Result;
			}
			set
			{
				base.ParentColor = value;
			}
		}
		
		[Browsable(true), DefaultValue((short)(-1))]
		public new System.Boolean ParentCtl3D
		{
			get
			{
				System.Boolean Result = base.ParentCtl3D;
				return Result;
			}
			set
			{
				base.ParentCtl3D = value;
			}
		}
		
		[Browsable(true), DefaultValue((short)(-1))]
		public new System.Boolean ParentFont
		{
			get
			{
				System.Boolean Result = base.ParentFont;
				return Result;
			}
			set
			{
				base.ParentFont = value;
			}
		}
		
		[Browsable(true), DefaultValue((short)(-1))]
		public System.Boolean ParentShowHint
		{
			get
			{
				System.Boolean Result = base.ParentShowHint;
				return Result;
			}
			set
			{
				base.ParentShowHint = value;
			}
		}
		
		[Browsable(true)]
		public new TPopupMenu PopupMenu
		{
			get
			{
				TPopupMenu Result = base.PopupMenu;
				return Result;
			}
			set
			{
				base.PopupMenu = value;
			}
		}
		
		[Browsable(true), DefaultValue((short)0)]
		public System.Boolean ReadOnly
		{
			get
			{
				System.Boolean Result = GetReadOnly();
				return Result;
			}
			set
			{
				SetReadOnly(value);
			}
		}
		
		public new System.Boolean ShowHint
		{
			get
			{
				System.Boolean Result = base.ShowHint;
				return Result;
			}
			set
			{
				base.ShowHint = value;
			}
		}
		
		public new System.Boolean stored_ShowHint()
		{
			System.Boolean Result = base.stored_ShowHint();
			return Result;
		}
		
		[Browsable(true), DefaultValue((short)(-1))]
		public new TTabOrder TabOrder
		{
			get
			{
				TTabOrder Result = base.TabOrder;
				return Result;
			}
			set
			{
				base.TabOrder = value;
			}
		}
		
		[Browsable(true), DefaultValue((short)0)]
		public new System.Boolean TabStop
		{
			get
			{
				System.Boolean Result = base.TabStop;
				return Result;
			}
			set
			{
				base.TabStop = value;
			}
		}
		
		/// <summary>
		/// The getter returns the live list, so editing it in place does not run DataChange. Only
		/// assigning through the setter does.
		/// </summary>
		[Browsable(true)]
		public TStrings Values
		{
			get
			{
				TStrings Result = FValues;
				return Result;
			}
			set
			{
				SetValues(value);
			}
		}
		
		public new System.Boolean Visible
		{
			get
			{
				System.Boolean Result = base.Visible;
				return Result;
			}
			set
			{
				base.Visible = value;
			}
		}
		
		public new System.Boolean stored_Visible()
		{
			System.Boolean Result = base.stored_Visible();
			return Result;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnChange()
		{
			TNotifyEvent Result = FOnChange;
			return Result;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnChange(TNotifyEvent Value)
		{
			FOnChange = Value;
		}
		
		/// <summary>
		/// Adding a handler replaces any previous one instead of combining them. Removing clears it
		/// only when the given handler is the one stored.
		/// </summary>
		public event TNotifyEvent OnChange
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnChange(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if (FOnChange == value)
					set_OnChange(null);
			}
		}
		
		/// <summary>
		/// This property and the ones that follow forward each handler to the inherited one, inside
		/// synchronized accessors.
		/// </summary>
		public new TNotifyEvent OnClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				TNotifyEvent Result = base.OnClick;
				return Result;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				base.OnClick = value;
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new System.Boolean stored_OnClick()
		{
			System.Boolean Result = base.stored_OnClick();
			return Result;
		}
		
		public new TContextPopupEvent OnContextPopup
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				TContextPopupEvent Result = base.OnContextPopup;
				return Result;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				base.OnContextPopup = value;
			}
		}
		
		public new TDragDropEvent OnDragDrop
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				TDragDropEvent Result = base.OnDragDrop;
				return Result;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				base.OnDragDrop = value;
			}
		}
		
		public new TDragOverEvent OnDragOver
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				TDragOverEvent Result = base.OnDragOver;
				return Result;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				base.OnDragOver = value;
			}
		}
		
		public new TEndDragEvent OnEndDock
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				TEndDragEvent Result = base.OnEndDock;
				return Result;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				base.OnEndDock = value;
			}
		}
		
		public new TEndDragEvent OnEndDrag
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				TEndDragEvent Result = base.OnEndDrag;
				return Result;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				base.OnEndDrag = value;
			}
		}
		
		public new TNotifyEvent OnEnter
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				TNotifyEvent Result = base.OnEnter;
				return Result;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				base.OnEnter = value;
			}
		}
		
		public new TNotifyEvent OnExit
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				TNotifyEvent Result = base.OnExit;
				return Result;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				base.OnExit = value;
			}
		}
		
		public new TNotifyEvent OnMouseEnter
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				TNotifyEvent Result = base.OnMouseEnter;
				return Result;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				base.OnMouseEnter = value;
			}
		}
		
		public new TNotifyEvent OnMouseLeave
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				TNotifyEvent Result = base.OnMouseLeave;
				return Result;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				base.OnMouseLeave = value;
			}
		}
		
		public new TStartDockEvent OnStartDock
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				TStartDockEvent Result = base.OnStartDock;
				return Result;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				base.OnStartDock = value;
			}
		}
		
		/// <summary>
		/// Last forwarded handler. Like the others, it adds no behaviour beyond the inherited
		/// property.
		/// </summary>
		public new TStartDragEvent OnStartDrag
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				TStartDragEvent Result = base.OnStartDrag;
				return Result;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				base.OnStartDrag = value;
			}
		}
	}
}
