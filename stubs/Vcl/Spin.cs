// Stand-in for TSpinEdit of VCL.NET's Spin unit (Borland.Vcl.Spin; TSpinButton and
// TTimerSpeedButton are in src/Borland/Vcl) over a Windows Forms NumericUpDown. Called members only.
namespace Borland.Vcl
{
	using global::System.ComponentModel;
	using global::System.Windows.Forms;

	/// <summary>An edit of a whole number with up and down buttons, kept within MinValue..MaxValue unless both are 0.</summary>
	public class TSpinEdit : TWinControl
	{
		private int FMinValue, FMaxValue;

		public TSpinEdit(Component AOwner) : base(AOwner) { ApplyLimits(); }

		protected internal override Control CreateNative() { return new NumericUpDown(); }

		private NumericUpDown UpDown { get { return (NumericUpDown)NativeControl; } }

		public int Value { get { return (int)UpDown.Value; } set { UpDown.Value = CheckValue(value); } }
		public int MinValue { get { return FMinValue; } set { FMinValue = value; ApplyLimits(); } }
		public int MaxValue { get { return FMaxValue; } set { FMaxValue = value; ApplyLimits(); } }

		private int CheckValue(int NewValue)
		{
			if (FMinValue == 0 && FMaxValue == 0) return NewValue;
			return NewValue < FMinValue ? FMinValue : NewValue > FMaxValue ? FMaxValue : NewValue;
		}

		private void ApplyLimits()
		{
			bool Free = FMinValue == 0 && FMaxValue == 0;
			UpDown.Minimum = Free ? int.MinValue : FMinValue;
			UpDown.Maximum = Free ? int.MaxValue : FMaxValue;
		}
	}
}
