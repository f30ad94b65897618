/*
 * Holds a _TIME_ZONE_INFORMATION record with a RegPath string; first use runs Units.DateTime's
 * class constructor.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;

namespace Lib
{
	/// <summary>
	/// Unit <c>Lib.DateTime</c>
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	[TUnitName("Lib.DateTime")]
	public struct TZone
	{
		public _TIME_ZONE_INFORMATION TimeZone;
		
		public string RegPath;
		static TZone()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Units.DateTime).TypeHandle);
		}
		
	}
	
}
