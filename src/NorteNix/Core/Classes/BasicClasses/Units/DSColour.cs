using System.Runtime.CompilerServices;

namespace NorteNix.Core.Classes.BasicClasses.Units
{
	/// <summary>
	/// Empty holder type for the colour unit; the Windows colour functions and SysUtils come up
	/// before it.
	/// </summary>
	public sealed class DSColour
	{
		static DSColour()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(MiniProperty).TypeHandle);
		}
	}
}
