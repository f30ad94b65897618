// Stand-in for VCL.NET's Controls unit (Borland.Vcl.Controls) over Windows Forms, by composition:
// each TControl is a System.ComponentModel.Component that owns one System.Windows.Forms control,
// made when first needed; a TWinControl's child controls are its native control's children;
// TCustomControl and TGraphicControl paint through a TCanvas over the native control's Graphics
// (their Paint is called from the native paint). Mouse, key, focus and size events of the native
// control reach the VCL methods (MouseDown, Click, KeyDown, message methods, ...); a message sent
// with Perform goes through WndProc to the message method for it. TImageList holds the images of a
// control, drawn by index. Called members only.
namespace Borland.Vcl
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.ComponentModel;
	using global::System.Drawing;
	using global::System.Reflection;
	using global::System.Windows.Forms;
	using Borland.Delphi;

	public enum TAlign : byte { alNone, alTop, alBottom, alLeft, alRight, alClient }
	[Flags] public enum TAnchors : byte { akLeft = 1, akTop = 2, akRight = 4, akBottom = 8 }
	public enum TMouseButton : byte { mbLeft, mbRight, mbMiddle }
	[Flags] public enum TShiftState : byte { ssShift = 1, ssAlt = 2, ssCtrl = 4, ssLeft = 8, ssRight = 16, ssMiddle = 32, ssDouble = 64 }
	public enum TCursor : short { crSQLWait = -17, crDrag = -12, crHourGlass = -11, crDefault = 0 }
	public enum TDragMode : byte { dmManual }
	public enum TDragKind : byte { dkDrag, dkDock }
	public enum TDragState : byte { }
	public enum TMouseActivate : byte { }
	[Flags] public enum TControlStyle : int { csAcceptsControls = 1, csFramed = 16, csSetCaption = 32, csOpaque = 64, csReplicatable = 128 }
	/// <summary>csPaintCopy: the control is being painted as a picture of another record (in a grid of controls).</summary>
	[Flags] public enum TControlState : int { csPaintCopy = 1 }
	public enum TImeMode : byte { imDontCare }
	public enum TBorderStyle : byte { bsNone, bsSingle }
	/// <summary>A tab position, -1 when the control is not in the tab order yet.</summary>
	public enum TTabOrder : short { }

	/// <summary>A modal result: mrNone .. mrYes as Windows' dialog results, or a program's own value.</summary>
	public enum TModalResult : int { mrNone = 0, mrOk = 1, mrCancel = 2, mrYes = 6 }

	public class TDragObject : MarshalByRefObject { }
	public class TDragDockObject : TDragObject { }

	public delegate void TMouseEvent(object Sender, TMouseButton Button, TShiftState Shift, int X, int Y);
	public delegate void TMouseMoveEvent(object Sender, TShiftState Shift, int X, int Y);
	public delegate void TMouseWheelEvent(object Sender, TShiftState Shift, int WheelDelta, TPoint MousePos, ref bool Handled);
	public delegate void TMouseWheelUpDownEvent(object Sender, TShiftState Shift, TPoint MousePos, ref bool Handled);
	public delegate void TKeyEvent(object Sender, ref ushort Key, TShiftState Shift);
	public delegate void TKeyPressEvent(object Sender, ref char Key);
	public delegate void TMouseActivateEvent(object Sender, TMouseButton Button, TShiftState Shift, int X, int Y, int HitTest, ref TMouseActivate MouseActivate);
	public delegate void TDragDropEvent(object Sender, object Source, int X, int Y);
	public delegate void TDragOverEvent(object Sender, object Source, int X, int Y, TDragState State, ref bool Accept);
	public delegate void TEndDragEvent(object Sender, object Target, int X, int Y);
	public delegate void TStartDockEvent(object Sender, ref TDragDockObject DragObject);
	public delegate void TStartDragEvent(object Sender, ref TDragObject DragObject);
	public delegate void TContextPopupEvent(object Sender, TPoint MousePos, ref bool Handled);
	public delegate void TCanResizeEvent(object Sender, ref int NewWidth, ref int NewHeight, ref bool Resize);
	public delegate void TDockDropEvent(object Sender, TDragDockObject Source, int X, int Y);
	public delegate void TDockOverEvent(object Sender, TDragDockObject Source, int X, int Y, TDragState State, ref bool Accept);
	public delegate void TGetSiteInfoEvent(object Sender, TControl DockClient, ref TRect InfluenceRect, TPoint MousePos, ref bool CanDock);
	public delegate void TUnDockEvent(object Sender, TControl Client, TWinControl NewTarget, ref bool Allow);
	public delegate void TAlignPositionEvent(TWinControl Sender, TControl Control, ref int NewLeft, ref int NewTop, ref int NewWidth, ref int NewHeight, ref TRect AlignRect, TAlignInfo AlignInfo);
	public delegate bool TAlignInsertBeforeEvent(TWinControl Sender, TControl C1, TControl C2);

	public struct TAlignInfo { }

	public enum TBiDiMode : byte { bdLeftToRight, bdRightToLeft }

	/// <summary>The smallest and largest size a control may take (0 = no limit).</summary>
	public class TSizeConstraints : MarshalByRefObject
	{
		private readonly TControl FControl;
		private int FMinWidth, FMinHeight, FMaxWidth, FMaxHeight;
		public TSizeConstraints(TControl Control) { FControl = Control; }
		public int MinWidth { get { return FMinWidth; } set { FMinWidth = value; Apply(); } }
		public int MinHeight { get { return FMinHeight; } set { FMinHeight = value; Apply(); } }
		public int MaxWidth { get { return FMaxWidth; } set { FMaxWidth = value; Apply(); } }
		public int MaxHeight { get { return FMaxHeight; } set { FMaxHeight = value; Apply(); } }

		private void Apply()
		{
			FControl.NativeControl.MinimumSize = new Size(FMinWidth, FMinHeight);
			FControl.NativeControl.MaximumSize = new Size(FMaxWidth, FMaxHeight);
		}
	}

	/// <summary>The space kept free around a control; tells its owner when it changes.</summary>
	public class TMargins : MarshalByRefObject
	{
		private int FLeft = 3, FTop = 3, FRight = 3, FBottom = 3;
		public TNotifyEvent OnChange;
		public int Left { get { return FLeft; } set { FLeft = value; Changed(); } }
		public int Top { get { return FTop; } set { FTop = value; Changed(); } }
		public int Right { get { return FRight; } set { FRight = value; Changed(); } }
		public int Bottom { get { return FBottom; } set { FBottom = value; Changed(); } }
		private void Changed() { if (OnChange != null) OnChange(this); }
	}

	/// <summary>The native control of a TControl that paints itself and passes its messages on.</summary>
	public class TNativeControl : Control
	{
		internal readonly TControl FOwner;

		public TNativeControl(TControl AOwner)
		{
			FOwner = AOwner;
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			FOwner.PaintWindow(e.Graphics);
		}

		/// <summary>Arrow keys reach KeyDown, as for a control that asks for them.</summary>
		protected override bool IsInputKey(Keys keyData)
		{
			Keys K = keyData & Keys.KeyCode;
			return K == Keys.Up || K == Keys.Down || K == Keys.Left || K == Keys.Right || base.IsInputKey(keyData);
		}
	}

	/// <summary>What a control tells of itself to others: its popup menu.</summary>
	public interface IControl { TPopupMenu GetPopupMenu(); }

	public class TControl : Component, IComponentDesign, IPersistent, IControl
	{
		protected internal bool Disposed_;
		private Control FNative;
		internal TWinControl FParent;
		private readonly TFont FFont = new TFont();
		private TColor FColor = TColor.clBtnFace;
		private bool FParentColor = true, FParentFont = true, FParentShowHint = true, FShowHint;
		internal bool FVisible = true;
		private bool FEnabled = true;
		private string FHint = "";
		private TAlign FAlign;
		private TAnchors FAnchors = TAnchors.akLeft | TAnchors.akTop;
		private TSizeConstraints FConstraints;
		private TMargins FMargins;
		private TPopupMenu FPopupMenu;
		private TCursor FCursor;
		private bool FParentBiDiMode = true;
		private static ToolTip FToolTip;

		public TControlStyle ControlStyle { get; set; }
		public TBasicAction Action { get; set; }
		public TCursor DragCursor { get; set; }
		public TDragKind DragKind { get; set; }
		public TDragMode DragMode { get; set; }

		public TNotifyEvent OnClick { get; set; }
		public TNotifyEvent OnDblClick { get; set; }
		public TNotifyEvent OnResize { get; set; }
		public TNotifyEvent OnMouseEnter { get; set; }
		public TNotifyEvent OnMouseLeave { get; set; }
		public TMouseEvent OnMouseDown { get; set; }
		public TMouseEvent OnMouseUp { get; set; }
		public TMouseMoveEvent OnMouseMove { get; set; }
		public TMouseActivateEvent OnMouseActivate { get; set; }
		public TContextPopupEvent OnContextPopup { get; set; }
		public TDragDropEvent OnDragDrop { get; set; }
		public TDragOverEvent OnDragOver { get; set; }
		public TEndDragEvent OnEndDock { get; set; }
		public TEndDragEvent OnEndDrag { get; set; }
		public TStartDockEvent OnStartDock { get; set; }
		public TStartDragEvent OnStartDrag { get; set; }
		public TCanResizeEvent OnCanResize { get; set; }
		public TMouseWheelEvent OnMouseWheel { get; set; }
		public TMouseWheelUpDownEvent OnMouseWheelDown { get; set; }
		public TMouseWheelUpDownEvent OnMouseWheelUp { get; set; }
		public TControlState ControlState { get; set; }
		/// <summary>The help topic of the control; this stand-in shows no help.</summary>
		public int HelpContext { get; set; }

		public TControl(Component AOwner)
		{
			TComponentHelper.Create(this, AOwner);
			DragCursor = TCursor.crDrag;
			FFont.OnChange = FontChanged;
		}

		// ---- the native control ----

		/// <summary>Makes the native control of this class (a self-painted control unless the class says otherwise).</summary>
		protected internal virtual Control CreateNative() { return new TNativeControl(this); }

		/// <summary>The native control, made when first needed.</summary>
		public Control NativeControl
		{
			get
			{
				if (FNative == null)
				{
					FNative = CreateNative();
					FNative.Tag = this;
					FNative.Visible = FVisible && !(this is TCustomForm);
					HookNative(FNative);
				}
				return FNative;
			}
		}

		internal bool NativeMade { get { return FNative != null; } }

		protected internal virtual void HookNative(Control N)
		{
			N.MouseDown += (S, E) => MouseDown(ButtonOf(E.Button), ShiftOf(E.Button), E.X, E.Y);
			N.MouseUp += (S, E) => MouseUp(ButtonOf(E.Button), ShiftOf(E.Button), E.X, E.Y);
			N.MouseMove += (S, E) => MouseMove(ShiftOf(E.Button), E.X, E.Y);
			N.MouseEnter += (S, E) => { if (OnMouseEnter != null) OnMouseEnter(this); };
			N.MouseLeave += (S, E) => { if (OnMouseLeave != null) OnMouseLeave(this); };
			N.Click += (S, E) => NativeClick();
			N.DoubleClick += (S, E) => DblClick();
			N.Resize += (S, E) => Resize();
			N.MouseWheel += (S, E) => DoMouseWheel(ShiftOf(E.Button), E.Delta, new TPoint(E.X, E.Y));
			if (!FParentFont) ApplyFont();
		}

		/// <summary>The control a native control stands for (its Tag), or nil.</summary>
		internal static TControl FromNative(Control N) { return N == null ? null : N.Tag as TControl; }

		private static TMouseButton ButtonOf(MouseButtons B)
		{
			return B == MouseButtons.Right ? TMouseButton.mbRight : B == MouseButtons.Middle ? TMouseButton.mbMiddle : TMouseButton.mbLeft;
		}

		internal static TShiftState ShiftOf(MouseButtons B)
		{
			TShiftState S = 0;
			Keys K = Control.ModifierKeys;
			if ((K & Keys.Shift) != 0) S |= TShiftState.ssShift;
			if ((K & Keys.Alt) != 0) S |= TShiftState.ssAlt;
			if ((K & Keys.Control) != 0) S |= TShiftState.ssCtrl;
			if ((B & MouseButtons.Left) != 0) S |= TShiftState.ssLeft;
			if ((B & MouseButtons.Right) != 0) S |= TShiftState.ssRight;
			if ((B & MouseButtons.Middle) != 0) S |= TShiftState.ssMiddle;
			return S;
		}

		/// <summary>The native control's click; a control that makes its clicks itself ignores it.</summary>
		protected internal virtual void NativeClick() { Click(); }

		/// <summary>Paints the control on G; only self-painted controls do.</summary>
		protected internal virtual void PaintWindow(Graphics G) { }

		private TCanvas FCanvas;

		/// <summary>The canvas of a self-painted control (TCustomControl, TGraphicControl), made when first needed.</summary>
		internal TCanvas PaintCanvas
		{
			get { if (FCanvas == null) FCanvas = new TCanvas(() => NativeControl.CreateGraphics()); return FCanvas; }
		}

		/// <summary>Runs Paint with the canvas on G, in the control's font and colour.</summary>
		internal void PaintOn(Graphics G, Action Paint)
		{
			PaintCanvas.Attach(G);
			try
			{
				FCanvas.Font.Assign(Font);
				FCanvas.Brush.Color = Color;
				Paint();
			}
			finally { FCanvas.FreeGraphics(); }
		}

		// ---- events ----

		public virtual void Click() { if (OnClick != null) OnClick(this); }
		protected internal virtual void DblClick() { if (OnDblClick != null) OnDblClick(this); }
		protected internal virtual void Resize() { if (OnResize != null) OnResize(this); }

		protected internal virtual void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y)
		{
			if (OnMouseDown != null) OnMouseDown(this, Button, Shift, X, Y);
		}

		protected internal virtual void MouseUp(TMouseButton Button, TShiftState Shift, int X, int Y)
		{
			if (OnMouseUp != null) OnMouseUp(this, Button, Shift, X, Y);
		}

		protected internal virtual void MouseMove(TShiftState Shift, int X, int Y)
		{
			if (OnMouseMove != null) OnMouseMove(this, Shift, X, Y);
		}

		/// <summary>OnMouseWheel first; when it leaves the wheel unhandled, DoMouseWheelDown or DoMouseWheelUp by the direction.</summary>
		private void DoMouseWheel(TShiftState Shift, int WheelDelta, TPoint MousePos)
		{
			bool Handled = false;
			if (OnMouseWheel != null) OnMouseWheel(this, Shift, WheelDelta, MousePos, ref Handled);
			if (!Handled) { if (WheelDelta < 0) DoMouseWheelDown(Shift, MousePos); else DoMouseWheelUp(Shift, MousePos); }
		}

		protected internal virtual bool DoMouseWheelDown(TShiftState Shift, TPoint MousePos)
		{
			bool Handled = false;
			if (OnMouseWheelDown != null) OnMouseWheelDown(this, Shift, MousePos, ref Handled);
			return Handled;
		}

		protected internal virtual bool DoMouseWheelUp(TShiftState Shift, TPoint MousePos)
		{
			bool Handled = false;
			if (OnMouseWheelUp != null) OnMouseWheelUp(this, Shift, MousePos, ref Handled);
			return Handled;
		}

		/// <summary>Starts dragging the control (a drag and drop of the native control).</summary>
		public void BeginDrag(bool Immediate, int Threshold) { NativeControl.DoDragDrop(this, DragDropEffects.Move); }
		/// <summary>Ends what the mouse was doing in the control: lets go of the capture.</summary>
		public void SendCancelMode(TControl Sender) { if (NativeMade) FNative.Capture = false; }

		/// <summary>Whether the control has the mouse captured.</summary>
		public bool MouseCapture { get { return NativeMade && FNative.Capture; } set { NativeControl.Capture = value; } }

		// ---- position and size ----

		public int Left { get { return NativeControl.Left; } set { SetBounds(value, Top, Width, Height); } }
		public int Top { get { return NativeControl.Top; } set { SetBounds(Left, value, Width, Height); } }
		public int Width { get { return NativeControl.Width; } set { SetBounds(Left, Top, value, Height); } }
		public int Height { get { return NativeControl.Height; } set { SetBounds(Left, Top, Width, value); } }

		public virtual void SetBounds(int ALeft, int ATop, int AWidth, int AHeight)
		{
			NativeControl.SetBounds(ALeft, ATop, AWidth, AHeight);
		}

		public TRect BoundsRect { get { return new TRect(Left, Top, Left + Width, Top + Height); } }
		public TPoint ClientToScreen(TPoint Point) { global::System.Drawing.Point P = NativeControl.PointToScreen(new global::System.Drawing.Point(Point.X, Point.Y)); return new TPoint(P.X, P.Y); }

		/// <summary>The class of form that hosts the control when it floats.</summary>
		public TWinControl.WinControlClass FloatingDockSiteClass { get; set; }

		/// <summary>Floats the control: puts it into a new form of FloatingDockSiteClass over ScreenPos.</summary>
		public void ManualFloat(TRect ScreenPos)
		{
			TWinControl Host = (TWinControl)FloatingDockSiteClass.CreateInstance(TComponentHelper.get_Owner(this));
			Host.SetBounds(ScreenPos.Left, ScreenPos.Top, ScreenPos.Right - ScreenPos.Left, ScreenPos.Bottom - ScreenPos.Top);
			Parent = Host;
		}

		public int ClientWidth { get { return NativeControl.ClientSize.Width; } set { NativeControl.ClientSize = new Size(value, NativeControl.ClientSize.Height); } }
		public int ClientHeight { get { return NativeControl.ClientSize.Height; } set { NativeControl.ClientSize = new Size(NativeControl.ClientSize.Width, value); } }

		public TAlign Align
		{
			get { return FAlign; }
			set
			{
				FAlign = value;
				DockStyle[] Docks = { DockStyle.None, DockStyle.Top, DockStyle.Bottom, DockStyle.Left, DockStyle.Right, DockStyle.Fill };
				NativeControl.Dock = Docks[(int)value];
			}
		}

		public TAnchors Anchors
		{
			get { return FAnchors; }
			set
			{
				FAnchors = value;
				AnchorStyles A = AnchorStyles.None;
				if ((value & TAnchors.akLeft) != 0) A |= AnchorStyles.Left;
				if ((value & TAnchors.akTop) != 0) A |= AnchorStyles.Top;
				if ((value & TAnchors.akRight) != 0) A |= AnchorStyles.Right;
				if ((value & TAnchors.akBottom) != 0) A |= AnchorStyles.Bottom;
				NativeControl.Anchor = A;
			}
		}

		public bool stored_Anchors() { return FAnchors != (TAnchors.akLeft | TAnchors.akTop); }

		public TSizeConstraints Constraints
		{
			get { if (FConstraints == null) FConstraints = new TSizeConstraints(this); return FConstraints; }
			set
			{
				Constraints.MinWidth = value.MinWidth; Constraints.MinHeight = value.MinHeight;
				Constraints.MaxWidth = value.MaxWidth; Constraints.MaxHeight = value.MaxHeight;
			}
		}

		public TMargins Margins { get { if (FMargins == null) FMargins = new TMargins(); return FMargins; } }

		// ---- look ----

		public TWinControl Parent { get { return FParent; } set { SetParent(value); } }

		protected internal virtual void SetParent(TWinControl AParent)
		{
			if (FParent == AParent) return;
			if (FParent != null) FParent.RemoveControl(this);
			FParent = AParent;
			if (AParent != null) AParent.InsertControl(this);
		}

		/// <summary>A layout puts a control into the control it is written in.</summary>
		public void SetParentComponent(Component Value)
		{
			if (Value is TWinControl) Parent = (TWinControl)Value;
		}

		public bool Visible { get { return FVisible; } set { SetVisible(value); } }
		public void Show() { Visible = true; }

		protected internal virtual void SetVisible(bool Value)
		{
			FVisible = Value;
			NativeControl.Visible = Value;
		}

		public bool stored_Visible() { return !FVisible; }
		public bool stored_OnClick() { return OnClick != null; }

		public bool Enabled { get { return FEnabled; } set { FEnabled = value; NativeControl.Enabled = value; NativeControl.Invalidate(); } }
		public bool stored_Enabled() { return !FEnabled; }

		public string Caption { get { return NativeControl.Text; } set { NativeControl.Text = value ?? ""; } }
		/// <summary>The caption is stored unless an action gives it.</summary>
		public bool stored_Caption() { return Action == null; }

		/// <summary>The mouse pointer over the control: crDefault, the wait cursor for crHourGlass and crSQLWait, the hand for crDrag.</summary>
		public TCursor Cursor
		{
			get { return FCursor; }
			set
			{
				FCursor = value;
				NativeControl.Cursor = value == TCursor.crHourGlass || value == TCursor.crSQLWait ? Cursors.WaitCursor : value == TCursor.crDrag ? Cursors.Hand : Cursors.Default;
			}
		}
		public string Text { get { return NativeControl.Text; } set { NativeControl.Text = value ?? ""; } }

		/// <summary>The colour of the control; while ParentColor is set, the parent's colour (the native control shows it by itself).</summary>
		public TColor Color
		{
			get { return FParentColor && FParent != null ? FParent.Color : FColor; }
			set
			{
				FColor = value;
				FParentColor = false;
				NativeControl.BackColor = Borland.Vcl.Units.Graphics.ColorOf(value);
			}
		}

		public bool stored_Color() { return !FParentColor; }

		public bool ParentColor
		{
			get { return FParentColor; }
			set
			{
				FParentColor = value;
				if (value) NativeControl.ResetBackColor();
			}
		}

		public TFont Font { get { return FFont; } set { FFont.Assign(value); } }

		/// <summary>Right-to-left reading and alignment, as the native control's RightToLeft.</summary>
		public TBiDiMode BiDiMode
		{
			get { return NativeControl.RightToLeft == RightToLeft.Yes ? TBiDiMode.bdRightToLeft : TBiDiMode.bdLeftToRight; }
			set
			{
				FParentBiDiMode = false;
				NativeControl.RightToLeft = value == TBiDiMode.bdLeftToRight ? RightToLeft.No : RightToLeft.Yes;
				if (this is TWinControl) ((TWinControl)this).Perform(Borland.Vcl.Units.Messages.CM_BIDIMODECHANGED, null);
			}
		}

		/// <summary>While set, the control reads in the direction of its parent (the native control inherits it).</summary>
		public bool ParentBiDiMode
		{
			get { return FParentBiDiMode; }
			set { FParentBiDiMode = value; if (value) NativeControl.RightToLeft = RightToLeft.Inherit; }
		}

		/// <summary>Right-to-left alignment applies only on a Middle East system, to a right-to-left control.</summary>
		public virtual bool UseRightToLeftAlignment() { return Borland.Vcl.Units.SysUtils.SysLocale.MiddleEast && BiDiMode == TBiDiMode.bdRightToLeft; }
		public bool IsRightToLeft() { return Borland.Vcl.Units.SysUtils.SysLocale.MiddleEast && BiDiMode != TBiDiMode.bdLeftToRight; }

		public bool stored_BiDiMode() { return BiDiMode != TBiDiMode.bdLeftToRight; }

		public bool ParentFont
		{
			get { return FParentFont; }
			set { FParentFont = value; if (value) { NativeControl.ResetFont(); NativeControl.ResetForeColor(); } else ApplyFont(); }
		}

		public bool stored_Font() { return !FParentFont; }

		private void FontChanged(object Sender)
		{
			FParentFont = false;
			ApplyFont();
			if (this is TWinControl)
			{
				TWinControl W = (TWinControl)this;
				W.Perform(Borland.Vcl.Units.Messages.CM_FONTCHANGED, null);
				foreach (TControl C in W.FControls.ToArray())
					if (C.FParentFont && C is TWinControl) ((TWinControl)C).Perform(Borland.Vcl.Units.Messages.CM_PARENTFONTCHANGED, null);
			}
		}

		private void ApplyFont()
		{
			NativeControl.Font = FFont.ToFont();
			NativeControl.ForeColor = Borland.Vcl.Units.Graphics.ColorOf(FFont.Color);
		}

		public string Hint { get { return FHint; } set { FHint = value ?? ""; ApplyHint(); } }
		public bool ShowHint { get { return FShowHint; } set { FShowHint = value; FParentShowHint = false; ApplyHint(); } }
		public bool stored_ShowHint() { return !FParentShowHint; }
		public bool stored_Hint() { return FHint != ""; }
		public bool ParentShowHint { get { return FParentShowHint; } set { FParentShowHint = value; ApplyHint(); } }

		private void ApplyHint()
		{
			bool Show = FShowHint || (FParentShowHint && FParent != null && FParent.ShowHint);
			if (FToolTip == null) FToolTip = new ToolTip();
			FToolTip.SetToolTip(NativeControl, Show ? FHint : null);
		}

		public TPopupMenu PopupMenu
		{
			get { return FPopupMenu; }
			set { FPopupMenu = value; NativeControl.ContextMenuStrip = value == null ? null : value.NativeMenu; }
		}

		/// <summary>Drawing goes to an off-screen buffer first.</summary>
		public bool DoubleBuffered
		{
			get { return (bool)DoubleBufferedProperty.GetValue(NativeControl, null); }
			set { DoubleBufferedProperty.SetValue(NativeControl, value, null); }
		}

		private static readonly PropertyInfo DoubleBufferedProperty = typeof(Control).GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance);

		public void Invalidate() { if (NativeMade) FNative.Invalidate(); }
		public void Update() { if (NativeMade) FNative.Update(); }
		public void Refresh() { if (NativeMade) FNative.Refresh(); }
		public void BringToFront() { NativeControl.BringToFront(); }

		// ---- component ----

		public string Name { get { return TComponentHelper.get_Name(this); } set { SetName(value); } }
		public TComponentState ComponentState { get { return TComponentHelper.get_ComponentState(this); } }

		protected internal virtual void SetName(string Value) { TComponentHelper.SetName(this, Value); }
		protected internal virtual void Loaded() { TComponentHelper.Loaded(this); }
		protected internal virtual void Notification(Component AComponent, TOperation Operation)
		{
			TComponentHelper.Notification(this, AComponent, Operation);
			if (Operation == TOperation.opRemove && AComponent == FPopupMenu) PopupMenu = null;
		}

		public virtual void Assign(MarshalByRefObject Source) { TPersistentHelper.Assign(this, Source); }
		protected internal virtual void AssignTo(MarshalByRefObject Dest) { TPersistentHelper.AssignTo(this, Dest); }
		/// <summary>Names the properties a layout gives the control that are not its published properties.</summary>
		protected internal virtual void DefineProperties(TFiler Filer) { }
		public virtual bool ExecuteAction(TBasicAction Action) { return TComponentHelper.ExecuteAction(this, Action); }
		public virtual bool UpdateAction(TBasicAction Action) { return TComponentHelper.UpdateAction(this, Action); }
		public ClassMetaType ClassType() { return TObjectHelper.ClassType(this); }

		// ---- messages ----

		/// <summary>Sends a message to the control's WndProc; returns its result.</summary>
		public IntPtr Perform(uint Msg, IntPtr WParam, IntPtr LParam)
		{
			TMessage M = new TMessage { Msg = (int)Msg, WParam = WParam, LParam = LParam };
			WndProc(ref M);
			return M.Result;
		}

		/// <summary>Gives a message to the message method of the control's class for it (a method marked [MessageMethod(Msg)]); one no method takes goes to DefaultHandler.</summary>
		protected internal virtual void WndProc(ref TMessage Message)
		{
			MethodInfo M = TWinControl.MessageMethod(GetType(), Message.Msg);
			if (M == null) { object Boxed = Message; DefaultHandler(ref Boxed); Message = (TMessage)Boxed; return; }
			Type T = M.GetParameters()[0].ParameterType.GetElementType();
			object Rec = T == typeof(object) || T == typeof(TMessage) ? (object)Message : Activator.CreateInstance(T);
			// The fields the records of the messages sent here read from WParam.
			TWinControl.SetField(Rec, "ScrollCode", (int)((long)Message.WParam & 0xFFFF));
			TWinControl.SetField(Rec, "Pos", (int)(((long)Message.WParam >> 16) & 0xFFFF));
			TWinControl.SetField(Rec, "DC", Message.WParam);
			object[] Args = { Rec };
			TWinControl.Invoke(M, this, Args);
			FieldInfo R = Args[0].GetType().GetField("Result");
			if (R != null) Message.Result = (IntPtr)R.GetValue(Args[0]);
		}

		/// <summary>A message no message method takes: the native control has dealt with it already.</summary>
		public virtual void DefaultHandler(ref object Message) { }

		void IComponentDesign.SetName(string NewName) { SetName(NewName); }
		void IComponentDesign.Loaded() { Loaded(); }
		void IComponentDesign.Notification(Component AComponent, TOperation Operation) { Notification(AComponent, Operation); }
		void IComponentDesign.GetChildren(TGetChildProc Proc, Component Root) { TComponentHelper.GetChildren(this, Proc, Root); }
		Component IComponentDesign.GetChildOwner() { return null; }
		Component IComponentDesign.GetChildParent() { return this; }
		void IComponentDesign.PaletteCreated() { }
		void IComponentDesign.ReadState(TReader Reader) { TComponentHelper.ReadState(this, Reader); }
		void IComponentDesign.SetChildOrder(Component Child, int Order) { }
		void IComponentDesign.Updating() { }
		void IComponentDesign.Updated() { }
		void IComponentDesign.ValidateRename(Component AComponent, string CurName, string NewName) { TComponentHelper.ValidateRename(this, AComponent, CurName, NewName); }
		void IComponentDesign.ValidateContainer(Component AComponent) { }
		void IComponentDesign.ValidateInsert(Component AComponent) { }
		void IComponentDesign.WriteState(TWriter Writer) { TComponentHelper.WriteState(this, Writer); }
		void IPersistent.AssignTo(MarshalByRefObject Dest) { AssignTo(Dest); }
		void IPersistent.DefineProperties(TFiler Filer) { DefineProperties(Filer); }
		MarshalByRefObject IPersistent.GetOwner() { return TComponentHelper.get_Owner(this); }
		TPopupMenu IControl.GetPopupMenu() { return FPopupMenu; }

		public new virtual void Dispose() { Destroy(); }

		/// <summary>Frees the canvas, leaves the parent, lets go of the native control and frees the owned components.</summary>
		public virtual void Destroy()
		{
			if (!Disposed_)
			{
				if (FCanvas != null) FCanvas.Free();
				TComponentHelper.Destroying(this);
				Parent = null;
				base.Dispose();
				if (FNative != null) FNative.Dispose();
				Disposed_ = true;
			}
		}
	}

	public class TWinControl : TControl
	{
		internal readonly List<TControl> FControls = new List<TControl>();
		private bool FCtl3D = true, FParentCtl3D = true;
		private TTabOrder FTabOrder = (TTabOrder)(-1);
		private static readonly Dictionary<Type, Dictionary<int, MethodInfo>> MessageMethods = new Dictionary<Type, Dictionary<int, MethodInfo>>();

		public TNotifyEvent OnEnter { get; set; }
		public TNotifyEvent OnExit { get; set; }
		public TDockDropEvent OnDockDrop { get; set; }
		public TDockOverEvent OnDockOver { get; set; }
		public TGetSiteInfoEvent OnGetSiteInfo { get; set; }
		public TUnDockEvent OnUnDock { get; set; }
		public TAlignPositionEvent OnAlignPosition { get; set; }
		public TAlignInsertBeforeEvent OnAlignInsertBefore { get; set; }
		public TKeyEvent OnKeyDown { get; set; }
		public TKeyEvent OnKeyUp { get; set; }
		public TKeyPressEvent OnKeyPress { get; set; }
		/// <summary>The input method settings of the control; kept only, there is no IME under this stand-in.</summary>
		public TImeMode ImeMode { get; set; }
		public string ImeName { get; set; }

		/// <summary>A class reference to a windowed control class; CreateInstance makes one with an owner.</summary>
		public class WinControlClass : ClassMetaType
		{
			public WinControlClass() { FInstanceTypeHandle = typeof(TWinControl).TypeHandle; }
			public virtual object CreateInstance(Component AOwner) { return Activator.CreateInstance(InstanceType, AOwner); }
		}

		public TWinControl(Component AOwner) : base(AOwner) { ImeMode = TImeMode.imDontCare; ImeName = ""; }

		protected internal override void HookNative(Control N)
		{
			base.HookNative(N);
			N.KeyDown += (S, E) =>
			{
				ushort Key = (ushort)E.KeyCode;
				KeyDown(ref Key, ShiftOf(MouseButtons.None));
				if (Key == 0) E.Handled = true;
			};
			N.KeyUp += (S, E) =>
			{
				ushort Key = (ushort)E.KeyCode;
				if (OnKeyUp != null) OnKeyUp(this, ref Key, ShiftOf(MouseButtons.None));
				if (Key == 0) E.Handled = true;
			};
			N.KeyPress += (S, E) =>
			{
				char Key = E.KeyChar;
				KeyPress(ref Key);
				if (Key == '\0') E.Handled = true; else E.KeyChar = Key;
			};
			N.MouseUp += (S, E) => { if (E.Button == MouseButtons.Right) Perform(Borland.Vcl.Units.Messages.WM_RBUTTONUP, (IntPtr)0, (IntPtr)((E.Y << 16) | (E.X & 0xFFFF))); };
			N.HandleCreated += (S, E) => CreateWnd();
			N.Enter += (S, E) => DoEnter();
			N.Leave += (S, E) => Perform(Borland.Vcl.Units.Messages.CM_EXIT, null);
			N.GotFocus += (S, E) => Perform(Borland.Vcl.Units.Messages.WM_SETFOCUS, null);
			N.LostFocus += (S, E) => Perform(Borland.Vcl.Units.Messages.WM_KILLFOCUS, null);
			N.SizeChanged += (S, E) => Perform(Borland.Vcl.Units.Messages.WM_SIZE, null);
		}

		internal void InsertControl(TControl AControl)
		{
			FControls.Add(AControl);
			NativeControl.Controls.Add(AControl.NativeControl);
			AControl.NativeControl.BringToFront();
		}

		internal void RemoveControl(TControl AControl)
		{
			FControls.Remove(AControl);
			if (NativeMade && AControl.NativeMade) NativeControl.Controls.Remove(AControl.NativeControl);
		}

		public TControl get_Controls(int Index) { return FControls[Index]; }

		public IntPtr Handle { get { return NativeControl.Handle; } }

		/// <summary>Whether the control can take the focus: it and all its parents are visible and enabled.</summary>
		public virtual bool CanFocus()
		{
			for (TControl C = this; C != null; C = C.Parent)
				if (!C.Visible || !C.Enabled) return false;
			return Borland.Vcl.Units.Forms.GetParentForm(this, true) != null;
		}

		public virtual void SetFocus()
		{
			if (!CanFocus()) throw new EInvalidOperation("Cannot focus a disabled or invisible window");
			NativeControl.Focus();
		}

		public bool Focused() { return NativeMade && NativeControl.Focused; }

		public bool TabStop { get { return NativeControl.TabStop; } set { NativeControl.TabStop = value; } }
		public TTabOrder TabOrder { get { return FTabOrder; } set { FTabOrder = value; NativeControl.TabIndex = Math.Max(0, (int)value); } }

		/// <summary>The 3-D look of old Windows; kept as a property, the native look does not change.</summary>
		public bool Ctl3D { get { return FCtl3D; } set { FCtl3D = value; FParentCtl3D = false; } }
		public bool stored_Ctl3D() { return !FParentCtl3D; }
		public bool ParentCtl3D { get { return FParentCtl3D; } set { FParentCtl3D = value; if (value && Parent != null) FCtl3D = Parent.Ctl3D; } }

		/// <summary>Whether the native window exists.</summary>
		public bool HandleAllocated() { return NativeMade && NativeControl.IsHandleCreated; }
		/// <summary>Called when the native window has been made.</summary>
		protected internal virtual void CreateWnd() { }

		protected internal virtual void KeyDown(ref ushort Key, TShiftState Shift) { if (OnKeyDown != null) OnKeyDown(this, ref Key, Shift); }
		protected internal virtual void KeyPress(ref char Key) { if (OnKeyPress != null) OnKeyPress(this, ref Key); }
		protected internal virtual void DoEnter() { if (OnEnter != null) OnEnter(this); }
		protected internal virtual void DoExit() { if (OnExit != null) OnExit(this); }

		// ---- message methods ----

		/// <summary>Calls the message method of the control's class for Msg (a method marked [MessageMethod(Msg)]), as VCL's Dispatch does.</summary>
		internal void Perform(int Msg, Action<object> Fill)
		{
			MethodInfo M = MessageMethod(GetType(), Msg);
			if (M == null) return;
			object Rec = Activator.CreateInstance(M.GetParameters()[0].ParameterType.GetElementType());
			SetField(Rec, "Msg", Msg);
			if (Fill != null) Fill(Rec);
			Invoke(M, this, new[] { Rec });
		}

		/// <summary>Calls a message method; what it raises comes out as it was raised.</summary>
		internal static void Invoke(MethodInfo M, object Self, object[] Args)
		{
			try { M.Invoke(Self, Args); }
			catch (TargetInvocationException E) { global::System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(E.InnerException).Throw(); }
		}

		internal static void SetField(object Rec, string Name, object Value)
		{
			FieldInfo F = Rec.GetType().GetField(Name);
			if (F != null) F.SetValue(Rec, Value);
		}

		internal static MethodInfo MessageMethod(Type T, int Msg)
		{
			lock (MessageMethods)
			{
				Dictionary<int, MethodInfo> Methods;
				if (!MessageMethods.TryGetValue(T, out Methods))
				{
					Methods = new Dictionary<int, MethodInfo>();
					for (Type B = T; B != null; B = B.BaseType)
						foreach (MethodInfo Mi in B.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
							foreach (MessageMethodAttribute A in Mi.GetCustomAttributes(typeof(MessageMethodAttribute), false))
								if (!Methods.ContainsKey(A.Msg)) Methods[A.Msg] = Mi;
					MessageMethods[T] = Methods;
				}
				MethodInfo R;
				return Methods.TryGetValue(Msg, out R) ? R : null;
			}
		}

		/// <summary>WM_SIZE: the native window has sized itself and laid out its children.</summary>
		public virtual void WMSize(ref TWMSize Message) { }
		// The native window has done what these messages ask (focus, cursor, input method) by itself.
		public virtual void WMSetFocus(ref TWMSetFocus Message) { }
		public virtual void WMKillFocus(ref TWMKillFocus Message) { }
		public virtual void WMSetCursor(ref TWMSetCursor Message) { }
		public virtual void WMIMEStartComp(ref TMessage Message) { }

		/// <summary>Paints the control into the device context of the message, or, without one, on the screen.</summary>
		public virtual void WMPaint(ref TWMPaint Message)
		{
			TCanvas C = TCanvas.FromHandle(Message.DC);
			if (C == null) { Refresh(); return; }
			C.DrawControl(NativeControl);
		}

		/// <summary>CM_EXIT: the focus has left the control.</summary>
		[MessageMethod(Borland.Vcl.Units.Messages.CM_EXIT)]
		public virtual void CMExit(ref TWMNoParams Message) { DoExit(); }
		public virtual void CMFontChanged(ref TMessage Message) { Invalidate(); }
		public virtual void CMBiDiModeChanged(ref TMessage Message) { Invalidate(); }
		/// <summary>The parent's font changed: a control with ParentFont takes it.</summary>
		public virtual void CMParentFontChanged(ref TCMParentFontChanged Message)
		{
			if (ParentFont && Parent != null) { Font.Assign(Parent.Font); ParentFont = true; }
		}

		/// <summary>Frees the child controls too, as a window takes its children with it.</summary>
		public override void Destroy()
		{
			if (!Disposed_)
			{
				while (FControls.Count > 0)
				{
					TControl C = FControls[FControls.Count - 1];
					RemoveControl(C);
					C.FParent = null;
					C.Free();
				}
				base.Destroy();
			}
		}
	}

	public class EInvalidOperation : Exception { public EInvalidOperation(string Msg) : base(Msg) { } }

	/// <summary>A row of images of one size, drawn by index; a bitmap added wider than Width gives one image per Width.</summary>
	public class TCustomImageList : Component
	{
		protected internal bool Disposed_;
		private readonly List<Bitmap> FImages = new List<Bitmap>();
		public int Width { get; set; }
		public int Height { get; set; }
		/// <summary>The colour behind the images' transparent parts (clNone: the background shows through).</summary>
		public TColor BkColor { get; set; }

		public TCustomImageList(Component AOwner) { TComponentHelper.Create(this, AOwner); Width = Height = 16; BkColor = TColor.clNone; }

		/// <summary>Adds the images in Image, MaskColor being transparent in them; returns the index of the first.</summary>
		public int AddMasked(TBitmap Image, TColor MaskColor)
		{
			int First = FImages.Count;
			for (int X = 0; X + Width <= Image.Width; X += Width)
			{
				Bitmap B = Image.Bitmap.Clone(new Rectangle(X, 0, Width, Math.Min(Height, Image.Height)), global::System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				B.MakeTransparent(Borland.Vcl.Units.Graphics.ColorOf(MaskColor));
				FImages.Add(B);
			}
			return First;
		}

		/// <summary>Draws image Index at X, Y on BkColor; a disabled image is drawn grey.</summary>
		public void Draw(TCanvas Canvas, int X, int Y, int Index, bool Enabled)
		{
			if (Index < 0 || Index >= FImages.Count) return;
			if (BkColor != TColor.clNone)
				using (SolidBrush B = new SolidBrush(Borland.Vcl.Units.Graphics.ColorOf(BkColor))) Canvas.Graphics.FillRectangle(B, X, Y, Width, Height);
			if (Enabled) Canvas.Graphics.DrawImage(FImages[Index], X, Y, Width, Height);
			else ControlPaint.DrawImageDisabled(Canvas.Graphics, FImages[Index], X, Y, Borland.Vcl.Units.Graphics.ColorOf(BkColor));
		}

		public new virtual void Dispose() { Destroy(); }

		public virtual void Destroy()
		{
			if (!Disposed_)
			{
				foreach (Bitmap B in FImages) B.Dispose();
				FImages.Clear();
				base.Dispose();
				Disposed_ = true;
			}
		}
	}

	public class TImageList : TCustomImageList
	{
		public TImageList(Component AOwner) : base(AOwner) { }
	}

	/// <summary>A windowed control that draws itself on its Canvas in Paint.</summary>
	public class TCustomControl : TWinControl
	{
		public TCustomControl(Component AOwner) : base(AOwner) { }
		public TCanvas Canvas { get { return PaintCanvas; } }
		protected internal virtual void Paint() { }
		protected internal override void PaintWindow(Graphics G) { PaintOn(G, Paint); }
	}

	/// <summary>A control without focus that draws itself on its Canvas in Paint.</summary>
	public class TGraphicControl : TControl
	{
		public TGraphicControl(Component AOwner) : base(AOwner) { }
		public TCanvas Canvas { get { return PaintCanvas; } }
		protected internal virtual void Paint() { }
		protected internal override void PaintWindow(Graphics G) { PaintOn(G, Paint); }
	}
}

namespace Borland.Vcl.Units
{
	using Borland.Vcl;

	public sealed class Controls
	{
		public const int mrOk = (int)TModalResult.mrOk;
		public const int mrYes = (int)TModalResult.mrYes;

		// There is no input method under this stand-in: the settings stay with the control.
		public static void SetImeName(string Name) { }
		public static void SetImeMode(global::System.IntPtr hWnd, TImeMode Mode) { }

		/// <summary>Mirrors an alignment for right-to-left reading: left becomes right and right left.</summary>
		public static void ChangeBiDiModeAlignment(ref TAlignment Alignment)
		{
			if (Alignment == TAlignment.taLeftJustify) Alignment = TAlignment.taRightJustify;
			else if (Alignment == TAlignment.taRightJustify) Alignment = TAlignment.taLeftJustify;
		}
	}

	/// <summary>The unit of TCustomImageList, named by the program's units.</summary>
	public sealed class ImgList { }
}
