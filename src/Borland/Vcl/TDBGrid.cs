/*
 * Republishes members inherited from TCustomDBGrid on a concrete grid class without adding state
 * or behavior: every member hides its base counterpart with new and forwards straight to it.
 * Getters copy the base value into a local and return it, setters assign to the base, and stored_
 * methods relay the base's answer, except stored_Columns. Event handlers are reached through
 * synchronized get_/set_ pairs; for the grid-specific events, event declarations also forward add
 * and remove to the base event. The static constructor forces the DBGrids unit's type initializer
 * to run first, and DBGridFactory records this class's type handle.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.System;

namespace Borland.Vcl
{
    [TUnitNameAttribute("Borland.Vcl.DBGrids")]
	public class TDBGrid : global::Borland.Vcl.TCustomDBGrid
    {
        /// <summary>
        /// Canvas is read-only here: there is no setter, so code holding a TDBGrid reference cannot
        /// assign it, and Browsable(false) keeps it out of property browsers. The local starts at
        /// default and is overwritten at once, so the result is exactly what base.Canvas returns.
        /// </summary>
        [Browsable(false)]
        public new Borland.Vcl.TCanvas Canvas
        {
            get
            {
                Borland.Vcl.TCanvas _result = default(Borland.Vcl.TCanvas);
                _result = base.Canvas;
                return _result;
            }
        }
        
        /// <summary>
        /// SelectedRows is also read-only and hidden from browsers. It returns whatever
        /// base.SelectedRows yields, with no caching, so each read asks the base again.
        /// </summary>
        [Browsable(false)]
        public new Borland.Vcl.TBookmarkList SelectedRows
        {
            get
            {
                Borland.Vcl.TBookmarkList _result = default(Borland.Vcl.TBookmarkList);
                _result = base.SelectedRows;
                return _result;
            }
        }
        
        /// <summary>
        /// DefaultValue only tells designers and serializers which value counts as the default; it
        /// does not set Align, so a new grid starts with whatever the base gives it. Because the
        /// member is declared new, code that sees the grid as TCustomDBGrid binds to the base
        /// Align, not to this one.
        /// </summary>
        [DefaultValue(((short) 0)), Browsable(true)]
        public new Borland.Vcl.TAlign Align
        {
            get
            {
                Borland.Vcl.TAlign _result = default(Borland.Vcl.TAlign);
                _result = base.Align;
                return _result;
            }
            set
            {
                // There is no range check: any TAlign value is passed to the base as given.
                base.Align = value;
            }
        }
        
        /// <summary>
        /// Anchors is exposed as a plain get_/set_/stored_ method trio instead of a C# property.
        /// SpecialName sets the metadata flag that property accessors carry, but C# callers still
        /// invoke get_Anchors() and set_Anchors() as methods.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public new Borland.Vcl.TAnchors get_Anchors()
        {
            Borland.Vcl.TAnchors _result = default(Borland.Vcl.TAnchors);
            _result = base.Anchors;
            return _result;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public new void set_Anchors(Borland.Vcl.TAnchors Value)
        {
            base.Anchors = Value;
        }
        
        /// <summary>
        /// Relays the base class's decision on whether Anchors is stored, so this class adds no
        /// storage rule of its own.
        /// </summary>
        public new bool stored_Anchors()
        {
            bool _result = default(bool);
            _result = base.stored_Anchors();
            return _result;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public new Borland.Vcl.TBiDiMode get_BiDiMode()
        {
            Borland.Vcl.TBiDiMode _result = default(Borland.Vcl.TBiDiMode);
            _result = base.BiDiMode;
            return _result;
        }
        
        /// <summary>
        /// Follows the same trio pattern as Anchors, with no check on the value; any TBiDiMode goes
        /// to the base unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public new void set_BiDiMode(Borland.Vcl.TBiDiMode Value)
        {
            base.BiDiMode = Value;
        }
        
        public new bool stored_BiDiMode()
        {
            bool _result = default(bool);
            _result = base.stored_BiDiMode();
            return _result;
        }
        
        /// <summary>
        /// The DefaultValue argument is boxed as a short rather than as a TBorderStyle value; every
        /// DefaultValue in this class except FixedColor's is given this way.
        /// </summary>
        [Browsable(true), DefaultValue(((short) 1))]
        public new Borland.Vcl.TBorderStyle BorderStyle
        {
            get
            {
                Borland.Vcl.TBorderStyle _result = default(Borland.Vcl.TBorderStyle);
                _result = base.BorderStyle;
                return _result;
            }
            set
            {
                base.BorderStyle = value;
            }
        }
        
        /// <summary>
        /// get_Color and set_Color forward to base.Color. They are reached only through a reference
        /// typed as TDBGrid, because new hides the base member rather than overriding it.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public new Borland.Vcl.TColor get_Color()
        {
            Borland.Vcl.TColor _result = default(Borland.Vcl.TColor);
            _result = base.Color;
            return _result;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public new void set_Color(Borland.Vcl.TColor Value)
        {
            base.Color = Value;
        }
        
        public new bool stored_Color()
        {
            bool _result = default(bool);
            _result = base.stored_Color();
            return _result;
        }
        
        /// <summary>
        /// Returns the base Columns collection as the base yields it; set_Columns below hands the
        /// caller's collection to the base.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public new Borland.Vcl.TDBGridColumns get_Columns()
        {
            Borland.Vcl.TDBGridColumns _result = default(Borland.Vcl.TDBGridColumns);
            _result = base.Columns;
            return _result;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public new void set_Columns(Borland.Vcl.TDBGridColumns Value)
        {
            base.Columns = Value;
        }
        
        /// <summary>
        /// Unlike the other stored_ methods here, this one never calls the base: _result stays at
        /// default(bool), so every call returns false.
        /// </summary>
        public new bool stored_Columns()
        {
            bool _result = default(bool);
            return _result;
        }
        
        /// <summary>
        /// The [param: In] target puts InAttribute on the setter's implicit value parameter. That
        /// is interop metadata and does not change how C# passes the argument.
        /// </summary>
        [Browsable(true)]
        public new Borland.Vcl.TSizeConstraints Constraints
        {
            get
            {
                Borland.Vcl.TSizeConstraints _result = default(Borland.Vcl.TSizeConstraints);
                _result = base.Constraints;
                return _result;
            }
            [param: In]
            set
            {
                base.Constraints = value;
            }
        }
        
        /// <summary>
        /// Ctl3D is a bool trio like Anchors. The value is never cached here, so a change made on
        /// the base is visible through get_Ctl3D at once.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public new bool get_Ctl3D()
        {
            bool _result = default(bool);
            _result = base.Ctl3D;
            return _result;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public new void set_Ctl3D(bool Value)
        {
            base.Ctl3D = Value;
        }
        
        public new bool stored_Ctl3D()
        {
            bool _result = default(bool);
            _result = base.stored_Ctl3D();
            return _result;
        }
        
        /// <summary>
        /// DataSource has no field in this class; reads and writes go to the base, so a value set
        /// here is read back only as the base reports it.
        /// </summary>
        [Browsable(true)]
        public new Borland.Vcl.TDataSource DataSource
        {
            get
            {
                Borland.Vcl.TDataSource _result = default(Borland.Vcl.TDataSource);
                _result = base.DataSource;
                return _result;
            }
            set
            {
                base.DataSource = value;
            }
        }
        
        /// <summary>
        /// This bool's default is written as the short -1, and the attribute keeps that short as
        /// given.
        /// </summary>
        [DefaultValue(((short) - (1))), Browsable(true)]
        public new bool DefaultDrawing
        {
            get
            {
                bool _result = default(bool);
                _result = base.DefaultDrawing;
                return _result;
            }
            set
            {
                base.DefaultDrawing = value;
            }
        }
        
        /// <summary>
        /// DragCursor, DragKind and DragMode all follow one shape: a public property with
        /// Browsable(true) and a short default, forwarding get and set to the base.
        /// </summary>
        [Browsable(true), DefaultValue(((short) - (12)))]
        public new Borland.Vcl.TCursor DragCursor
        {
            get
            {
                Borland.Vcl.TCursor _result = default(Borland.Vcl.TCursor);
                _result = base.DragCursor;
                return _result;
            }
            set
            {
                base.DragCursor = value;
            }
        }
        
        [Browsable(true), DefaultValue(((short) 0))]
        public new Borland.Vcl.TDragKind DragKind
        {
            get
            {
                Borland.Vcl.TDragKind _result = default(Borland.Vcl.TDragKind);
                _result = base.DragKind;
                return _result;
            }
            set
            {
                base.DragKind = value;
            }
        }
        
        [Browsable(true), DefaultValue(((short) 0))]
        public new Borland.Vcl.TDragMode DragMode
        {
            get
            {
                Borland.Vcl.TDragMode _result = default(Borland.Vcl.TDragMode);
                _result = base.DragMode;
                return _result;
            }
            set
            {
                base.DragMode = value;
            }
        }
        
        /// <summary>
        /// Enabled is a bool trio. Setting false through set_Enabled goes to base.Enabled, and
        /// nothing in this class reacts to the change.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public new bool get_Enabled()
        {
            bool _result = default(bool);
            _result = base.Enabled;
            return _result;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public new void set_Enabled(bool Value)
        {
            base.Enabled = Value;
        }
        
        public new bool stored_Enabled()
        {
            bool _result = default(bool);
            _result = base.stored_Enabled();
            return _result;
        }
        
        /// <summary>
        /// FixedColor's default is cast to Int32 rather than short, the only such default in this
        /// class, so the attribute stores an int.
        /// </summary>
        [DefaultValue((Int32) (- (16777201))), Browsable(true)]
        public new Borland.Vcl.TColor FixedColor
        {
            get
            {
                Borland.Vcl.TColor _result = default(Borland.Vcl.TColor);
                _result = base.FixedColor;
                return _result;
            }
            set
            {
                base.FixedColor = value;
            }
        }
        
        /// <summary>
        /// get_Font returns the Font object the base yields. set_Font passes the caller's font to
        /// base.Font, and whether it is copied or kept is left to the base.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public new Borland.Vcl.TFont get_Font()
        {
            Borland.Vcl.TFont _result = default(Borland.Vcl.TFont);
            _result = base.Font;
            return _result;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public new void set_Font(Borland.Vcl.TFont Value)
        {
            base.Font = Value;
        }
        
        /// <summary>
        /// stored_Font, like stored_Color and stored_Ctl3D, passes on the base's result unchanged.
        /// </summary>
        public new bool stored_Font()
        {
            bool _result = default(bool);
            _result = base.stored_Font();
            return _result;
        }
        
        [Browsable(true), DefaultValue(((short) 3))]
        public new Borland.Vcl.TImeMode ImeMode
        {
            get
            {
                Borland.Vcl.TImeMode _result = default(Borland.Vcl.TImeMode);
                _result = base.ImeMode;
                return _result;
            }
            set
            {
                base.ImeMode = value;
            }
        }
        
        /// <summary>
        /// ImeName carries TImeName on the property, on the getter's return value and on the
        /// setter's parameter, so all three metadata targets are marked.
        /// </summary>
        [TImeName, Browsable(true)]
        public new string ImeName
        {
            [return: TImeName]
            get
            {
                string _result = default(string);
                _result = base.ImeName;
                return _result;
            }
            [param: TImeName]
            set
            {
                base.ImeName = value;
            }
        }
        
        /// <summary>
        /// Options forwards a TDBGridOptions value in both directions without altering any flag;
        /// the default is given as the short 3325.
        /// </summary>
        [DefaultValue(((short) 3325)), Browsable(true)]
        public new Borland.Vcl.TDBGridOptions Options
        {
            get
            {
                Borland.Vcl.TDBGridOptions _result = default(Borland.Vcl.TDBGridOptions);
                _result = base.Options;
                return _result;
            }
            set
            {
                base.Options = value;
            }
        }
        
        /// <summary>
        /// ParentBiDiMode, ParentColor, ParentCtl3D, ParentFont and ParentShowHint are plain bool
        /// passthroughs. The four with a short -1 default differ from ParentColor, whose default is
        /// 0, only in that value.
        /// </summary>
        [DefaultValue(((short) - (1))), Browsable(true)]
        public new bool ParentBiDiMode
        {
            get
            {
                bool _result = default(bool);
                _result = base.ParentBiDiMode;
                return _result;
            }
            set
            {
                base.ParentBiDiMode = value;
            }
        }
        
        [Browsable(true), DefaultValue(((short) 0))]
        public new bool ParentColor
        {
            get
            {
                bool _result = default(bool);
                _result = base.ParentColor;
                return _result;
            }
            set
            {
                base.ParentColor = value;
            }
        }
        
        [DefaultValue(((short) - (1))), Browsable(true)]
        public new bool ParentCtl3D
        {
            get
            {
                bool _result = default(bool);
                _result = base.ParentCtl3D;
                return _result;
            }
            set
            {
                base.ParentCtl3D = value;
            }
        }
        
        [DefaultValue(((short) - (1))), Browsable(true)]
        public new bool ParentFont
        {
            get
            {
                bool _result = default(bool);
                _result = base.ParentFont;
                return _result;
            }
            set
            {
                base.ParentFont = value;
            }
        }
        
        [Browsable(true), DefaultValue(((short) - (1)))]
        public new bool ParentShowHint
        {
            get
            {
                bool _result = default(bool);
                _result = base.ParentShowHint;
                return _result;
            }
            set
            {
                base.ParentShowHint = value;
            }
        }
        
        /// <summary>
        /// PopupMenu stores nothing locally: assigning it sets base.PopupMenu, and reading it
        /// returns the base's current menu.
        /// </summary>
        [Browsable(true)]
        public new Borland.Vcl.TPopupMenu PopupMenu
        {
            get
            {
                Borland.Vcl.TPopupMenu _result = default(Borland.Vcl.TPopupMenu);
                _result = base.PopupMenu;
                return _result;
            }
            set
            {
                base.PopupMenu = value;
            }
        }
        
        /// <summary>
        /// ReadOnly only forwards the flag, and nothing in this class checks it before edits.
        /// </summary>
        [Browsable(true), DefaultValue(((short) 0))]
        public new bool ReadOnly
        {
            get
            {
                bool _result = default(bool);
                _result = base.ReadOnly;
                return _result;
            }
            set
            {
                base.ReadOnly = value;
            }
        }
        
        /// <summary>
        /// ShowHint is a bool trio, and stored_ShowHint relays the base's answer, unlike
        /// stored_Columns.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public new bool get_ShowHint()
        {
            bool _result = default(bool);
            _result = base.ShowHint;
            return _result;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public new void set_ShowHint(bool Value)
        {
            base.ShowHint = Value;
        }
        
        public new bool stored_ShowHint()
        {
            bool _result = default(bool);
            _result = base.stored_ShowHint();
            return _result;
        }
        
        /// <summary>
        /// TabOrder and TabStop both give -1 as their short default and forward values unchanged in
        /// both directions.
        /// </summary>
        [Browsable(true), DefaultValue(((short) - (1)))]
        public new Borland.Vcl.TTabOrder TabOrder
        {
            get
            {
                Borland.Vcl.TTabOrder _result = default(Borland.Vcl.TTabOrder);
                _result = base.TabOrder;
                return _result;
            }
            set
            {
                base.TabOrder = value;
            }
        }
        
        [Browsable(true), DefaultValue(((short) - (1)))]
        public new bool TabStop
        {
            get
            {
                bool _result = default(bool);
                _result = base.TabStop;
                return _result;
            }
            set
            {
                base.TabStop = value;
            }
        }
        
        /// <summary>
        /// TitleFont is a property rather than a method trio, so C# code can write grid.TitleFont =
        /// f, and the value goes straight to base.TitleFont.
        /// </summary>
        [Browsable(true)]
        public new Borland.Vcl.TFont TitleFont
        {
            get
            {
                Borland.Vcl.TFont _result = default(Borland.Vcl.TFont);
                _result = base.TitleFont;
                return _result;
            }
            set
            {
                base.TitleFont = value;
            }
        }
        
        /// <summary>
        /// Visible ends the run of property wrappers. Like Enabled it is a bool trio, and
        /// stored_Visible relays the base's answer.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public new bool get_Visible()
        {
            bool _result = default(bool);
            _result = base.Visible;
            return _result;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public new void set_Visible(bool Value)
        {
            base.Visible = Value;
        }
        
        public new bool stored_Visible()
        {
            bool _result = default(bool);
            _result = base.stored_Visible();
            return _result;
        }

        /// <summary>
        /// Synchronized on an instance method takes a lock on this grid for the length of the call,
        /// so each handler's get_ and set_ calls are serialized per grid. Code that goes straight
        /// to the base accessors takes no such lock.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TDBGridClickEvent get_OnCellClick()
        {
            Borland.Vcl.TDBGridClickEvent _result = default(Borland.Vcl.TDBGridClickEvent);
            _result = base.get_OnCellClick();
            return _result;
        }
        
        /// <summary>
        /// Passes the handler to base.set_OnCellClick; a null Value is forwarded unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnCellClick(Borland.Vcl.TDBGridClickEvent Value)
        {
            base.set_OnCellClick(Value);
        }
        
        /// <summary>
        /// The event keeps no delegate field here. Add and remove forward to the base event, so
        /// handlers attached through TDBGrid and through a TCustomDBGrid reference reach the same
        /// base event. Both accessors also take the grid lock.
        /// </summary>
        public new event Borland.Vcl.TDBGridClickEvent OnCellClick
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                base.OnCellClick += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                base.OnCellClick -= value;
            }
        }
        
        /// <summary>
        /// OnColEnter follows the OnCellClick pattern: a synchronized get_/set_ pair that calls the
        /// base's get_ and set_ methods, plus an event whose add and remove forward to the base
        /// event.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TNotifyEvent get_OnColEnter()
        {
            Borland.Vcl.TNotifyEvent _result = default(Borland.Vcl.TNotifyEvent);
            _result = base.get_OnColEnter();
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnColEnter(Borland.Vcl.TNotifyEvent Value)
        {
            base.set_OnColEnter(Value);
        }
        
        public new event Borland.Vcl.TNotifyEvent OnColEnter
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                base.OnColEnter += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                base.OnColEnter -= value;
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TNotifyEvent get_OnColExit()
        {
            Borland.Vcl.TNotifyEvent _result = default(Borland.Vcl.TNotifyEvent);
            _result = base.get_OnColExit();
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnColExit(Borland.Vcl.TNotifyEvent Value)
        {
            base.set_OnColExit(Value);
        }
        
        public new event Borland.Vcl.TNotifyEvent OnColExit
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                base.OnColExit += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                base.OnColExit -= value;
            }
        }
        
        /// <summary>
        /// OnColumnMoved uses TMovedEvent but otherwise repeats the OnColEnter shape.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TMovedEvent get_OnColumnMoved()
        {
            Borland.Vcl.TMovedEvent _result = default(Borland.Vcl.TMovedEvent);
            _result = base.get_OnColumnMoved();
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnColumnMoved(Borland.Vcl.TMovedEvent Value)
        {
            base.set_OnColumnMoved(Value);
        }
        
        public new event Borland.Vcl.TMovedEvent OnColumnMoved
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                base.OnColumnMoved += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                base.OnColumnMoved -= value;
            }
        }
        
        /// <summary>
        /// OnDrawDataCell and OnDrawColumnCell are separate base events with their own delegate
        /// types, and each is forwarded on its own, so attaching to one does not attach to the
        /// other.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TDrawDataCellEvent get_OnDrawDataCell()
        {
            Borland.Vcl.TDrawDataCellEvent _result = default(Borland.Vcl.TDrawDataCellEvent);
            _result = base.get_OnDrawDataCell();
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnDrawDataCell(Borland.Vcl.TDrawDataCellEvent Value)
        {
            base.set_OnDrawDataCell(Value);
        }
        
        public new event Borland.Vcl.TDrawDataCellEvent OnDrawDataCell
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                base.OnDrawDataCell += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                base.OnDrawDataCell -= value;
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TDrawColumnCellEvent get_OnDrawColumnCell()
        {
            Borland.Vcl.TDrawColumnCellEvent _result = default(Borland.Vcl.TDrawColumnCellEvent);
            _result = base.get_OnDrawColumnCell();
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnDrawColumnCell(Borland.Vcl.TDrawColumnCellEvent Value)
        {
            base.set_OnDrawColumnCell(Value);
        }
        
        public new event Borland.Vcl.TDrawColumnCellEvent OnDrawColumnCell
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                base.OnDrawColumnCell += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                base.OnDrawColumnCell -= value;
            }
        }
        
        /// <summary>
        /// OnDblClick, OnDragDrop, OnDragOver and the handlers from OnEndDock through OnStartDrag
        /// come only as get_/set_ pairs with no event declaration. They read and write the base
        /// property directly rather than calling a base get_ method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TNotifyEvent get_OnDblClick()
        {
            Borland.Vcl.TNotifyEvent _result = default(Borland.Vcl.TNotifyEvent);
            _result = base.OnDblClick;
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnDblClick(Borland.Vcl.TNotifyEvent Value)
        {
            base.OnDblClick = Value;
        }
        
        /// <summary>
        /// OnDragDrop and OnDragOver differ in type, TDragDropEvent and TDragOverEvent, and are
        /// forwarded separately.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TDragDropEvent get_OnDragDrop()
        {
            Borland.Vcl.TDragDropEvent _result = default(Borland.Vcl.TDragDropEvent);
            _result = base.OnDragDrop;
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnDragDrop(Borland.Vcl.TDragDropEvent Value)
        {
            base.OnDragDrop = Value;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TDragOverEvent get_OnDragOver()
        {
            Borland.Vcl.TDragOverEvent _result = default(Borland.Vcl.TDragOverEvent);
            _result = base.OnDragOver;
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnDragOver(Borland.Vcl.TDragOverEvent Value)
        {
            base.OnDragOver = Value;
        }
        
        /// <summary>
        /// OnEditButtonClick returns to the OnCellClick shape, with base get_/set_ calls and a
        /// forwarding event.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TNotifyEvent get_OnEditButtonClick()
        {
            Borland.Vcl.TNotifyEvent _result = default(Borland.Vcl.TNotifyEvent);
            _result = base.get_OnEditButtonClick();
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnEditButtonClick(Borland.Vcl.TNotifyEvent Value)
        {
            base.set_OnEditButtonClick(Value);
        }
        
        public new event Borland.Vcl.TNotifyEvent OnEditButtonClick
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                base.OnEditButtonClick += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                base.OnEditButtonClick -= value;
            }
        }
        
        /// <summary>
        /// OnEndDock and OnEndDrag share the TEndDragEvent type, so a single method with that
        /// signature can be assigned to both.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TEndDragEvent get_OnEndDock()
        {
            Borland.Vcl.TEndDragEvent _result = default(Borland.Vcl.TEndDragEvent);
            _result = base.OnEndDock;
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnEndDock(Borland.Vcl.TEndDragEvent Value)
        {
            base.OnEndDock = Value;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TEndDragEvent get_OnEndDrag()
        {
            Borland.Vcl.TEndDragEvent _result = default(Borland.Vcl.TEndDragEvent);
            _result = base.OnEndDrag;
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnEndDrag(Borland.Vcl.TEndDragEvent Value)
        {
            base.OnEndDrag = Value;
        }
        
        /// <summary>
        /// OnEnter and OnExit are forwarded to the base's own OnEnter and OnExit properties; this
        /// class raises neither of them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TNotifyEvent get_OnEnter()
        {
            Borland.Vcl.TNotifyEvent _result = default(Borland.Vcl.TNotifyEvent);
            _result = base.OnEnter;
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnEnter(Borland.Vcl.TNotifyEvent Value)
        {
            base.OnEnter = Value;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TNotifyEvent get_OnExit()
        {
            Borland.Vcl.TNotifyEvent _result = default(Borland.Vcl.TNotifyEvent);
            _result = base.OnExit;
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnExit(Borland.Vcl.TNotifyEvent Value)
        {
            base.OnExit = Value;
        }
        
        /// <summary>
        /// OnKeyDown and OnKeyUp share TKeyEvent, while OnKeyPress uses TKeyPressEvent.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TKeyEvent get_OnKeyDown()
        {
            Borland.Vcl.TKeyEvent _result = default(Borland.Vcl.TKeyEvent);
            _result = base.OnKeyDown;
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnKeyDown(Borland.Vcl.TKeyEvent Value)
        {
            base.OnKeyDown = Value;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TKeyPressEvent get_OnKeyPress()
        {
            Borland.Vcl.TKeyPressEvent _result = default(Borland.Vcl.TKeyPressEvent);
            _result = base.OnKeyPress;
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnKeyPress(Borland.Vcl.TKeyPressEvent Value)
        {
            base.OnKeyPress = Value;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TKeyEvent get_OnKeyUp()
        {
            Borland.Vcl.TKeyEvent _result = default(Borland.Vcl.TKeyEvent);
            _result = base.OnKeyUp;
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnKeyUp(Borland.Vcl.TKeyEvent Value)
        {
            base.OnKeyUp = Value;
        }
        
        /// <summary>
        /// OnMouseActivate is the only handler here typed TMouseActivateEvent.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TMouseActivateEvent get_OnMouseActivate()
        {
            Borland.Vcl.TMouseActivateEvent _result = default(Borland.Vcl.TMouseActivateEvent);
            _result = base.OnMouseActivate;
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnMouseActivate(Borland.Vcl.TMouseActivateEvent Value)
        {
            base.OnMouseActivate = Value;
        }
        
        /// <summary>
        /// OnMouseDown and OnMouseUp share TMouseEvent, while OnMouseMove has its own
        /// TMouseMoveEvent.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TMouseEvent get_OnMouseDown()
        {
            Borland.Vcl.TMouseEvent _result = default(Borland.Vcl.TMouseEvent);
            _result = base.OnMouseDown;
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnMouseDown(Borland.Vcl.TMouseEvent Value)
        {
            base.OnMouseDown = Value;
        }
        
        /// <summary>
        /// OnMouseEnter and OnMouseLeave use the plain TNotifyEvent type, the same as OnDblClick,
        /// OnEnter and OnExit.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TNotifyEvent get_OnMouseEnter()
        {
            Borland.Vcl.TNotifyEvent _result = default(Borland.Vcl.TNotifyEvent);
            _result = base.OnMouseEnter;
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnMouseEnter(Borland.Vcl.TNotifyEvent Value)
        {
            base.OnMouseEnter = Value;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TNotifyEvent get_OnMouseLeave()
        {
            Borland.Vcl.TNotifyEvent _result = default(Borland.Vcl.TNotifyEvent);
            _result = base.OnMouseLeave;
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnMouseLeave(Borland.Vcl.TNotifyEvent Value)
        {
            base.OnMouseLeave = Value;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TMouseMoveEvent get_OnMouseMove()
        {
            Borland.Vcl.TMouseMoveEvent _result = default(Borland.Vcl.TMouseMoveEvent);
            _result = base.OnMouseMove;
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnMouseMove(Borland.Vcl.TMouseMoveEvent Value)
        {
            base.OnMouseMove = Value;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TMouseEvent get_OnMouseUp()
        {
            Borland.Vcl.TMouseEvent _result = default(Borland.Vcl.TMouseEvent);
            _result = base.OnMouseUp;
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnMouseUp(Borland.Vcl.TMouseEvent Value)
        {
            base.OnMouseUp = Value;
        }
        
        /// <summary>
        /// OnMouseWheel uses TMouseWheelEvent, while OnMouseWheelDown and OnMouseWheelUp share
        /// TMouseWheelUpDownEvent.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TMouseWheelEvent get_OnMouseWheel()
        {
            Borland.Vcl.TMouseWheelEvent _result = default(Borland.Vcl.TMouseWheelEvent);
            _result = base.OnMouseWheel;
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnMouseWheel(Borland.Vcl.TMouseWheelEvent Value)
        {
            base.OnMouseWheel = Value;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TMouseWheelUpDownEvent get_OnMouseWheelDown()
        {
            Borland.Vcl.TMouseWheelUpDownEvent _result = default(Borland.Vcl.TMouseWheelUpDownEvent);
            _result = base.OnMouseWheelDown;
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnMouseWheelDown(Borland.Vcl.TMouseWheelUpDownEvent Value)
        {
            base.OnMouseWheelDown = Value;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TMouseWheelUpDownEvent get_OnMouseWheelUp()
        {
            Borland.Vcl.TMouseWheelUpDownEvent _result = default(Borland.Vcl.TMouseWheelUpDownEvent);
            _result = base.OnMouseWheelUp;
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnMouseWheelUp(Borland.Vcl.TMouseWheelUpDownEvent Value)
        {
            base.OnMouseWheelUp = Value;
        }
        
        /// <summary>
        /// OnStartDock and OnStartDrag are the last property-style pairs, and their types differ:
        /// TStartDockEvent and TStartDragEvent.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TStartDockEvent get_OnStartDock()
        {
            Borland.Vcl.TStartDockEvent _result = default(Borland.Vcl.TStartDockEvent);
            _result = base.OnStartDock;
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnStartDock(Borland.Vcl.TStartDockEvent Value)
        {
            base.OnStartDock = Value;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TStartDragEvent get_OnStartDrag()
        {
            Borland.Vcl.TStartDragEvent _result = default(Borland.Vcl.TStartDragEvent);
            _result = base.OnStartDrag;
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnStartDrag(Borland.Vcl.TStartDragEvent Value)
        {
            base.OnStartDrag = Value;
        }
        
        /// <summary>
        /// OnTitleClick shares TDBGridClickEvent with OnCellClick, yet the two forward to separate
        /// base members, so a handler set on one is not seen by the other.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new Borland.Vcl.TDBGridClickEvent get_OnTitleClick()
        {
            Borland.Vcl.TDBGridClickEvent _result = default(Borland.Vcl.TDBGridClickEvent);
            _result = base.get_OnTitleClick();
            return _result;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public new void set_OnTitleClick(Borland.Vcl.TDBGridClickEvent Value)
        {
            base.set_OnTitleClick(Value);
        }
        
        public new event Borland.Vcl.TDBGridClickEvent OnTitleClick
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                base.OnTitleClick += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                base.OnTitleClick -= value;
            }
        }
        
        /// <summary>
        /// RunClassConstructor makes sure the DBGrids unit's type initializer has run before this
        /// type is first used. The runtime runs that initializer at most once, so later calls do
        /// not run it again.
        /// </summary>
        static TDBGrid()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DBGrids).TypeHandle);
        }
        
        /// <summary>
        /// The only constructor takes just an owner and hands it to the base; unlike the two forms,
        /// no CreateNew overload is declared.
        /// </summary>
        public TDBGrid(System.ComponentModel.Component AOwner)
                : base(AOwner)
        {
        }
        
        /// <summary>
        /// Derives from CustomDBGridFactory and only sets FInstanceTypeHandle to TDBGrid's handle.
        /// Unlike the form factories it has no static Instance, so callers must create one.
        /// </summary>
        public class DBGridFactory : CustomDBGridFactory
        {
            public DBGridFactory()
            {
                FInstanceTypeHandle = typeof(TDBGrid).TypeHandle;
            }
        }
    }
}
