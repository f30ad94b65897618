/*
 * Initializes only framework units (System, Windows, Messages, SysUtils, Classes, Controls,
 * Variants) before the empty PrimeProperty. No NorteNix unit is run from here, so calling it from
 * other units adds no further NorteNix chain.
 */
using System.Runtime.CompilerServices;

using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace NorteNix.Core.Classes.ComplexClasses.Units
{
	public sealed class DSProperty
	{
		static DSProperty()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Variants).TypeHandle);
			PrimeProperty();
		}
		/// <summary>
		/// Empty; calling it forces DSProperty's static constructor to run if needed.
		/// </summary>
		public static void PrimeProperty() { }
	}
}
