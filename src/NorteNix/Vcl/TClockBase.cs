using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Delphi.Helpers;
using NorteNix.Core.Classes;
using NorteNix.Core.Classes.ComplexClasses;
using NorteNix.Core;
using NorteNix.Core.Units;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Runtime.InteropServices;
using Borland.Vcl.Classes;
using Borland.Vcl;
using NorteNix.Vcl.Units;
using Borland.Vcl.Units;


#if false // the full unit class stands in Units/ClockBase.cs
namespace NorteNix.Vcl.Units {
    /// <summary>
    /// Holds the count of live clock controls. The TClockBase constructor increments it and
    /// TClockBase.Destroy decrements it. It can be read through TClockBase.GetClockCount.
    /// </summary>
    public class ClockBase {
        public static long ClockCount = 0;
    }
}
#endif

namespace NorteNix.Vcl {
    [Borland.Delphi.TUnitName("NorteNix.Vcl.ClockBase")]
    public abstract partial class TClockBase : TDSCustomControl {
        internal TGetTime FReadTime;
        internal TDSTextWithOutArrange FCaption, FText;
        internal TDSFormatText FClockDate;
        /// <summary>
        /// Each concrete clock draws its own face here.
        /// </summary>
        protected internal abstract void DrawClockFace();
        /// <summary>
        /// Each concrete clock defines what resetting its internal time means.
        /// </summary>
        public abstract void ResetInternalClock();
        /// <summary>
        /// Sets the time supplier inside an update bracket and marks the control for repaint, so
        /// the next paint reads the new source.
        /// </summary>
        internal void SetReadTime([In] TGetTime Value) {
            BeginUpDate();
            FReadTime = Value;
            Invalidate();
            EndUpDate();
        }
        /// <summary>
        /// Copies the value's settings into the owned caption object instead of replacing it. This
        /// keeps the OnChange wiring and sub-component status set up in the constructor. Text and
        /// ClockDate below follow the same rule.
        /// </summary>
        internal void SetCaption([In] TDSTextWithOutArrange Value) {
            BeginUpDate();
            Caption.Assign(Value);
            EndUpDate();
        }
        internal void SetMYText([In] TDSTextWithOutArrange Value) {
            BeginUpDate();
            Text.Assign(Value);
            EndUpDate();
        }
        internal void SetClockDate([In] TDSFormatText Value) {
            BeginUpDate();
            ClockDate.Assign(Value);
            EndUpDate();
        }
        /// <summary>
        /// A designer rename carries over to the caption only while the caption still shows the
        /// component's name. A caption the user has edited is left alone. Outside design time the
        /// caption is never touched.
        /// </summary>
        protected internal override void SetName([In] string Value) {
            // This compares against Name before base.SetName runs, so Name still holds the old
            // value. Calling the base first would make the test compare with the new name and
            // never match.
            if (Caption.Text.Equals(Name) && ComponentState.Contains(TComponentState.csDesigning))
            {
                Caption.Text = Value;
            }
            base.SetName(Value);
        }
        /// <summary>
        /// Shared OnChange handler for Caption, Text and ClockDate. Repainting is skipped while an
        /// update is in progress (UpdateCount above zero), so the batched setters below cause no
        /// repaint per step.
        /// </summary>
        protected internal virtual void SubComponentChange(object Sender) {
            if (UpdateCount == 0)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Copies the base state and, when the source is also a clock, its time supplier and three
        /// text parts. The BeginUpDate/EndUpDate pair keeps the sub-part changes from repainting
        /// one by one. The finally block keeps the update count balanced even if an Assign throws.
        /// </summary>
        public override void Assign(System.MarshalByRefObject Source) {
            BeginUpDate();
            try
            {
                base.Assign(Source);
                if (Source is TClockBase)
                {
                    // The delegate reference is shared, so both clocks then read their time from
                    // the same supplier.
                    FReadTime = (Source as TClockBase).FReadTime;
                    // The parts are copied with Assign, not swapped for the source's objects, so
                    // each clock keeps its own sub-components and their OnChange wiring.
                    Caption.Assign((Source as TClockBase).Caption);
                    Text.Assign((Source as TClockBase).Text);
                    ClockDate.Assign((Source as TClockBase).ClockDate);
                }
            }
            finally
            {
                EndUpDate();
            }
        }

        /// <summary>
        /// Builds the three owned text parts, each wired to SubComponentChange and marked as a
        /// sub-component so the designer stores their properties with this control. The instance is
        /// counted only at the end, after the parts exist.
        /// </summary>
        public TClockBase(Component Aowner)
            : base(Aowner)
        {
            // Double buffering avoids flicker when the face is redrawn on every tick.
            DoubleBuffered = true;
            ParentColor = true;
            FCaption = new TDSTextWithOutArrange(this);
            FCaption.set_Name("Caption");
            FCaption.Font.Size = 12;
            FCaption.Width = -1;
            FCaption.Height = -1;
            FCaption.OnChange +=  new TNotifyEvent(SubComponentChange);
            FCaption.SetSubComponent(true);
            FText = new TDSTextWithOutArrange(this);
            FText.set_Name("Text");
            FText.Font.Size = 10;
            FText.Width = -1;
            FText.Height = -1;
            FText.OnChange +=  new TNotifyEvent(SubComponentChange);
            FText.SetSubComponent(true);
            FClockDate = new TDSFormatText(this);
            FClockDate.set_Name("Date");
            FClockDate.Font.Size = 10;
            FClockDate.Width = -1;
            FClockDate.Height = -1;
            // Default date pattern. PaintComponent falls back to the same pattern if a
            // user-supplied format fails.
            FClockDate.Format = "YYYY-MM-DD";
            FClockDate.OnChange += new TNotifyEvent(SubComponentChange);
            FClockDate.SetSubComponent(true);
            // Must stay paired with the decrement in Destroy.
            Units.ClockBase.ClockCount += 1;
        }

        /// <summary>
        /// The Disposed_ flag makes a second call a no-op, so the live-clock count is decremented
        /// once per instance.
        /// </summary>
        public override void Destroy() {
                if (!Disposed_)
                {
                    // The parts are freed in reverse order of creation, before the base control
                    // goes away.
                    ClockDate.Free();
                    Text.Free();
                    Caption.Free();
                    Units.ClockBase.ClockCount -= 1;
                    base.Destroy();
                    // The flag is set only after base.Destroy returns. If base.Destroy throws, a
                    // later call runs the whole teardown again.
                    Disposed_ = true;
                }
        }

        /// <summary>
        /// Draws caption, then free text, then the date, all on the same canvas and size. Where the
        /// parts overlap, a later one covers an earlier one. Caption and Text get an empty string,
        /// so they paint their own text. The date gets the formatted time.
        /// </summary>
        public virtual void PaintComponent(TSize ComponentSize) {
            Caption.Paint(Canvas, ComponentSize, "", 1.0f);
            Text.Paint(Canvas, ComponentSize, "", 1.0f);
            string Astr = null;
            TDateTime NowTime;
            // With no supplier set, the local system time is used.
            if (ReadTime != null) NowTime = ReadTime();
            else
            {
                NowTime = SysUtils.Now();
            }
            // A format string that DateTimeToString rejects must not break painting. The date is
            // then shown as YYYY-MM-DD instead.
            try
            {
                SysUtils.DateTimeToString(ref Astr, ClockDate.Format, NowTime);
            }
            catch (Exception)
            {
                SysUtils.DateTimeToString(ref Astr, "YYYY-MM-DD", NowTime);
            }
            ClockDate.Paint(Canvas, ComponentSize, Astr, 1.0f);
        }

        /// <summary>
        /// Static accessor for the number of clock instances constructed and not yet destroyed.
        /// </summary>
        public static long GetClockCount() {
            return Units.ClockBase.ClockCount;
        }

        public TGetTime ReadTime {
            // The getter and setter lock on the instance, so a read never overlaps a SetReadTime
            // call on another thread.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                TGetTime result = FReadTime;
                return result;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            [param: In()]
            set {
                SetReadTime(value);
            }
        }
        /// <summary>
        /// Visible in the designer. Assigning through the setter copies settings and never swaps
        /// the object.
        /// </summary>
        [Browsable(true)]
        public TDSTextWithOutArrange Caption {
            get {
                TDSTextWithOutArrange result = FCaption;
                return result;
            }
            [param: In()]
            set {
                SetCaption(value);
            }
        }
        [Browsable(true)]
        public TDSTextWithOutArrange Text {
            get {
                TDSTextWithOutArrange result = FText;
                return result;
            }
            [param: In()]
            set {
                SetMYText(value);
            }
        }
        [Browsable(true)]
        public TDSFormatText ClockDate {
            get {
                TDSFormatText result = FClockDate;
                return result;
            }
            [param: In()]
            set {
                SetClockDate(value);
            }
        }
        /// <summary>
        /// The properties from here on republish the inherited control members unchanged. Where a
        /// DefaultValue is given, the designer leaves the property out of the stored form while it
        /// equals that value.
        /// </summary>
        [Browsable(true), DefaultValue(TAlign.alNone)]
        public new TAlign Align {
            get {
                TAlign result = base.Align;
                return result;
            }
            set {
                base.Align = value;
            }
        }
        public TAnchors Anchors {
            get {
                TAnchors result = base.Anchors;
                return result;
            }
            set {
                base.Anchors = value;
            }
        }
        /// <summary>
        /// The stored_ methods pass the base class's decision through, so whether a value is
        /// written to the form follows the base rules.
        /// </summary>
        public bool stored_Anchors() { bool result = base.stored_Anchors(); return result; }
        public TBiDiMode BiDiMode {
            get {
                TBiDiMode result = base.BiDiMode;
                return result;
            }
            set {
                base.BiDiMode = value;
            }
        }
        public bool stored_BiDiMode() { bool result = base.stored_BiDiMode(); return result; }
        [Browsable(true)]
        public TSizeConstraints Constraints {
            get {
                TSizeConstraints result = base.Constraints;
                return result;
            }
            [param: In()]
            set {
                base.Constraints = value;
            }
        }
        /// <summary>
        /// DefaultValue is stated as a short to match the underlying cursor value type the
        /// attribute expects.
        /// </summary>
        [Browsable(true), DefaultValue((short)(-12))]
        public new TCursor DragCursor {
            get {
                TCursor result = base.DragCursor;
                return result;
            }
            set {
                base.DragCursor = value;
            }
        }
        [Browsable(true), DefaultValue(TDragMode.dmManual)]
        public new TDragMode DragMode {
            get {
                TDragMode result = base.DragMode;
                return result;
            }
            set {
                base.DragMode = value;
            }
        }
        [Browsable(true), DefaultValue(TDragKind.dkDrag)]
        public new TDragKind DragKind {
            get {
                TDragKind result = base.DragKind;
                return result;
            }
            set {
                base.DragKind = value;
            }
        }
        public new bool Enabled {
            get {
                bool result = base.Enabled;
                return result;
            }
            set {
                base.Enabled = value;
            }
        }
        public bool stored_Enabled() { bool result = base.stored_Enabled(); return result; }
        public bool ShowHint {
            get {
                bool result = base.ShowHint;
                return result;
            }
            set {
                base.ShowHint = value;
            }
        }
        public bool stored_ShowHint() { bool result = base.stored_ShowHint(); return result; }
        public bool Visible {
            get {
                bool result = base.Visible;
                return result;
            }
            set {
                base.Visible = value;
            }
        }
        public bool stored_Visible() { bool result = base.stored_Visible(); return result; }
        [Browsable(true), DefaultValue(true)]
        public new bool ParentShowHint {
            get {
                bool result = base.ParentShowHint;
                return result;
            }
            set {
                base.ParentShowHint = value;
            }
        }
        [Browsable(true), DefaultValue((short)(-1))]
        public new TTabOrder TabOrder {
            get {
                TTabOrder result = base.TabOrder;
                return result;
            }
            set {
                base.TabOrder = value;
            }
        }
        [Browsable(true), DefaultValue(false)]
        public new bool TabStop {
            get {
                bool result = base.TabStop;
                return result;
            }
            set {
                base.TabStop = value;
            }
        }
        public string Hint {
            get {
                string result = base.Hint;
                return result;
            }
            set {
                base.Hint = value;
            }
        }
        public bool stored_Hint() { bool result = base.stored_Hint(); return result; }
        [Browsable(true), DefaultValue(true)]
        public new bool ParentColor {
            get {
                bool result = base.ParentColor;
                return result;
            }
            set {
                base.ParentColor = value;
            }
        }
        public TColor Color {
            get {
                TColor result = base.Color;
                return result;
            }
            set {
                base.Color = value;
            }
        }
        public bool stored_Color() { bool result = base.stored_Color(); return result; }
        public TDockDropEvent OnDockDrop {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                TDockDropEvent result = base.OnDockDrop;
                return result;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                base.OnDockDrop = value;
            }
        }
        public TDockOverEvent OnDockOver {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                TDockOverEvent result = base.OnDockOver;
                return result;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                base.OnDockOver = value;
            }
        }
        public TDragDropEvent OnDragDrop {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                TDragDropEvent result = base.OnDragDrop;
                return result;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                base.OnDragDrop = value;
            }
        }
        public TDragOverEvent OnDragOver {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                TDragOverEvent result = base.OnDragOver;
                return result;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                base.OnDragOver = value;
            }
        }
        public TEndDragEvent OnEndDock {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                TEndDragEvent result = base.OnEndDock;
                return result;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                base.OnEndDock = value;
            }
        }
        public TEndDragEvent OnEndDrag {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                TEndDragEvent result = base.OnEndDrag;
                return result;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                base.OnEndDrag = value;
            }
        }
        public TGetSiteInfoEvent OnGetSiteInfo {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                TGetSiteInfoEvent result = base.OnGetSiteInfo;
                return result;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                base.OnGetSiteInfo = value;
            }
        }
        public TStartDockEvent OnStartDock {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                TStartDockEvent result = base.OnStartDock;
                return result;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                base.OnStartDock = value;
            }
        }
        public TStartDragEvent OnStartDrag {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                TStartDragEvent result = base.OnStartDrag;
                return result;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                base.OnStartDrag = value;
            }
        }
        public TUnDockEvent OnUnDock {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                TUnDockEvent result = base.OnUnDock;
                return result;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                base.OnUnDock = value;
            }
        }
        public TNotifyEvent OnClick {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                TNotifyEvent result = base.OnClick;
                return result;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                base.OnClick = value;
            }
        }
        /// <summary>
        /// The event accessors in this block lock on the instance, as the other republished
        /// handlers do.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool stored_OnClick() { bool result = base.stored_OnClick(); return result; }
        /// <summary>
        /// Get/set methods paired with the OndblClick event below, giving accessor-style access to
        /// the inherited double-click handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OndblClick() {
            TNotifyEvent result = base.OnDblClick;
            return result;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OndblClick(TNotifyEvent Value) {
            base.OnDblClick = Value;
        }
        /// <summary>
        /// Adding or removing here adds or removes on the inherited OnDblClick handler.
        /// </summary>
        public event TNotifyEvent OndblClick {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                OnDblClick += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                OnDblClick -= value;
            }
        }
        public TMouseActivateEvent OnMouseActivate {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                TMouseActivateEvent result = base.OnMouseActivate;
                return result;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                base.OnMouseActivate = value;
            }
        }
        public TMouseEvent OnMouseDown {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                TMouseEvent result = base.OnMouseDown;
                return result;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                base.OnMouseDown = value;
            }
        }
        public TNotifyEvent OnMouseEnter {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                TNotifyEvent result = base.OnMouseEnter;
                return result;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                base.OnMouseEnter = value;
            }
        }
        public TNotifyEvent OnMouseLeave {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                TNotifyEvent result = base.OnMouseLeave;
                return result;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                base.OnMouseLeave = value;
            }
        }
        public TMouseMoveEvent OnMouseMove {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                TMouseMoveEvent result = base.OnMouseMove;
                return result;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                base.OnMouseMove = value;
            }
        }
        public TMouseEvent OnMouseUp {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                TMouseEvent result = base.OnMouseUp;
                return result;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                base.OnMouseUp = value;
            }
        }
        /// <summary>
        /// Republished with capital U. The value is still stored in the inherited PopupMenu.
        /// </summary>
        [Browsable(true)]
        public new TPopupMenu PopUpMenu {
            get {
                TPopupMenu result = base.PopupMenu;
                return result;
            }
            set {
                base.PopupMenu = value;
            }
        }
        [Browsable(true)]
        public new TBasicAction Action {
            get {
                TBasicAction result = base.Action;
                return result;
            }
            set {
                base.Action = value;
            }
        }
        /// <summary>
        /// Same pattern as OndblClick, for the inherited context popup handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TContextPopupEvent get_OnContextPopUp() {
            TContextPopupEvent result = base.OnContextPopup;
            return result;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnContextPopUp(TContextPopupEvent Value) {
            base.OnContextPopup = Value;
        }
        /// <summary>
        /// Handlers added or removed here go to the inherited OnContextPopup.
        /// </summary>
        public event TContextPopupEvent OnContextPopUp {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                OnContextPopup += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                OnContextPopup -= value;
            }
        }
        public TNotifyEvent OnEnter {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                TNotifyEvent result = base.OnEnter;
                return result;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                base.OnEnter = value;
            }
        }
        public TNotifyEvent OnExit {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                TNotifyEvent result = base.OnExit;
                return result;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                base.OnExit = value;
            }
        }
        public TAlignPositionEvent OnAlignPosition {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                TAlignPositionEvent result = base.OnAlignPosition;
                return result;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                base.OnAlignPosition = value;
            }
        }
        public TAlignInsertBeforeEvent OnAlignInsertBefore {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                TAlignInsertBeforeEvent result = base.OnAlignInsertBefore;
                return result;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                base.OnAlignInsertBefore = value;
            }
        }
        public TCanResizeEvent OnCanResize {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                TCanResizeEvent result = base.OnCanResize;
                return result;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                base.OnCanResize = value;
            }
        }
        public TNotifyEvent OnResize {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                TNotifyEvent result = base.OnResize;
                return result;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                base.OnResize = value;
            }
        }

        /// <summary>
        /// Forces the static initialiser of Units.ClockBase to run before any TClockBase is used,
        /// so ClockCount is set up before the first constructor adds to it.
        /// </summary>
        static TClockBase()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Units.ClockBase).TypeHandle);
        }
    }
}
