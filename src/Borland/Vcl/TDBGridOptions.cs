/*
 * Flag set form of TDBGridOption where each option occupies the bit at its element ordinal;
 * combine members with bitwise OR and test them with AND.
 */
namespace Borland.Vcl {
	using System;
	using Borland.Delphi;
	
	[System.Flags]
	[Serializable]
	[TSetElementType(typeof(TDBGridOption))]
	[TUnitName("Borland.Vcl.DBGrids")]
	public enum TDBGridOptions : ushort {
		dgEditing = 1 << 0,
		dgAlwaysShowEditor = 1 << 1,
		dgTitles = 1 << 2,
		dgIndicator = 1 << 3,
		dgColumnResize = 1 << 4,
		dgColLines = 1 << 5,
		dgRowLines = 1 << 6,
		dgTabs = 1 << 7,
		dgRowSelect = 1 << 8,
		dgAlwaysShowSelection = 1 << 9,
		dgConfirmDelete = 1 << 10,
		dgCancelOnExit = 1 << 11,
		dgMultiSelect = 1 << 12
	}
}
