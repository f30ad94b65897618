// Stand-in for VCL.NET's StdCtrls unit (Borland.Vcl.StdCtrls) over Windows Forms: TLabel over a
// Label, TEdit and TMemo over a TextBox (a memo's Lines over its text, its ScrollBars), TButton
// over a Button (its ModalResult closes a modal form), TCustomCheckBox/TCheckBox over a CheckBox,
// TRadioButton over a RadioButton, TGroupBox over a GroupBox. Called members only.
namespace Borland.Vcl
{
	using global::System.Collections.Generic;
	using global::System.ComponentModel;
	using global::System.Windows.Forms;

	/// <summary>A caption; it sizes itself to its text.</summary>
	public class TLabel : TGraphicControl
	{
		public TLabel(Component AOwner) : base(AOwner) { }
		protected internal override Control CreateNative() { return new Label { AutoSize = true, BackColor = global::System.Drawing.Color.Transparent }; }
	}

	public enum TCheckBoxState : byte { cbUnchecked, cbChecked, cbGrayed }
	public enum TLeftRight : byte { taLeftJustify, taRightJustify }

	public class TEdit : TWinControl
	{
		public TEdit(Component AOwner) : base(AOwner) { }
		protected internal override Control CreateNative() { return new TextBox(); }
		public void Clear() { Text = ""; }
	}

	public enum TScrollStyle : byte { ssNone, ssHorizontal, ssVertical }

	public class TMemo : TWinControl
	{
		private readonly TMemoStrings FLines;
		public TMemo(Component AOwner) : base(AOwner) { FLines = new TMemoStrings(this); }
		protected internal override Control CreateNative() { return new TextBox { Multiline = true, WordWrap = true }; }
		public TStrings Lines { get { return FLines; } set { FLines.Assign(value); } }
		public TScrollStyle ScrollBars { get { return (TScrollStyle)((TextBox)NativeControl).ScrollBars; } set { ((TextBox)NativeControl).ScrollBars = (ScrollBars)value; } }
	}

	/// <summary>The lines of a memo: its text split at line breaks; each change rewrites the text. Lines hold no objects.</summary>
	internal class TMemoStrings : TStrings
	{
		private readonly TMemo FMemo;
		public TMemoStrings(TMemo AMemo) { FMemo = AMemo; }

		private List<string> Get()
		{
			List<string> L = new List<string>(FMemo.Text.Replace("\r\n", "\n").Split('\n'));
			if (L[L.Count - 1] == "") L.RemoveAt(L.Count - 1);
			return L;
		}

		private void Put(List<string> L) { FMemo.Text = L.Count == 0 ? "" : string.Join("\r\n", L) + "\r\n"; }

		public override int Count { get { return Get().Count; } }
		public override string get_Strings(int Index) { return Get()[Index]; }
		public override void set_Strings(int Index, string S) { List<string> L = Get(); L[Index] = S; Put(L); }
		public override object get_Objects(int Index) { return null; }
		public override void set_Objects(int Index, object AObject) { }
		public override void Insert(int Index, string S) { List<string> L = Get(); L.Insert(Index, S); Put(L); }
		public override void Clear() { FMemo.Text = ""; }
	}

	/// <summary>A push button; with a ModalResult, a click sets that result on its form.</summary>
	public class TButton : TWinControl
	{
		public TModalResult ModalResult { get; set; }
		public TButton(Component AOwner) : base(AOwner) { }
		protected internal override Control CreateNative() { return new Button { UseVisualStyleBackColor = true }; }

		public override void Click()
		{
			TCustomForm Form = Borland.Vcl.Units.Forms.GetParentForm(this, true);
			if (Form != null) Form.ModalResult = ModalResult;
			base.Click();
		}
	}

	/// <summary>
	/// A check box over a CheckBox that does not check itself: a click of the user goes to Toggle,
	/// which sets State. OnClick follows every change of State, by the user or by the program.
	/// </summary>
	public class TCustomCheckBox : TWinControl
	{
		public TCustomCheckBox(Component AOwner) : base(AOwner) { }
		protected internal override Control CreateNative() { return new CheckBox { AutoCheck = false }; }

		protected internal override void NativeClick() { Toggle(); }

		/// <summary>Unchecked, checked, then grayed when AllowGrayed, then unchecked again.</summary>
		protected internal virtual void Toggle()
		{
			State = State == TCheckBoxState.cbUnchecked ? TCheckBoxState.cbChecked : State == TCheckBoxState.cbChecked && AllowGrayed ? TCheckBoxState.cbGrayed : TCheckBoxState.cbUnchecked;
		}

		public TCheckBoxState State
		{
			get { return (TCheckBoxState)(int)((CheckBox)NativeControl).CheckState; }
			set
			{
				if (State == value) return;
				((CheckBox)NativeControl).CheckState = (CheckState)(int)value;
				Click();
			}
		}

		public bool Checked { get { return State == TCheckBoxState.cbChecked; } set { State = value ? TCheckBoxState.cbChecked : TCheckBoxState.cbUnchecked; } }
		public bool stored_Checked() { return State == TCheckBoxState.cbChecked; }
		public bool AllowGrayed { get; set; }
		/// <summary>The side of the box the caption is on.</summary>
		public TLeftRight Alignment
		{
			get { return ((CheckBox)NativeControl).CheckAlign == global::System.Drawing.ContentAlignment.MiddleRight ? TLeftRight.taLeftJustify : TLeftRight.taRightJustify; }
			set { ((CheckBox)NativeControl).CheckAlign = value == TLeftRight.taLeftJustify ? global::System.Drawing.ContentAlignment.MiddleRight : global::System.Drawing.ContentAlignment.MiddleLeft; }
		}
		/// <summary>Whether a long caption breaks into lines (the box keeps its size) rather than widening the box.</summary>
		public bool WordWrap { get { return !((CheckBox)NativeControl).AutoSize; } set { ((CheckBox)NativeControl).AutoSize = !value; } }
	}

	public class TCheckBox : TCustomCheckBox
	{
		public TCheckBox(Component AOwner) : base(AOwner) { }
	}

	/// <summary>A radio button that does not check itself: a click goes to the group it is in (TCustomRadioGroup).</summary>
	public class TRadioButton : TWinControl
	{
		public TRadioButton(Component AOwner) : base(AOwner) { }
		protected internal override Control CreateNative() { return new RadioButton { AutoCheck = false }; }
		public bool Checked { get { return ((RadioButton)NativeControl).Checked; } set { ((RadioButton)NativeControl).Checked = value; } }
	}

	public class TGroupBox : TWinControl
	{
		public TGroupBox(Component AOwner) : base(AOwner) { }
		protected internal override Control CreateNative() { return new GroupBox(); }
	}
}

namespace Borland.Vcl.Units
{
	public sealed class StdCtrls { }
}
