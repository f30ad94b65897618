// Stand-in for VCL.NET's StdCtrls unit (Borland.Vcl.StdCtrls) over Windows Forms: TLabel over a
// Label, TEdit and TMemo over a TextBox (a memo's Lines over its text, its ScrollBars), TButton
// over a Button (its ModalResult closes a modal form), TCheckBox over a CheckBox, TGroupBox over a
// GroupBox. Called members only.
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

	public class TEdit : TWinControl
	{
		public TEdit(Component AOwner) : base(AOwner) { }
		protected internal override Control CreateNative() { return new TextBox(); }
	}

	public enum TScrollStyle : byte { ssNone, ssHorizontal, ssVertical, ssBoth }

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
		public override void Delete(int Index) { List<string> L = Get(); L.RemoveAt(Index); Put(L); }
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
