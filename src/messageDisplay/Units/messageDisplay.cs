/*
 * On first use of the class, runs the static constructors of the listed library classes and then
 * AlarmConfig's, in the order given, and finally calls an empty initializer.
 */
using System.Runtime.CompilerServices;


namespace messageDisplay.Units
{
	public sealed class messageDisplay
	{
		static messageDisplay()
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
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.MPlayer).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Buttons).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ExtCtrls).TypeHandle);
			// AlarmConfig's constructor runs ConfigModule_Pas's, which runs this class's again. On
			// the same thread that nested call returns at once, so ConfigModule_Pas proceeds while
			// this class has not finished initializing.
			RuntimeHelpers.RunClassConstructor(typeof(AlarmConfig.Units.AlarmConfig).TypeHandle);
			InitializeMessageDisplay();
		}

		/// <summary>
		/// Has an empty body, so the static constructor's last call does nothing further.
		/// </summary>
		public static void InitializeMessageDisplay()
		{
		}

		private static class MessageDisplayRefs
		{
			private static TMassageDisplay TMassageDisplay;
		}
	}
}
