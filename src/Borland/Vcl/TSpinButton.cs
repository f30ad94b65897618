/*
 * Provides a windowed control made of two auto-repeating speed buttons stacked vertically, and
 * turns their clicks into separate up and down notifications. Clicks from either child reach
 * BtnClick, which raises OnUpClick for the upper button and OnDownClick otherwise. SetBounds,
 * WMSize and Loaded all pass sizes through AdjustSize, which enforces a minimum width and lays out
 * the two children. FFocusedButton is shared by the mouse, keyboard and focus-message handlers: it
 * marks which child draws the focus rectangle and which one the Space key clicks.
 */
namespace Borland.Vcl
{
    using global::System;
    using global::System.ComponentModel;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using global::Borland.Delphi;
    using global::Borland.Vcl;

    [TUnitName("Borland.Vcl.Spin")]
    public class TSpinButton : Borland.Vcl.TWinControl
    {
		internal Borland.Vcl.TTimerSpeedButton FUpButton;
		internal Borland.Vcl.TTimerSpeedButton FDownButton;
		/// <summary>
		/// Child that shows the focus rectangle while this control has focus and that Space clicks;
		/// it starts as the up button and only SetFocusBtn moves it.
		/// </summary>
		internal Borland.Vcl.TTimerSpeedButton FFocusedButton;
		/// <summary>
		/// Optional control that takes keyboard focus when a child is pressed; Notification clears
		/// it when that component is removed.
		/// </summary>
		internal Borland.Vcl.TWinControl FFocusControl;
		internal Borland.Vcl.TNotifyEvent FOnUpClick;
		internal Borland.Vcl.TNotifyEvent FOnDownClick;
		/// <summary>
		/// Routes the new button's click and mouse-down to this control's handlers, turns on
		/// auto-repeat through tbAllowTimer and parents the button here. Position and size are left
		/// to AdjustSize.
		/// </summary>
		internal Borland.Vcl.TTimerSpeedButton CreateButton()
		{
			Borland.Vcl.TTimerSpeedButton Button = new Borland.Vcl.TTimerSpeedButton(this);
			Button.OnClick = new Borland.Vcl.TNotifyEvent(BtnClick);
			Button.OnMouseDown = new Borland.Vcl.TMouseEvent(BtnMouseDown);
			Button.Visible = true;
			Button.Enabled = true;
			Button.TimeBtnState = Borland.Vcl.TTimeBtnState.tbAllowTimer;
			Button.Parent = this;
			return Button;
		}
		internal Borland.Vcl.TBitmap GetUpGlyph()
		{
			return FUpButton.Glyph;
		}
		internal Borland.Vcl.TBitmap GetDownGlyph()
		{
			return FDownButton.Glyph;
		}
		/// <summary>
		/// A non-null bitmap is handed to the button as is, and NumGlyphs is left alone. Null
		/// instead loads the built-in up-arrow resource into the button's existing bitmap, resets
		/// NumGlyphs to 1 and repaints, which is how the constructor gives a new control its
		/// default arrow.
		/// </summary>
		internal void SetUpGlyph(Borland.Vcl.TBitmap Value)
		{
			if (Value != null)
			{
				FUpButton.Glyph = Value;
			}
			else
			{
				FUpButton.Glyph.LoadFromResourceName("spinup", "Borland.Vcl.Spin", System.Reflection.Assembly.GetExecutingAssembly(), null);
				FUpButton.NumGlyphs = 1;
				FUpButton.Invalidate();
			}
		}
		/// <summary>
		/// Follows the same rules as SetUpGlyph, for the lower button and its down-arrow resource.
		/// </summary>
		internal void SetDownGlyph(Borland.Vcl.TBitmap Value)
		{
			if (Value != null)
			{
				FDownButton.Glyph = Value;
			}
			else
			{
				FDownButton.Glyph.LoadFromResourceName("spindown", "Borland.Vcl.Spin", System.Reflection.Assembly.GetExecutingAssembly(), null);
				FDownButton.NumGlyphs = 1;
				FDownButton.Invalidate();
			}
		}
		internal Borland.Vcl.TNumGlyphs GetUpNumGlyphs()
		{
			return FUpButton.NumGlyphs;
		}
		internal Borland.Vcl.TNumGlyphs GetDownNumGlyphs()
		{
			return FDownButton.NumGlyphs;
		}
		internal void SetUpNumGlyphs(Borland.Vcl.TNumGlyphs Value)
		{
			FUpButton.NumGlyphs = Value;
		}
		internal void SetDownNumGlyphs(Borland.Vcl.TNumGlyphs Value)
		{
			FDownButton.NumGlyphs = Value;
		}
		/// <summary>
		/// Any sender other than the up button counts as the down button. The handler receives this
		/// spin button as sender, not the child, and with no handler set the click does nothing.
		/// </summary>
		internal void BtnClick(System.Object Sender)
		{
			if (object.Equals(Sender, FUpButton))
			{
				if (FOnUpClick != null)
				{
					FOnUpClick(this);
				}
			}
			else if (FOnDownClick != null)
			{
				FOnDownClick(this);
			}
		}
		/// <summary>
		/// Only the left button acts. The pressed child becomes the focused child first. Keyboard
		/// focus then goes to FocusControl when it is set, is a tab stop, can focus and lacks
		/// focus. If that test fails, the spin button takes focus itself when it is a tab stop,
		/// lacks focus and can focus.
		/// </summary>
		internal void BtnMouseDown(
            System.Object Sender,
            Borland.Vcl.TMouseButton Button,
            Borland.Vcl.TShiftState Shift,
            System.Int32 X,
            System.Int32 Y)
		{
			if (Button == Borland.Vcl.TMouseButton.mbLeft)
			{
				SetFocusBtn(Sender as Borland.Vcl.TTimerSpeedButton);
				if (FFocusControl != null && FFocusControl.TabStop && FFocusControl.CanFocus()
					&& Borland.Vcl.Units.Windows.GetFocus() != FFocusControl.Handle)
				{
					FFocusControl.SetFocus();
				}
				else if (TabStop && Borland.Vcl.Units.Windows.GetFocus() != Handle && CanFocus())
				{
					SetFocus();
				}
			}
		}
		/// <summary>
		/// Does nothing unless this control is a tab stop, can focus and Btn differs from the
		/// current child. The old child loses the focus-rectangle flag. The new one gets it only if
		/// this window holds focus; otherwise WMSetFocus adds it later. Invalidate repaints the
		/// whole control, so both children redraw.
		/// </summary>
		internal void SetFocusBtn(Borland.Vcl.TTimerSpeedButton Btn)
		{
			if (TabStop && CanFocus() && !object.Equals(Btn, FFocusedButton))
			{
				FFocusedButton.TimeBtnState = FFocusedButton.TimeBtnState & ~Borland.Vcl.TTimeBtnState.tbFocusRect;
				FFocusedButton = Btn;
				if (Borland.Vcl.Units.Windows.GetFocus() == Handle)
				{
					FFocusedButton.TimeBtnState = FFocusedButton.TimeBtnState | Borland.Vcl.TTimeBtnState.tbFocusRect;
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Only W can change, because H is read but never written. The method is skipped before the
		/// up button exists and while loading; Loaded repeats the work. Example, W=20 and H=25: the
		/// up button gets (0,0,20,12). The down button starts at 12-1=11 with height 25-12+1=14, so
		/// the two overlap by one pixel and end at 25. A width of 10 becomes 15.
		/// </summary>
		internal void AdjustSize(ref System.Int32 W, ref System.Int32 H)
		{
			if (FUpButton != null
				&& (TComponentHelper.get_ComponentState(this) & Borland.Vcl.TComponentState.csLoading) == 0)
			{
				if (W < 15)
				{
					W = 15;
				}
				FUpButton.SetBounds(0, 0, W, H / 2);
				FDownButton.SetBounds(0, FUpButton.Height - 1, W, H - FUpButton.Height + 1);
			}
		}
		[MessageMethod(Borland.Vcl.Units.Messages.WM_SIZE)]
		public virtual void WMSize(
            ref Borland.Vcl.TWMSize Message)
		{
			base.WMSize(ref Message);
			int W = Width;
			int H = Height;
			// Here AdjustSize mainly re-lays out the children for the new size; the bounds are
			// reset only when it widened the control.
			AdjustSize(ref W, ref H);
			if (W != Width || H != Height)
			{
				// Calling the inherited SetBounds applies the width without a second pass through
				// this class's override.
				base.SetBounds(Left, Top, W, H);
			}
			Message.Result = IntPtr.Zero;
		}
		[MessageMethod(Borland.Vcl.Units.Messages.WM_SETFOCUS)]
		public virtual void WMSetFocus(
            ref Borland.Vcl.TWMSetFocus Message)
		{
			// Setting tbFocusRect makes the child's Paint draw a focus rectangle, and Invalidate
			// repaints just that child.
			FFocusedButton.TimeBtnState = FFocusedButton.TimeBtnState | Borland.Vcl.TTimeBtnState.tbFocusRect;
			FFocusedButton.Invalidate();
		}
		[MessageMethod(Borland.Vcl.Units.Messages.WM_KILLFOCUS)]
		public virtual void WMKillFocus(
            ref Borland.Vcl.TWMKillFocus Message)
		{
			// Clears the flag set in WMSetFocus, so the rectangle disappears when focus leaves.
			FFocusedButton.TimeBtnState = FFocusedButton.TimeBtnState & ~Borland.Vcl.TTimeBtnState.tbFocusRect;
			FFocusedButton.Invalidate();
		}
		[MessageMethod(Borland.Vcl.Units.Messages.WM_GETDLGCODE)]
		public virtual void WMGetDlgCode(
            ref Borland.Vcl.TWMNoParams Message)
		{
			// Asks the dialog manager to pass arrow keys to this control, so KeyDown receives
			// VK_UP and VK_DOWN instead of focus moving between controls.
			Message.Result = new IntPtr(Borland.Vcl.Units.Windows.DLGC_WANTARROWS);
		}
		protected internal override void Loaded()
		{
			base.Loaded();
			// AdjustSize is skipped while csLoading is set, so the streamed bounds are checked and
			// the children laid out here once loading ends.
			int W = Width;
			int H = Height;
			AdjustSize(ref W, ref H);
			if (W != Width || H != Height)
			{
				base.SetBounds(Left, Top, W, H);
			}
		}
		protected internal override void KeyDown(
            ref System.UInt16 Key,
            Borland.Vcl.TShiftState Shift)
		{
			// Up and Down move the focus mark to the matching child (when SetFocusBtn allows) and
			// click it, so a later Space repeats that direction. Space clicks whichever child is
			// marked. Other keys are ignored, and Key is left unchanged.
			switch (Key)
			{
				case Borland.Vcl.Units.Windows.VK_UP:
					SetFocusBtn(FUpButton);
					FUpButton.Click();
					break;
				case Borland.Vcl.Units.Windows.VK_DOWN:
					SetFocusBtn(FDownButton);
					FDownButton.Click();
					break;
				case Borland.Vcl.Units.Windows.VK_SPACE:
					FFocusedButton.Click();
					break;
			}
		}
		protected internal override void Notification(
            System.ComponentModel.Component AComponent,
            Borland.Vcl.TOperation Operation)
		{
			base.Notification(AComponent, Operation);
			// Dropping the reference keeps BtnMouseDown from trying to focus a control that has
			// been removed.
			if (Operation == Borland.Vcl.TOperation.opRemove && object.Equals(AComponent, FFocusControl))
			{
				FFocusControl = null;
			}
		}
		public TSpinButton(System.ComponentModel.Component AOwner) : base(AOwner)
		{
			// Clears csAcceptsControls and csSetCaption, then adds csFramed and csOpaque. With
			// themes enabled, the frame flag is removed again.
			ControlStyle = ControlStyle & ~(Borland.Vcl.TControlStyle.csAcceptsControls | Borland.Vcl.TControlStyle.csSetCaption)
				| Borland.Vcl.TControlStyle.csFramed | Borland.Vcl.TControlStyle.csOpaque;
			if (Borland.Vcl.Units.Themes.ThemeServices().ThemesEnabled)
			{
				ControlStyle &= ~Borland.Vcl.TControlStyle.csFramed;
			}
			// The buttons must exist before the next lines run. Assigning null to the glyphs loads
			// the default arrows, and setting Width and Height goes through SetBounds and
			// AdjustSize, which position both buttons.
			FUpButton = CreateButton();
			FDownButton = CreateButton();
			UpGlyph = null;
			DownGlyph = null;
			Width = 20;
			Height = 25;
			// SetFocusBtn, the Space key, WMSetFocus and WMKillFocus all dereference this field,
			// so focus handling starts on the up button.
			FFocusedButton = FUpButton;
		}
		/// <summary>
		/// Every bounds request goes through AdjustSize. A width below 15 is raised to 15, the
		/// height is kept as requested, and the children follow it.
		/// </summary>
		public override void SetBounds(
            System.Int32 ALeft,
            System.Int32 ATop,
            System.Int32 AWidth,
            System.Int32 AHeight)
		{
			int W = AWidth;
			int H = AHeight;
			AdjustSize(ref W, ref H);
			base.SetBounds(ALeft, ATop, W, H);
		}
		/// <summary>
		/// Most members from here on republish inherited properties and events by forwarding to the
		/// base class. The glyph, glyph-count and FocusControl properties and the two click events
		/// act on this class's own children and fields instead.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(0)]
		public Borland.Vcl.TAlign Align
		{
			get { return base.Align; }
			set { base.Align = value; }
		}
		[SpecialName]
		public new Borland.Vcl.TAnchors get_Anchors()
		{
			return base.Anchors;
		}
		[SpecialName]
		public new void set_Anchors(Borland.Vcl.TAnchors Value)
		{
			base.Anchors = Value;
		}
		public new System.Boolean stored_Anchors()
		{
			return base.stored_Anchors();
		}
		[Browsable(true)]
		public new Borland.Vcl.TSizeConstraints Constraints
		{
			[param: In]
			set { base.Constraints = value; }
			get { return base.Constraints; }
		}
		[SpecialName]
		public new System.Boolean get_Ctl3D()
		{
			return base.Ctl3D;
		}
		[SpecialName]
		public new void set_Ctl3D(System.Boolean Value)
		{
			base.Ctl3D = Value;
		}
		public new System.Boolean stored_Ctl3D()
		{
			return base.stored_Ctl3D();
		}
		[Browsable(true)]
		public Borland.Vcl.TBitmap DownGlyph
		{
			get { return GetDownGlyph(); }
			set { SetDownGlyph(value); }
		}
		[Browsable(true)]
		[DefaultValue(1)]
		public Borland.Vcl.TNumGlyphs DownNumGlyphs
		{
			get { return GetDownNumGlyphs(); }
			set { SetDownNumGlyphs(value); }
		}
		[Browsable(true)]
		[DefaultValue(-12)]
		public new Borland.Vcl.TCursor DragCursor
		{
			get { return base.DragCursor; }
			set { base.DragCursor = value; }
		}
		[Browsable(true)]
		[DefaultValue(0)]
		public new Borland.Vcl.TDragKind DragKind
		{
			get { return base.DragKind; }
			set { base.DragKind = value; }
		}
		[Browsable(true)]
		[DefaultValue(0)]
		public new Borland.Vcl.TDragMode DragMode
		{
			get { return base.DragMode; }
			set { base.DragMode = value; }
		}
		[SpecialName]
		public new System.Boolean get_Enabled()
		{
			return base.Enabled;
		}
		[SpecialName]
		public new void set_Enabled(System.Boolean Value)
		{
			base.Enabled = Value;
		}
		public new System.Boolean stored_Enabled()
		{
			return base.stored_Enabled();
		}
		[Browsable(true)]
		public Borland.Vcl.TWinControl FocusControl
		{
			get { return FFocusControl; }
			set { FFocusControl = value; }
		}
		[Browsable(true)]
		[DefaultValue(-1)]
		public new System.Boolean ParentCtl3D
		{
			get { return base.ParentCtl3D; }
			set { base.ParentCtl3D = value; }
		}
		[Browsable(true)]
		[DefaultValue(-1)]
		public new System.Boolean ParentShowHint
		{
			get { return base.ParentShowHint; }
			set { base.ParentShowHint = value; }
		}
		[Browsable(true)]
		public new Borland.Vcl.TPopupMenu PopupMenu
		{
			get { return base.PopupMenu; }
			set { base.PopupMenu = value; }
		}
		[SpecialName]
		public new System.Boolean get_ShowHint()
		{
			return base.ShowHint;
		}
		[SpecialName]
		public new void set_ShowHint(System.Boolean Value)
		{
			base.ShowHint = Value;
		}
		public new System.Boolean stored_ShowHint()
		{
			return base.stored_ShowHint();
		}
		[Browsable(true)]
		[DefaultValue(-1)]
		public new Borland.Vcl.TTabOrder TabOrder
		{
			get { return base.TabOrder; }
			set { base.TabOrder = value; }
		}
		[Browsable(true)]
		[DefaultValue(0)]
		public new System.Boolean TabStop
		{
			get { return base.TabStop; }
			set { base.TabStop = value; }
		}
		[Browsable(true)]
		public Borland.Vcl.TBitmap UpGlyph
		{
			get { return GetUpGlyph(); }
			set { SetUpGlyph(value); }
		}
		[Browsable(true)]
		[DefaultValue(1)]
		public Borland.Vcl.TNumGlyphs UpNumGlyphs
		{
			get { return GetUpNumGlyphs(); }
			set { SetUpNumGlyphs(value); }
		}
		[SpecialName]
		public new System.Boolean get_Visible()
		{
			return base.Visible;
		}
		[SpecialName]
		public new void set_Visible(System.Boolean Value)
		{
			base.Visible = Value;
		}
		public new System.Boolean stored_Visible()
		{
			return base.stored_Visible();
		}
		/// <summary>
		/// MethodImplOptions.Synchronized makes each call hold a lock on this instance while it
		/// reads or writes the handler field.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public Borland.Vcl.TNotifyEvent get_OnDownClick()
		{
			return FOnDownClick;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnDownClick(Borland.Vcl.TNotifyEvent Value)
		{
			FOnDownClick = Value;
		}
		/// <summary>
		/// Only one handler is kept: add replaces whatever was stored, and remove clears it
		/// whichever handler is passed.
		/// </summary>
		public event Borland.Vcl.TNotifyEvent OnDownClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnDownClick(value); }
			remove { set_OnDownClick(null); }
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TDragDropEvent get_OnDragDrop()
		{
			return base.OnDragDrop;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnDragDrop(Borland.Vcl.TDragDropEvent Value)
		{
			base.OnDragDrop = Value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TDragOverEvent get_OnDragOver()
		{
			return base.OnDragOver;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnDragOver(Borland.Vcl.TDragOverEvent Value)
		{
			base.OnDragOver = Value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TEndDragEvent get_OnEndDock()
		{
			return base.OnEndDock;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnEndDock(Borland.Vcl.TEndDragEvent Value)
		{
			base.OnEndDock = Value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TEndDragEvent get_OnEndDrag()
		{
			return base.OnEndDrag;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnEndDrag(Borland.Vcl.TEndDragEvent Value)
		{
			base.OnEndDrag = Value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TNotifyEvent get_OnEnter()
		{
			return base.OnEnter;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnEnter(Borland.Vcl.TNotifyEvent Value)
		{
			base.OnEnter = Value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TNotifyEvent get_OnExit()
		{
			return base.OnExit;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnExit(Borland.Vcl.TNotifyEvent Value)
		{
			base.OnExit = Value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TStartDockEvent get_OnStartDock()
		{
			return base.OnStartDock;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnStartDock(Borland.Vcl.TStartDockEvent Value)
		{
			base.OnStartDock = Value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new Borland.Vcl.TStartDragEvent get_OnStartDrag()
		{
			return base.OnStartDrag;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public new void set_OnStartDrag(Borland.Vcl.TStartDragEvent Value)
		{
			base.OnStartDrag = Value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public Borland.Vcl.TNotifyEvent get_OnUpClick()
		{
			return FOnUpClick;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnUpClick(Borland.Vcl.TNotifyEvent Value)
		{
			FOnUpClick = Value;
		}
		/// <summary>
		/// Keeps the same single-handler rule as OnDownClick.
		/// </summary>
		public event Borland.Vcl.TNotifyEvent OnUpClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { set_OnUpClick(value); }
			remove { set_OnUpClick(null); }
		}
    
    }
}
