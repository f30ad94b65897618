/*
 * Fixes the load order for the Spin unit. Its static constructor runs the class constructors of
 * fourteen framework unit classes in the listed order and then calls the empty PrimeSpin. Any
 * first touch of Spin therefore leaves System, Windows, Classes, the control units, Menus,
 * Buttons, Types and Themes initialized.
 */
using System.Runtime.CompilerServices;

using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace Borland.Vcl.Units
{
	public sealed class Spin
	{
		static Spin()
		{
			// RunClassConstructor runs a type's static constructor only if it has not run yet, so
			// a unit that is already initialized is skipped and the list only sets the order of
			// fresh initializations.
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StdCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ExtCtrls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Forms).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Menus).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Buttons).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Types).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Themes).TypeHandle);
			PrimeSpin();
		}
		/// <summary>
		/// The body is empty, but calling it from outside makes the runtime run Spin's static
		/// constructor first, if it has not run yet.
		/// </summary>
		public static void PrimeSpin() { }
		/// <summary>
		/// Declares one private field of each spin-related type, which ties those types to this
		/// unit; no shown code reads or writes them.
		/// </summary>
		private class SpinRefs {
			private TNumGlyphs TNumGlyphs;
			private TSpinButton TSpinButton;
			private TSpinEdit TSpinEdit;
			private TTimeBtnState TTimeBtnState;
			private TTimerSpeedButton TTimerSpeedButton;
		}
	}
}
