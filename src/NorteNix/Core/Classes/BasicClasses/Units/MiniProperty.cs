using System.Runtime.CompilerServices;

namespace NorteNix.Core.Classes.BasicClasses.Units
{
	/// <summary>
	/// Empty holder type for the mini-property unit, the base of the colour, gradient, hatch,
	/// texture, image and rotation units.
	/// </summary>
	public sealed class MiniProperty
	{
		static MiniProperty()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
		}
	}
}
