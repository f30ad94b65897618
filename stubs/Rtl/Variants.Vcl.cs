// Stand-in for the Delphi RTL unit Variants (Borland.Vcl.Units.Variants): the unit class that the
// VCL units' initialization names. Its members are in Variants.cs.
namespace Borland.Vcl.Units
{
	public sealed partial class Variants { }
}
