// Stand-in for VCL.NET's ExtCtrls unit (Borland.Vcl.ExtCtrls) over Windows Forms: TImage painted
// through its canvas, TTimer over a Windows Forms Timer, TRadioGroup over a GroupBox of radio
// buttons made from its Items, TTrayIcon over a NotifyIcon. Called members only.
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

		public void Free() { TObjectHelper.Free(this); }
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

	/// <summary>A group of radio buttons, one for each line of Items; ItemIndex is the checked one (-1 for none).</summary>
	public class TRadioGroup : TWinControl
	{
		private readonly TRadioGroupItems FItems;
		private readonly List<RadioButton> FButtons = new List<RadioButton>();
		private int FItemIndex = -1;

		private class TRadioGroupItems : TStringList
		{
			private readonly TRadioGroup FGroup;
			public TRadioGroupItems(TRadioGroup Group) { FGroup = Group; }
			public override void Insert(int Index, string S) { base.Insert(Index, S); FGroup.ArrangeButtons(); }
			public override void Delete(int Index) { base.Delete(Index); FGroup.ArrangeButtons(); }
			public override void Clear() { base.Clear(); FGroup.ArrangeButtons(); }
			public override void set_Strings(int Index, string S) { base.set_Strings(Index, S); FGroup.ArrangeButtons(); }
		}

		public TRadioGroup(Component AOwner) : base(AOwner) { FItems = new TRadioGroupItems(this); }

		protected internal override Control CreateNative()
		{
			GroupBox G = new GroupBox();
			G.Resize += (S, E) => ArrangeButtons();
			return G;
		}

		public TStrings Items { get { return FItems; } set { FItems.Assign(value); } }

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

		/// <summary>One button per item, spread evenly over the group's height, the ItemIndex one checked.</summary>
		private void ArrangeButtons()
		{
			while (FButtons.Count < FItems.Count)
			{
				RadioButton B = new RadioButton();
				B.CheckedChanged += (S, E) =>
				{
					if (!((RadioButton)S).Checked) return;
					FItemIndex = FButtons.IndexOf((RadioButton)S);
					Click();
				};
				FButtons.Add(B);
				NativeControl.Controls.Add(B);
			}
			while (FButtons.Count > FItems.Count)
			{
				FButtons[FButtons.Count - 1].Dispose();
				FButtons.RemoveAt(FButtons.Count - 1);
			}
			int Top = NativeControl.Font.Height + 2, Step = FButtons.Count == 0 ? 0 : Math.Max(1, (Height - Top - 4) / FButtons.Count);
			for (int I = 0; I < FButtons.Count; I++)
			{
				FButtons[I].Text = FItems.get_Strings(I);
				FButtons[I].SetBounds(8, Top + I * Step, Math.Max(1, Width - 16), Math.Min(Step, FButtons[I].PreferredSize.Height));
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

	/// <summary>An icon in the notification area with its menu; it shows the program's icon.</summary>
	public class TTrayIcon : Component
	{
		protected internal bool Disposed_;
		private readonly NotifyIcon FIcon = new NotifyIcon();
		private TPopupMenu FPopupMenu;

		public TNotifyEvent OnClick { get; set; }
		public TNotifyEvent OnDblClick { get; set; }

		public TTrayIcon(Component AOwner)
		{
			TComponentHelper.Create(this, AOwner);
			FIcon.Icon = global::System.Drawing.SystemIcons.Application;
			FIcon.Click += (S, E) => { if (OnClick != null) OnClick(this); };
			FIcon.DoubleClick += (S, E) => { if (OnDblClick != null) OnDblClick(this); };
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
			set { FPopupMenu = value; FIcon.ContextMenuStrip = value == null ? null : value.NativeMenu; }
		}

		public void Free() { TObjectHelper.Free(this); }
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
