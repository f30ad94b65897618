/*
 * Makes nine runtime units, from System through Math, finish their static initialisation in the
 * listed order before InitSpeedButtonEx runs; the nested class only names TSpeedButtonEx as a
 * field type.
 */
using System;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace NorteNix.LANVATO.Vcl.Units {

public sealed class SpeedButtonEx
{
	private sealed class SpeedButtonExTypes
	{
		private TSpeedButtonEx TSpeedButtonEx;
	}
	static SpeedButtonEx() {
		// Asking for this type's own class constructor inside it returns at once because it is
		// already running on this thread; the remaining calls set the initialisation order.
		RuntimeHelpers.RunClassConstructor(typeof(SpeedButtonEx).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Buttons).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Forms).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Math).TypeHandle);
		InitSpeedButtonEx();
	}

	public static void InitSpeedButtonEx() {
	}


}


}
