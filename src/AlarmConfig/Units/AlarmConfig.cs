/*
 * Prepares the alarm configuration class: the first time it is touched, the runtime runs the
 * static constructor of each listed library and application class, in the order given, and then
 * calls an initializer with an empty body.
 */
using System.Runtime.CompilerServices;


namespace AlarmConfig.Units
{
	public sealed class AlarmConfig
	{
		/// <summary>
		/// Each RunClassConstructor call runs a type's static constructor at most once and returns
		/// at once if it has already run, so the order here matters only on the first pass. If any
		/// constructor in the chain throws, the runtime reports it as a
		/// TypeInitializationException.
		/// </summary>
		static AlarmConfig()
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
			// ConfigModule_Pas's constructor runs AlarmMain's, and AlarmMain's runs this one
			// again. On the same thread that nested call returns without waiting, so code reached
			// along that path can see this class before it finishes initializing.
			RuntimeHelpers.RunClassConstructor(typeof(ConfigModule_Pas.Units.ConfigModule_Pas).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Dialogs).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StdCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Mask).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DBCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ExtCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ComCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.LANVATO.Vcl.Units.dbDateTimePicker).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ADODB).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Buttons).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.LANVATO.Vcl.Units.SpeedButtonEx).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DateUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.LANVATO.Code.Units.System).TypeHandle);
			InitializeAlarmConfig();
		}

		/// <summary>
		/// Has an empty body, so the static constructor's final call adds nothing beyond the chain
		/// above it.
		/// </summary>
		public static void InitializeAlarmConfig()
		{
		}

		private static class AlarmConfigFormRefs
		{
			private static TAlarmConfigForm TAlarmConfigForm;
		}
	}
}
