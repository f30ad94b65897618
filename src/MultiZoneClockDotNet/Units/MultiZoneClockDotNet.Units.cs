/*
 * Starts the clock application. The static constructor makes each listed unit's class initializer
 * run in a fixed order. StartApplication then sets up the global Application object and creates
 * the config module and the forms one after another, storing each in its unit's global field. It
 * builds the clock list once the config module and display form exist, creates the alarms and
 * about forms, and enters the message loop.
 */
namespace MultiZoneClockDotNet.Units {
	using System;
	using System.Runtime.CompilerServices;

	public sealed class MultiZoneClockDotNet {
		/// <summary>
		/// Runs the class constructors in the listed order, so each unit is initialized before any
		/// form is created; RunClassConstructor does nothing for a type whose constructor has
		/// already run.
		/// </summary>
		static MultiZoneClockDotNet() {
			RuntimeHelpers.RunClassConstructor(typeof(MultiZoneClockDotNet).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Dialogs).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Forms).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Lib.Units.DateTime).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(About.Units.About).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Form.Units.ClockOptions).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Frame.Units.Clock).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Frame.Units.ClockCfg).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Form.Units.Display).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Form.Units.Main).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(ConfigModule_Pas.Units.ConfigModule_Pas).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(AlarmConfig.Units.AlarmConfig).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(AlarmMain.Units.AlarmMain).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(messageDisplay.Units.messageDisplay).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
		}

		[STAThread]
		public static void StartApplication() {
			Borland.Vcl.Units.Forms.Application.Initialize();
			Borland.Vcl.Units.Forms.Application.MainFormOnTaskBar = true;
			// With ShowMainForm false, Run does not display the main form by itself, so visibility
			// is left to the created forms and the config module.
			Borland.Vcl.Units.Forms.Application.ShowMainForm = false;
			Borland.Vcl.Units.Forms.Application.Title = "Multi Zone Clock";
			// CreateForm takes its target as a ref object, so each global is copied into a local,
			// filled in, and cast back; the as cast yields null if the instance is not of the
			// expected type.
			object configModule = ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule;
			Borland.Vcl.Units.Forms.Application.CreateForm(ConfigModule_Pas.TConfigModule.ConfigModuleFactory.Instance, ref configModule);
			ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule = configModule as ConfigModule_Pas.TConfigModule;
			object mainDisplay = Form.Units.Main.MainDisplay;
			Borland.Vcl.Units.Forms.Application.CreateForm(Form.TMainDisplay.MainDisplayFactory.Instance, ref mainDisplay);
			Form.Units.Main.MainDisplay = mainDisplay as Form.TMainDisplay;
			object display = Form.Units.Display.DisplayForm;
			Borland.Vcl.Units.Forms.Application.CreateForm(Form.TDisplay.DisplayFactory.Instance, ref display);
			Form.Units.Display.DisplayForm = display as Form.TDisplay;
			// Must come after both ConfigModule and DisplayForm are created, because it uses the
			// module and the display form's clock list.
			ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.MakeClockList(Form.Units.Display.DisplayForm.ClockListDisplay);
			if (ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.ConfigShowOnOpen.Value) {
				// Calls the show/hide handler directly with a null sender, just as a click would,
				// when the saved setting asks for this on open.
				ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.ShowHide1Click(null);
			}
			object alarmsForm = AlarmMain.Units.AlarmMain.AlarmsForm;
			Borland.Vcl.Units.Forms.Application.CreateForm(AlarmMain.TAlarmsForm.AlarmsFormFactory.Instance, ref alarmsForm);
			AlarmMain.Units.AlarmMain.AlarmsForm = alarmsForm as AlarmMain.TAlarmsForm;
			object aboutForm = About.Units.About.AboutForm;
			Borland.Vcl.Units.Forms.Application.CreateForm(About.TAboutForm.AboutFormFactory.Instance, ref aboutForm);
			About.Units.About.AboutForm = aboutForm as About.TAboutForm;
			// Enters the message loop and returns only when the application terminates.
			Borland.Vcl.Units.Forms.Application.Run();
		}
	}
}
