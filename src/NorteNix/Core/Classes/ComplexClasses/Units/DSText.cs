/*
 * Initializes the text unit's wide dependency set. Framework units come first, then DSProperty,
 * the colour, texture, gradient, hatch and image units, ComplexClasses, MiniProperty and Types.
 * Because DSTexture, DSGradient and DSHatchEffect each run MiniProperty themselves, the explicit
 * MiniProperty call near the end finds it already done.
 */
using System.Runtime.CompilerServices;

using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;

using NorteNix.Core.Classes.BasicClasses.Units;
using NorteNix.Core.Classes.Units;

using NorteNix.Core.Classes.ComplexClasses.Units;

namespace NorteNix.Core.Classes.ComplexClasses.Units
{
	public sealed class DSText
	{
		static DSText()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Dialogs).TypeHandle);
			// DSProperty runs first among the NorteNix units, and its framework prerequisites are
			// all satisfied by the calls above.
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Classes.ComplexClasses.Units.DSProperty).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Classes.BasicClasses.Units.DSColour).TypeHandle);
			// DSTexture's own list repeats five framework units already run here, so its only
			// possible fresh work is MiniProperty.
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Classes.BasicClasses.Units.DSTexture).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Classes.BasicClasses.Units.DSGradient).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Classes.BasicClasses.Units.DSHatchEffect).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Classes.BasicClasses.Units.DSImage).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Classes.Units.ComplexClasses).TypeHandle);
			// MiniProperty's constructor has already run through DSTexture, DSGradient or
			// DSHatchEffect, so this call does nothing new.
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Classes.BasicClasses.Units.MiniProperty).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Types).TypeHandle);
			PrimeText();
		}
		public static void PrimeText() { }
	}
}
