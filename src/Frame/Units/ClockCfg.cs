/*
 * Initializes the units the clock configuration frame relies on, then calls the empty
 * PrimeClockCfg. The chain reaches beyond the framework into date helpers, button and clock units,
 * Spin and ListActns. Each RunClassConstructor call completes before the next one starts, so later
 * units can count on the earlier ones.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;

using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;

using NorteNix.Vcl.Units;

using NorteNix.LANVATO.Vcl.Units;

using NorteNix.Core.Classes.Units;
using NorteNix.Core.Classes.ComplexClasses.Units;

using DSMC = NorteNix.LANVATO;

namespace Frame.Units
{
	public sealed class ClockCfg
	{
		static ClockCfg()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Variants).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Forms).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Dialogs).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StdCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ComCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Lib.Units.DateTime).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Buttons).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.LANVATO.Vcl.Units.SpeedButtonEx).TypeHandle);
			// Clock from the NorteNix Vcl namespace comes after the button units, so those are
			// initialized before its constructor runs.
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Vcl.Units.Clock).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ExtCtrls).TypeHandle);
			// Of Spin's fourteen units, eleven are already initialized by the calls above (System
			// through Buttons, with ExtCtrls just before), so Spin freshly runs at most Menus,
			// Types and Themes.
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Spin).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ListActns).TypeHandle);
			PrimeClockCfg();
		}
		/// <summary>
		/// Empty; calling it from outside triggers the static constructor if it has not run.
		/// </summary>
		public static void PrimeClockCfg() { }
		/// <summary>
		/// Refers to TClockConfig through a private field; nothing in the shown code reads it.
		/// </summary>
		private class ClockCfgRefs {
			private TClockConfig TClockConfig;
		}
	}
}
