/*
 * Initializes the dependencies of the ClockOptions unit. The framework units run first, in the
 * listed order, and ClockCfg runs last, so everything that ClockCfg pulls in is ready before the
 * empty PrimeClockOptions call.
 */
using System.Drawing;
using System.Runtime.CompilerServices;

using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;

using NorteNix.Vcl.Units;

using NorteNix.LANVATO.Vcl.Units;

using Frame.Units;

using NorteNix.Core.Classes.Units;
using NorteNix.Core.Classes.ComplexClasses.Units;

using DSMC = NorteNix.LANVATO;

namespace Form.Units
{
	public sealed class ClockOptions
	{
		static ClockOptions()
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
			// ClockCfg's own constructor runs a longer chain that includes Spin. Putting it last
			// means its framework prerequisites are already done and only its extra units start
			// fresh here.
			RuntimeHelpers.RunClassConstructor(typeof(Frame.Units.ClockCfg).TypeHandle);
			PrimeClockOptions();
		}
		/// <summary>
		/// An empty static member; an outside call to it forces this class's static constructor to
		/// run first.
		/// </summary>
		public static void PrimeClockOptions() { }
		/// <summary>
		/// Holds a field typed TClockOptions so that the form class is referenced from this unit.
		/// </summary>
		private class ClockOptionsRefs {
			private TClockOptions TClockOptions;
		}
	}
}
