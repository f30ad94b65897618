// Stand-in for Delphi's Messages unit (Borland.Vcl.Units.Messages): the unit class that other
// units initialise before themselves.
namespace Borland.Vcl.Units
{
	public sealed partial class Messages { }
}
