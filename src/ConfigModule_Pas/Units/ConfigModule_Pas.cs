/*
 * Holds the shared configuration module instance and a loading flag. On first use of the class, it
 * runs the static constructors of a long list of library and application classes in order,
 * including the clock frame, the main, display and about forms, AlarmMain and messageDisplay, and
 * then calls an empty initializer.
 */
using System.Runtime.CompilerServices;


namespace ConfigModule_Pas.Units
{
	public sealed class ConfigModule_Pas
	{
		/// <summary>
		/// Null until assigned; nothing in this class creates it.
		/// </summary>
		public static TConfigModule ConfigModule;
		/// <summary>
		/// Defaults to false, and nothing in this class sets it.
		/// </summary>
		public static bool loading;
		/// <summary>
		/// Clock and AlarmMain run this class's constructor directly, and messageDisplay reaches it
		/// through AlarmConfig. When this class starts first, those nested calls return at once on
		/// the same thread, so they run while this class is only partly initialized. A throw
		/// anywhere in the chain surfaces as a TypeInitializationException.
		/// </summary>
		static ConfigModule_Pas()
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
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ADODB).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Menus).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ExtCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Contnrs).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.LANVATO.NoneVis.Units.ApplicationInstance).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.LANVATO.NoneVis.Units.FolderManager).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.LANVATO.NoneVis.Units.ErrorReportSystem).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Frame.Units.Clock).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Registry).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Form.Units.Display).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ShellAPI).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Form.Units.Main).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(About.Units.About).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.LANVATO.Code.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Lib.Units.DateTime).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Dialogs).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.DateUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(AlarmMain.Units.AlarmMain).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(messageDisplay.Units.messageDisplay).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StdCtrls).TypeHandle);
			InitializeConfigModule();
		}

		/// <summary>
		/// Has an empty body, so the static constructor's final call does nothing further.
		/// </summary>
		public static void InitializeConfigModule()
		{
		}

		private static class ConfigModuleRefs
		{
			private static TConfigModule TConfigModule;
		}
	}
}
