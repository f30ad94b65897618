/*
 * On first use of the class, runs the static constructors of the listed library, clock-control and
 * application classes in the order given, among them the clock options, main and display forms and
 * ConfigModule_Pas. It then calls an empty initializer.
 */
using System.Runtime.CompilerServices;


namespace Frame.Units
{
	public sealed class Clock
	{
		/// <summary>
		/// Each listed constructor runs at most once; a later call for a type that has already been
		/// initialized returns at once.
		/// </summary>
		static Clock()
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
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ExtCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StdCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Buttons).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.LANVATO.Vcl.Units.SpeedButtonEx).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Lib.Units.DateTime).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ADODB).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Vcl.Units.DigitalClock).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Units.DSControlBase).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Vcl.Units.ClockBase).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Vcl.Units.AnalogClock).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Form.Units.ClockOptions).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Form.Units.Main).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Form.Units.Display).TypeHandle);
			// ConfigModule_Pas's constructor runs this class's in turn. When this class was
			// touched first, that nested call returns at once on the same thread, and
			// ConfigModule_Pas carries on while this class is still only partly initialized.
			RuntimeHelpers.RunClassConstructor(typeof(ConfigModule_Pas.Units.ConfigModule_Pas).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Classes.ComplexClasses.Units.DSText).TypeHandle);
			// ClockCfg is named without a namespace, so it resolves through the enclosing
			// namespaces Frame.Units and Frame, and then the global one.
			RuntimeHelpers.RunClassConstructor(typeof(ClockCfg).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Spin).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Classes.BasicClasses.Units.DSColour).TypeHandle);
			InitializeClock();
		}

		/// <summary>
		/// Has an empty body, so the static constructor's last call has no further effect.
		/// </summary>
		public static void InitializeClock()
		{
		}

		private static class ClockFormRefs
		{
			private static TClockFrame TClockFrame;
		}
	}
}
