/*
 * Initializes five framework units and then MiniProperty for the texture unit. Unlike DSGradient
 * and DSHatchEffect, it does not run DSColour.
 */
using System.Runtime.CompilerServices;

using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;

using NorteNix.Core.Classes.Units;

namespace NorteNix.Core.Classes.BasicClasses.Units
{
	public sealed class DSTexture
	{
		static DSTexture()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			// MiniProperty is the only non-framework dependency here and runs after all the
			// framework units it may use.
			RuntimeHelpers.RunClassConstructor(typeof(MiniProperty).TypeHandle);
			PrimeTexture();
		}
		/// <summary>
		/// Empty; an outside call triggers the static constructor.
		/// </summary>
		public static void PrimeTexture() { }
	}
}
