// Stand-in for VCL.NET's ComCtrls unit (Borland.Vcl.ComCtrls) over Windows Forms: TDateTimePicker
// over a DateTimePicker, TComboBoxEx (its items a TListControlItems collection, its Items the
// captions as strings) over a drop-down list ComboBox. Called members only.
namespace Borland.Vcl
{
	using global::System;
	using global::System.ComponentModel;
	using global::System.Windows.Forms;
	using Borland.Delphi;
	using Borland.Vcl.Units;

	public enum TDateTimeKind : byte { dtkDate, dtkTime }

	public class TDateTimePicker : TWinControl
	{
		private TDateTimeKind FKind;
		private string FFormat = "";
		private bool FSetting;

		public TDateTimePicker(Component AOwner) : base(AOwner) { }

		protected internal override Control CreateNative() { return new DateTimePicker { Format = DateTimePickerFormat.Short }; }

		protected internal override void HookNative(Control N)
		{
			base.HookNative(N);
			// As Windows tells only of the user's changes, Change follows those, not the program's.
			((DateTimePicker)N).ValueChanged += (S, E) => { if (!FSetting) Change(); };
		}

		private DateTimePicker Picker { get { return (DateTimePicker)NativeControl; } }

		/// <summary>The user changed the value; a descendant reacts (the program sets no OnChange).</summary>
		protected internal virtual void Change() { }

		public TDateTime DateTime
		{
			get { return SysUtils.FromDateTime(Picker.Value); }
			set
			{
				FSetting = true;
				try { Picker.Value = SysUtils.ToDateTime(value); }
				finally { FSetting = false; }
			}
		}

		/// <summary>The date part; setting it keeps the time.</summary>
		public TDateTime Date
		{
			get { return global::System.Math.Truncate((double)DateTime); }
			set { DateTime = global::System.Math.Truncate((double)value) + ((double)DateTime - global::System.Math.Truncate((double)DateTime)); }
		}

		/// <summary>The time part; setting it keeps the date.</summary>
		public TDateTime Time
		{
			get { return (double)DateTime - global::System.Math.Truncate((double)DateTime); }
			set { DateTime = global::System.Math.Truncate((double)DateTime) + ((double)value - global::System.Math.Truncate((double)value)); }
		}

		/// <summary>Whether it edits a date (a calendar drops down) or a time (up-down buttons).</summary>
		public TDateTimeKind Kind { get { return FKind; } set { FKind = value; ApplyFormat(); } }

		/// <summary>A custom display format; '' shows the short date or the time, by Kind.</summary>
		public string Format { get { return FFormat; } set { FFormat = value ?? ""; ApplyFormat(); } }

		private void ApplyFormat()
		{
			Picker.ShowUpDown = FKind == TDateTimeKind.dtkTime;
			if (FFormat != "") { Picker.CustomFormat = FFormat; Picker.Format = DateTimePickerFormat.Custom; }
			else Picker.Format = FKind == TDateTimeKind.dtkTime ? DateTimePickerFormat.Time : DateTimePickerFormat.Short;
		}
	}

	/// <summary>A drop-down list whose items carry a caption and a data object.</summary>
	public class TComboBoxEx : TWinControl
	{
		private readonly TComboExItems FItemsEx;
		private readonly TComboExStrings FItems;
		public TNotifyEvent OnChange { get; set; }

		/// <summary>The items; every change is shown in the native list.</summary>
		private class TComboExItems : TListControlItems
		{
			private readonly TComboBoxEx FCombo;
			public TComboExItems(TComboBoxEx Combo) : base(Combo, new TListControlItem.ListControlItemClass()) { FCombo = Combo; }
			protected internal override void Update(TCollectionItem Item) { FCombo.ShowItems(); }
		}

		/// <summary>The captions of the items as strings, their data as the objects.</summary>
		private class TComboExStrings : TStrings
		{
			private readonly TListControlItems FItems;
			public TComboExStrings(TListControlItems Items) { FItems = Items; }
			public override int Count { get { return FItems.Count; } }
			public override string get_Strings(int Index) { return FItems.get_Items(Index).Caption; }
			public override void set_Strings(int Index, string S) { FItems.get_Items(Index).Caption = S; }
			public override object get_Objects(int Index) { return FItems.get_Items(Index).Data; }
			public override void set_Objects(int Index, object AObject) { FItems.get_Items(Index).Data = AObject; }
			public override void Insert(int Index, string S) { TListControlItem I = FItems.Add(); I.Caption = S; I.Index = Index; }
			public override void Clear() { FItems.Clear(); }
		}

		public TComboBoxEx(Component AOwner) : base(AOwner)
		{
			FItemsEx = new TComboExItems(this);
			FItems = new TComboExStrings(FItemsEx);
		}

		protected internal override Control CreateNative() { return new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }; }

		protected internal override void HookNative(Control N)
		{
			base.HookNative(N);
			// OnChange follows the user's choice, by mouse or keyboard, not a change made by the program.
			((ComboBox)N).SelectedIndexChanged += (S, E) => { if (!FSelecting && OnChange != null) OnChange(this); };
		}

		private ComboBox Combo { get { return (ComboBox)NativeControl; } }

		public TListControlItems ItemsEx { get { return FItemsEx; } }
		public TStrings Items { get { return FItems; } }

		private bool FSelecting;

		private void Select(int Index)
		{
			FSelecting = true;
			try { Combo.SelectedIndex = Index; }
			finally { FSelecting = false; }
		}

		public int ItemIndex { get { return Combo.SelectedIndex; } set { Select(value); } }

		public void Clear() { FItemsEx.Clear(); }

		/// <summary>Fills the native list with the captions, keeping the selected item where it can.</summary>
		private void ShowItems()
		{
			if (FItemsEx == null || FItemsEx.UpdateCount > 0) return;
			int Index = Combo.SelectedIndex;
			string Caption = Index >= 0 ? Combo.Items[Index] as string : null;
			FSelecting = true;
			try
			{
				Combo.BeginUpdate();
				Combo.Items.Clear();
				foreach (TListControlItem I in FItemsEx) Combo.Items.Add(I.Caption);
				Combo.EndUpdate();
				if (Caption != null) Combo.SelectedIndex = Combo.Items.IndexOf(Caption);
			}
			finally { FSelecting = false; }
		}
	}
}

namespace Borland.Vcl.Units
{
	public sealed class ComCtrls { }
}
