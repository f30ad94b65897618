/*
 * Runs the same seven class constructors, in the same order, as DSGradient, and then calls the
 * empty PrimeHatchEffect. The two units therefore need identical prerequisites, and whichever of
 * them is touched first does the actual initializing.
 */
using System.Runtime.CompilerServices;

using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;

using NorteNix.Core.Classes.Units;

namespace NorteNix.Core.Classes.BasicClasses.Units
{
	public sealed class DSHatchEffect
	{
		static DSHatchEffect()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(MiniProperty).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Classes.BasicClasses.Units.DSColour).TypeHandle);
			PrimeHatchEffect();
		}
		/// <summary>
		/// Empty; calling it from elsewhere makes the runtime run this static constructor first.
		/// </summary>
		public static void PrimeHatchEffect() { }
	}
}
