/*
 * Sets up the shared clock base unit. It initializes framework units, DSControlBase, DSProperty,
 * DSText and Menus, then registers an empty Finalization and zeroes ClockCount. AnalogClock and
 * DigitalClock each run this constructor before using their own units.
 */
using System.Runtime.CompilerServices;

using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;

using NorteNix.Core.Classes.BasicClasses.Units;
using NorteNix.Core.Classes.ComplexClasses.Units;
using NorteNix.Core.Classes.Units;

namespace NorteNix.Vcl.Units
{
	public sealed class ClockBase
	{
		/// <summary>
		/// Zeroed both by its initializer and by ResetClockCount, so it is 0 once the class is
		/// initialized; the shown code never changes it otherwise.
		/// </summary>
		internal static long ClockCount = 0;
		static ClockBase()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DateUtils).TypeHandle);
			// DSControlBase runs before DSProperty and DSText, so its MiniProperty and DSColour
			// are ready before DSText's larger chain starts.
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Units.DSControlBase).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Classes.ComplexClasses.Units.DSProperty).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Classes.ComplexClasses.Units.DSText).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Menus).TypeHandle);
			// Hands Finalization to AddFinalization as a _FinalizeHandler so it is
			// called at shutdown; it must be registered before the counter reset.
			Borland.Delphi.Units.System.AddFinalization(new Borland.Delphi._FinalizeHandler(Finalization));
			// ResetClockCount stands where the other units call their Prime method, so it also
			// serves as an entry point that triggers this constructor.
			ResetClockCount();
		}
		/// <summary>
		/// Empty; being on the finalization list means it runs at shutdown with no effect.
		/// </summary>
		public static void Finalization()
		{
		}
		public static void ResetClockCount()
		{ClockCount = 0;}
		/// <summary>
		/// Refers to TGetTime and TClockBase through private fields.
		/// </summary>
		private class ClockBaseRefs {
			private TGetTime TGetTime;
			private TClockBase TClockBase;
		}
	}
}
