using System.Runtime.CompilerServices;

namespace NorteNix.Vcl.Units
{
	/// <summary>
	/// Empty holder type for the clock package: the analog and digital clock units come up with it.
	/// </summary>
	public sealed class Clock
	{
		static Clock()
		{
			RuntimeHelpers.RunClassConstructor(typeof(ClockBase).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(AnalogClock).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(DigitalClock).TypeHandle);
		}
	}
}
