// Stand-in for TSpinEdit of VCL.NET's Spin unit (Borland.Vcl.Spin; TSpinButton and
// TTimerSpeedButton are in src/Borland/Vcl) over a Windows Forms NumericUpDown. Called members only.
namespace Borland.Vcl
{
	using global::System.ComponentModel;
	using global::System.Windows.Forms;

	/// <summary>An edit of a whole number with up and down buttons; without MinValue and MaxValue it takes any value.</summary>
	public class TSpinEdit : TWinControl
	{
		public TSpinEdit(Component AOwner) : base(AOwner) { }

		protected internal override Control CreateNative() { return new NumericUpDown { Minimum = int.MinValue, Maximum = int.MaxValue }; }

		public int Value { get { return (int)((NumericUpDown)NativeControl).Value; } set { ((NumericUpDown)NativeControl).Value = value; } }
	}
}
