/*
 * Initializes six framework units, among them ListActns and Variants, for the folder manager, then
 * calls the empty PrimeFolderManager.
 */
using System.Runtime.CompilerServices;

using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace NorteNix.LANVATO.NoneVis.Units
{
	public sealed class FolderManager
	{
		static FolderManager()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ListActns).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Variants).TypeHandle);
			PrimeFolderManager();
		}
		public static void PrimeFolderManager() { }
		/// <summary>
		/// Refers to TDirConfigItem through a private field; no shown code reads it.
		/// </summary>
		private class FolderManagerRefs {
			private TDirConfigItem TDirConfigItem;
		}
	}
}
