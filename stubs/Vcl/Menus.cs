// Stand-in for VCL.NET's Menus unit (Borland.Vcl.Menus): TPopupMenu over a ContextMenuStrip and
// TMenuItem (a caption of '-' is a separator). The native items are made from the item tree each
// time the menu opens. Called members only.
namespace Borland.Vcl
{
	using global::System.Collections.Generic;
	using global::System.ComponentModel;
	using global::System.Windows.Forms;
	using Borland.Delphi;

	public class TMenuItem : Component
	{
		protected internal bool Disposed_;
		internal readonly List<TMenuItem> FItems = new List<TMenuItem>();
		internal TMenuItem FParent;
		private string FCaption = "";
		public TNotifyEvent OnClick { get; set; }

		public TMenuItem(Component AOwner) { TComponentHelper.Create(this, AOwner); }

		public string Caption { get { return FCaption; } set { FCaption = value ?? ""; } }

		public void Add(TMenuItem Item)
		{
			if (Item.FParent != null) Item.FParent.FItems.Remove(Item);
			FItems.Add(Item);
			Item.FParent = this;
		}

		/// <summary>A layout puts an item into the menu or item it is written in.</summary>
		public void SetParentComponent(Component Value)
		{
			if (Value is TMenuItem) ((TMenuItem)Value).Add(this);
			else if (Value is TPopupMenu) ((TPopupMenu)Value).Items.Add(this);
		}

		public virtual void Click() { if (OnClick != null) OnClick(this); }

		/// <summary>The native item for the item as it is now, with its sub-items.</summary>
		internal ToolStripItem MakeNative()
		{
			if (FCaption == "-") return new ToolStripSeparator();
			ToolStripMenuItem N = new ToolStripMenuItem(FCaption);
			N.Click += (S, E) => Click();
			foreach (TMenuItem I in FItems) N.DropDownItems.Add(I.MakeNative());
			return N;
		}

		public new virtual void Dispose() { Destroy(); }

		public virtual void Destroy()
		{
			if (!Disposed_)
			{
				if (FParent != null) FParent.FItems.Remove(this);
				base.Dispose();
				Disposed_ = true;
			}
		}
	}

	public class TPopupMenu : Component
	{
		protected internal bool Disposed_;
		private readonly TMenuItem FItems = new TMenuItem(null);
		private ContextMenuStrip FMenu;

		public TPopupMenu(Component AOwner) { TComponentHelper.Create(this, AOwner); AutoPopup = true; }

		public TMenuItem Items { get { return FItems; } }
		/// <summary>Whether a right click on the control the menu belongs to opens it.</summary>
		public bool AutoPopup { get; set; }
		/// <summary>The component the menu was last opened for.</summary>
		public Component PopupComponent { get; set; }

		/// <summary>Opens the menu at X, Y on the screen.</summary>
		public void Popup(int X, int Y) { NativeMenu.Show(new global::System.Drawing.Point(X, Y)); }

		/// <summary>The native menu, filled from the items whenever it opens.</summary>
		internal ContextMenuStrip NativeMenu
		{
			get
			{
				if (FMenu == null)
				{
					FMenu = new ContextMenuStrip();
					FMenu.Opening += (S, E) =>
					{
						FMenu.Items.Clear();
						foreach (TMenuItem I in FItems.FItems) FMenu.Items.Add(I.MakeNative());
						E.Cancel = FMenu.Items.Count == 0;
					};
					// An empty strip does not open at all, so it holds a placeholder until the first opening.
					FMenu.Items.Add(new ToolStripSeparator());
				}
				return FMenu;
			}
		}

		public new virtual void Dispose() { Destroy(); }

		public virtual void Destroy()
		{
			if (!Disposed_)
			{
				FItems.Free();
				if (FMenu != null) FMenu.Dispose();
				base.Dispose();
				Disposed_ = true;
			}
		}
	}
}

namespace Borland.Vcl.Units
{
	public sealed class Menus { }
}
