/*
 * Empty holder whose static constructor runs the class constructors of the System, Windows,
 * Classes, Graphics and MiniProperty types, in that order, the first time DSImage is used.
 */
using System.Runtime.CompilerServices;

namespace NorteNix.Core.Classes.BasicClasses.Units
{
	/// <summary>
	/// Empty holder type for the image unit (TDSCustomImage, TDSMiniImage).
	/// </summary>
	public sealed class DSImage
	{
		static DSImage()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(MiniProperty).TypeHandle);
		}
	}
}
