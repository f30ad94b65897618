// Stand-in for VCL.NET's StdCtrls unit (Borland.Vcl.StdCtrls) over Windows Forms: TLabel over a
// Label, TEdit and TMemo over a TextBox, TButton over a Button, TCustomCheckBox/TCheckBox over a
// CheckBox, TRadioButton over a RadioButton, TGroupBox over a GroupBox. Called members only.
namespace Borland.Vcl
{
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

	public class TMemo : TWinControl
	{
		public TMemo(Component AOwner) : base(AOwner) { }
		protected internal override Control CreateNative() { return new TextBox { Multiline = true, WordWrap = true }; }
	}

	public class TButton : TWinControl
	{
		public TButton(Component AOwner) : base(AOwner) { }
		protected internal override Control CreateNative() { return new Button { UseVisualStyleBackColor = true }; }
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
