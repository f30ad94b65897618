/*
 * Byte flag set of two button state bits; both together equal 3.
 */
namespace Borland.Vcl {
	using System;
	using Borland.Delphi;
	
	[System.Flags]
	[Serializable]
	[TSetElementType(typeof(TableBehaviorFlags))]
	[TUnitName("Borland.Vcl.Spin")]
	public enum TTimeBtnState : byte {
		tbFocusRect = 1 << 0,
		tbAllowTimer = 1 << 1
	}
}
