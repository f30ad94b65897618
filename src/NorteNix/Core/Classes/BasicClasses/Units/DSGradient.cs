/*
 * Initializes the framework units plus MiniProperty and DSColour for the gradient unit, then calls
 * the empty PrimeGradient. Framework units come first, so they are ready when the two property
 * units' constructors run.
 */
using System.Runtime.CompilerServices;

using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;

using NorteNix.Core.Classes.Units;

namespace NorteNix.Core.Classes.BasicClasses.Units
{
	public sealed class DSGradient
	{
		static DSGradient()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			// MiniProperty is written unqualified and resolves within this namespace, the same
			// type that DSText names fully qualified.
			RuntimeHelpers.RunClassConstructor(typeof(MiniProperty).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Core.Classes.BasicClasses.Units.DSColour).TypeHandle);
			PrimeGradient();
		}
		/// <summary>
		/// Empty; an outside call forces DSGradient's static constructor to run.
		/// </summary>
		public static void PrimeGradient() { }
	}
}
