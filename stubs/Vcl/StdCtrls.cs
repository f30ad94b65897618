// Stand-in for VCL.NET's StdCtrls unit (Borland.Vcl.StdCtrls) over Windows Forms: TLabel over a
// Label, TEdit and TMemo over a TextBox, TButton over a Button, TCheckBox over a CheckBox,
// TGroupBox over a GroupBox. Called members only.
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

	public class TEdit : TWinControl
	{
		public TEdit(Component AOwner) : base(AOwner) { }
		protected internal override Control CreateNative() { return new TextBox(); }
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

	/// <summary>A check box; OnClick follows every change of Checked, by the user or by the program.</summary>
	public class TCheckBox : TWinControl
	{
		public TCheckBox(Component AOwner) : base(AOwner) { }
		protected internal override Control CreateNative() { return new CheckBox(); }

		protected internal override void HookNative(Control N)
		{
			base.HookNative(N);
			((CheckBox)N).CheckedChanged += (S, E) => Click();
		}

		protected internal override void NativeClick() { }

		public bool Checked { get { return ((CheckBox)NativeControl).Checked; } set { ((CheckBox)NativeControl).Checked = value; } }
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
