/*
 * Initializes the units the custom control base needs: eight framework units, DSColour, Types and
 * MiniProperty. It then calls the empty PrimeControlBase. ClockBase, AnalogClock and DigitalClock
 * all run this class's constructor, which makes it a shared prerequisite of the clock units.
 */
using System.Runtime.CompilerServices;

using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;

using NorteNix.Core.Classes.BasicClasses.Units;
using NorteNix.Core.Classes.ComplexClasses.Units;

namespace NorteNix.Core.Units
{
	public sealed class DSControlBase
	{
		static DSControlBase()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Dialogs).TypeHandle);
			// DSColour runs before MiniProperty here, the opposite of the order DSGradient and
			// DSHatchEffect use. Whichever unit is touched first decides which of the two
			// initializes first.
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Classes.BasicClasses.Units.DSColour).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Types).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Classes.BasicClasses.Units.MiniProperty).TypeHandle);
			PrimeControlBase();
		}
		/// <summary>
		/// Empty; an outside call forces the static constructor to run.
		/// </summary>
		public static void PrimeControlBase() { }
		/// <summary>
		/// Gives TDSCustomControl a reference from this unit through a private field.
		/// </summary>
		private class CustomControlRefs {
			private TDSCustomControl TDSCustomControl;
		}
	}
}
