// Stand-in for VCL.NET's Themes unit (Borland.Vcl.Themes): whether the controls are drawn with the
// visual styles of the desktop. Called members only.
namespace Borland.Vcl
{
	public class TThemeServices
	{
		public bool ThemesEnabled { get { return global::System.Windows.Forms.Application.RenderWithVisualStyles; } }
	}
}

namespace Borland.Vcl.Units
{
	using Borland.Vcl;

	public sealed class Themes
	{
		private static readonly TThemeServices FThemeServices = new TThemeServices();
		public static TThemeServices ThemeServices() { return FThemeServices; }
	}
}
