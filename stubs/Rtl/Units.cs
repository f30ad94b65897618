// Stand-in for RTL units that src/ names only as types: RTLConsts (its resource strings are
// keys, see System.LoadResString) and Utils.
namespace Borland.Vcl.Units
{
	public sealed class RTLConsts { }
	public sealed class Utils { }
}
