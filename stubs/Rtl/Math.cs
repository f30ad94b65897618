// Stand-in for the Delphi RTL unit Math (Borland.Vcl.Units.Math): the unit class that the
// program's units name in their initialization; they call none of its functions.
namespace Borland.Vcl.Units
{
	public sealed class Math { }
}
