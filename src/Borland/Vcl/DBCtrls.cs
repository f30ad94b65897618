/*
 * Binds a check box to one field of a dataset through a field data link, and uses a secondary
 * button window for painting the control as a copy. When the link reports a data change, the field
 * value is mapped to checked, unchecked or grayed. When the link asks for data, the box state is
 * written back as a boolean, a cleared value or the first item of the matching value list.
 * Toggling and editing keys first ask the link to enter edit mode, and leaving the control forces
 * the record to be updated. TPaintControl owns the secondary window handle, which is made on
 * demand and dropped whenever the check box sees one of a fixed set of messages. The get_, set_
 * and stored_ members and the properties redeclared with new pass straight through to the
 * inherited check box.
 */
namespace Borland.Vcl
{
  using System;
  using System.ComponentModel;
  using Borland.Delphi;
  using Borland.Vcl;
  using System.Drawing;
  [Borland.Delphi.TUnitName("Borland.Vcl.DBCtrls")]
  public partial class TDBCheckBox : TCustomCheckBox, IDataControl
  {
    /// <summary>
    /// Connects the control to its data source and field. Its OnDataChange and OnUpdateData are
    /// wired to DataChange and UpdateData in the constructor, and Destroy sets it to null after
    /// freeing it, so code that can run during teardown checks it for null.
    /// </summary>
    internal TFieldDataLink FDataLink;
    /// <summary>
    /// Secondary window used only by the copy branch of WMPaint. WndProc discards its handle on
    /// certain messages, and it is rebuilt the next time Handle is read.
    /// </summary>
    internal TPaintControl FPaintControl;
    /// <summary>
    /// List of values that mean checked for a non-boolean field, compared to the field text without
    /// regard to case. Its first item is what UpdateData writes when the box is checked. It starts
    /// as DBConsts.STextTrue.
    /// </summary>
    internal String FValueCheck;
    /// <summary>
    /// Counterpart of FValueCheck for the unchecked state. It starts as DBConsts.STextFalse, and
    /// its first item is written when the box is unchecked.
    /// </summary>
    internal String FValueUncheck;
    /// <summary>
    /// Runs when the link reports a data change, and also from SetValueCheck and SetValueUncheck.
    /// Assigning State from the field keeps the box in step with the current value.
    /// </summary>
    internal void DataChange(Object Sender)
    {
      this.State = this.GetFieldState();
    }
    internal String GetDataField()
    {
      String Result;
      Result = this.FDataLink.FieldName;
      return Result;
    }
    internal TDataSource GetDataSource()
    {
      TDataSource Result;
      Result = this.FDataLink.DataSource;
      return Result;
    }
    internal TField GetField()
    {
      TField Result;
      Result = this.FDataLink.Field;
      return Result;
    }
    /// <summary>
    /// Maps the linked field to a box state. No field gives unchecked, a null value gives grayed,
    /// and a boolean field gives checked or unchecked from AsBoolean. Any other field type is
    /// matched by its text: text found in FValueCheck gives checked, text found only in
    /// FValueUncheck gives unchecked, and text in neither list gives grayed.
    /// </summary>
    internal TCheckBoxState GetFieldState()
    {
      TCheckBoxState Result;
      String V;
      if (this.FDataLink.Field != null)
      {
        if (this.FDataLink.Field.IsNull)
        {
          Result = TCheckBoxState.cbGrayed;
        }
        else
        {
          if (this.FDataLink.Field.DataType == TFieldType.ftBoolean)
          {
            if (this.FDataLink.Field.AsBoolean)
              Result = TCheckBoxState.cbChecked;
            else
              Result = TCheckBoxState.cbUnchecked;
          }
          else
          {
            // Grayed is the starting value for text matching, so text found in neither list shows
            // as indeterminate rather than unchecked.
            Result = TCheckBoxState.cbGrayed;
            V = this.FDataLink.Field.Text;
            // The checked list is tested first, so text that appears in both lists gives checked.
            if (this.ValueMatch(this.FValueCheck, V))
              Result = TCheckBoxState.cbChecked;
            else
            {
              if (this.ValueMatch(this.FValueUncheck, V))
                Result = TCheckBoxState.cbUnchecked;
            }
          }
        }
      }
      else
        Result = TCheckBoxState.cbUnchecked;
      return Result;
    }
    internal Boolean GetReadOnly()
    {
      Boolean Result;
      Result = this.FDataLink.ReadOnly;
      return Result;
    }
    internal void SetDataField(string Value)
    {
      this.FDataLink.FieldName = Value;
    }
    internal void SetDataSource(TDataSource Value)
    {
      // While the component is loading and the link's data source is fixed, the assignment is
      // skipped and the existing source is kept. In every other case the new source, including
      // null, is taken.
      if ((!this.FDataLink.DataSourceFixed) || (((int)(TComponentHelper.get_ComponentState(this))) & ((int)(TComponentState.csLoading))) == 0)
        this.FDataLink.DataSource = Value;
      // Registers for removal notice so that Notification can clear DataSource when the source
      // goes away. A null source registers nothing.
      if (Value != null)
        Value.FreeNotification(this);
    }
    internal void SetReadOnly(Boolean Value)
    {
      this.FDataLink.ReadOnly = Value;
    }
    /// <summary>
    /// Changing either list re-runs DataChange, so the shown state is recomputed at once against
    /// the current field text.
    /// </summary>
    internal void SetValueCheck(String Value)
    {
      this.FValueCheck = Value;
      this.DataChange(this);
    }
    internal void SetValueUncheck(String Value)
    {
      this.FValueUncheck = Value;
      this.DataChange(this);
    }
    /// <summary>
    /// Runs when the link needs the control's value stored into the field. Every branch reads
    /// FDataLink.Field, so a field must be linked when this runs. Grayed clears the field whatever
    /// its type, a boolean field receives Checked, and any other field receives an item of the
    /// value list for the current check as its Text.
    /// </summary>
    internal void UpdateData(Object Sender)
    {
      String V;
      int Pos;
      // Grayed is handled before the type test, so a grayed box clears even a boolean field
      // instead of writing false.
      if (this.State == TCheckBoxState.cbGrayed)
        this.FDataLink.Field.Clear();
      else
      {
        if (this.FDataLink.Field.DataType == TFieldType.ftBoolean)
        {
          this.FDataLink.Field.AsBoolean = this.get_Checked();
        }
        else
        {
          if (this.get_Checked())
            V = this.FValueCheck;
          else
            V = this.FValueUncheck;
          // Positions are 1-based. One ExtractFieldName call from position 1 returns only the
          // first item, so for a two-item list only the first item is ever written; the rest serve
          // only for matching in GetFieldState.
          Pos = 1;
          this.FDataLink.Field.Text = Units.Db.ExtractFieldName(V, ref Pos);
        }
      }
    }
    internal Boolean ValueMatch(String ValueList, String Value)
    {
      Boolean Result;
      int I;
      Result = false;
      I = 1;
      while (I <= (ValueList == null ? 0 : ValueList.Length))
      {
        if (Units.SysUtils.CompareText(Units.Db.ExtractFieldName(ValueList, ref I), Value) == 0)
        {
          Result = true;
          break;
        }
      }
      return Result;
    }
    [Borland.Delphi.MessageMethod(15)]
    public virtual void WMPaint(ref TWMPaint Message)
    {
      // Ordinary painting goes to the base handler. When the control is drawn as a copy, the
      // secondary window is painted instead, so the copy shows the field's state rather than the
      // control's own State.
      if ((((int)(this.ControlState)) & ((int)(TControlState.csPaintCopy))) == 0)
        base.WMPaint(ref Message);
      else
      {
        // The state from GetFieldState, cast to its integer value, goes in wParam with a zero
        // lParam to message 241 on the secondary window before that window is asked to paint.
        Units.Windows.SendMessage(this.FPaintControl.Handle, 241u, (IntPtr)((int)(this.GetFieldState())), System.IntPtr.Zero);
        // Message 15 is the same number this handler is registered for. The incoming DC is passed
        // on so that the secondary window draws on the caller's surface.
        Units.Windows.SendMessage(this.FPaintControl.Handle, 15u, Message.DC, System.IntPtr.Zero);
      }
    }
    [Borland.Delphi.MessageMethod(45083)]
    public virtual new void CMExit(ref TWMNoParams Message)
    {
      try
      {
        // Pending edits are posted before focus is allowed to leave.
        this.FDataLink.UpdateRecord();
      }
      catch
      {
        // On failure, focus is pulled back and the exception is rethrown. Because of this,
        // base.CMExit is skipped and the user stays on the control.
        this.SetFocus();
        throw;
      }
      base.CMExit(ref Message);
    }
    protected internal new TDataLink GetDataLink()
    {
      TDataLink Result;
      Result = this.FDataLink;
      return Result;
    }
    /// <summary>
    /// Explicit interface member, so IDataControl callers reach the same link that GetDataLink
    /// returns.
    /// </summary>
    TDataLink IDataControl.GetDataLink()
    {
      TDataLink Result;
      Result = this.GetDataLink();
      return Result;
    }
    protected internal override void Toggle()
    {
      // The box toggles only when the link can enter edit mode; if Edit returns false, the state
      // stays as it was.
      if (this.FDataLink.Edit())
      {
        base.Toggle();
        // Marks the link as modified, so a later UpdateRecord, such as the one in CMExit, stores
        // the new state through UpdateData.
        this.FDataLink.Modified();
      }
    }
    protected internal override void KeyPress(ref char Key)
    {
      // Base handling runs first. After it, backspace and space put the link into edit mode,
      // ignoring the result of Edit, and escape calls the link's Reset.
      base.KeyPress(ref Key);
      switch (Key)
      {
      case '\b':
      case ' ':
        this.FDataLink.Edit();
        break;
      case '\u001B':
        this.FDataLink.Reset();
        break;
      }
    }
    protected internal override void Notification(System.ComponentModel.Component AComponent, TOperation Operation)
    {
      base.Notification(AComponent, Operation);
      // Clears DataSource when the component being removed is the current source, so the link does
      // not keep the removed component. The FDataLink null check matters after Destroy has cleared
      // the link, because the DataSource getter reads through it.
      if (((Operation == TOperation.opRemove) && (this.FDataLink != null)) && Object.Equals(AComponent, this.DataSource))
        this.DataSource = null;
    }
    protected internal override void WndProc(ref TMessage Message)
    {
      // For these four message numbers, the secondary window is destroyed before the message is
      // handled. The next copy paint then builds a fresh window through its Handle.
      if ((((Message.Msg == 1) || (Message.Msg == 71)) || (Message.Msg == 45074)) || (Message.Msg == 45070))
        this.FPaintControl.DestroyHandle();
      base.WndProc(ref Message);
    }
    public TDBCheckBox(System.ComponentModel.Component AOwner) : base(AOwner)
    {
      // Replicatable controls can be drawn as copies, which is the case the csPaintCopy branch of
      // WMPaint serves.
      this.ControlStyle |= TControlStyle.csReplicatable;
      this.State = TCheckBoxState.cbUnchecked;
      this.FValueCheck = Units.DBConsts.STextTrue;
      this.FValueUncheck = Units.DBConsts.STextFalse;
      // The link is created and its handlers are wired before anything can raise DataChange or
      // UpdateData.
      this.FDataLink = new TFieldDataLink();
      this.FDataLink.Control = this;
      this.FDataLink.set_OnDataChange(new TNotifyEvent(this.DataChange));
      this.FDataLink.set_OnUpdateData(new TNotifyEvent(this.UpdateData));
      // The secondary window uses the "BUTTON" class. Setting Ctl3DButton destroys any existing
      // handle first, which does nothing here because none exists yet.
      this.FPaintControl = new TPaintControl(this, "BUTTON");
      this.FPaintControl.Ctl3DButton = true;
    }
    ///<exclude/>
    public override void Destroy()
    {
      // The Disposed_ flag makes a second call do nothing. The secondary window and the link are
      // freed before base.Destroy runs.
      if (!this.Disposed_)
      {
        this.FPaintControl.Free();
        this.FDataLink.Free();
        // Nulling the link lets Notification, ExecuteAction and UpdateAction skip it if they run
        // during base teardown.
        this.FDataLink = null;
        base.Destroy();
        this.Disposed_ = true;
      }
    }
    public override Boolean ExecuteAction(TBasicAction Action)
    {
      Boolean Result;
      // The base gets the action first; only if it declines is the action offered to the data
      // link. A null link gives false.
      Result = base.ExecuteAction(Action) || ((this.FDataLink != null) && this.FDataLink.ExecuteAction(Action));
      return Result;
    }
    public override Boolean UpdateAction(TBasicAction Action)
    {
      Boolean Result;
      Result = base.UpdateAction(Action) || ((this.FDataLink != null) && this.FDataLink.UpdateAction(Action));
      return Result;
    }
    public override Boolean UseRightToLeftAlignment()
    {
      Boolean Result;
      // The choice of right-to-left alignment takes the linked field into account, through
      // DBUseRightToLeftAlignment.
      Result = Units.DBCtrls.DBUseRightToLeftAlignment(this, this.Field);
      return Result;
    }
    /// <summary>
    /// UpdateData reads get_Checked to decide between a boolean value and the checked or unchecked
    /// value list.
    /// </summary>
    public Boolean get_Checked()
    {
      return base.Checked;
    }
    public void set_Checked(Boolean Value)
    {
      base.Checked = Value;
    }
    public Boolean stored_Checked()
    {
      Boolean Result;
      Result = base.stored_Checked();
      return Result;
    }
    ///<exclude/>
    [System.ComponentModel.Browsable(false)]
    public TField Field
    {
      get
      {
        return this.GetField();
      }
    }
    /// <summary>
    /// DataChange sets this from the field, and UpdateData reads it, where grayed means clear the
    /// field.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    new public TCheckBoxState State
    {
      get
      {
        return base.State;
      }
      set
      {
        base.State = value;
      }
    }
    [System.ComponentModel.Browsable(true)]
    public new TBasicAction Action
    {
      get
      {
        return base.Action;
      }
      set
      {
        base.Action = value;
      }
    }
    [System.ComponentModel.DefaultValue((short)0)]
    [System.ComponentModel.Browsable(true)]
    public new TAlign Align
    {
      get
      {
        return base.Align;
      }
      set
      {
        base.Align = value;
      }
    }
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short)1)]
    public new TLeftRight Alignment
    {
      get
      {
        return base.Alignment;
      }
      set
      {
        base.Alignment = value;
      }
    }
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short)0)]
    public new Boolean AllowGrayed
    {
      get
      {
        return base.AllowGrayed;
      }
      set
      {
        base.AllowGrayed = value;
      }
    }
    public TAnchors get_Anchors()
    {
      return base.Anchors;
    }
    public void set_Anchors(TAnchors Value)
    {
      base.Anchors = Value;
    }
    public Boolean stored_Anchors()
    {
      Boolean Result;
      Result = base.stored_Anchors();
      return Result;
    }
    public TBiDiMode get_BiDiMode()
    {
      return base.BiDiMode;
    }
    public void set_BiDiMode(TBiDiMode Value)
    {
      base.BiDiMode = Value;
    }
    public Boolean stored_BiDiMode()
    {
      Boolean Result;
      Result = base.stored_BiDiMode();
      return Result;
    }
    [return: TCaption]
    public String get_Caption()
    {
      return base.Caption;
    }
    public void set_Caption([TCaption] String Value)
    {
      base.Caption = Value;
    }
    public Boolean stored_Caption()
    {
      Boolean Result;
      Result = base.stored_Caption();
      return Result;
    }
    public TColor get_Color()
    {
      return base.Color;
    }
    public void set_Color(TColor Value)
    {
      base.Color = Value;
    }
    public Boolean stored_Color()
    {
      Boolean Result;
      Result = base.stored_Color();
      return Result;
    }
    [System.ComponentModel.Browsable(true)]
    new public TSizeConstraints Constraints
    {
      get
      {
        return base.Constraints;
      }
      set
      {
        base.Constraints = value;
      }
    }
    public Boolean get_Ctl3D()
    {
      return base.Ctl3D;
    }
    public void set_Ctl3D(Boolean Value)
    {
      base.Ctl3D = Value;
    }
    public Boolean stored_Ctl3D()
    {
      Boolean Result;
      Result = base.stored_Ctl3D();
      return Result;
    }
    /// <summary>
    /// The field name is held by the data link, not by the control.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    public String DataField
    {
      get
      {
        return this.GetDataField();
      }
      set
      {
        this.SetDataField(value);
      }
    }
    /// <summary>
    /// The setter goes through SetDataSource, which applies the loading rule and registers for
    /// removal notice.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    public TDataSource DataSource
    {
      get
      {
        return this.GetDataSource();
      }
      set
      {
        this.SetDataSource(value);
      }
    }
    [System.ComponentModel.DefaultValue((short)(-12))]
    [System.ComponentModel.Browsable(true)]
    new public TCursor DragCursor
    {
      get
      {
        return base.DragCursor;
      }
      set
      {
        base.DragCursor = value;
      }
    }
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short)0)]
    new public TDragKind DragKind
    {
      get
      {
        return base.DragKind;
      }
      set
      {
        base.DragKind = value;
      }
    }
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short)0)]
    new public TDragMode DragMode
    {
      get
      {
        return base.DragMode;
      }
      set
      {
        base.DragMode = value;
      }
    }
    public Boolean get_Enabled()
    {
      return base.Enabled;
    }
    public void set_Enabled(Boolean Value)
    {
      base.Enabled = Value;
    }
    public Boolean stored_Enabled()
    {
      Boolean Result;
      Result = base.stored_Enabled();
      return Result;
    }
    public TFont get_Font()
    {
      return base.Font;
    }
    public void set_Font(TFont Value)
    {
      base.Font = Value;
    }
    public Boolean stored_Font()
    {
      Boolean Result;
      Result = base.stored_Font();
      return Result;
    }
    [System.ComponentModel.DefaultValue((short)(-1))]
    [System.ComponentModel.Browsable(true)]
    new public Boolean ParentBiDiMode
    {
      get
      {
        return base.ParentBiDiMode;
      }
      set
      {
        base.ParentBiDiMode = value;
      }
    }
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short)(-1))]
    new public Boolean ParentColor
    {
      get
      {
        return base.ParentColor;
      }
      set
      {
        base.ParentColor = value;
      }
    }
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short)(-1))]
    new public Boolean ParentCtl3D
    {
      get
      {
        return base.ParentCtl3D;
      }
      set
      {
        base.ParentCtl3D = value;
      }
    }
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short)(-1))]
    new public Boolean ParentFont
    {
      get
      {
        return base.ParentFont;
      }
      set
      {
        base.ParentFont = value;
      }
    }
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short)(-1))]
    new public Boolean ParentShowHint
    {
      get
      {
        return base.ParentShowHint;
      }
      set
      {
        base.ParentShowHint = value;
      }
    }
    [System.ComponentModel.Browsable(true)]
    new public TPopupMenu PopupMenu
    {
      get
      {
        return base.PopupMenu;
      }
      set
      {
        base.PopupMenu = value;
      }
    }
    /// <summary>
    /// Read-only status is kept on the data link, not on the base control.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short)0)]
    public Boolean ReadOnly
    {
      get
      {
        return this.GetReadOnly();
      }
      set
      {
        this.SetReadOnly(value);
      }
    }
    public Boolean get_ShowHint()
    {
      return base.ShowHint;
    }
    public void set_ShowHint(Boolean Value)
    {
      base.ShowHint = Value;
    }
    public Boolean stored_ShowHint()
    {
      Boolean Result;
      Result = base.stored_ShowHint();
      return Result;
    }
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue((short)(-1))]
    new public TTabOrder TabOrder
    {
      get
      {
        return base.TabOrder;
      }
      set
      {
        base.TabOrder = value;
      }
    }
    [System.ComponentModel.DefaultValue((short)(-1))]
    [System.ComponentModel.Browsable(true)]
    new public Boolean TabStop
    {
      get
      {
        return base.TabStop;
      }
      set
      {
        base.TabStop = value;
      }
    }
    /// <summary>
    /// The getter returns the raw list. The setter re-evaluates the shown state against the field.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    public String ValueChecked
    {
      get
      {
        return this.FValueCheck;
      }
      set
      {
        this.SetValueCheck(value);
      }
    }
    /// <summary>
    /// The setter re-evaluates the shown state in the same way as ValueChecked.
    /// </summary>
    [System.ComponentModel.Browsable(true)]
    public String ValueUnchecked
    {
      get
      {
        return this.FValueUncheck;
      }
      set
      {
        this.SetValueUncheck(value);
      }
    }
    public Boolean get_Visible()
    {
      return base.Visible;
    }
    public void set_Visible(Boolean Value)
    {
      base.Visible = Value;
    }
    public Boolean stored_Visible()
    {
      Boolean Result;
      Result = base.stored_Visible();
      return Result;
    }
    [System.ComponentModel.DefaultValue((short)0)]
    [System.ComponentModel.Browsable(true)]
    new public Boolean WordWrap
    {
      get
      {
        return base.WordWrap;
      }
      set
      {
        base.WordWrap = value;
      }
    }
    /// <summary>
    /// Synchronized makes this accessor hold a lock on the instance for the call, as do the other
    /// On... accessors below.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public TNotifyEvent get_OnClick()
    {
      return base.OnClick;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnClick(TNotifyEvent Value)
    {
      base.OnClick = Value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public Boolean stored_OnClick()
    {
      Boolean Result;
      Result = base.stored_OnClick();
      return Result;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public TContextPopupEvent get_OnContextPopup()
    {
      return base.OnContextPopup;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnContextPopup(TContextPopupEvent Value)
    {
      base.OnContextPopup = Value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public TDragDropEvent get_OnDragDrop()
    {
      return base.OnDragDrop;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnDragDrop(TDragDropEvent Value)
    {
      base.OnDragDrop = Value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public TDragOverEvent get_OnDragOver()
    {
      return base.OnDragOver;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnDragOver(TDragOverEvent Value)
    {
      base.OnDragOver = Value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public TEndDragEvent get_OnEndDock()
    {
      return base.OnEndDock;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnEndDock(TEndDragEvent Value)
    {
      base.OnEndDock = Value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public TEndDragEvent get_OnEndDrag()
    {
      return base.OnEndDrag;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnEndDrag(TEndDragEvent Value)
    {
      base.OnEndDrag = Value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public TNotifyEvent get_OnEnter()
    {
      return base.OnEnter;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnEnter(TNotifyEvent Value)
    {
      base.OnEnter = Value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public TNotifyEvent get_OnExit()
    {
      return base.OnExit;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnExit(TNotifyEvent Value)
    {
      base.OnExit = Value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public TKeyEvent get_OnKeyDown()
    {
      return base.OnKeyDown;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnKeyDown(TKeyEvent Value)
    {
      base.OnKeyDown = Value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public TKeyPressEvent get_OnKeyPress()
    {
      return base.OnKeyPress;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnKeyPress(TKeyPressEvent Value)
    {
      base.OnKeyPress = Value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public TKeyEvent get_OnKeyUp()
    {
      return base.OnKeyUp;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnKeyUp(TKeyEvent Value)
    {
      base.OnKeyUp = Value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public TMouseActivateEvent get_OnMouseActivate()
    {
      return base.OnMouseActivate;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnMouseActivate(TMouseActivateEvent Value)
    {
      base.OnMouseActivate = Value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public TMouseEvent get_OnMouseDown()
    {
      return base.OnMouseDown;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnMouseDown(TMouseEvent Value)
    {
      base.OnMouseDown = Value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public TNotifyEvent get_OnMouseEnter()
    {
      return base.OnMouseEnter;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnMouseEnter(TNotifyEvent Value)
    {
      base.OnMouseEnter = Value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public TNotifyEvent get_OnMouseLeave()
    {
      return base.OnMouseLeave;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnMouseLeave(TNotifyEvent Value)
    {
      base.OnMouseLeave = Value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public TMouseMoveEvent get_OnMouseMove()
    {
      return base.OnMouseMove;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnMouseMove(TMouseMoveEvent Value)
    {
      base.OnMouseMove = Value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public TMouseEvent get_OnMouseUp()
    {
      return base.OnMouseUp;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnMouseUp(TMouseEvent Value)
    {
      base.OnMouseUp = Value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public TStartDockEvent get_OnStartDock()
    {
      return base.OnStartDock;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnStartDock(TStartDockEvent Value)
    {
      base.OnStartDock = Value;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public TStartDragEvent get_OnStartDrag()
    {
      return base.OnStartDrag;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnStartDrag(TStartDragEvent Value)
    {
      base.OnStartDrag = Value;
    }
  }
  [Borland.Delphi.TUnitName("Borland.Vcl.DBCtrls")]
  public partial class TPaintControl : IDisposable
  {
    /// <summary>
    /// Control whose Perform receives the messages that WndProc forwards.
    /// </summary>
    internal TWinControl FOwner;
    /// <summary>
    /// Window class name given by the owner, such as "BUTTON" from TDBCheckBox. It is used whenever
    /// the handle is built.
    /// </summary>
    internal string FClassName;
    /// <summary>
    /// Stays null until GetHandle runs, and is null again after DestroyHandle.
    /// </summary>
    internal THwndWrapper FHandle;
    internal IntPtr FDefWindowProc;
    /// <summary>
    /// Passed to THwndWrapper when the window is built. Changing it through SetCtl3DButton discards
    /// the current window.
    /// </summary>
    internal bool FCtl3dButton;
    protected internal bool Disposed_;
    /// <summary>
    /// The handle is dropped before the flag changes, so the next GetHandle builds the window with
    /// the new setting.
    /// </summary>
    internal void SetCtl3DButton(bool Value)
    {
      this.DestroyHandle();
      this.FCtl3dButton = Value;
    }
    internal void WndProc(ref TMessage Message)
    {
      // Messages numbered 48434 through 48440 are handed to the owner control through Perform, and
      // its result is returned. All other messages go to the window procedure held in
      // FDefWindowProc.
      if ((Message.Msg >= 48434) && (Message.Msg <= 48440))
        Message.Result = this.FOwner.Perform((uint)Message.Msg, Message.WParam, Message.LParam);
      else
        Message.Result = Units.Windows.CallWindowProc(this.FDefWindowProc, this.FHandle.Handle, (uint)Message.Msg, Message.WParam, Message.LParam);
    }
    /// <summary>
    /// The paint window is made when first asked for, and made again after DestroyHandle.
    /// </summary>
    internal IntPtr GetHandle()
    {
      if (this.FHandle == null)
        this.FHandle = new THwndWrapper(this.FClassName, this.FCtl3dButton);
      return this.FHandle.Handle;
    }
    /// <summary>
    /// Frees the wrapper and clears the reference, so the next Handle read creates a new window. It
    /// does nothing when no handle exists.
    /// </summary>
    internal void DestroyHandle()
    {
      if (this.FHandle != null)
      {
        this.FHandle.Free();
        this.FHandle = null;
      }
    }
    /// <summary>
    /// Class reference for TPaintControl that holds its type handle. The static class methods below
    /// take it as Self.
    /// </summary>
    public class PaintControlClassRef : ClassMetaType
    {
      public PaintControlClassRef()
      {
        this.FInstanceTypeHandle = typeof(TPaintControl).TypeHandle;
      }
    }
    public TPaintControl(TWinControl AOwner, string ClassName)
    {
      this.FOwner = AOwner;
      this.FClassName = ClassName;
    }
    /// <summary>
    /// Releases the window at most once; later calls find Disposed_ set and do nothing.
    /// </summary>
    public virtual void Dispose()
    {
      if (!this.Disposed_)
      {
        this.DestroyHandle();
        this.Disposed_ = true;
      }
    }
    ///<exclude/>
    [System.ComponentModel.Browsable(false)]
    public bool Ctl3DButton
    {
      get
      {
        return this.FCtl3dButton;
      }
      set
      {
        this.SetCtl3DButton(value);
      }
    }
    ///<exclude/>
    [Borland.Delphi.THandle]
    [System.ComponentModel.Browsable(false)]
    public IntPtr Handle
    {
      [return: Borland.Delphi.THandle]
      get
      {
        return this.GetHandle();
      }
    }

    /// <summary>
    /// Free and the TObject-style members below delegate to TObjectHelper, passing this instance or
    /// the class reference.
    /// </summary>
    public void Free()
    {
      TObjectHelper.Free(this);
    }
    [return: Borland.Delphi.TAliasType(typeof(ClassMetaType))]
    public ClassMetaType ClassType()
    {
      return TObjectHelper.ClassType(this);
    }
    [Borland.Delphi.TMethod(4u)]
    public static String ClassName(PaintControlClassRef Self)
    {
      return TObjectHelper.ClassName(Self);
    }
    [Borland.Delphi.TMethod(4u)]
    public static Boolean ClassNameIs(PaintControlClassRef Self, String Name)
    {
      return TObjectHelper.ClassNameIs(Self, Name);
    }
    [Borland.Delphi.TMethod(4u)]
    [return: Borland.Delphi.TAliasType(typeof(ClassMetaType))]
    public static ClassMetaType ClassParent(PaintControlClassRef Self)
    {
      return TObjectHelper.ClassParent(Self);
    }
    [Borland.Delphi.TMethod(4u)]
    public static Type ClassInfo(PaintControlClassRef Self)
    {
      return TObjectHelper.ClassInfo(Self);
    }
    [Borland.Delphi.TMethod(4u)]
    public static Boolean InheritsFrom(PaintControlClassRef Self, ClassMetaType AClass)
    {
      return TObjectHelper.InheritsFrom(Self, AClass);
    }
    [Borland.Delphi.TMethod(4u)]
    public static System.Reflection.MemberInfo MethodAddress(PaintControlClassRef Self, String AName)
    {
      return TObjectHelper.MethodAddress(Self, AName);
    }
    [Borland.Delphi.TMethod(4u)]
    public static String MethodName(PaintControlClassRef Self, System.Reflection.MemberInfo ACode)
    {
      return TObjectHelper.MethodName(Self, ACode);
    }
    public Object FieldAddress(String AName)
    {
      return TObjectHelper.FieldAddress(this, AName);
    }
    public void Dispatch(ref Object Message)
    {
      TObjectHelper.Dispatch(this, ref Message);
    }

  }
}
