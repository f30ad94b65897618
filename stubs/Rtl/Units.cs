// Stand-in for RTL and VCL units that src/ names only as types: RTLConsts (its resource strings
// are keys, see System.LoadResString), Utils, Mask, Clipbrd and IniFiles.
namespace Borland.Vcl.Units
{
	public sealed class RTLConsts { }
	public sealed class Utils { }
	public sealed class Mask { }
	public sealed class Clipbrd { }
	public sealed class IniFiles { }
}
