// Stand-in for the TSQLTimeStamp record of Borland's SqlTimSt unit (Borland.Vcl).
namespace Borland.Vcl
{
	using global::System.Runtime.InteropServices;

	[StructLayout(LayoutKind.Sequential)]
	public struct TSQLTimeStamp
	{
		public short Year;
		public ushort Month;
		public ushort Day;
		public ushort Hour;
		public ushort Minute;
		public ushort Second;
		public uint Fractions;

		public static TSQLTimeStamp Empty() { return new TSQLTimeStamp(); }

		/// <summary>The record from its 16 native bytes.</summary>
		public static TSQLTimeStamp FromBytes(byte[] B)
		{
			return (TSQLTimeStamp)Borland.Vcl.Units.WinUtils.BytesToStructure(B, typeof(TSQLTimeStamp));
		}
	}
}
