/*
 * Holds the shared AlarmsForm reference. On first use of the class, it runs the static
 * constructors of the listed library and application classes in order, AlarmConfig's among them,
 * and then calls an empty initializer.
 */
using System.Runtime.CompilerServices;


namespace AlarmMain.Units
{
	public sealed class AlarmMain
	{
		/// <summary>
		/// Starts out null, and nothing in this class assigns it, so a caller must set it before
		/// reading it.
		/// </summary>
		public static TAlarmsForm AlarmsForm;

		static AlarmMain()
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
			// ConfigModule_Pas's constructor runs this class's in turn. When this class is touched
			// first, that nested call returns at once on the same thread, and ConfigModule_Pas
			// goes on while this class is still only partly set up.
			RuntimeHelpers.RunClassConstructor(typeof(ConfigModule_Pas.Units.ConfigModule_Pas).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Dialogs).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Grids).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DBGrids).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Buttons).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ComCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.LANVATO.Vcl.Units.dbDateTimePicker).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Menus).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StdCtrls).TypeHandle);
			// AlarmConfig's constructor also runs ConfigModule_Pas's. Since that one has already
			// started above, the call returns without running it a second time.
			RuntimeHelpers.RunClassConstructor(typeof(AlarmConfig.Units.AlarmConfig).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ExtCtrls).TypeHandle);
			InitializeAlarmMain();
		}

		/// <summary>
		/// Has an empty body, so the static constructor's last call has no further effect.
		/// </summary>
		public static void InitializeAlarmMain()
		{
		}

		private static class AlarmsFormRefs
		{
			private static TAlarmsForm TAlarmsForm;
		}
	}
}
