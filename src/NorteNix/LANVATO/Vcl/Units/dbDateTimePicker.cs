/*
 * On first use of the class, runs the static constructors of the listed library classes in the
 * order given, then calls an empty initializer. Only library classes appear in this list.
 */
using System.Runtime.CompilerServices;


namespace NorteNix.LANVATO.Vcl.Units
{
	public sealed class dbDateTimePicker
	{
		static dbDateTimePicker()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ComCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DBCtrls).TypeHandle);
			InitializeDateTimePicker();
		}

		/// <summary>
		/// Has an empty body, so the static constructor's final call adds nothing.
		/// </summary>
		public static void InitializeDateTimePicker()
		{
		}

		private static class DateTimePickerRefs
		{
			private static TDBDateTimePicker TDBDateTimePicker;
		}
	}
}
