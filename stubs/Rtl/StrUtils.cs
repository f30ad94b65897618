// Stand-in for the Delphi RTL unit StrUtils (Borland.Vcl.Units.StrUtils). Called members only.
namespace Borland.Vcl.Units
{
	public sealed class StrUtils
	{
		public static string LeftStr(string AText, int ACount)
		{
			if (AText == null || ACount <= 0) return "";
			return AText.Length <= ACount ? AText : AText.Substring(0, ACount);
		}

		public static string RightStr(string AText, int ACount)
		{
			if (AText == null || ACount <= 0) return "";
			return AText.Length <= ACount ? AText : AText.Substring(AText.Length - ACount);
		}
	}
}
