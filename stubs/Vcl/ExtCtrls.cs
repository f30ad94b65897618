// Stand-in for VCL.NET's ExtCtrls unit (Borland.Vcl.ExtCtrls) over Windows Forms: TImage painted
// through its canvas, TTimer over a Windows Forms Timer, TCustomRadioGroup/TRadioGroup over a
// GroupBox of radio buttons made from its Items, TPanel over a Panel, TBevel painted, TTrayIcon over
// a NotifyIcon. Called members only.
namespace Borland.Vcl
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.ComponentModel;
	using global::System.Windows.Forms;
	using Borland.Delphi;

	/// <summary>Shows its picture at its top-left corner.</summary>
	public class TImage : TGraphicControl
	{
		private readonly TPicture FPicture = new TPicture();

		public TImage(Component AOwner) : base(AOwner) { FPicture.OnChange = S => Invalidate(); }

		public TPicture Picture { get { return FPicture; } set { FPicture.Assign(value); } }

		protected internal override void Paint()
		{
			if (FPicture.Graphic != null) Canvas.Draw(0, 0, FPicture.Graphic);
		}

		public override void Destroy()
		{
			if (!Disposed_)
			{
				FPicture.Free();
				base.Destroy();
			}
		}
	}

	/// <summary>Fires OnTimer every Interval milliseconds while Enabled and OnTimer is set.</summary>
	public class TTimer : Component
	{
		protected internal bool Disposed_;
		private readonly Timer FTimer = new Timer();
		private bool FEnabled = true;
		private uint FInterval = 1000;
		private TNotifyEvent FOnTimer;

		public TTimer(Component AOwner)
		{
			TComponentHelper.Create(this, AOwner);
			// As VCL's message loop does, an exception of the handler goes to the application; a
			// timer tick's exception does not reach the WinForms thread exception event under mono.
			FTimer.Tick += (S, E) =>
			{
				try { if (FOnTimer != null) FOnTimer(this); }
				catch (global::System.Exception X) { Borland.Vcl.Units.Forms.Application.HandleException(this, X); }
			};
		}

		public bool Enabled { get { return FEnabled; } set { FEnabled = value; UpdateTimer(); } }
		public uint Interval { get { return FInterval; } set { FInterval = value; UpdateTimer(); } }
		public TNotifyEvent OnTimer { get { return FOnTimer; } set { FOnTimer = value; UpdateTimer(); } }

		/// <summary>Restarts the native timer, so a change starts a whole new interval.</summary>
		private void UpdateTimer()
		{
			FTimer.Stop();
			if (FInterval != 0 && FEnabled && FOnTimer != null)
			{
				FTimer.Interval = (int)FInterval;
				FTimer.Start();
			}
		}

		public new virtual void Dispose() { Destroy(); }

		public virtual void Destroy()
		{
			if (!Disposed_)
			{
				FTimer.Dispose();
				base.Dispose();
				Disposed_ = true;
			}
		}
	}

	/// <summary>
	/// A group of radio buttons (TRadioButton controls, its child controls), one for each line of
	/// Items, in Columns columns; ItemIndex is the checked one (-1 for none). A click on a button
	/// checks it when CanModify allows, then calls Click.
	/// </summary>
	public class TCustomRadioGroup : TWinControl
	{
		private readonly TRadioGroupItems FItems;
		private readonly List<TRadioButton> FButtons = new List<TRadioButton>();
		private int FItemIndex = -1, FColumns = 1;

		private class TRadioGroupItems : TStringList
		{
			private readonly TCustomRadioGroup FGroup;
			public TRadioGroupItems(TCustomRadioGroup Group) { FGroup = Group; }
			public override void Insert(int Index, string S) { base.Insert(Index, S); FGroup.ArrangeButtons(); }
			public override void Clear() { base.Clear(); FGroup.ArrangeButtons(); }
			public override void set_Strings(int Index, string S) { base.set_Strings(Index, S); FGroup.ArrangeButtons(); }
		}

		public TCustomRadioGroup(Component AOwner) : base(AOwner) { FItems = new TRadioGroupItems(this); }

		protected internal override Control CreateNative()
		{
			GroupBox G = new GroupBox();
			G.Resize += (S, E) => ArrangeButtons();
			return G;
		}

		public TStrings Items { get { return FItems; } set { FItems.Assign(value); } }
		public int Columns { get { return FColumns; } set { FColumns = Math.Max(1, value); ArrangeButtons(); } }
		public TRadioButton get_Buttons(int Index) { return FButtons[Index]; }
		/// <summary>The group draws the background of its parent (the native group box is see-through already).</summary>
		public bool ParentBackground { get; set; }

		/// <summary>Kept also while there is no button for it yet (a layout gives it before the items).</summary>
		public int ItemIndex
		{
			get { return FItemIndex; }
			set
			{
				FItemIndex = value;
				for (int I = 0; I < FButtons.Count; I++) FButtons[I].Checked = I == value;
			}
		}

		/// <summary>Whether the user may check another button.</summary>
		protected internal virtual bool CanModify() { return true; }
		protected internal new virtual void Click() { base.Click(); }

		/// <summary>The buttons show ItemIndex again whatever the native button did with the click.</summary>
		private void ButtonClick(TRadioButton B)
		{
			int I = FButtons.IndexOf(B);
			bool Change = I != FItemIndex && CanModify();
			ItemIndex = Change ? I : FItemIndex;
			if (Change) Click();
		}

		/// <summary>One button per item, in Columns columns spread evenly over the group, the ItemIndex one checked.</summary>
		private void ArrangeButtons()
		{
			while (FButtons.Count < FItems.Count)
			{
				TRadioButton B = new TRadioButton(null);
				B.NativeControl.Click += (S, E) => ButtonClick(B);
				B.NativeControl.KeyPress += (S, E) => { char K = E.KeyChar; KeyPress(ref K); };
				FButtons.Add(B);
				B.Parent = this;
			}
			while (FButtons.Count > FItems.Count)
			{
				FButtons[FButtons.Count - 1].Free();
				FButtons.RemoveAt(FButtons.Count - 1);
			}
			int Rows = (FButtons.Count + FColumns - 1) / FColumns;
			int Top = NativeControl.Font.Height + 2, Step = Rows == 0 ? 0 : Math.Max(1, (Height - Top - 4) / Rows), ColWidth = Math.Max(1, (Width - 16) / FColumns);
			for (int I = 0; I < FButtons.Count; I++)
			{
				FButtons[I].Caption = FItems.get_Strings(I);
				FButtons[I].SetBounds(8 + I / Math.Max(1, Rows) * ColWidth, Top + I % Math.Max(1, Rows) * Step, ColWidth, Math.Min(Step, FButtons[I].NativeControl.PreferredSize.Height));
			}
			for (int I = 0; I < FButtons.Count; I++) FButtons[I].Checked = I == FItemIndex;
		}

		public override void Destroy()
		{
			if (!Disposed_)
			{
				FItems.Free();
				base.Destroy();
			}
		}
	}

	public class TRadioGroup : TCustomRadioGroup
	{
		public TRadioGroup(Component AOwner) : base(AOwner) { }
	}

	/// <summary>A panel: a container with a border.</summary>
	public class TPanel : TWinControl
	{
		public TPanel(Component AOwner) : base(AOwner) { }
		protected internal override Control CreateNative() { return new Panel { BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle }; }
	}

	/// <summary>A sunken line or frame that divides a form.</summary>
	public class TBevel : TGraphicControl
	{
		public TBevel(Component AOwner) : base(AOwner) { }
		protected internal override void Paint() { ControlPaint.DrawBorder3D(Canvas.Graphics, 0, 0, Width, Height, Border3DStyle.Etched); }
	}

	/// <summary>An icon in the notification area with its menu; it shows the program's icon.</summary>
	public class TTrayIcon : Component
	{
		protected internal bool Disposed_;
		private readonly NotifyIcon FIcon = new NotifyIcon();
		private TPopupMenu FPopupMenu;

		public TTrayIcon(Component AOwner)
		{
			TComponentHelper.Create(this, AOwner);
			FIcon.Icon = global::System.Drawing.SystemIcons.Application;
			// Destroy removes the icon; at the end of the process the icon goes with the
			// connection to the display, where mono's finalizer of the icon would fail.
			global::System.GC.SuppressFinalize(FIcon);
			// The menu opens above and left of the pointer, as a notification area's menu does, so
			// it stays on the screen when the tray is at the bottom right.
			FIcon.MouseUp += (S, E) =>
			{
				if (E.Button != MouseButtons.Right || FPopupMenu == null) return;
				ContextMenuStrip M = FPopupMenu.NativeMenu;
				global::System.Drawing.Point P = Cursor.Position;
				global::System.Drawing.Rectangle Area = global::System.Windows.Forms.Screen.PrimaryScreen.Bounds;
				M.Show(P);
				M.Location = new global::System.Drawing.Point(global::System.Math.Max(Area.Left, global::System.Math.Min(P.X, Area.Right - M.Width)),
					P.Y + M.Height > Area.Bottom ? global::System.Math.Max(Area.Top, P.Y - M.Height) : P.Y);
			};
		}

		public bool Visible { get { return FIcon.Visible; } set { FIcon.Visible = value; } }

		/// <summary>The tip of the icon; the notification area shows up to 63 characters.</summary>
		public string Hint
		{
			get { return FIcon.Text; }
			set { FIcon.Text = value != null && value.Length > 63 ? value.Substring(0, 63) : value; }
		}

		public TPopupMenu PopupMenu
		{
			get { return FPopupMenu; }
			set { FPopupMenu = value; }
		}

		public new virtual void Dispose() { Destroy(); }

		public virtual void Destroy()
		{
			if (!Disposed_)
			{
				FIcon.Visible = false;
				FIcon.Dispose();
				base.Dispose();
				Disposed_ = true;
			}
		}
	}
}

namespace Borland.Vcl.Units
{
	public sealed class ExtCtrls { }
}
